/*
 * Booster cooldown. SetCoolTime starts a countdown that LateUpdate shrinks into the timer fill,
 * and isReay is true once it reaches zero.
 */
using UnityEngine;

public class BtnBoosterUp : MonoBehaviour 
{
	private float							coolTimeCur, coolTimeMax;
	public UISprite				timer;
	public bool					isTrue = false;

	void Start () 
	{
		TagMgr.BtnBoosterUp = this;
	}
	
	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;
	}
	
	public bool isReay()
	{
		// Also false before the first LateUpdate, since isTrue starts false.
		return (0 >= coolTimeCur && isTrue );
	}
	
	//------------//
	void LateUpdate()
	{
		if ( 0.0f < coolTimeCur ) 
		{
			coolTimeCur -= Time.deltaTime;
			timer.fillAmount = coolTimeCur/ coolTimeMax * 1.0f;
			isTrue = false;
		}else
		{
			isTrue = true;
		}
	}
}
