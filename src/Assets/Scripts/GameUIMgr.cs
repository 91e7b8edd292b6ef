/*
 * Drives the in-game UI of a flight-combat scene: it switches panels (pause, landing, reward,
 * store, gyro setup, touch-to-start), sets Time.timeScale to 0 or 1 as they open and close, and
 * forwards button presses to the airplane controller reached through TagMgr. Purchases push a wait
 * popup onto waitPopup and record their kind in WaitPopup.state. They then update the user's
 * balances, and BuyResult saves, pops and destroys that popup and shows a result popup. Start must
 * run before the rest: it registers the instance in TagMgr.GameUIMgr, finds the camera and caches
 * the kill-counter tweens. The static addItemConsumableInofIdx is -1 when no item popup is
 * pending; this gates pausing on focus loss and selects the item CreatePopupIngame shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 인게임UI매니져
/// Pause, LandingZone, Coin
/// </summary>
public class GameUIMgr : MonoBehaviour
{
    public string appVersion = "1.0";
    
    //말잇게임
    public GameObject S_M_G;
    public GameObject inGame;
    public GameObject landing;
    public GameObject pause;
    public GameObject gyroSetting;
    public GameObject touchScreen;
    public GameObject reward;
    // 코인,캐시 공용
    public GameObject store_02;

    public GameObject UIGrid_G;
    public GameObject UIGrid_M;
    public GameObject tutorial;

    public GameObject inGame_touchMe;
    public GameObject GameText;

    // 계속소비하는 아이템 사용안내텍스트
    public GameObject Bomb_empty_text;
    public GameObject rocket_empty_text;
    public GameObject refresh_empty_text;
    public GameObject gun_empty_text;
    /// <summary>
    /// Typed as GameText rather than GameObject so ActiveAutoCannon_empty_text can set its
    /// DeleteTime before showing it.
    /// </summary>
    public GameText autoCannon_empty_text;
    // hp게이지
    public GameObject npcHP;
    /// <summary>
    /// Templates cloned by CreateNpcHpBar; the clones live under npcHP, not these originals.
    /// </summary>
    public GameObject npcHpGreenBar;
    public GameObject npcHpRedBar;

    // 광고
    public GameObject advertise;
    public GameObject itmeBtn;

    //인게임
    public UISprite _Booster;
    public UISprite _VirtualPAD;
    public UISprite _Evasion;
    public Transform _EvastionIcon;
    public UISprite _Gun;
    public Transform _GunBullet;

    // Popup
    public GameObject _Popup;
    public GameObject _WaitPopup;
    public GameObject _PopupIngame;
    public GameObject _DropItemText;

    public GameObject autoCannon;
    /// <summary>
    /// Seconds without a new kill before ResetKillCnt clears the counter. Invoke runs on scaled
    /// time, so while Time.timeScale is 0 the reset is held back.
    /// </summary>
    public float _CntLimitTime;
    public UILabel _CntEffect;
    /// <summary>
    /// Both tweens are fetched from _CntEffect in Start and stay null until then, so AddKillCnt
    /// must not run earlier.
    /// </summary>
    TweenAlpha _CntAlpha;
    TweenScale _CntScale;
    int _CntNum;
    /// <summary>
    /// A stack of live wait popups. CreateWaitPopup pushes one, and BuyResult pops and destroys the
    /// newest. NonSerialized keeps Unity from serializing it, so each instance starts with the
    /// empty stack from the initializer.
    /// </summary>
    [System.NonSerialized]
    public Stack waitPopup = new Stack();

    // 팝업창 추가
    public static int addItemConsumableInofIdx = -1;

    // 광고2
    public bool _ContinueAD;

    //팝업창 Anchor
    public Transform Anchor;
    [System.NonSerialized]
    public bool isResult;
    /// <summary>
    /// Found among the children in Start; SetCamDepth reads it, so it is null before Start.
    /// </summary>
    [System.NonSerialized]
    public Camera camera;
    bool createError;

    /// <summary>
    /// Fetched lazily from the tutorial object on the first InGame_Pause call.
    /// </summary>
    Tutorial tuto;

    /// <summary>
    /// Each kill raises the counter, shows it, and restarts both tweens from the beginning. It then
    /// replaces the pending reset: cancelling before Invoke keeps a single timer. With
    /// _CntLimitTime 2, kills at 0s and 1.5s show "2" until 3.5s.
    /// </summary>
    public void AddKillCnt()
    {
        _CntNum++;
        _CntEffect.text = _CntNum.ToString();
        _CntAlpha.ResetToBeginning();
        _CntAlpha.PlayForward();
        _CntScale.ResetToBeginning();
        _CntScale.PlayForward();
        CancelInvoke("ResetKillCnt");
        Invoke("ResetKillCnt", _CntLimitTime);
    }

    void ResetKillCnt()
    {
        // Clearing the text hides the counter; the next AddKillCnt starts again at 1.
        _CntNum = 0;
        _CntEffect.text = string.Empty;
    }

    /// <summary>
    /// The coin and cash views share the single store_02 object. Callers tell them apart by which
    /// of UIGrid_G and UIGrid_M they show.
    /// </summary>
    public void Coin_SetActive(bool b)
    {
        store_02.SetActive(b);
    }

    public void Cash_SetActive(bool b)
    {
        store_02.SetActive(b);
    }

    /// <summary>
    /// Pause > Coin
    /// Pause > level1_1번 > Coin
    /// touchScreen 없어도 눌림
    /// </summary>
    public void Pause_GoCoin()
    {
        // The click is dropped while landing is active. Pause is hidden, not resumed, and
        // Time.timeScale is left untouched here.
        if (landing.activeSelf == true)
            return;

        pause.SetActive(false);

        // Coin view shows UIGrid_M and hides UIGrid_G; Pause_GoCash uses the opposite pair.
        Coin_SetActive(true);
        UIGrid_G.SetActive(false);
        UIGrid_M.SetActive(true);
    }

    /// <summary>
    /// Pause > M
    /// Pause > level1_1번 > M
    /// touchScreen 없어도 눌림
    /// </summary>
    public void Pause_GoCash()
    {
        if (landing.activeSelf == true)
            return;

        pause.SetActive(false);

        Cash_SetActive(true);
        UIGrid_G.SetActive(true);
        UIGrid_M.SetActive(false);
    }

    /// <summary>
    /// 코인 > Pause
    /// </summary>
    public void CoinCash_GoPause()
    {
        // The store must be hidden before InGame_Pause, because InGame_Pause returns early while
        // store_02 is active.
        UIGrid_G.SetActive(false);
        UIGrid_M.SetActive(false);

        store_02.SetActive(false);
        InGame_Pause();
    }

    //팝업창 결과
    void BuyResult()
    {
        // Tables are saved first. Stack.Pop throws InvalidOperationException on an empty stack, so
        // a wait popup must already be on waitPopup.
        TableMgr.SaveForEncrypt(true);

        Destroy((GameObject)waitPopup.Pop());

        // Gold and MMoney only show popup 20. InGame first applies the bought item through
        // Pause_ItemAdd(true), which reads Pause.idx, then shows the popup. None does nothing
        // more.
        switch (WaitPopup.state)
        {
            case WaitPopup.STATE.Gold:
                CreatePopup(20);

                break;
            case WaitPopup.STATE.MMoney:
                CreatePopup(20);

                break;
            case WaitPopup.STATE.InGame:
                Pause_ItemAdd(true);
                CreatePopup(20);

                break;

            case WaitPopup.STATE.None:
                break;
        }
    }

    public void GetGold()
    {
        // The row at StoreCtl.selectidx in shop_exchange names an item_consumable row, whose Gold
        // is the amount added.
        int gold = TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx].ItemIndex].Gold;

        // State is set before BuyResult because BuyResult picks its result popup from it.
        WaitPopup.state = WaitPopup.STATE.Gold;

        // Only gold changes; BP and M are passed through at their current values.
        Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self + gold);
        BuyResult();
    }

    public void GetMMoney()
    {
        // This reads the shop_exchange rows six past the selection, so selectidx 2 reads row 8 for
        // both the gold price and the item granted.
        int Price_Gold = TableMgr.shop_exchange[StoreCtl.selectidx + 6].Price_Gold;
        int Mmoney = TableMgr.item_consumable[TableMgr.shop_exchange[StoreCtl.selectidx + 6].ItemIndex].Mmoney;

        // Example: gold 500 and price 300 leave 200 gold and add Mmoney to M. With gold 200
        // nothing changes and popup 3 is shown.
        if (Constant.Instance.userGold.Self >= Price_Gold)
        {
            // Pushed before BuyResult so its Pop has this popup to remove.
            CreateWaitPopup();

            WaitPopup.state = WaitPopup.STATE.MMoney;
            Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self + Mmoney, Constant.Instance.userGold.Self - Price_Gold);
            BuyResult();
        }
        else
        {
            CreatePopup(3);
        }
    }

    void Awake()
    {

    }

    public void ActiveGameText()
    {
        // 맨처음 안내문구
        if (GameText.activeSelf == false)
        {
            GameText.SetActive(true);
        }
    }

    /// <summary>
    /// These texts are only ever switched on in this class; nothing here turns them off.
    /// </summary>
    public void ActiveBomb_empty_text()
    {
        if (Bomb_empty_text.activeSelf == false)
        {
            Bomb_empty_text.SetActive(true);
        }
    }

    public void Activerocket_empty_text()
    {
        if (rocket_empty_text.activeSelf == false)
        {
            rocket_empty_text.SetActive(true);
        }
    }

    public void Activerefresh_empty_text()
    {
        if (refresh_empty_text.activeSelf == false)
        {
            refresh_empty_text.SetActive(true);
        }
    }

    public void Activegun_empty_text()
    {
        if (gun_empty_text.activeSelf == false)
        {
            gun_empty_text.SetActive(true);
        }
    }

    public void ActiveAutoCannon_empty_text()
    {
        // DeleteTime is copied from the auto cannon cool time on every call, even when the text is
        // already visible.
        autoCannon_empty_text.DeleteTime = TagMgr.AirplaneCtl.autoCannonCoolTime;

        if (autoCannon_empty_text.gameObject.activeSelf == false)
        {
            autoCannon_empty_text.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        _ContinueAD = false;

        // Registered first so TagMgr.GameUIMgr, used by ReGyroSetting and Pause_InGame, points at
        // this instance.
        TagMgr.GameUIMgr = this;

        advertise.SetActive(false);
        camera = gameObject.GetComponentInChildren<Camera>();

        // Only touchScreen starts active, and InGame_Pause refuses while it is. So pausing,
        // including on focus loss, is blocked until TouchScreen_GameStar hides it.
        S_M_G.SetActive(false);
        inGame.SetActive(false);
        landing.SetActive(false);
        pause.SetActive(false);
        touchScreen.SetActive(true);
        inGame_touchMe.SetActive(false);
        gyroSetting.SetActive(false);

        // The field is static and outlives a scene load, so each new scene resets it to "no item
        // popup pending".
        addItemConsumableInofIdx = -1;

        // Outside the tutorial, the auto cannon button follows the unlock state of the current
        // fighter's tableIndex. In the tutorial it keeps its scene state.
        if (MainUIMgr.isTutorial == false)
            autoCannon.SetActive(Constant.Instance.IsUnlocked(TagMgr.AirplaneCtl.tableIndex));

        SettingButton();

        _CntAlpha = _CntEffect.GetComponent<TweenAlpha>();
        _CntScale = _CntEffect.GetComponent<TweenScale>();
    }


    /// <summary>
    /// Lays out the NGUI buttons from PrefsMgr._VirtualPAD. Each anchor's Set takes a relative
    /// point and a pixel offset: horizontal edges are offset from the screen centre (0.5), vertical
    /// ones from the bottom (0). A value other than 0, 1 or 2 leaves the layout as it is.
    /// </summary>
    public void SettingButton()
    {
        switch (PrefsMgr._VirtualPAD)
        {
            // Mode 0: booster button on the left (-604..-434, 170 px wide), no pad, evasion at
            // 279..411 and gun at 431..605 on the right, icons at full scale.
            case 0:
                _Booster.gameObject.SetActive(true);
                _Booster.leftAnchor.Set(0.5f, -604);
                _Booster.rightAnchor.Set(0.5f, -434);
                _Booster.bottomAnchor.Set(0, 26);
                _Booster.topAnchor.Set(0, 200);

                _VirtualPAD.gameObject.SetActive(false);

                _EvastionIcon.localScale = Vector3.one;
                _Evasion.leftAnchor.Set(0.5f, 279);
                _Evasion.rightAnchor.Set(0.5f, 411);
                _Evasion.bottomAnchor.Set(0, 21);
                _Evasion.topAnchor.Set(0, 153);

                _GunBullet.localScale = Vector3.one;
                _Gun.leftAnchor.Set(0.5f, 431);
                _Gun.rightAnchor.Set(0.5f, 605);
                _Gun.bottomAnchor.Set(0, 24);
                _Gun.topAnchor.Set(0, 188);
                break;
            // Mode 1: the same positions as mode 0, but the booster is hidden and the virtual pad
            // shown.
            case 1:
                _Booster.gameObject.SetActive(false);
                _Booster.leftAnchor.Set(0.5f, -604);
                _Booster.rightAnchor.Set(0.5f, -434);
                _Booster.bottomAnchor.Set(0, 26);
                _Booster.topAnchor.Set(0, 200);

                _VirtualPAD.gameObject.SetActive(true);

                _EvastionIcon.localScale = Vector3.one;
                _Evasion.leftAnchor.Set(0.5f, 279);
                _Evasion.rightAnchor.Set(0.5f, 411);
                _Evasion.bottomAnchor.Set(0, 21);
                _Evasion.topAnchor.Set(0, 153);

                _GunBullet.localScale = Vector3.one;
                _Gun.leftAnchor.Set(0.5f, 431);
                _Gun.rightAnchor.Set(0.5f, 605);
                _Gun.bottomAnchor.Set(0, 24);
                _Gun.topAnchor.Set(0, 188);
                break;
            // Mode 2: pad and booster both shown. Booster takes the gun's slot (431..605), gun
            // takes evasion's (279..411), and evasion moves to the left side (-315..-215). The
            // evasion and gun icons shrink to 0.8.
            case 2:
                _Booster.gameObject.SetActive(true);
                _Booster.leftAnchor.Set(0.5f, 431);
                _Booster.rightAnchor.Set(0.5f, 605);
                _Booster.bottomAnchor.Set(0, 24);
                _Booster.topAnchor.Set(0, 188);

                _VirtualPAD.gameObject.SetActive(true);

                _EvastionIcon.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                _Evasion.leftAnchor.Set(0.5f, -315);
                _Evasion.rightAnchor.Set(0.5f, -215);
                _Evasion.bottomAnchor.Set(0, 38);
                _Evasion.topAnchor.Set(0, 138);

                _GunBullet.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                _Gun.leftAnchor.Set(0.5f, 279);
                _Gun.rightAnchor.Set(0.5f, 411);
                _Gun.bottomAnchor.Set(0, 21);
                _Gun.topAnchor.Set(0, 153);
                break;
        }
    }

    //로그인 팝업창 일시정지 2버튼 때문에 
    void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background pauses the game unless an item popup is pending (index not -1).
        // InGame_Pause's own guards still apply.
        if (pauseStatus == true)
        {
            if (addItemConsumableInofIdx == -1)
                InGame_Pause();
        }
    }
    //로그인 팝업창 일시정지 2버튼 때문에 
    void OnApplicationFocus(bool focusStatus)
    {
        // Losing focus does the same. If both callbacks fire for one event, the second
        // InGame_Pause sets the same state again.
        if (focusStatus == false)
        {
            if (addItemConsumableInofIdx == -1)
                InGame_Pause();
        }
    }

    void LateUpdate()
    {
        // KeyCode.Escape also reports the Android back button. The checks run in priority order
        // and handle one layer per press.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Ignored while a purchase is in progress, so the wait popup cannot be bypassed.
            if (WaitPopup.state != WaitPopup.STATE.None)
                return;

            // Closes the virtual pad setting through its own submit path.
            if (VirtualPADSetting.Instance._Visible.activeSelf)
            {
                VirtualPADSetting.Instance.Click_Submit();
                return;
            }

            // From the store, back goes to the pause screen, not to the game.
            if (store_02.activeSelf == true)
            {
                store_02.SetActive(false);
                InGame_Pause();
                return;
            }

            if (store_02.activeSelf == true)
            {
                store_02.SetActive(false);
                InGame_Pause();
                return;
            }

            // Otherwise back toggles between paused and playing.
            if (pause.activeSelf == true)
                Pause_InGame();
            else
                InGame_Pause();

        }
    }


    /// <summary>
    /// Recalibrates acceleration, closes the gyro panel and restores NPC HP bars.
    /// Pause_GyroReSetting leaves Time.timeScale unchanged; this sets it back to 1.
    /// </summary>
    public void ReGyroSetting()
    {
        TagMgr.GameUIMgr.npcHP.SetActive(true);
        TagMgr.AirplaneCtl.InitAcceleration();
        gyroSetting.SetActive(false);
        Time.timeScale = 1.0f;


    }

    /// <summary>
    /// Needs camera, which Start assigns.
    /// </summary>
    public void SetCamDepth(int depth)
    {
        camera.depth = depth;
    }

    //팝업 생성
    public void CreatePopup(int popupidx)
    {
        // The transform.parent setter keeps the world pose, so local position, rotation and scale
        // are reset. This puts the popup at the Anchor origin at unit scale whatever the prefab
        // held.
        GameObject _Temp = Instantiate(_Popup);
        _Temp.transform.parent = Anchor;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;
        Popup _p = _Temp.GetComponent<Popup>();
        _p.SetPopup(popupidx);

    }
    //string 삽입
    public GameObject CreatePopup(string str)
    {
        // Always uses layout 0 with caller text. The object is returned so the caller can keep or
        // destroy it.
        GameObject _Temp = Instantiate(_Popup);
        _Temp.transform.parent = Anchor;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;
        Popup _p = _Temp.GetComponent<Popup>();
        _p.SetPopup(0);
        _p.SetText(str);

        return _Temp;
    }

    public void CreateDropItemText(string s)
    {
        // Same placement as the popups, under Anchor.
        GameObject _Temp = Instantiate(_DropItemText);
        _Temp.transform.parent = Anchor;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;
        DropItemText _p = _Temp.GetComponent<DropItemText>();
        _p.SetText(s);
    }

    public void CreatePopupIngame(int popupidx)
    {
        // Description and icon come from addItemConsumableInofIdx, so it must hold a valid item
        // row before this call, not -1.
        GameObject _Temp = Instantiate(_PopupIngame);
        _Temp.transform.parent = Anchor;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;
        PopupIngame _p = _Temp.GetComponent<PopupIngame>();
        _p.SetPopup(popupidx);
        _p.itemDes.text = TableMgr.Item_Consumable_Desc(addItemConsumableInofIdx);

        // Item type picks the icon: 1 shows icons[1], 2 icons[0], 4 icons[2], 6 icons[3]. Any
        // other type shows none.
        switch (TableMgr.item_consumable[addItemConsumableInofIdx].ItemType)
        {
            case 1:
                _p.icons[1].SetActive(true);
                break;
            case 2:
                _p.icons[0].SetActive(true);
                break;
            case 4:
                _p.icons[2].SetActive(true);
                break;
            case 6:
                _p.icons[3].SetActive(true);
                break;
        }


    }

    public void CreateAdButton(int ConsumableInofIdx)
    {
    }

    public void CreateWaitPopup()
    {
        // Pushed so the matching BuyResult pops the newest wait popup first.
        GameObject _Temp = Instantiate(_WaitPopup);
        _Temp.transform.parent = Anchor;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;

        waitPopup.Push(_Temp);
    }

    /// <summary>
    /// Bars are parented under npcHP, so hiding npcHP in InGame_Pause or InGame_GoLanding hides
    /// every bar at once. The caller keeps the returned object.
    /// </summary>
    public GameObject CreateNpcHpBar(bool isGreen)
    {
        GameObject _Temp;

        if (isGreen == true)
        {
            _Temp = Instantiate(npcHpGreenBar);
        }
        else
        {
            _Temp = Instantiate(npcHpRedBar);
        }
        _Temp.transform.parent = npcHP.transform;
        _Temp.transform.localPosition = Vector3.zero;
        _Temp.transform.localRotation = Quaternion.identity;
        _Temp.transform.localScale = Vector3.one;

        return _Temp;
    }

    //말잇게임
    public void InGame_Pause()
    {
        if (tuto == null)
        {
            tuto = tutorial.GetComponent<Tutorial>();
        }
        // No pause while touch-to-start, a tutorial step, landing, store, gyro setup or reward is
        // up. Each of those owns the screen.
        if (touchScreen.activeSelf == true || tuto.isTutorialActive() ||
            landing.activeSelf == true || store_02.activeSelf == true || gyroSetting.activeSelf == true || reward.activeSelf == true)
        {
            return;
        }

        if (Debug.isDebugBuild) Debug.Log("OnClickPause()");
        // A held booster is dropped and speed recomputed from MoveSpeed(). Clearing isBoosterUp
        // means a later BoosterUpRelease will not subtract boosterUpAdd a second time.
        if (TagMgr.AirplaneCtl.isBoosterUp)
        {
            TagMgr.AirplaneCtl.isBoosterUp = false;
            TagMgr.AirplaneCtl.speed = TagMgr.AirplaneCtl.MoveSpeed();
        }

        npcHP.SetActive(false);
        inGame.SetActive(false);
        pause.SetActive(true);
        S_M_G.SetActive(true);
        // Freezes scaled time until Pause_InGame, ReGyroSetting or a scene change sets it back to
        // 1.
        Time.timeScale = 0f;
    }

    public void InGame_GoLanding()
    {
        // The result screens open only if touchMe is already shown, time is up, hp is gone, or
        // landing is incomplete. Otherwise the touchMe prompt appears, and the next call passes
        // the first check.
        if (inGame_touchMe.activeSelf == true ||
            TagMgr.SpotCtl.LimitedTime <= 0 ||
            TagMgr.AirplaneCtl.hp <= 0 ||
            Landing.isComplete == false)
        {
            // Landing opens directly when reward is already showing, landing is incomplete, or the
            // mission has no gacha reward (Reward_Gacha < 0). Example: completed mission with
            // Reward_Gacha 2 — the first call shows reward, the next hides it and shows landing.
            if (reward.activeSelf || !Landing.isComplete || TableMgr.mission[EpisodeCtl.CurrentMissionIdx()].Reward_Gacha < 0)
            {
                reward.SetActive(false);
                S_M_G.SetActive(true);
                landing.SetActive(true);

                // Looked up lazily the first time landing opens.
                if (null == TagMgr.Landing)
                    TagMgr.Landing = landing.GetComponent<Landing>();

                TagMgr.Landing.SetLanding();
                // Reset through the TagMgr reference, which Start pointed at this instance.
                TagMgr.GameUIMgr.isResult = false;

            }
            else
            {
                reward.SetActive(true);
            }

            npcHP.SetActive(false);
            inGame.SetActive(false);
            Time.timeScale = 0f;

        }
        else
        {
            inGame_touchMe.SetActive(true);
        }
    }

    public void InGame_TouchMe()
    {
        // Because touchMe is now active, InGame_GoLanding takes the result-screen branch.
        InGame_GoLanding();
    }

    // "총" 자동 모드일 때 안눌림
    public void InGame_GunPress()
    {
        // Gun and auto cannon exclude each other: a press is ignored while the other is on.
        if (TagMgr.AirplaneCtl.isAutoCannon)
            return;

        TagMgr.AirplaneCtl.isGun = true;
        TagMgr.BtnGun.SetGunAction(true);
        if (Debug.isDebugBuild) Debug.Log("InGame_GunPress");
    }

    public void InGame_GunRelease()
    {
        TagMgr.AirplaneCtl.isGun = false;
        TagMgr.BtnGun.SetGunAction(false);
        if (Debug.isDebugBuild) Debug.Log("InGame_GunRelease");
    }

    // "자동총" 수동 모드일 때 안눌림
    public void InGame_AutoCannonPress()
    {
        if (TagMgr.AirplaneCtl.isGun)
            return;

        TagMgr.AirplaneCtl.isAutoCannon = true;
    }

    public void InGame_AutoCannonRelease()
    {
        TagMgr.AirplaneCtl.isAutoCannon = false;
    }

    /// <summary>
    /// The flag keeps press and release paired. With speed 10 and boosterUpAdd 5, a press gives 15
    /// and repeated presses stay at 15; release gives 10.
    /// </summary>
    public void InGame_BoosterUpPress()
    {
        if (TagMgr.AirplaneCtl.isBoosterUp == false)
        {
            TagMgr.AirplaneCtl.isBoosterUp = true;
            TagMgr.AirplaneCtl.speed += TagMgr.AirplaneCtl.boosterUpAdd;
        }
        if (Debug.isDebugBuild) Debug.Log("InGame_BoosterUpPress");
    }

    public void InGame_BoosterUpRelease()
    {
        if (TagMgr.AirplaneCtl.isBoosterUp == true)
        {
            TagMgr.AirplaneCtl.isBoosterUp = false;
            TagMgr.AirplaneCtl.speed -= TagMgr.AirplaneCtl.boosterUpAdd;
        }
        if (Debug.isDebugBuild) Debug.Log("InGame_BoosterUpRelease");
    }

    public void InGame_BombPress()
    {
        if (Debug.isDebugBuild) Debug.Log("InGame_BombRelease()");
        // A bomb is prepared on press and dropped on release.
        TagMgr.AirplaneCtl.InitBomb();
    }

    public void InGame_BombRelease()
    {
        if (Debug.isDebugBuild) Debug.Log("InGame_BombRelease()");
        TagMgr.AirplaneCtl.Bomb();
    }

    public void InGame_MissilePress()
    {
        if (Debug.isDebugBuild) Debug.Log("InGame_MissilePress");
        TagMgr.AirplaneCtl.isMissile = true;
    }

    public void InGame_MissileRelease()
    {
        if (Debug.isDebugBuild) Debug.Log("InGame_MissileRelease");
        TagMgr.AirplaneCtl.isMissile = false;
    }

    public void InGame_DummyRelease()
    {
        // The dummy fires on release only; there is no press handler.
        TagMgr.AirplaneCtl.Dummy();

        if (Debug.isDebugBuild) Debug.Log("InGame_DummyRelease");
    }

    //랜딩.
    public void Landing_ReStart()
    {
        if (Debug.isDebugBuild) Debug.Log("Landing_ReStart()");

        // In the tutorial, userGroup 1 and 2 pick different tutorial scenes. Any other group
        // leaves LoadingMgr.sceneName as it was but still loads LoadingUIScene.
        if (MainUIMgr.isTutorial)
        {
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
        else if (PrefsMgr._Camp == 1)
        {
            LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
        }
        else
        {
            LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
        }

        // Time.timeScale is global and carries into the next scene, so it is restored here.
        // SceneManager.LoadScene completes on the next frame, so setting it after the call still
        // takes effect in time.
        Time.timeScale = 1.0f;
    }

    public void Pause_InGame()
    {
        if (Debug.isDebugBuild) Debug.Log("Pause_InGame()");
        // Undoes InGame_Pause. The booster stays off, because InGame_Pause already cleared it.
        TagMgr.GameUIMgr.npcHP.SetActive(true);

        pause.SetActive(false);
        S_M_G.SetActive(false);

        inGame.SetActive(true);

        Time.timeScale = 1.0f;
    }

    public void Pause_MainMenu()
    {
        // Clears the mission result and tutorial flag and sets the main menu state before loading
        // the menu.
        TableMgr.LastMissionSuccess = false;
        if (Debug.isDebugBuild) Debug.Log("Pause_MainMenu()");
        MainUIMgr.isTutorial = false;
        MainUIMgr.SetState(MainUIMgr.STATE.Main);
        LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
        Time.timeScale = 1.0f;

    }

    public void Pause_SelectMission()
    {
        // Like Pause_MainMenu, but also clears the last selected mission to -1 and sets no
        // MainUIMgr state.
        TableMgr.LastSelMission = -1;
        TableMgr.LastMissionSuccess = false;

        if (Debug.isDebugBuild) Debug.Log("Pause_SelectMission()");
        MainUIMgr.isTutorial = false;
        LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingUIScene");
        Time.timeScale = 1.0f;
    }

    public void Pause_GyroReSetting()
    {
        pause.SetActive(false);
        S_M_G.SetActive(false);

        // inGame stays visible under the gyro panel; ReGyroSetting later closes the panel and
        // resumes time.
        inGame.SetActive(true);
        gyroSetting.SetActive(true);
    }

    // pause 버튼조작 설정하기
    public void Pause_VirtualPADSetting()
    {
        pause.SetActive(false);
        S_M_G.SetActive(false);
        VirtualPADSetting.Instance.Visible(true);
    }

    public void Pause_ItemAdd(bool isInGame)
    {
        // The index depends on the caller. isInGame true means a shop purchase from BuyResult, so
        // Pause.idx is used. Otherwise the pending popup index is taken and cleared to -1, which
        // re-enables pausing on focus loss.
        int itemidx = addItemConsumableInofIdx;
        if (isInGame == true)
            itemidx = Pause.idx;
        else
        {
            addItemConsumableInofIdx = -1;
        }

        if (Debug.isDebugBuild)
        {
            Debug.Log("아이템 구입 인덱스: " + itemidx);
            Debug.Log("itemidx : " + itemidx);
            Debug.Log(TableMgr.Item_Consumable_Name(itemidx));
            Debug.Log(TableMgr.Item_Consumable_Desc(itemidx));
            Debug.Log(TableMgr.item_consumable[itemidx].ItemType);
        }
        // Only types 1, 2, 4, 5 and 6 change state; 3, 7, 8, 9 and unlisted types do nothing.
        switch (TableMgr.item_consumable[itemidx].ItemType)
        {
            case 1:       // 무기 충전
                if (isInGame == false)
                    TagMgr.AirplaneCtl.isAdReload = true;

                // At rate 50, counts are only raised to half the load, never lowered. bombLoad 5
                // gives 5/2 = 2 by integer division, so bombCnt 1 becomes 2 while bombCnt 3 stays
                // 3. Other rates refill fully.
                if (TableMgr.item_consumable[itemidx].RecoveryRate == 50)
                {
                    if (TagMgr.AirplaneCtl.bombCnt < TagMgr.AirplaneCtl.bombLoad / 2)
                        TagMgr.AirplaneCtl.bombCnt = TagMgr.AirplaneCtl.bombLoad / 2;

                    if (TagMgr.AirplaneCtl.missileCnt < TagMgr.AirplaneCtl.rocketLoad / 2)
                        TagMgr.AirplaneCtl.missileCnt = TagMgr.AirplaneCtl.rocketLoad / 2;
                }
                else
                {
                    TagMgr.AirplaneCtl.bombCnt = TagMgr.AirplaneCtl.bombLoad;
                    TagMgr.AirplaneCtl.missileCnt = TagMgr.AirplaneCtl.rocketLoad;
                }

                // The bomb and missile buttons are re-initialised so their displays pick up the
                // new counts.
                TagMgr.BtnBomb.Init();
                TagMgr.BtnMissile.Init();

                // A negative EffectIndex means no effect. A created effect is attached at the
                // plane's smoke transform with a zeroed local pose.
                if (TableMgr.item_consumable[itemidx].EffectIndex > -1)
                {
                    GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[itemidx].EffectIndex, Vector3.zero);
                    if (null != effect)
                    {
                        effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                    }
                }
                break;
            case 2:     // 보호막 충전
                if (isInGame == false)
                    TagMgr.AirplaneCtl.isAdhp = true;

                // hp is set outright from the fighter table: HP 100 gives 50 at rate 50 and 100
                // otherwise.
                if (TableMgr.item_consumable[itemidx].RecoveryRate == 50)
                    TagMgr.AirplaneCtl.hp = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP / 2;
                else
                    TagMgr.AirplaneCtl.hp = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP;

                TagMgr.AirPlaneHP.Init();

                if (TableMgr.item_consumable[itemidx].EffectIndex > -1)
                {
                    GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[itemidx].EffectIndex, Vector3.zero);
                    if (null != effect)
                    {
                        effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                    }
                }
                break;
            case 3:
                break;
            case 4:	    //	회피기술 시간충전
                if (isInGame == false)
                    TagMgr.AirplaneCtl.isAdShild = true;

                // ServiceTime becomes the avoidability time before StartAvoidability runs.
                TagMgr.AirplaneCtl.AvoidabilityTimeBackup = TableMgr.item_consumable[itemidx].ServiceTime;
                TagMgr.AirplaneCtl.StartAvoidability();
                TagMgr.AirplaneCtl.CreateAvoidabilityEffect();

                if (TableMgr.item_consumable[itemidx].EffectIndex > -1)
                {
                    GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[itemidx].EffectIndex, Vector3.zero);
                    if (null != effect)
                    {
                        effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                    }
                }
                break;
            case 5:     //	commandflechette 전술교란탄
                // Restores the fighter table's cool time and load. No ad flag is set for this
                // type.
                TagMgr.AirplaneCtl.dummyCoolTime = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].FlechCoolTime;
                TagMgr.AirplaneCtl.dummyCnt = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].FlechetteLoad;
                TagMgr.BtnDummy.Init();

                if (TableMgr.item_consumable[itemidx].EffectIndex > -1)
                {
                    GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[itemidx].EffectIndex, Vector3.zero);
                    if (null != effect)
                    {
                        effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                    }
                }
                break;
            case 6: // 파워팩
                if (isInGame == false)
                    TagMgr.AirplaneCtl.isAdTime = true;

                // Adds ServiceTime to the remaining mission time instead of replacing it.
                TagMgr.SpotCtl.LimitedTime += TableMgr.item_consumable[itemidx].ServiceTime;

                if (TableMgr.item_consumable[itemidx].EffectIndex > -1)
                {
                    GameObject effect = TagMgr.EffectMgr.Create(TableMgr.item_consumable[itemidx].EffectIndex, Vector3.zero);
                    if (null != effect)
                    {
                        effect.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = Quaternion.identity;
                    }
                }
                break;
            case 7: // 초기화 충전 AgainField
                break;
            case 8: // 초기화 충전 AgainField
                break;
            case 9: // 초기화 충전 AgainField
                break;
        }
    }

    public void Pause_ItemGet()
    {
        // Gold price takes precedence. If PriceGold is above 0 the item costs gold (popup 3 when
        // short), otherwise it costs M (popup 4 when short). Only types 1, 2, 4 and 6 can be
        // bought here.
        int itemidx = Pause.idx;
        int Price_1 = TableMgr.item_consumable[itemidx].PriceGold;
        int Price_2 = TableMgr.item_consumable[itemidx].PriceM;

        Debug.Log("gold: " + Price_1);
        Debug.Log("mmoney: " + Price_2);

        switch (TableMgr.item_consumable[itemidx].ItemType)
        {
            case 1:
            case 2:
            case 4:
            case 6:

                if (Price_1 > 0)
                {
                    if (Constant.Instance.userGold.Self >= Price_1)
                    {
                        // Order matters: the wait popup is pushed and the state set before
                        // BuyResult pops it and reads the state.
                        CreateWaitPopup();

                        // 아이템 구매 종류
                        WaitPopup.state = WaitPopup.STATE.InGame;
                        Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - Price_1);

                        // 피니시 퀘스트 상점 사용 횟수 체크
                        Constant.Instance.UpdateQuestNow(15, 1);
                        // Daily quest list 1 advances only when its current quest type matches the
                        // item: 1 with 17, 2 with 15, 4 with 18, 6 with 16.
                        switch (TableMgr.item_consumable[itemidx].ItemType)
                        {
                            case 1:     // 보급 탄약 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 17)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 2:     // 개인 회복 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 15)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 4:     // 탐색 회피 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 18)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 6:     // 탐색 파워팩 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 16)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                        }

                        // BuyResult then applies the item via Pause_ItemAdd(true).
                        BuyResult();
                    }
                    else
                    {
                        CreatePopup(3);
                    }
                }
                else
                {
                    // Example: PriceGold 0, PriceM 30 and M 50 leave M at 20; with M 20 nothing
                    // changes and popup 4 is shown.
                    if (Constant.Instance.userM.Self >= Price_2)
                    {
                        CreateWaitPopup();

                        // 아이템 구매 종류
                        WaitPopup.state = WaitPopup.STATE.InGame;
                        Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - Price_2, Constant.Instance.userGold.Self);

                        // 피니시 퀘스트 상점 사용 횟수 체크
                        Constant.Instance.UpdateQuestNow(15, 1);
                        switch (TableMgr.item_consumable[itemidx].ItemType)
                        {
                            case 1:     // 보급 탄약 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 17)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 2:     // 개인 회복 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 15)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 4:     // 탐색 회피 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 18)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                            case 6:     // 탐색 파워팩 구매 체크
                                if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 16)
                                {
                                    Constant.Instance.UpdateDailyQuestNow(1, 1);
                                }
                                break;
                        }

                        BuyResult();
                    }
                    else
                    {
                        CreatePopup(4);
                    }
                }
                break;
        }
    }

    public void TouchScreen_GameStar()
    {
        // Hiding touchScreen lifts the guard that blocked InGame_Pause since Start.
        touchScreen.SetActive(false);
        inGame.SetActive(true);
        TagMgr.GameMgr.isPause = false;

        TagMgr.SoundMgr.PlaySoundEff(15);
        TagMgr.AirplaneCtl.GunAmiOnOff(true);
    }
}
