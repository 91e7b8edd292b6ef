/*
 * Drives the lobby scene: it switches which lobby pages and their backgrounds are active, treats
 * the Escape key as a back button, sells gold, M money and airplanes, and shows the daily package
 * offer and the rewarded-ad cooldown. Start registers the instance in TagMgr, loads the tables and
 * runs Loading, which reopens the page named by the static state field, so the lobby can come back
 * on that page after a scene change. The *_SetActive helpers toggle pages, and each *_Go* method
 * hides one page and then shows another. The buy methods set WaitPopup.state to the purchase kind,
 * update the user totals and call BuyResult. BuyResult saves, pops and destroys the top popup
 * pushed by CreateWaitPopup, then shows a result popup chosen by that state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

//! 로비의 모든 것.
/// 로비의 모든 작동 방식은 여기서 정의.
/// 메인, 스토어, 에피소드, 미션, 영구커스텀, 일시커스텀, 랭크, 은행, 설정, 옵션, 프로필, 미션 정보창 등 세분화된 페이지 존재.
public class MainUIMgr : MonoBehaviour 
{
	/// <summary>
	/// Pages that Loading can restore from the static state field; the store, option, rank and
	/// other pages are not tracked here.
	/// </summary>
	public enum STATE
	{
		Main, //! 로비의 메인 페이지.
		MissionInfo, //! 미션 정보창
		MissionEp, //! 에피소드 선택
		Custom, //! 일시커스텀
	}
	/// <summary>
	/// Static, so it keeps its value across scene loads; MissionEp_GoMissionInfo,
	/// MissionEp_GoCustomMission and SetState write it, and Loading reads it.
	/// </summary>
	public static STATE state = STATE.Main; //! 어떤 페이지 인지 저장.
	public GameObject main; //! 메인 페이지.
	/// <summary>
	/// Shown by Main_SetActive(true) whenever Constant.Instance.isNewVersion is set.
	/// </summary>
	public GameObject PleaseUpdateNewVersion;
	public GameObject mission; //! 에피소드 페이지.
	public GameObject mission_info; //! 미션 정보창.
	public GameObject mission_ep; //! 에피소드 페이지.
	public GameObject custom_mission; //! 일시 커스텀 페이지.
	public GameObject store_01; //! 스토어 첫 화면.
	public GameObject store_02; //! 코인 or 캐쉬 구매 페이지.
	public GameObject UIGrid_G; //! 캐쉬 / 코인 창에서 왼쪽 그리드.
	public GameObject UIGrid_M; //! 캐쉬 / 코인 창에서 오른쪽 그리드.
	public GameObject option; //! 설정 / 유저 셋팅 페이지.
	public GameObject Profile; //! 프로필 페이지.
	public GameObject Rank; //! 랭크 페이지.
	public GameObject lab; //! 은행 페이지.
	public GameObject quest;
	public GameObject allRank;
	public GameObject campChoice;
	public GameObject choice_camp_pop;
	public GameObject SMGO;
	
	public GameObject _Popup; //! 뜰 팝업 프리팹 오브젝트.
	public GameObject _WaitPopup; //! 뜰 팝업 프리팹 오브젝트.
	[System.NonSerialized]
	public static bool isTutorial = false; //! 튜토리얼 여부.
	public GameObject UIRoot3D;
	public GameObject mainpivot; //! 메인 페이지 피봇.
	public GameObject w1_b_lobbybackground; //! 메인 페이지 배경.
	public GameObject storepivot; //! 스토어 페이지 피봇.
	public GameObject w1_b_shopbackground; //! 스토어 페이지 배경.
	/// <summary>
	/// Parent of every popup made by CreatePopup and CreateWaitPopup, which reset each one to zero
	/// local position, identity rotation and unit scale under it.
	/// </summary>
	public Transform Anchor;

	public UITexture userImgTexture;
	public UISprite userImgSprite;
	public UILabel tutorialLable;

	/// <summary>
	/// LateUpdate uses indices 0 and 1 of both _ADCoolTime and _CoolTime, so each array needs at
	/// least two elements.
	/// </summary>
	public GameObject[] _ADCoolTime;
	public UILabel[] _CoolTime;
	public UILabel FreeBtn;
	public UILabel _Packagebox;
	
	void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus)
		{
		}
	}
	void Awake()
	{
		
	}
	
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;      
		Application.targetFrameRate = 30;
		
		// OnADFinished reaches this instance through TagMgr.MainUIMgr, so the registration happens
		// before anything else here.
		TagMgr.MainUIMgr = this;
		// Tables are loaded before Loading and CheckPackage run, because CheckPackage reads
		// TableMgr.package_Info.
		TableMgr.LoadAll();
		StartCoroutine(Loading());
		
		// For userGroup 0, Loading opens the camp choice instead and no package offer is made.
		if(Constant.Instance.userGroup != 0)
		{
			CheckPackage();
		}
	}
	
	/// <summary>
	/// Holds the exit popup from LateUpdate, so a second Escape can destroy it.
	/// </summary>
	private GameObject exitPopup;
	private bool createError;
	
	public void DeletePopup()
	{
		
	}
	
	public void ClickAD()
	{
		SupersonicManager.Instance.ShowRewardedVideo (0);
	}
	
	/// <summary>
	/// Grants 2 gold and 0 M money, saves the encrypted tables and then shows popup 28.
	/// </summary>
	public void OnADFinished(bool _OnFinished)
	{
		int ADgold;
		int ADM;
		
		ADgold = 2;
		ADM = 0;
		
		// UpdateUser takes the BP, M money and gold totals in that order, so each caller passes
		// the values it does not change straight through.
		Constant.Instance.UpdateUser (Constant.Instance.userBP.Self, Constant.Instance.userM.Self + ADM, Constant.Instance.userGold.Self + ADgold);
		
		TableMgr.SaveForEncrypt (true);

		TagMgr.MainUIMgr.CreatePopup (28);
	}
	
	public void ClickMoreGame()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=JallaVio");
	}
	
	/// <summary>
	/// When not logged in, FB.Init runs with Login as its callback, and Login asks for read
	/// permissions; when already logged in, the Facebook box is shown at once.
	/// </summary>
	public void ClickFacebook()
	{
		if (FB.IsLoggedIn == false)
		{
			FB.Init(Login);
		}
		else
		{
			FacebookBox.Instance.Visible(true);
		}
	}
	
	private void Login()
	{
		if (FB.IsLoggedIn == false)
		{
			var perms = new List<string>(){"email","public_profile","user_friends" };
			FB.LogInWithReadPermissions(perms, Facebook_AuthBack);
		}
		else
		{
			FacebookBox.Instance.Visible(true);
		}
	}
	
	/// <summary>
	/// On success it stores the login type and user id in PlayerPrefs and saves them, resets the
	/// tables, reloads prefs and deletes the local save. It then destroys the network manager and
	/// clears TagMgr.NetworkMgr before it reloads the menu through the loading scene. On failure it
	/// only shows a debug text.
	/// </summary>
	private void Facebook_AuthBack (IResult result)
	{
		if (FB.IsLoggedIn)
		{
			DebugManager.Instance.SetText("Log in");

			PlayerPrefs.SetString("Type", "Facebook");
			PlayerPrefs.SetString("ID", AccessToken.CurrentAccessToken.UserId);
			PlayerPrefs.Save();

			TableMgr.SetDefault();
			
			PrefsMgr.LoadPrefs ();

			TableMgr.DeleteLocalSave ();
			
			Destroy (TagMgr.NetworkMgr.gameObject);
			TagMgr.NetworkMgr = null;

			LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
			UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
		}
		else
		{
			DebugManager.Instance.SetText("Failed");
		}
	}
	
	/// <summary>
	/// Compares the stored month and day with today. The first visit on a new day stores the date
	/// and opens the package window on page 12. Later visits that day may open page 0 by chance.
	/// _Prob is 0–99, so with userGroup 1, LastSelMission 2 and a probability of 30 in row 6, rolls
	/// 0–30 show the window, 31 chances in 100.
	/// </summary>
	private void CheckPackage()
	{
		int _Prob = UnityEngine.Random.Range (0, 100);
		
		TableMgr.PackageMonth = PlayerPrefs.GetInt ("PackageMonth");
		TableMgr.PackageDay = PlayerPrefs.GetInt ("PackageDay");
		
		if( TableMgr.PackageMonth != System.DateTime.Now.Month || TableMgr.PackageDay != System.DateTime.Now.Day )
		{
			TableMgr.PackageMonth = System.DateTime.Now.Month;
			TableMgr.PackageDay = System.DateTime.Now.Day;
			
			PlayerPrefs.SetInt ("PackageMonth", TableMgr.PackageMonth);
			PlayerPrefs.SetInt ("PackageDay", TableMgr.PackageDay);
			
			Package.Instance.SetList ();
			Package.Instance.SetPage (12);
			Package.Instance.Visible (true);
		}
		else
		{
			// Only LastSelMission 0–3 can trigger the chance offer; -1, which the tutorial sets,
			// or any other value shows nothing.
			switch (TableMgr.LastSelMission)
			{
			case 0: case 1: case 2: case 3:
				// Groups other than 1 read package_Info rows 0–3; group 1 reads rows 4–7.
				if(Constant.Instance.userGroup != 1)
				{
					if (_Prob <= TableMgr.package_Info [TableMgr.LastSelMission].probability)
					{
						Package.Instance.SetList ();
						Package.Instance.SetPage (0);
						Package.Instance.Visible (true);
					}
				}
				else if (_Prob <= TableMgr.package_Info [TableMgr.LastSelMission + 4].probability)
				{
					Package.Instance.SetList ();
					Package.Instance.SetPage (0);
					Package.Instance.Visible (true);
				}
				break;
			}
		}
	}
	
	public void Click_Package()
	{
		Package.Instance.SetList ();
		Package.Instance.SetPage (0);
		Package.Instance.Visible (true);
	}
	
	public static void SetState( STATE s )
	{
		state = s;
	}
	
	//! 로비 UI 팝업 생성.
	/// 기본 프리팹 포함 팝업 UI를 생성후 팝업 아이디, 팝업 팝업 정보를 입력해줌.
	/// \param popupidx 팝업 입력 창.
	/// \param args 팝업 내용.
	public GameObject CreatePopup(int popupidx, params object[] args)
	{
		GameObject pop = (GameObject)Instantiate( _Popup );
		pop.transform.parent = Anchor;
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localRotation = Quaternion.identity;
		pop.transform.localScale = Vector3.one;
		// While the exit popup is up, new popups get panel depth 1000 so they draw above it.
		if(WaitPopup.state == WaitPopup.STATE.Exit)
		{
			pop.GetComponent<UIPanel>().depth = 1000;
		}
		
		Popup pScript = pop.GetComponent<Popup>();
		pScript.SetPopup( popupidx, args );
		
		return pop;
	}
	
	public GameObject CreatePopup(string str)
	{
		GameObject pop = (GameObject)Instantiate( _Popup );
		pop.transform.parent = Anchor;
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localRotation = Quaternion.identity;
		pop.transform.localScale = Vector3.one;
		if(WaitPopup.state == WaitPopup.STATE.Exit)
		{
			pop.GetComponent<UIPanel>().depth = 1000;
		}
		
		Popup pScript = pop.GetComponent<Popup>();
		// SetText is called after SetPopup(0), so the given string is applied last.
		pScript.SetPopup( 0 );
		pScript.SetText(str);
		
		return pop;
	}
	
	/// <summary>
	/// Each pushed wait popup is later popped and destroyed by BuyResult, one per call.
	/// </summary>
	public void CreateWaitPopup()
	{
		GameObject pop = (GameObject)Instantiate( _WaitPopup );
		pop.transform.parent = Anchor;
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localRotation = Quaternion.identity;
		pop.transform.localScale = Vector3.one;
		
		waitPopup.Push(pop);
	}
	[System.NonSerialized]
	public Stack waitPopup = new Stack();
	
	public void GetGold()
	{
		// The gold amount comes from the consumable item that the selected shop_exchange row
		// points to, and no price is taken here.
		int gold = TableMgr.item_consumable[ TableMgr.shop_exchange[StoreCtl.selectidx].ItemIndex ].Gold;
		
		WaitPopup.state = WaitPopup.STATE.Gold;
		Constant.Instance.UpdateUser (Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self + gold);
		BuyResult ();
	}
	
	public void GetMMoney()
	{	
		// Money rows sit 6 after the gold rows in shop_exchange, so selectidx 2 reads row 8 for
		// both the gold price and the item.
		int gold = TableMgr.shop_exchange[StoreCtl.selectidx + 6].Price_Gold;
		int mm = TableMgr.item_consumable[ TableMgr.shop_exchange[StoreCtl.selectidx + 6].ItemIndex ].Mmoney;
		
		// Without enough gold, popup 3 is shown and nothing changes.
		if(Constant.Instance.userGold.Self >= gold)
		{
			CreateWaitPopup();
			WaitPopup.state = WaitPopup.STATE.MMoney;
			Constant.Instance.UpdateUser (Constant.Instance.userBP.Self, Constant.Instance.userM.Self + mm, Constant.Instance.userGold.Self - gold);
			BuyResult ();
		}
		else
		{
			CreatePopup(3);
		}
	}

	public void GetAirplane()
	{
		int gold = 0;
		int cash = 0;
		
		int i = TableMgr.shop_fighter[StoreCtl.selectidx].FighterIndex;

		// i is the fighter's position in the user's airplane data; only an 'X' there lets the
		// purchase go on, and any other value returns with no popup.
		if (Constant.Instance.userAirplaneIdx[i] != 'X')
		{
			return;
		}

		// A positive Price_Gold makes this a gold purchase; otherwise Price_M is charged in M
		// money. A shortfall shows popup 3 for gold or popup 4 for M money.
		if (TableMgr.shop_fighter [StoreCtl.selectidx].Price_Gold > 0)
		{		
			gold = TableMgr.shop_fighter[StoreCtl.selectidx].Price_Gold;

			if (Constant.Instance.userGold.Self >= gold)
			{
				CreateWaitPopup ();
				WaitPopup.state = WaitPopup.STATE.Airplane;
				Constant.Instance.UpdateUser (Constant.Instance.userBP.Self, Constant.Instance.userM.Self , Constant.Instance.userGold.Self - gold);
				Constant.Instance.UdateUserAir(i, true);
				BuyResult ();
			}
			else
			{
				CreatePopup (3);
			}
		}
		else
		{
			cash = TableMgr.shop_fighter[StoreCtl.selectidx].Price_M;

			if (Constant.Instance.userM.Self >= cash)
			{
				CreateWaitPopup ();
				WaitPopup.state = WaitPopup.STATE.Airplane;
				Constant.Instance.UpdateUser (Constant.Instance.userBP.Self, Constant.Instance.userM.Self - cash , Constant.Instance.userGold.Self);
				Constant.Instance.UdateUserAir(i, true);
				BuyResult ();
			}
			else
			{
				CreatePopup (4);
			}
		}
	}
	
	public void AirplaneBuy()
	{
		GetAirplane();
	}
	
	public void GoPleaseUpdateNewVersion()
	{
		WaitPopup.state = WaitPopup.STATE.GoogleUpdate;
		CreatePopup (18);
	}

	/// <summary>
	/// Saves before it pops the wait popup, then picks the result by WaitPopup.state: popup 20 for
	/// gold or M money, and for an airplane a MainPivot reset and then popup 5. AddFreeGold and
	/// None show nothing.
	/// </summary>
	private void BuyResult()
	{
		TableMgr.SaveForEncrypt (true);
		
		Destroy((GameObject)waitPopup.Pop() );
		switch( WaitPopup.state )
		{
		case WaitPopup.STATE.Gold:
			CreatePopup(20);
			break;
		case WaitPopup.STATE.MMoney:
			CreatePopup(20);
			break;
		case WaitPopup.STATE.Airplane:
			TagMgr.MainPivot.ReSet();
			CreatePopup (5);
			break;
		case WaitPopup.STATE.AddFreeGold:
			break;
		case WaitPopup.STATE.None:
			break;
		}
	}
	
	/// <summary>
	/// Runs every frame: refreshes three localized labels, updates the ad cooldown overlays,
	/// handles Escape as back, and sets the user image sprite name from Constant.Instance.userLan.
	/// </summary>
	void LateUpdate()
	{
		tutorialLable.text = TableMgr.Text_UIGetText (tutorialLable, 103);
		FreeBtn.text = TableMgr.Text_UIGetText (FreeBtn, 17);
		_Packagebox.text = TableMgr.Text_UIGetText (_Packagebox, 239);

		// The overlays hide only when a rewarded video is ready and the timestamp has passed
		// PrefsMgr._ShowAD; until then they show the remaining time, so _ShowAD 1000 and a
		// timestamp of 940 pass 60 to TableMgr.GetTime.
		if (Supersonic.Agent.isRewardedVideoAvailable ())
		{
			if (TableMgr.GetTimestamp () > PrefsMgr._ShowAD )
			{
				_ADCoolTime [0].SetActive (false);
				_ADCoolTime [1].SetActive (false);
			}
			else
			{
				_ADCoolTime [0].SetActive (true);
				_ADCoolTime [1].SetActive (true);
				_CoolTime [0].text = TableMgr.GetTime (PrefsMgr._ShowAD - TableMgr.GetTimestamp ());
				_CoolTime [1].text = TableMgr.GetTime (PrefsMgr._ShowAD - TableMgr.GetTimestamp ());
			}
		}
		else
		{
			_ADCoolTime [0].SetActive (true);
			_ADCoolTime [1].SetActive (true);
		}
		
		// Escape acts only in the None or Exit wait state. In None, only the first open window in
		// this order is handled, so the Facebook, package, quest and pad windows come before any
		// page.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if(WaitPopup.state == WaitPopup.STATE.None)
			{
				bool isexit = false;
				
				if(FacebookBox.Instance._Visible.activeSelf == true)
				{
					FacebookBox.Instance.Click_Close();
				}
				else if(Package.Instance._Visible.activeSelf == true)
				{
					// Closing the package window this way also asks to exit.
					Package.Instance.Click_Submit ();
					isexit = true;
				}
				else if(Quest.Instance._Visible.activeSelf == true)
				{
					Quest.Instance.Click_Submit ();
				}
				else if(VirtualPADSetting.Instance._Visible.activeSelf == true)
				{
					VirtualPADSetting.Instance.Click_Submit ();
				}
				else if(campChoice.activeSelf == true)
				{
					// Group 0 cannot go back from the camp choice to the lobby, so Escape offers
					// exit instead.
					if (Constant.Instance.userGroup == 0)
					{
						isexit = true;
					}
					else
					{
						CampChoice_SetActive (false);
					}
				}
				else if(main.activeSelf == true)
				{
					isexit = true;
				}
				else if(mission.activeSelf == true && mission_ep.activeSelf == true)
				{
					MissionEp_GoMain();
				}
				else if(mission.activeSelf == true && mission_info.activeSelf == true)
				{
					MissionInfo_GoEp();
				}
				else if(custom_mission.activeSelf == true)
				{
					CustomMission_GoMissionEp();
				}
				else if(store_01.activeSelf == true)
				{
					Store_SetActive(false);
					Main_SetActive(true);
				}
				else if(store_02.activeSelf == true)
				{
					store_02.SetActive(false);
					Main_SetActive(true);
				}
				else if(option.activeSelf == true)
				{
					Option_GoMain();
				}
				else if(Profile.activeSelf == true && TagMgr.Profile.InputNickName.activeSelf == false)
				{
					Profile_GoMain();
				}
				else if(Rank.activeSelf == true)
				{
					Rank_GoMain();
				}
				else if(lab.activeSelf == true)
				{
					Lab_GoMain();
				}
				else if(quest.activeSelf == true)
				{
					Quest_GoMain();
				}
				
				// Exit is set before popup 19 is made, so CreatePopup gives it depth 1000 and the
				// next Escape takes the Exit branch that destroys it.
				if(isexit == true)
				{
					WaitPopup.state = WaitPopup.STATE.Exit;
					exitPopup = CreatePopup(19);
				}
			}
			else if(WaitPopup.state == WaitPopup.STATE.Exit)
			{
				DestroyObject(exitPopup);
				WaitPopup.state = WaitPopup.STATE.None;
			}
		}
		
		userImgSprite.spriteName = Constant.Instance.userLan;
	}
	
	/// <summary>
	/// Marks tutorial mode and sets LastSelMission to -1, which stops CheckPackage's chance offer
	/// later. It picks the tutorial scene for userGroup 1 or 2 and then loads the loading scene;
	/// other groups keep whatever LoadingMgr.sceneName already holds.
	/// </summary>
	public void Statr_GameScene_Tutorial ()
	{
		TableMgr.LastSelMission = -1;
		isTutorial = true;

		if (Constant.Instance.userGroup == 1)
		{
			LoadingMgr.sceneName = LoadingMgr.SCENE_C_TUTORIAL;
		}
		else if (Constant.Instance.userGroup == 2)
		{
			LoadingMgr.sceneName = LoadingMgr.SCENE_A_TUTORIAL;
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
	}
	
	/// <summary>
	/// Destroys a leftover loading UI root and waits one frame before touching pages. In debug
	/// builds without an AirplaneMgr it sends the game back through the loading scene to the menu.
	/// It then restores the camp popup or the saved page and starts the lobby music.
	/// </summary>
	IEnumerator Loading ()
	{
		if (TagMgr.LoadingMgr != null)
		{
			DestroyObject(TagMgr.LoadingMgr.transform.parent.gameObject);
			TagMgr.LoadingMgr = null;
			yield return new WaitForEndOfFrame();
		}

		if (UnityEngine.Debug.isDebugBuild)
		{
			if (TagMgr.AirplaneMgr == null)
			{
				LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
				Application.LoadLevel ("LoadingUIScene");
			}
		}
		
		// _Camp 1 shows the camp popup over the main page; Choice_Camp_Pop_OK or opening the camp
		// choice stores 2 and hides it.
		if(PrefsMgr._Camp == 1 )
		{
			Main_SetActive(true);
			choice_camp_pop.SetActive(true);
		}
		else
		{
			switch( state )
			{
			case STATE.Main:
				Main_SetActive( true );
				break;
				
			case STATE.MissionInfo:
				MissionEp_SetActive( false );
				MissionInfo_SetActive( true );
				Main_SetActive( false );
				break;
				
			case STATE.MissionEp:
				Main_SetActive( false );
				MissionInfo_SetActive( false );
				MissionEp_SetActive( true );
				CustomMission_SetActive( false );
				Store_SetActive( false );
				break;
			case STATE.Custom:
				CustomMission_SetActive(true);
				Main_SetActive( false );
				break;
			}
		}
		
		if( TagMgr.SoundMgr != null )
		{
			TagMgr.SoundMgr.PlaySoundBGMLoby();
		}
		
		// Runs after the page restore, so group 0 users see the camp choice on top of it.
		if (Constant.Instance.userGroup == 0)
		{
			CampChoice_SetActive (true);
		}
	}
	
	/// <summary>
	/// MissionInfo is skipped when TagMgr.MissionInfoCtl is null. Coin, Cash and Option call AllOff
	/// only when shown, so the false calls here do not loop back.
	/// </summary>
	public void AllOff()
	{
		Main_SetActive( false );
		if (TagMgr.MissionInfoCtl != null)
		{
			MissionInfo_SetActive( false );
		}
		MissionEp_SetActive( false );
		mission.SetActive( false );
		CustomMission_SetActive( false );
		Store_SetActive( false );
		Coin_SetActive( false );
		Cash_SetActive( false );
		Option_SetActive( false );
		Profile_SetActive( false );
		Rank_SetActive( false );
		Lab_SetActive( false );
		CampChoice_SetActive (false);
	}
	
	public void Main_SetActive( bool b )
	{
		// The quest window is hidden whether main is shown or hidden.
		Quest.Instance.Visible (false);
		main.SetActive( b );
		mainpivot.SetActive( b );
		w1_b_lobbybackground.SetActive( b );
		if( b == true )
		{
			TagMgr.MSCloudCtl.SetCloudColor(true);

			if (Constant.Instance.isNewVersion)
			{
				PleaseUpdateNewVersion.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// mission is the parent shared with MissionEp_SetActive, so hiding either page turns it off;
	/// callers hide first and show second, or the new page would end up under an inactive parent.
	/// </summary>
	public void MissionInfo_SetActive( bool b )
	{
		mission.SetActive( b );
		mission_info.SetActive( b );
	}
	
	public void MissionEp_SetActive( bool b )
	{
		mission.SetActive( b );
		mission_ep.SetActive( b );
	}
	
	public void CustomMission_SetActive( bool b )
	{
		custom_mission.SetActive( b );
	}
	
	/// <summary>
	/// Showing the store sets the cloud color to false; hiding it leaves the color alone until
	/// Main_SetActive(true) sets it back.
	/// </summary>
	public void Store_SetActive( bool b )
	{
		w1_b_shopbackground.SetActive( b );
		storepivot.SetActive( b );
		store_01.SetActive( b );
		if( b == true )
		{
			TagMgr.MSCloudCtl.SetCloudColor(false);
		}
	}
	
	/// <summary>
	/// The bank page reuses the shop background and the main pivot.
	/// </summary>
	public void Lab_SetActive( bool b )
	{
		w1_b_shopbackground.SetActive( b );
		mainpivot.SetActive( b );
		lab.SetActive( b );
		if( b == true )
		{
			TagMgr.MSCloudCtl.SetCloudColor(false);
		}
	}
	
	/// <summary>
	/// Coin and Cash share store_02; Main_GoCoin and Main_GoCash choose which grid shows after this
	/// call.
	/// </summary>
	public void Coin_SetActive( bool b )
	{
		if( b == true )
		{
			AllOff();
		}
		store_02.SetActive( b );
	}
	
	public void Cash_SetActive( bool b )
	{
		if( b == true )
		{
			AllOff();
		}
		store_02.SetActive( b );
	}
	
	public void Option_SetActive( bool b )
	{
		if( b == true )
		{
			AllOff();
		}
		option.SetActive( b );
	}
	
	public void Profile_SetActive( bool b )
	{
		Profile.SetActive( b );
	}
	
	public void Rank_SetActive( bool b )
	{
		Rank.SetActive( b );
	}
	
	public void Quest_SetActive( bool b )
	{
		quest.SetActive( b );
	}
	
	public void Choice_Camp_Pop_OK()
	{
		PrefsMgr.SetCamp (2);
		choice_camp_pop.SetActive (false);
	}
	
	/// <summary>
	/// Whenever TagMgr.CampChoice exists, it is set up for group 0 or not, even when hiding.
	/// Opening it while the camp popup is up stores camp 2 and closes the popup, as
	/// Choice_Camp_Pop_OK does.
	/// </summary>
	public void CampChoice_SetActive (bool b)
	{
		campChoice.SetActive (b);
		if (TagMgr.CampChoice != null)
		{
			if (Constant.Instance.userGroup == 0)
			{
				TagMgr.CampChoice.SetCmapChoice(true);
			}
			else
			{
				TagMgr.CampChoice.SetCmapChoice(false);
			}
		}
		
		if (b == true && choice_camp_pop.activeSelf == true)
		{
			PrefsMgr.SetCamp (2);
			choice_camp_pop.SetActive (false);
		}
	}
	
	public void Main_GoMissionEp()
	{
		Main_SetActive( false );
		MissionEp_SetActive( true );
	}
	
	public void Main_GoStore()
	{
		Main_SetActive( false );
		Store_SetActive( true );
	}
	
	public void Main_GoCoin()
	{
		Main_SetActive( false );
		Coin_SetActive( true );
		UIGrid_G.SetActive(false);
		UIGrid_M.SetActive(true);
	}
	
	public void Main_GoCash()
	{
		Main_SetActive( false );
		Cash_SetActive( true );
		UIGrid_G.SetActive(true);
		UIGrid_M.SetActive(false);
	}
	
	public void Main_GoOption()
	{
		Main_SetActive( false );
		Option_SetActive( true );
	}
	
	public void Main_GoProfile()
	{
		Main_SetActive( false );
		Profile_SetActive( true );
	}
	
	public void Main_GoLab()
	{
		Main_SetActive( false );
		Lab_SetActive( true );
	}
	
	public void Main_GoCallHome()
	{
		if(Debug.isDebugBuild) 
		{
			Debug.Log("Main_GoCallHome");
		}
	}
	
	public void Main_GoCallMarket()
	{
	}
	
	public void Main_GoCampChoice ()
	{
		CampChoice_SetActive (true);
	}
	
	public void Main_Left()
	{
		TagMgr.MainPivot.SetLeft();
	}
	
	public void Main_Right()
	{
		TagMgr.MainPivot.SetRight();
	}
	
	public void MissionEp_GoMain()
	{
		MissionEp_SetActive( false );
		Main_SetActive( true );
	}
	
	public void MissionEp_GoMissionInfo()
	{
		state = STATE.MissionInfo;
		MissionEp_SetActive( false );
		MissionInfo_SetActive( true );
	}
	
	public void MissionEp_GoCustomMission()
	{
		state = STATE.Custom;
		MissionEp_SetActive( false );
		CustomMission_SetActive( true );
		TagMgr.CustomCtl.Init ();
	}
	
	public void MissionInfo_GoEp()
	{
		MissionInfo_SetActive( false );
		MissionEp_SetActive( true );
	}
	
	public void MissionInfo_StartMission()
	{
		// Starts only when the selected slot's missionIdx is above -1. It stores the episode in
		// LastSelMission, which CheckPackage reads on return, and clears the custom mission flag
		// before it loads the game scene.
		if (EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] > -1)
		{
			GoogleAnalyticsManager.Instance.googleAnalytics.LogEvent("Mission", "Mission", "Mission", MissionInfoCtl.mSelectIdx);
			TableMgr.LastSelMission = EpisodeCtl.selectIdx;
			CustomOnClick.isCustomMission = false;
			LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
			UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
		}
	}
	
	public void CustomMission_GoMissionEp()
	{
		CustomMission_SetActive( false );
		MissionEp_SetActive( true );
	}
	
	public void Store_GoMain()
	{
		Store_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Coin_GoMain()
	{
		Coin_SetActive( false );
		Cash_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Cash_GoMain()
	{
		Cash_SetActive( false );
		Coin_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Option_GoMain()
	{
		Option_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Profile_GoMain()
	{
		Profile_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Lab_GoMain()
	{
		Lab_SetActive( false );
		Main_SetActive( true );
	}
	
	/// <summary>
	/// Main_SetActive hides the quest window, so showing main is enough.
	/// </summary>
	public void Quest_GoMain()
	{
		Main_SetActive( true );
	}
	
	public void Main_GoQuest()
	{
		Main_SetActive( false );
		Quest.Instance.Visible (true);
	}
	
	public void Rank_GoMain()
	{
		allRank.SetActive( false );
		Rank_SetActive( false );
		Main_SetActive( true );
	}
	
	public void Rank_GoAllRank()
	{
		allRank.SetActive( true );
		TagMgr.NetworkMgr.SelectUserRanking();
	}
	
	/// <summary>
	/// Acts only from the main page: it opens the rank page and the all-rank list and asks
	/// NetworkMgr for the user ranking.
	/// </summary>
	public void Main_GoRank()
	{
		if( main.activeSelf == true )
		{
			Main_SetActive( false );
			Rank_SetActive( true );
			allRank.SetActive( true );
			TagMgr.NetworkMgr.SelectUserRanking();
		}
	}
}
