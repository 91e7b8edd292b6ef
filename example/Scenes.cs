// The scenes and prefabs the game loads, built as blank placeholders (no art): just the objects and
// components that the scripts look up or bind, wired as the scripts expect.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("LogoUIScene", Logo);
        Engine.RegisterScene("LoadingUIScene", Loading);
        Engine.RegisterScene("MainUIScene", Lobby);
        GameScene.Register();

        Engine.RegisterPrefab("KeyManager", () => Blank.Add<KeyManager>("KeyManager").gameObject);
        Engine.RegisterPrefab("Popup", Popup);
        Engine.RegisterPrefab("QuestItem", () => RewardButton(Blank.Fill(Blank.Add<QuestItem>("QuestItem"), "_Label", 4), "_ButtonReward"));
        Engine.RegisterPrefab("DailyQuestItem", () => RewardButton(Blank.Fill(Blank.Add<DailyQuestItem>("DailyQuestItem"), "_Label", 5, "_SpriteItem", 2), "_ButtonReward"));
        Engine.RegisterPrefab("WaitPopup", () => Blank.Fill(Blank.Add<WaitPopup>("WaitPopup")).gameObject);
        Engine.RegisterPrefab("Lobby/AirplanePivot", () => Blank.Add<AirtPlanePivot>("AirplanePivot").gameObject);
        for (int i = 0; i < Constant.FIGHTER_COUNT; i++)
        {
            int idx = i;
            Engine.RegisterPrefab("AirplaneMgr/" + i, () => Airplane(idx));
        }
        for (int i = 0; i <= (int)SoundMgr.TYPE.TYPE_085; i++)
        {
            int idx = i;
            if (i != 6 && i != 73 && i != 77) Engine.RegisterPrefab("SoundMgr/" + i, () => Sound(idx));
        }
    }

    static void Logo()
    {
        Blank.Fill(Blank.Add<LogoUIMgr>("LogoUIMgr"));
    }

    static void Loading()
    {
        GameObject ui = Blank.Obj("LoadingUI");
        Blank.Add<LoadingMgr>("LoadingMgr", ui.transform);
    }

    // A button that calls the method when tapped (send BUTTON OnClick), and only while it shows.
    public static void Tap(GameObject button, MonoBehaviour target, string method)
    {
        button.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
    }

    // A quest item whose reward button calls its Click_Reward.
    static GameObject RewardButton(MonoBehaviour item, string button)
    {
        Tap(item.transform.Find(button).gameObject, item, "Click_Reward");
        return item.gameObject;
    }

    static GameObject Popup()
    {
        GameObject go = Blank.Obj("Popup");
        go.AddComponent<UIPanel>();
        Popup popup = go.AddComponent<Popup>();
        popup._SingleOK = Blank.Add<UILabel>("_SingleOK", Blank.Obj("button_ok", go.transform).transform);
        popup.button_ok = popup._SingleOK.transform.parent.gameObject;
        popup._OK = Blank.Add<UILabel>("_OK", Blank.Obj("button_ok_cancel", go.transform).transform);
        popup._Cancel = Blank.Add<UILabel>("_Cancel", popup._OK.transform.parent);
        popup.button_ok_cancel = popup._OK.transform.parent.gameObject;
        return Blank.Fill(popup).gameObject;
    }

    static GameObject Airplane(int idx)
    {
        GameObject go = Blank.Obj("Airplane");
        go.tag = "AirplaneCtl";
        go.AddComponent<Animation>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = 5f;
        AirplaneCtl ctl = go.AddComponent<AirplaneCtl>();
        ctl.tableIndex = idx;
        Blank.Fill(ctl, "propeller", 2, "w1_plane_dy_propeller", 2);
        return go;
    }

    static GameObject Sound(int idx)
    {
        GameObject go = Blank.Obj("Sound");
        go.AddComponent<AudioSource>().loop = idx <= (int)SoundMgr.TYPE.TYPE_003;
        go.AddComponent<SoundCtl>();
        return go;
    }

    // The lobby: MainUIMgr on the UI root, its pages directly under it (only the main page shows at first).
    static void Lobby()
    {
        GameObject root = Blank.Obj("UI Root");
        MainUIMgr mgr = root.AddComponent<MainUIMgr>();
        mgr._Popup = (GameObject)Resources.Load("Popup");
        mgr._WaitPopup = (GameObject)Resources.Load("WaitPopup");

        mgr.main = Blank.Obj("Main", root.transform);
        Blank.Fill(mgr.main.AddComponent<Main>(), "_Info", 3);
        Blank.Fill(Blank.Add<SMGO>("SMGO", mgr.main.transform));
        Blank.Fill(Blank.Add<Nick>("Nick", mgr.main.transform));
        mgr.SMGO = mgr.main.transform.Find("SMGO").gameObject;
        mgr.tutorialLable = Blank.Add<UILabel>("tutorialLable", mgr.main.transform);
        mgr.FreeBtn = Blank.Add<UILabel>("FreeBtn", mgr.main.transform);
        mgr._Packagebox = Blank.Add<UILabel>("_Packagebox", mgr.main.transform);
        mgr.userImgSprite = Blank.Add<UISprite>("userImgSprite", mgr.main.transform);

        mgr.campChoice = Blank.Obj("CampChoice", root.transform, false);
        Blank.Fill(mgr.campChoice.AddComponent<CampChoice>());
        mgr.choice_camp_pop = Blank.Obj("choice_camp_pop", root.transform, false);
        Blank.Fill(mgr.choice_camp_pop.AddComponent<choice_camp_pop>());

        MainPivot pivot = Blank.Add<MainPivot>("MainPivot");
        pivot.pivot = (GameObject)Resources.Load("Lobby/AirplanePivot");
        Blank.Fill(pivot, "curLeft", 1, "curRight", 1);
        mgr.mainpivot = pivot.gameObject;
        Blank.Obj("MSCloud").AddComponent<MSCloudCtl>().gameObject.AddComponent<MeshRenderer>();
        Blank.Fill(Blank.Add<plane_popup>("plane_popup", mgr.main.transform));
        Store(mgr, root);
        Exchange(mgr, root);
        mgr.option = Blank.Obj("option", root.transform);
        Option option = Blank.Fill(mgr.option.AddComponent<Option>());
        option.SensitiveBar.onChange.Add(new EventDelegate(option, "SensitiveChange"));
        Profile(mgr, root);
        Lab(mgr, root);
        Rank(mgr, root);
        Missions(mgr, root);

        Package package = Panel<Package>(root, "Package", "_Label", 4, "_ItemObj", 4, "_ItemIcon", 4, "_ItemCnt", 4, "_Price", 2, "_SpecialPage", 2);
        for (int i = 0; i < 4; i++)
        {
            package._ItemIcon[i].transform.parent = package._ItemCnt[i].transform.parent = package._ItemObj[i].transform;
        }
        package._Label[2].transform.parent = package._Price[0].transform;
        package._Label[3].transform.parent = package._Price[1].transform;
        package._SpecialInfo.transform.parent = package._SpecialPage[1].transform;
        Panel<Quest>(root, "QuestPanel", "_Label", 4, "_Button", 2);
        Panel<VirtualPADSetting>(root, "VirtualPADSetting", "_Label", 7, "_Type", 3);
        FacebookBox facebook = Panel<FacebookBox>(root, "FacebookBox", "_Label", 5);
        facebook._Scroll = Blank.Add<DynamicScroll>("_Scroll", facebook._Visible.transform);
        facebook._Scroll._ItemPool = new GameObject[25];
        for (int i = 0; i < 25; i++)
        {
            FacebookItem item = Blank.Add<FacebookItem>("Friend" + i, facebook._Scroll.transform);
            Blank.Fill(item, "_Label", 1);
            facebook._Scroll._ItemPool[i] = item.gameObject;
        }

        Blank.Fill(mgr, "_ADCoolTime", 2, "_CoolTime", 2);
        foreach (GameObject page in new[] { mgr.PleaseUpdateNewVersion, mgr.mission, mgr.mission_info, mgr.mission_ep, mgr.custom_mission,
            mgr.store_01, mgr.store_02, mgr.option, mgr.Profile, mgr.Rank, mgr.lab, mgr.quest, mgr.allRank, mgr.storepivot, mgr.w1_b_shopbackground })
        {
            page.SetActive(false);
        }
    }

    // The store: the camp's fighters in a list (StoreItem slots), the selected one's info and the model (StorePivot).
    static void Store(MainUIMgr mgr, GameObject root)
    {
        mgr.store_01 = Blank.Obj("store_01", root.transform);
        Blank.Fill(mgr.store_01.AddComponent<StoreCtl>(), "objects", TableMgr.shop_fighter.Count);
        Store store = mgr.store_01.AddComponent<Store>();
        store.store = Blank.Obj("store", store.transform);
        store._Scroll = Blank.Add<DynamicScroll>("_Scroll", store.store.transform);
        store._Scroll._ItemPool = new GameObject[TableMgr.shop_fighter_a.Count];
        for (int i = 0; i < store._Scroll._ItemPool.Length; i++)
        {
            store._Scroll._ItemPool[i] = Blank.Fill(Blank.Add<StoreItem>("Slot" + i, store._Scroll.transform)).gameObject;
        }
        store.store_info_popup = Blank.Obj("storeinfo_popup", store.transform);
        Blank.Fill(store.store_info_popup.AddComponent<storeinfo_popup>(), "p_Grande", 5, "p_Label", 4, "g_Label", 5, "b_Label", 4, "r_Label", 4, "a_Label", 5);
        store.planes = new Texture[TableMgr.shop_fighter.Count];
        Blank.Fill(store, "_StoreLabel", 5, "storeLable", 2);
        mgr.storepivot = Blank.Add<StorePivot>("StorePivot").gameObject;
    }

    // Gold for M (UIGrid_M, MmoneyOnClick slots) and gold for money (UIGrid_G).
    static void Exchange(MainUIMgr mgr, GameObject root)
    {
        mgr.store_02 = Exchange(root.transform, out mgr.UIGrid_G, out mgr.UIGrid_M);
        Blank.Fill(mgr.store_02.AddComponent<Store02>());
    }

    public static GameObject Exchange(Transform parent, out GameObject gridG, out GameObject gridM)
    {
        GameObject store = Blank.Obj("store_02", parent);
        gridG = Blank.Obj("UIGrid_G", store.transform);
        gridM = Blank.Obj("UIGrid_M", store.transform);
        for (int i = 0; i < 6; i++)
        {
            MmoneyOnClick m = Blank.Add<MmoneyOnClick>("M" + i, gridM.transform);
            m.idx = i;
            Blank.Fill(m);
            GoldOnClick g = Blank.Add<GoldOnClick>("G" + i, gridG.transform);
            g.idx = i;
            Blank.Fill(g);
        }
        return store;
    }

    // The profile, with the nickname input (its label shows what is typed).
    static void Profile(MainUIMgr mgr, GameObject root)
    {
        mgr.Profile = Blank.Obj("Profile", root.transform);
        Profile profile = mgr.Profile.AddComponent<Profile>();
        profile.InputNickName = Blank.Obj("InputNickName", mgr.Profile.transform);
        UIInput input = Blank.Add<UIInput>("Input", profile.InputNickName.transform);
        input.label = input.gameObject.AddComponent<UILabel>();
        Blank.Fill(profile);
    }

    // The lab: the selected fighter's weapons, a button a research row, and the popups of the research, unlock,
    // initialization and repair (each label under the part of the popup that shows it).
    static void Lab(MainUIMgr mgr, GameObject root)
    {
        mgr.lab = Blank.Obj("lab", root.transform);
        Lab lab = mgr.lab.AddComponent<Lab>();
        lab.weaponInfo = Blank.Fill(Blank.Add<LabWeaponInfo>("weaponInfo", lab.transform), "gunlabel", 5, "bomblabel", 3, "rocketlabel", 3, "firelabel", 5);
        for (int i = 0; i < TableMgr.researchInstitute_Info.Count; i++)
        {
            Blank.Add<ResearchOnClick>("Research" + i, lab.transform).idx = i;
        }
        lab.labChoicePopup = Blank.Add<LabChoicePopup>("labChoicePopup", lab.transform, false).gameObject;
        LabPopup popup = Blank.Add<LabPopup>("labPopup", lab.transform, false);
        popup.dialog = Blank.Obj("dialog", popup.transform);
        popup.buttons = Blank.Obj("buttons", popup.dialog.transform);
        popup.oneButton = Blank.Obj("oneButton", popup.dialog.transform);
        popup.processing = Blank.Obj("processing", popup.transform);
        popup.message = Blank.Add<UILabel>("message", popup.dialog.transform);
        popup.data = Blank.Add<UILabel>("data", popup.dialog.transform);
        popup.ok = Blank.Add<UILabel>("ok", popup.buttons.transform);
        popup.cancel = Blank.Add<UILabel>("cancel", popup.buttons.transform);
        popup.confim = Blank.Add<UILabel>("confim", popup.oneButton.transform);
        popup.msgProcessing = Blank.Add<UILabel>("msgProcessing", popup.processing.transform);
        popup.progress = Blank.Add<UISlider>("progress", popup.processing.transform);
        lab.labPopup = Blank.Fill(popup);
    }

    // The ranking (RankMgr keeps what the server answered) with the list of all (RankingCtl copies its slot 50 times).
    static void Rank(MainUIMgr mgr, GameObject root)
    {
        mgr.Rank = Blank.Obj("Rank", root.transform);
        mgr.Rank.AddComponent<RankMgr>();
        Blank.Fill(mgr.Rank.AddComponent<Rank>());
        mgr.allRank = Blank.Obj("allRank", mgr.Rank.transform);
        RankingCtl ranking = mgr.allRank.AddComponent<RankingCtl>();
        ranking.rank_slot = Blank.Fill(Blank.Add<RankOnClick>("rank_slot", ranking.transform, false)).gameObject;
        Blank.Fill(ranking);
    }

    // The mission pages: the episodes (EpisodeOnClick buttons), the mission info with its mission list, difficulty
    // buttons and start button (its collider is on only for an open mission), and the custom missions.
    static void Missions(MainUIMgr mgr, GameObject root)
    {
        mgr.mission = Blank.Obj("mission", root.transform);
        mgr.mission_ep = Blank.Obj("mission_ep", mgr.mission.transform);
        Blank.Fill(mgr.mission_ep.AddComponent<Episode>());
        EpisodeCtl episodes = mgr.mission_ep.AddComponent<EpisodeCtl>();
        episodes.episodes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            EpisodeOnClick episode = Blank.Add<EpisodeOnClick>("Episode" + i, mgr.mission_ep.transform);
            episode.idx = i;
            episodes.episodes[i] = episode.gameObject;
        }
        Blank.Fill(Blank.Add<EpisodeCustomMissions>("CustomMissions", mgr.mission_ep.transform));

        mgr.mission_info = Blank.Obj("mission_info", mgr.mission.transform);
        MissionInfoCtl info = mgr.mission_info.AddComponent<MissionInfoCtl>();
        MissionCtl list = Blank.Add<MissionCtl>("Missions", info.transform);
        list.missions = new GameObject[12];
        for (int i = 0; i < list.missions.Length; i++)
        {
            MissionOnClick mission = Blank.Add<MissionOnClick>("Mission" + i, list.transform);
            mission.missionIdx = i;
            list.missions[i] = Blank.Fill(mission, "Label", 1).gameObject;
        }
        info.btnNommal = Difficulty(info, "btnNommal", 0);
        info.btnHard = Difficulty(info, "btnHard", 1);
        info.btnExtremel = Difficulty(info, "btnExtremel", 2);
        info.items = new UISprite[4];
        for (int i = 0; i < info.items.Length; i++)
        {
            info.items[i] = Blank.Add<UISprite>("Item" + i, info.transform);
            info.items[i].gameObject.AddComponent<Item>();
            info.items[i].gameObject.AddComponent<UIButton>();
        }
        info.maps = new[] { new Texture { name = "Map_0" }, new Texture { name = "Map_1" } };
        info.Allies_epList = EpisodeMaps(info, "Allies");
        info.CentralPowers_epList = EpisodeMaps(info, "CentralPowers");
        GameObject start = Blank.Obj("btnStart", info.transform);
        start.AddComponent<MissionBtnStart>().col = start.AddComponent<BoxCollider>();
        Tap(start, mgr, "MissionInfo_StartMission");
        Blank.Fill(info, "backs", 4);

        mgr.custom_mission = Blank.Obj("custom_mission", root.transform);
        Blank.Fill(mgr.custom_mission.AddComponent<CustomMission>());
        CustomCtl custom = mgr.custom_mission.AddComponent<CustomCtl>();
        custom.idxs = new List<int>();
        custom.mission_01 = Blank.Fill(Blank.Add<CustomOnClick>("mission_01", custom.transform, false), "stars", 3).gameObject;
        custom.mission_02 = Blank.Fill(Blank.Add<CustomOnClick>("mission_02", custom.transform, false), "stars", 3).gameObject;
        Blank.Fill(custom);
    }

    static GameObject Difficulty(MissionInfoCtl info, string name, int mode)
    {
        DifficultyBtn button = Blank.Add<DifficultyBtn>(name, info.transform);
        button.modeIdx = mode;
        return button.gameObject;
    }

    // A camp's episodes, each with a picture of each of its missions (EPCtl).
    static EPCtl[] EpisodeMaps(MissionInfoCtl info, string camp)
    {
        var eps = new EPCtl[4];
        for (int i = 0; i < eps.Length; i++)
        {
            eps[i] = Blank.Fill(Blank.Add<EPCtl>(camp + i, info.transform), "eps", 12);
        }
        return eps;
    }

    // A panel script on an active object (it sets its Instance in Awake) whose view (_Visible) starts hidden.
    public static T Panel<T>(GameObject root, string name, params object[] lengths) where T : Component
    {
        T panel = Blank.Add<T>(name, root.transform);
        GameObject visible = Blank.Obj("_Visible", panel.transform, false);
        typeof(T).GetField("_Visible").SetValue(panel, visible);
        return Blank.FillUnder(panel, visible.transform, lengths);
    }
}
