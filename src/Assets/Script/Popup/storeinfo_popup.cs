/*
 * Fills the store's detailed spec sheet for the fighter in the selected shop slot. SetPlane maps
 * StoreCtl.selectidx to a fighter table index and shows the slot's image from TagMgr.Store.planes.
 * It then fills localized headings and stat values for the plane, gun, bomb, rocket and auto
 * cannon, mostly as "value / max" pairs. LateUpdate calls SetPlane every frame, so the sheet
 * follows a change of selection without an explicit call. OnEnable and the two scroll methods move
 * the scroll view to its start or end.
 */
using UnityEngine;

public class storeinfo_popup : MonoBehaviour {


	/// <summary>
	/// n0 adds group separators and drops decimals, so 1500 and 2000 become "1,500 / 2,000", with
	/// the separator taken from the current culture.
	/// </summary>
	string format = "{0:n0} / {1:n0}";

	// 비행기 기본 스텟
	public UILabel plane_name;
	public UILabel p_Avoidance;
	/// <summary>
	/// Grade markers: the first Grade sprites are lit gold and the rest are dark.
	/// </summary>
	public UISprite[] p_Grande;
	/// <summary>
	/// Heading labels for the plane section; SetPlane writes entries 0 to 3, so the array needs at
	/// least four.
	/// </summary>
	public UILabel[] p_Label;
	public UILabel p_hp;
	public UILabel p_MaxSpeed;
	public UILabel p_TurnRate;

	// 총 정보
	public UILabel GunName;
	/// <summary>
	/// Gun section headings; SetPlane writes entries 0 to 4, so five are needed.
	/// </summary>
	public UILabel[] g_Label;
	public UILabel g_Accuracy;
	public UILabel g_Bullet;
	public UILabel g_Power;
	public UILabel g_RateofFire;
	public UILabel g_Reload;

	// 폭탄 정보
	public UILabel Bomb_model_name;
	/// <summary>
	/// Bomb section headings; four are written (0 to 3).
	/// </summary>
	public UILabel[] b_Label;
	public UILabel b_Accuracy;	
	public UILabel b_Bomb;		
	public UILabel b_BreachingRadius;	
	public UILabel b_Power;	
	public UILabel b_Reload;		

	// 유도탄 정보
	public UILabel Rocket_model_name;
	/// <summary>
	/// Rocket section headings; four are written (0 to 3).
	/// </summary>
	public UILabel[] r_Label;
	public UILabel r_Accuracy;	
	public UILabel r_Bullet;		
	public UILabel r_BreachingRadius;			
	public UILabel r_Power;				
	public UILabel r_Reload;			

	// 방공포 정보
	public UILabel AutoCannonName;
	/// <summary>
	/// Auto-cannon section headings; five are written (0 to 4).
	/// </summary>
	public UILabel[] a_Label;
	public UILabel a_Accuracy;	
	public UILabel a_Bullet;
	public UILabel a_Power;
	public UILabel a_RateofFire;
	public UILabel a_Reload;         

	public UITexture Plane_Texture;

	public UIScrollView scrollView;

	// ===============================================

