using UnityEngine;



/// <summary>
/// Static registry. Each component stores itself here in Awake or Start, so a field stays null
/// until then and holds the last instance that registered.
/// </summary>
public class TagMgr : Singleton<TagMgr>
{

    public static MainUIMgr			MainUIMgr;										//! MainUIMgr 참조
    public static GameUIMgr			GameUIMgr;										//! GameUIMgr 참조
    public static LoadingMgr		LoadingMgr;										//! LoadingMgr 참조
    public static SpotCtl			SpotCtl;										//! SpotCtl 참조
    public static TerrainCtl		TerrainCtl;										//! TerrainCtl 참조
    public static AimbarCtl			AimbarCtl;										//! AimbarCtl 참조
    public static GameMgr			GameMgr;										//! GameMgr 참조
    public static Camera			GameUICam;										//! GameUICam 참조

    public static BtnBomb			BtnBomb;										//! BtnBomb 참조
	public static BtnBoosterUp		BtnBoosterUp;									//! BtnBoosterUp 참조
	public static BtnDummy			BtnDummy;										//! BtnDummy 참조
    public static BtnGun			BtnGun;											//! BtnGun 참조
    public static BtnMissile		BtnMissile;										//! BtnMissile 참조
	public static BtnAutoCannon		BtnAutoCannon;									//! BtnAutoCannon 참조


	public static AirplaneCtl		AirplaneCtl = null;								//! Airplane 참조

	public static Ami				Ami;											//! Ami 참조
	public static AirPlaneHP		AirPlaneHP;										//! AirPlaneHP 참조
	public static MissionTimer		MissionTimer;									//! MissionTimer 참조
	public static MissionInfoCtl	MissionInfoCtl;									//! MissionInfoCtl 참조
    public static MissionClear		MissionClear;									//! MissionClear 참조
    public static Landing			Landing;										//! Landing 참조
	public static Map				Map;											//! Map 참조

	public static StorePivot		StorePivot;										//! StorePivot 참조
	public static CampChoice		CampChoice;										//! CampChoice 참조

	public static RankingCtl		RankingCtl;										//! RankingCtl 참조
	public static RankingNationCtl	RankingNationCtl;								//! RankingNationCtl 참조
	public static RankingNationMyCtl RankingNationMyCtl;							//! RankingNationMyCtl 참조


	public static MainPivot			MainPivot;										//! MainPivot

	public static Store				Store;											//! Store 참조
	public static StoreCtl			StoreCtl;										//! 상점
	public static MSCloudCtl		MSCloudCtl;										//! MS Cloud 환경 설정
	public static Profile			Profile;										//! Profile
	public static CustomCtl			CustomCtl;										//! CustomCtl
	public static Item_Popup		Item_Popup;										//! Item_Popup

	public static Lab				lab = null;										//! lab;
	public static Pause				Pause;											//! Pause

	private static CameraCtl		cameraCtl;										//! Camera controller
	private static TerrainMgr		terrainMgr;										//! TerrainMgr
	private static SpotMgr			spotMgr;										//! spot manager
	private static SoundMgr			soundMgr;										//! SoundMgr
	private static SkyBoxMgr		skyBoxMgr;										//! SkyBoxMgr
	private static NPCMgr			nPCMgr;											//! NPCMgr
	private static EtcMgr			etcMgr;											//! EtcMgr
	private static EffectMgr		effectMgr;										//! EffectMgr
	private static DropItemMgr		dropItemMgr;									//! DropItemMgr
	private static BulletMgr		bulletMgr;										//! BulletMgr
	private static AirplaneMgr		airplaneMgr;									//! AirplaneMgr

	public static NetworkMgr		NetworkMgr;										//! NetworkMgr

	public static bool				_MissionTest = false;							//! Mission 테스트
	public static ChooseReward		_ChooseReward = null;							// 기간제 보상 후보.


	/// <summary>
	/// Tag checks are exact, case-sensitive string matches and must equal the tags set on the
	/// objects.
	/// </summary>
	public static bool isTerrain( string tn )										// 지형지물? tag / 참조 : TerrainCtl.cs
	{
		return "Terrain" == tn;
	}


