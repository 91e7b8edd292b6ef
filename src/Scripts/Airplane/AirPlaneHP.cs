/*
 * Fills the HP bar with the current HP divided by the max HP of the airplane's fighter table
 * entry.
 */
using UnityEngine;

public class AirPlaneHP : MonoBehaviour
{
	public	UISprite	fBar;

	public void Start()
	{
		TagMgr.AirPlaneHP = this;
		
		Init();
	}
	
	public void Init()
	{
		// Skipped while no airplane is registered.
		if( TagMgr.AirplaneCtl )
		{
			SetBar( TagMgr.AirplaneCtl.hp, TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP );
		}
	}
	
	public void SetBar( float curhp, float maxhp )
	{
		fBar.fillAmount = curhp / maxhp * 1.0f;
	}
}