	void OnEnable() {
		// Each time the popup opens, the scroll view returns to the top, the same as
		// SetScrollViewUp.
		scrollView.SetDragAmount(0, 0, false);
	}
	// ===============================================
	public void SetPlane() {

		// selectidx is a shop slot: it indexes shop_fighter and Store.planes, while FighterIndex
		// is the row in TableMgr.fighter.
		int idx = TableMgr.shop_fighter[StoreCtl.selectidx].FighterIndex;

		Plane_Texture.mainTexture =  TagMgr.Store.planes[StoreCtl.selectidx];

		 // 비행기 이름
		plane_name.text = TableMgr.fighter[idx].Model;

		 // 비행기 기본 능력
		int n = TableMgr.fighter[idx].Grade;

		// With Grade 3 and five sprites, sprites 0 to 2 turn gold and 3 to 4 dark; the colours are
		// divided by 255 because Color takes values from 0 to 1.
		for(int i = 0; i < p_Grande.Length;i  ++)
			p_Grande[i].color = i < n ? new Color(255f/255f,221/255f,87f/255f) : new Color(30f/255f,30f/255f,30f/255f);

		// A literal such as 028 is plain decimal 28 in C#; leading zeros do not change the id.
		p_Label[0].text = TableMgr.Text_UIGetText( p_Label[0],028);		// 내구력
		p_Label[1].text = TableMgr.Text_UIGetText( p_Label[1],035);		// 최대속도
		p_Label[2].text = TableMgr.Text_UIGetText( p_Label[2],029);		// 고도
		p_Label[3].text = TableMgr.Text_UIGetText( p_Label[3],030);		// 회전율

		p_hp.text = string.Format(format ,  TableMgr.fighter[idx].HP,TableMgr.fighter[idx].MaxHp);

		// The maximum here is MaxTopSpeed times 12, so a MaxTopSpeed of 25 shows as 300 km, while
		// the current value comes from TopSpeedUI.
		p_MaxSpeed.text =  string.Format("{0:n0} / {1:n0} km", TableMgr.fighter[idx].TopSpeedUI,(TableMgr.fighter[idx].MaxTopSpeed* 12));
		p_TurnRate.text =  TableMgr.fighter[idx].TurnRate.ToString("n0")+ " / S";

		// 총 정보
		GunName.text =  TableMgr.fighter[idx].GunModel;

		g_Label[0].text = TableMgr.Text_UIGetText( g_Label[0],215);			// 유효사거리
		// Text ids 089 and 216 are reused as headings in the gun, bomb, rocket and auto-cannon
		// sections.
		g_Label[1].text = TableMgr.Text_UIGetText( g_Label[1],089);			// 자동번호
		g_Label[2].text = TableMgr.Text_UIGetText( g_Label[2],216);			// 특수능력
		g_Label[3].text = TableMgr.Text_UIGetText( g_Label[3],217);			// 파괴력
		g_Label[4].text = TableMgr.Text_UIGetText( g_Label[4],087);			// 재장전

		g_Accuracy.text =  TableMgr.fighter[idx].BulletAccuracy.ToString("n0");
		g_Bullet.text =  string.Format(format,  TableMgr.fighter[idx].BulletLoad,TableMgr.fighter[idx].MaxBulletLoad);
		g_Power.text =  string.Format(format,  TableMgr.fighter[idx].BulletDPower,TableMgr.fighter[idx].MaxBulletDPower);
		g_RateofFire.text =  TableMgr.fighter[idx].RateOfFire.ToString("n0");
		g_Reload.text =  TableMgr.fighter[idx].BulletReloadTime.ToString("n0");

		// 폭탄 정보
		Bomb_model_name.text =  TableMgr.fighter[idx].BomModel ;

		b_Label[0].text = TableMgr.Text_UIGetText( b_Label[0],218);			// 폭격정확도
		b_Label[1].text = TableMgr.Text_UIGetText( b_Label[1],089);			// 자동번호
		b_Label[2].text = TableMgr.Text_UIGetText( b_Label[2],216);			// 특수능력
		b_Label[3].text = TableMgr.Text_UIGetText( b_Label[3],219);			// 폭파영역

		b_Accuracy.text =  TableMgr.fighter[idx].BombAccuracy.ToString("n0");
		// BombLoad is turned into a string before formatting, so {0:n0} has no further effect on
		// it; the string already carries the n0 form.
		b_Bomb.text =  string.Format(format,  TableMgr.fighter[idx].BombLoad.ToString("n0") ,TableMgr.fighter[idx].MaxBombLoad);
		b_BreachingRadius.text =  string.Format(format,  TableMgr.fighter[idx].BombDRadius,TableMgr.fighter[idx].MaxBombDRadius);
		b_Power.text =  string.Format(format,  TableMgr.fighter[idx].BombDPower,TableMgr.fighter[idx].MaxBombDPower);

		// 유도탄 정보
		Rocket_model_name.text =  TableMgr.fighter[idx].RocketModel;
		r_Label[0].text = TableMgr.Text_UIGetText( r_Label[0],220);			// 유도정확도
		r_Label[1].text = TableMgr.Text_UIGetText( r_Label[1],089);			// 자동번호
		r_Label[2].text = TableMgr.Text_UIGetText( r_Label[2],216);			// 특수능력
		r_Label[3].text = TableMgr.Text_UIGetText( r_Label[3],219);			// 폭파영역

		r_Accuracy.text =  TableMgr.fighter[idx].RocketAccuracy.ToString("n0");
		r_Bullet.text =  string.Format(format,  TableMgr.fighter[idx].RocketLoad,TableMgr.fighter[idx].MaxRocketLoad);
		r_BreachingRadius.text =  string.Format(format,  TableMgr.fighter[idx].RocketDRadius,TableMgr.fighter[idx].MaxRocketDRadius);
		r_Power.text =  string.Format(format,  TableMgr.fighter[idx].RocketDPower,TableMgr.fighter[idx].MaxRocketDPower);

		// 방공포 정보
		AutoCannonName.text =  TableMgr.fighter[idx].FireModel ;

		a_Label[0].text = TableMgr.Text_UIGetText( a_Label[0],221);			// 방공포정확도
		a_Label[1].text = TableMgr.Text_UIGetText( a_Label[1],089);			// 자동번호
		a_Label[2].text = TableMgr.Text_UIGetText( a_Label[2],216);			// 특수능력
		a_Label[3].text = TableMgr.Text_UIGetText( a_Label[3],217);			// 파괴력
		a_Label[4].text = TableMgr.Text_UIGetText( a_Label[4],087);			// 재장전

		a_Accuracy.text =  TableMgr.fighter[idx].FireAccuracy.ToString("n0");
		a_Bullet.text =  string.Format(format,  TableMgr.fighter[idx].FireLoad,TableMgr.fighter[idx].MaxFireLoad);
		a_Power.text =  string.Format(format,  TableMgr.fighter[idx].FireDPower,TableMgr.fighter[idx].MaxFireDPower);
		// Unlike the gun's rate of fire, the auto cannon's rate is shown as a value / max pair.
		a_RateofFire.text =  string.Format(format,  TableMgr.fighter[idx].FireRateOfFire,TableMgr.fighter[idx].MaxFireRateOfFire);
		a_Reload.text =  TableMgr.fighter[idx].FireReloadTime.ToString("n0");    

	}

	/// <summary>
	/// Rebuilds every label and string each frame.
	/// </summary>
	void LateUpdate () {
	
		SetPlane();
	
	}

	public void SetScrollViewUp() {
		// Drag amount (0, 0) places the scroll view at its start.
		scrollView.SetDragAmount(0f, 0f, false);
	
	}

	public void SetScrollViewDown() {
		// Drag amount (1, 1) places the scroll view at its end.
		scrollView.SetDragAmount(1f, 1f, false);
	}

}
