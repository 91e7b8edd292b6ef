/*
 * Gun button with one sprite per gun; SetGunNext hides them one by one. After a cooldown set by
 * SetCoolTime, LateUpdate shows all sprites again and refills the airplane's gun count once.
 * SetGunAction starts or stops the scale tween and resets the scale to one when stopping.
 */
using UnityEngine;

public class BtnGun : MonoBehaviour 
{
	private float							coolTimeCur, coolTimeMax;
	public UISprite				timer;
	public UILabel				cnt;
	public UISprite				gun;					//게이지
	public UISprite[]			guns;
	public TweenScale			gunScale;
	public bool					isTrue = false;
	private	int					gunIndex = 0;

	//------------//
	void Start () 
	{
		
		TagMgr.BtnGun = this;
		SetGunAction(false);
		cnt.text = TagMgr.AirplaneCtl.gunCntMax.ToString();
	}
	
	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;
	}
	
	public bool isReay()
	{
		return (0 >= coolTimeCur && isTrue );
	}
	
	public void SetGunAction( bool b )
	{
		if( b )
		{
			gunScale.enabled = true;
		}
		else
		{
			gunScale.transform.localScale = Vector3.one;
			gunScale.enabled = false;
		}
	}
	
	public void SetGunNumOnOff( int gunNum, bool onoff )
	{
		guns[gunNum].gameObject.SetActive(onoff);
	}
	
	public void GunReSet( )
	{
		for(int ix =0; ix < guns.Length; ++ix)
		{
			SetGunNumOnOff( ix,true );
		}
		cnt.text = TagMgr.AirplaneCtl.gunCntMax.ToString();
	}
	
	public bool SetGunNext( )
	{
		bool bnext = false;
		gunIndex++;

		// For example, with 3 guns, successive calls hide guns 1 and 2. The next call wraps to 0,
		// hides gun 0 and returns true.
		if ( gunIndex >= guns.Length )
		{
			gunIndex = 0;
			bnext = true;
		}


		
		SetGunNumOnOff(gunIndex,false);

		
		return bnext;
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
			// isTrue false marks a cooldown that has just ended, so the reset runs once.
			if(isTrue == false)
			{
				GunReSet();
				TagMgr.AirplaneCtl.gunCntCur = TagMgr.AirplaneCtl.gunCntMax;
				isTrue = true;
			}
		}
	}
}
