/*
 * Drives the auto cannon button. SetCoolTime starts a countdown and disables the button.
 * LateUpdate drains the countdown into the timer and slider. When the countdown ends, it refills
 * the airplane's auto cannon count once, re-enables the button, and then shows the ammo left as a
 * slider ratio. isReay is true only when the cooldown is over and the button is active.
 */
using UnityEngine;

public class BtnAutoCannon : MonoBehaviour {


	private float							coolTimeCur, coolTimeMax;
	public UISprite timer;
	public UILabel cnt;
	public UISprite gun;
	public bool isTrue = false;
	public UISlider slider;
	public UISprite slider2;
	public UIButton	btn;

	//------------//
	void Start () 
	{

		TagMgr.BtnAutoCannon = this;
		if(btn == null)
		{
			btn = GetComponent<UIButton>();
		}

		cnt.text = TagMgr.AirplaneCtl.gunCntMax.ToString();
	}

	public void SetCoolTime( float cooltime )
	{
		coolTimeCur = coolTimeMax = cooltime;

		SetAction(false);
	}

	public bool isReay()
	{
		
		return (0 >= coolTimeCur && isTrue );
	}
	private void SetAction(bool b){
		isTrue = b;
		slider2.invert = !b;
		btn.isEnabled = b;
	}

	public void GunReSet( )
	{
		cnt.text = TagMgr.AirplaneCtl.autoCannonCntMax.ToString();
	}
	public void SetGun( float p )
	{
		slider.value = p;
	}
	//------------//
	void LateUpdate()
	{
		if ( 0.0f < coolTimeCur ) 
		{
			coolTimeCur -= Time.deltaTime;
			timer.fillAmount = coolTimeCur/ coolTimeMax * 1.0f;
			slider.value = 1-(coolTimeCur/ coolTimeMax * 1.0f);
			isTrue = false;
		}else
		{
			timer.fillAmount = 0;

			// isTrue false here means the cooldown has just ended, so the refill runs once per
			// cooldown.
			if(isTrue == false)
			{
				slider.value = 1.0f;
				slider2.invert = false;
				GunReSet();
				TagMgr.AirplaneCtl.autoCannonCntCur = TagMgr.AirplaneCtl.autoCannonCntMax;
				SetAction (true);
			}
			// For example, 3 of 12 rounds left gives 0.25.
			slider.value = (float)TagMgr.AirplaneCtl.autoCannonCntCur/ (float)TagMgr.AirplaneCtl.autoCannonCntMax;
		} 
	}
}