	public static bool isNPC( string tn )											// 적 tag    / 참조 : NPCMgr.cs
	{
		return "NPCCtl" == tn;
	}
	
	
	public static bool isAirplane( string tn )										// 자기 tag  / 참조 : AirplaneCtl.cs
	{
		return "AirplaneCtl" == tn;
	}
	
	
	public static bool isDropItem( string tn )										// 드롭아이템? tag  / 참조 : DropItemCtl.cs
	{
		return "DropItemCtl" == tn;
	}
	
	
	public static bool isBullet( string tn )										// 총알? tag        / 참조 : BulletMgr.cs
	{
		return "BulletCtl" == tn;
	}


	public static bool isFence( string tn )											// 지형지물 담장? tag / 참조 : EnvFence.prefab
	{
		return "Fence" == tn;
	}
		
		
	public static bool isGround( string tn )										// 지형지물 산악평원? tag
	{
		return "Ground" == tn;
	}



	//------------//
	#region Singleton
	public static CameraCtl CameraCtl												// Camera			컨트롤러
	{
		get
		{
			// Unity's == null is also true for a destroyed component, so a lost camera is searched
			// for again. If none is found, the search repeats on every access.
			if (cameraCtl == null)
			{
				GameObject go = GameObject.FindGameObjectWithTag("aniPosCam");
				
				if (go)
				{
					cameraCtl = go.GetComponent<CameraCtl>();
				}
				Debug.Log("TerrainMgr Set Instance!");
			}
			
			return cameraCtl;
		}
	}
	public static TerrainMgr TerrainMgr												// TerrainMgr		컨트롤러
	{
		get
		{
			if( terrainMgr == null )
			{
				// Fetched once through SingletonGO2 on first access and cached after that.
				terrainMgr = SingletonGO2<TerrainMgr>.Instance;
			}
			
			return terrainMgr;
		}
	}

	public static SpotMgr SpotMgr													// SpotMgr			컨트롤러
	{
		get
		{
			if( spotMgr == null )
			{
				spotMgr = SingletonGO2<SpotMgr>.Instance;
			}
			
			return spotMgr;
		}
	}

	public static SoundMgr SoundMgr													// SoundMgr			컨트롤러
	{
		get
		{
			if( soundMgr == null )
			{
				soundMgr = SingletonGO2<SoundMgr>.Instance;
			}
			
			return soundMgr;
		}
	}

	public static SkyBoxMgr SkyBoxMgr												// SkyBoxMgr		컨트롤러
	{
		get
		{
			if( skyBoxMgr == null )
			{
				// Uses SingletonGO, unlike the other managers, which use SingletonGO2.
				skyBoxMgr = SingletonGO<SkyBoxMgr>.Instance;
			}
			
			return skyBoxMgr;
		}
	}

	public static NPCMgr NPCMgr														// NPCMgr			컨트롤러
	{
		get
		{
			if( nPCMgr == null )
			{
				nPCMgr = SingletonGO2<NPCMgr>.Instance;
			}
			
			return nPCMgr;
		}
	}

	public static EtcMgr EtcMgr														// EtcMgr			컨트롤러
	{
		get
		{
			if( etcMgr == null )
			{
				etcMgr = SingletonGO2<EtcMgr>.Instance;
			}
			
			return etcMgr;
		}
	}

	public static EffectMgr EffectMgr												// EffectMgr		컨트롤러
	{
		get
		{
			if( effectMgr == null )
			{
				effectMgr = SingletonGO2<EffectMgr>.Instance;
			}
			
			return effectMgr;
		}
	}

	public static DropItemMgr DropItemMgr											// DropItemMgr		컨트롤러
	{
		get
		{
			if( dropItemMgr == null )
			{
				dropItemMgr = SingletonGO2<DropItemMgr>.Instance;
			}
			
			return dropItemMgr;
		}
	}

	public static BulletMgr BulletMgr												// BulletMgr		컨트롤러
	{
		get
		{
			if( bulletMgr == null )
			{
				bulletMgr = SingletonGO2<BulletMgr>.Instance;
			}
			
			return bulletMgr;
		}
	}

	public static AirplaneMgr AirplaneMgr											// AirplaneMgr		컨트롤러
	{
		get
		{
			if( airplaneMgr == null )
			{
				airplaneMgr = SingletonGO2<AirplaneMgr>.Instance;
			}
			
			return airplaneMgr;
		}
	}
	#endregion
	
}
