/*
 * Missile button cooldown. SetCoolTime starts a countdown and refreshes the missile count label.
 * LateUpdate shrinks the timer fill, and isReay turns true once the countdown reaches zero.
 */
using UnityEngine;

public class BtnMissile : MonoBehaviour 
{

	private float							coolTimeCur, coolTimeMax;
	public UISprite				timer;
	public UILabel				cnt;
	public bool					isTrue = false;

	void Start () 
	{

		TagMgr.BtnMissile = this;
		Init();
	}

	public void Init()
	{
		cnt.text = TagMgr.AirplaneCtl.missileCnt.ToString();
	}
    
	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;
		cnt.text = TagMgr.AirplaneCtl.missileCnt.ToString();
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
			timer.fillAmount = 0;
			isTrue = true;
		}
	}
}
