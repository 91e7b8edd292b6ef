/*
 * Every third frame, refreshes a plane summary for the fighter given by
 * TagMgr.MainPivot.GetTableIdx. Each stat is the table value plus the TableMgr research bonus for
 * that stat, except turn rate, which has no bonus. Bars are fractions of fixed maxima: HP over
 * 1700, speed over 26, turn rate over 100. If Constant.Instance.IsUnlocked says the fighter is
 * locked, the auto-cannon count shows "?" and the lock icon replaces the cannon icon.
 */
using UnityEngine;

public class plane_popup : MonoBehaviour {

    public UILabel name;
    public UISprite hp;
    public UISprite speed;
    public UISprite turnRate;
    
    public GameObject iconLock;
    public GameObject iconAutoCannon;

	public UILabel bomb;
	public UILabel missile;
	public UILabel gun;
    public UILabel autoCannon;

	void LateUpdate () {
		// Only frames whose count divides by 3 refresh, which cuts the table lookups to a third.
		if (Time.frameCount % 3 != 0)
			return;

		SetInfo() ;
	}


    /// <summary>
    /// Fill example: HP 1200 plus a research bonus of 160 gives 1360 / 1700 = 0.8 of the bar;
    /// nothing is clamped, so totals above the maximum exceed 1.
    /// </summary>
    public void SetInfo()
    {
	   if(TagMgr.MainPivot != null) {
		   // The index goes straight into TableMgr.fighter, so it must be a valid fighter table
		   // index.
		   int idx = TagMgr.MainPivot.GetTableIdx();
	     
		    // 기체이름
		   if(null != name)
				name.text = TableMgr.fighter[idx].Model;

		    // hp
		   if(null != hp)
				hp.fillAmount = ( TableMgr.fighter[idx].HP + TableMgr.GetResearchInstituteData(idx,TableMgr.eRESEARCH_TYPE.HP) ) / 1700f* 1f;

		    // speed
		   if(null != speed)
				speed.fillAmount = ( TableMgr.fighter[idx].TopSpeed + TableMgr.GetResearchInstituteData(idx,TableMgr.eRESEARCH_TYPE.SPEED) )  / 26f* 1f;

		    //turnRate
		   if(null != turnRate)
				turnRate.fillAmount = TableMgr.fighter[idx].TurnRate / 100f*  1f;

		    // 폭탄	
		   if(null != bomb)
				bomb.text = "X " + ( TableMgr.fighter[idx].BombLoad  +  TableMgr.GetResearchInstituteData(idx,TableMgr.eRESEARCH_TYPE.BOMB_LOAD)) ;

		    // 유도탄
		   if(null != missile)
				missile.text = "X " + ( TableMgr.fighter[idx].RocketLoad  + TableMgr.GetResearchInstituteData(idx,TableMgr.eRESEARCH_TYPE.ROCKET_LOAD));

		    // 총알
		   if(null != gun)
				gun.text = "X " + ( TableMgr.fighter[idx].BulletLoad  +  TableMgr.GetResearchInstituteData(idx,TableMgr.eRESEARCH_TYPE.BULLET_LOAD) );

           // The unlock state decides both the auto-cannon text and which of the two icons is
           // shown.
           bool isUnlocked = Constant.Instance.IsUnlocked(idx);
		    // 방공포
           if (null != autoCannon)
               autoCannon.text = string.Format("X {0}", isUnlocked ? (TableMgr.fighter[idx].FireLoad + TableMgr.GetResearchInstituteData(idx, TableMgr.eRESEARCH_TYPE.FIRE_LOAD)).ToString() : "?");

           // Unlike the labels above, both icons must be assigned, since they are used without a
           // null check.
           iconLock.SetActive(!isUnlocked);
           iconAutoCannon.SetActive(isUnlocked);
	   }

	}

}
