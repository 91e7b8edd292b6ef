/*
 * Dummy button cooldown that also shows the airplane's dummy count. While the countdown runs,
 * LateUpdate turns the button's collider off so it cannot be clicked, and turns it back on at
 * zero. isReay checks only the countdown.
 */
using UnityEngine;

public class BtnDummy : MonoBehaviour 
{
	private float							coolTimeCur, coolTimeMax;
	public UISprite				timer;
	public UILabel				cnt;
	
	void Start () 
	{

		TagMgr.BtnDummy = this;
		Init();
	}
	
	public void Init()
	{
		cnt.text = TagMgr.AirplaneCtl.dummyCnt.ToString();
	}

	public void SetCnt( int c )
	{
		cnt.text = c.ToString();
	}
	
	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;

		cnt.text = TagMgr.AirplaneCtl.dummyCnt.ToString();

		if( Debug.isDebugBuild )
			Debug.Log(cnt.text);
	}
	
	public bool isReay()
	{
		return (0 >= coolTimeCur);
	}
	
	//------------//
	void LateUpdate()
	{
		if ( 0.0f < coolTimeCur ) 
		{
			coolTimeCur -= Time.deltaTime;
			timer.fillAmount = coolTimeCur/ coolTimeMax * 1.0f;

			// Checked before setting, so the collider changes only on a state change.
			if( GetComponent<Collider>().enabled )
				GetComponent<Collider>().enabled = false;
		}else
		{
			timer.fillAmount = 0;

			if( ! GetComponent<Collider>().enabled )
				GetComponent<Collider>().enabled = true;
		}
	}
}
