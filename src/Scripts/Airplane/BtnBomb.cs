/*
 * Bomb button cooldown. SetCoolTime starts a countdown and refreshes the bomb count label.
 * LateUpdate shrinks the timer fill, and isReay turns true once the countdown reaches zero.
 */
using UnityEngine;

public class BtnBomb : MonoBehaviour 
{
	private float							coolTimeCur, coolTimeMax;
	public UISprite				timer;
	public UILabel				cnt;
	public bool					isTrue = false;

	void Start () 
	{

		TagMgr.BtnBomb = this;
		Init();
	}

	public void Init()
	{
		cnt.text = TagMgr.AirplaneCtl.bombCnt.ToString();
	}

	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;
		cnt.text = TagMgr.AirplaneCtl.bombCnt.ToString();
	}

	public bool isReay()
	{
		return (0 >= coolTimeCur && isTrue );
	}
 
	//------------//
	void LateUpdate()
	{
		if ( 0.0f < coolTimeCur ) 
		{
			coolTimeCur -= Time.deltaTime;
			// For example, 1.5 of 3 seconds left gives a fill of 0.5.
			timer.fillAmount = coolTimeCur/ coolTimeMax * 1.0f;
			isTrue = false;
		}
		else
		{
			timer.fillAmount = 0;
			isTrue = true;
		}
	}
}
