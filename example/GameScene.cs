// The game scenes (a mission, and the tutorial of each camp) and the managers' resources they use, as
// blank placeholders: the objects and components the scripts look up or bind. The project's layers and
// their collision matrix are the project settings Unity would hold.
using UnityEngine;

public static class GameScene
{
    public const int AIRPLANE = 8, GROUP_1 = 9, GROUP_2 = 10;

    public static void Register()
    {
        LayerMask.DefineLayer(AIRPLANE, "AIRPLANE");
        LayerMask.DefineLayer(GROUP_1, "GROUP_1");
        LayerMask.DefineLayer(GROUP_2, "GROUP_2");
        Physics.IgnoreLayerCollision(AIRPLANE, AIRPLANE);

        Engine.RegisterScene(LoadingMgr.SCENE_GAME, Build);
        Engine.RegisterScene(LoadingMgr.SCENE_A_TUTORIAL, Build);
        Engine.RegisterScene(LoadingMgr.SCENE_C_TUTORIAL, Build);

        for (int i = 0; i < 2; i++) Engine.RegisterPrefab("TerrainMgr/" + i, TerrainSet);
        for (int i = 0; i < 4; i++)
        {
            int idx = i;
            Engine.RegisterPrefab("SpotMgr/" + i, () => Spots(idx));
        }
        for (int i = 0; i < 35; i++)
        {
            int idx = i;
            Engine.RegisterPrefab("NPCMgr/" + i, () => Npc(idx));
        }
        for (int i = 0; i < 6; i++)
        {
            int idx = i;
            Engine.RegisterPrefab("BulletMgr/" + i, () => Bullet(idx));
        }
        for (int i = 0; i < 30; i++) Engine.RegisterPrefab("EffectMgr/" + i, () => Blank.Obj("Effect"));
        for (int i = 0; i < 3; i++)
        {
            int item = 13 + i;
            Engine.RegisterPrefab("DropItemMgr/" + i, () => DropItem(item));
        }
        Engine.RegisterPrefab("EtcMgr/0", () => Blank.Obj("BombTarget"));
        Engine.RegisterPrefab("Game/PopupIngame", () => Blank.Fill(Blank.Add<PopupIngame>("PopupIngame"), "icons", 4).gameObject);
        Engine.RegisterPrefab("Game/DropItemText", () => Blank.Fill(Blank.Add<DropItemText>("DropItemText")).gameObject);
        Engine.RegisterPrefab("Game/NpcHpBar", () => Blank.Fill(Blank.Add<NpcHpBar>("NpcHpBar")).gameObject);
    }

    // The ground: a sphere so large that its top is flat, tagged for the height (Ground) and the targets (Terrain).
    static GameObject TerrainSet()
    {
        GameObject set = Blank.Obj("Terrain");
        set.AddComponent<TerrainCtl>();
        foreach (string tag in new[] { "Ground", "Terrain" })
        {
            GameObject ground = Blank.Obj(tag, set.transform);
            ground.tag = tag;
            ground.transform.localPosition = new Vector3(0f, -100000f, 0f);
            ground.AddComponent<SphereCollider>().radius = 100000f;
            ground.AddComponent<MeshRenderer>();
            ground.AddComponent<Terrain>();
        }
        return set;
    }

    // An item lying in the field (the BP, gold and M of item_consumable 13..15), taken by flying through it.
    static GameObject DropItem(int item)
    {
        GameObject go = Blank.Obj("DropItem");
        go.tag = "DropItemCtl";
        SphereCollider area = go.AddComponent<SphereCollider>();
        area.isTrigger = true;
        area.radius = 10f;
        go.AddComponent<DropItemCtl>().item_ConsumableIdx = item;
        return go;
    }

    // 0, 1: the battlefields of the Allies' and the Central Powers' missions; 2, 3: their tutorials.
    static GameObject Spots(int idx)
    {
        GameObject set = Blank.Obj("Spots");
        SpotCtl ctl = set.AddComponent<SpotCtl>();
        ctl.NormalLimitedTime = 180;
        ctl.HardLimitedTime = 150;
        ctl.ExtremeLimitedTime = 120;
        Spot(set, 0, -1, new Vector3(0f, 120f, -600f), 0, 0);
        if (idx < 2)
        {
            // the enemy's column comes down the road towards the start; its aircraft come from ahead; a squad waits
            // on the road (the mission's drops are given to it); items lie on the way
            int enemy = idx == 0 ? 0 : 17;
            MovePosition road = Blank.Add<MovePosition>("Road", set.transform);
            road.transform.localPosition = new Vector3(0f, 0f, -500f);
            int[] units = { 0, 1, 2, 3, 4, 5, 6, 14, 15 };
            for (int i = 0; i < units.Length; i++)
            {
                Spot(set, 1, enemy + units[i], new Vector3(-40f + 10f * i, 0f, -250f), 1f + i, 3).movePosition = road;
            }
            MovePosition sky = Blank.Add<MovePosition>("Sky", set.transform);
            sky.transform.localPosition = new Vector3(0f, 120f, -700f);
            for (int i = 10; i < 14; i++) Spot(set, 1, enemy + i, new Vector3(-60f + 40f * (i - 10), 120f, 200f), 3f + i, 2).movePosition = sky;
            Spot(set, 1, 34, new Vector3(60f, 0f, -300f), 1f, 1).movePosition = road;
            for (int i = 0; i < 6; i++)
            {
                Transform npc = Npc(enemy + (i < 5 ? 0 : 3)).transform;
                npc.parent = set.transform;
                npc.localPosition = i < 5 ? new Vector3(-8f + 4f * i, 0f, -380f) : new Vector3(0f, 0f, -386f);
            }
            for (int i = 0; i < 3; i++) Spot(set, 3, i, new Vector3(0f, 120f, -560f + 20f * i), -1f, 0);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                MovePointCtl point = Blank.Add<MovePointCtl>("CheckPoint" + i, set.transform);
                point.index = i;
                point.transform.localPosition = new Vector3(0f, 120f, -450f + 150f * i);
                SphereCollider area = point.gameObject.AddComponent<SphereCollider>();
                area.isTrigger = true;
                area.radius = 30f;
            }
        }
        // the field lies where the map shows it: x and z from 50 to 1950
        for (int i = 0; i < set.transform.childCount; i++) set.transform.GetChild(i).localPosition += new Vector3(1000f, 0f, 1000f);
        return set;
    }

    static Spot Spot(GameObject set, int type, int npc, Vector3 pos, float spawnTime, int spawnMax)
    {
        Spot spot = Blank.Add<Spot>(type == 0 ? "StartPoint" : type == 3 ? "DropItem" + npc : "Spawn" + npc, set.transform);
        spot.type = type;
        spot.index = npc;
        spot.spawnTime = type == 0 ? -1 : spawnTime;
        spot.spawnMax = spawnMax;
        spot.normal = spot.hard = spot.extreme = true;
        spot.transform.localPosition = pos;
        return spot;
    }

    static GameObject Npc(int idx)
    {
        GameObject go = Blank.Obj("Npc");
        go.tag = "NPCCtl";
        go.AddComponent<SphereCollider>().radius = 3f;
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<MeshRenderer>();
        NPCCtl ctl = go.AddComponent<NPCCtl>();
        ctl.tableIndex = idx;
        Blank.Fill(ctl);
        return go;
    }

    static GameObject Bullet(int idx)
    {
        GameObject go = Blank.Obj("Bullet");
        go.tag = "BulletCtl";
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<Rigidbody>().isKinematic = true;
        BulletCtl ctl = go.AddComponent<BulletCtl>();
        ctl.tableIndex = idx;
        go.GetComponent<SphereCollider>().radius = idx == 4 ? 1f : 4f;
        ctl.speed = idx == 4 ? 60f : 200f;
        ctl.deleteTime = idx == 4 ? 6f : 3f;
        return go;
    }

    static void Build()
    {
        Blank.Add<GameMgr>("GameMgr");

        SkyBoxMgr sky = Blank.Add<SkyBoxMgr>("SkyBoxMgr");
        sky.Objects = new[] { new Material(), new Material(), new Material() };
        sky.FogColors = new[] { Color.white, Color.white, Color.white };
        sky.TerrainColors = new[] { Color.white, Color.white, Color.white };

        GameObject rig = Blank.Obj("CameraRig");
        rig.tag = "aniPosCam";
        CameraCtl cameraCtl = rig.AddComponent<CameraCtl>();
        cameraCtl.camers = Blank.Add<Animator>("Animation", rig.transform).transform;
        cameraCtl.mainCamers = Blank.Add<Camera>("MainCamera", cameraCtl.camers).transform;
        cameraCtl.mainCamers.gameObject.tag = "MainCamera";
        cameraCtl.mainCamers.gameObject.AddComponent<GrayscaleEffect>();
        cameraCtl.planeCamera = cameraCtl.mainCamers.GetComponent<Camera>();
        Blank.Fill(cameraCtl);
        AimbarCtl aim = Blank.Add<AimbarCtl>("Aimbar", cameraCtl.mainCamers);
        aim.transform.localPosition = new Vector3(0f, 0f, 300f);
        aim.gameObject.AddComponent<MeshRenderer>();

        GameUI();
    }

    // The in-game UI: GameUIMgr (made last, so that the pages it hides have started) and its pages.
    static void GameUI()
    {
        GameObject ui = Blank.Obj("GameUI");
        Transform anchor = Blank.Obj("Anchor", ui.transform).transform;

        GameObject inGame = Blank.Obj("InGame", ui.transform);
        Blank.Fill(Blank.Add<BtnGun>("BtnGun", inGame.transform), "guns", 8);
        Blank.Fill(Blank.Add<BtnBomb>("BtnBomb", inGame.transform));
        Blank.Fill(Blank.Add<BtnMissile>("BtnMissile", inGame.transform));
        Blank.Fill(Blank.Add<BtnBoosterUp>("BtnBoosterUp", inGame.transform));
        BtnDummy dummy = Blank.Fill(Blank.Add<BtnDummy>("BtnDummy", inGame.transform));
        dummy.gameObject.AddComponent<BoxCollider>();
        GameObject autoCannon = Blank.Obj("AutoCannon", inGame.transform);
        Blank.Fill(autoCannon.AddComponent<BtnAutoCannon>());
        Blank.Fill(Blank.Add<AirPlaneHP>("AirPlaneHP", inGame.transform));
        MissionTimer timer = Blank.Add<MissionTimer>("MissionTimer", inGame.transform);
        timer.gameObject.AddComponent<TweenScale>();
        Blank.Fill(timer);
        Blank.Fill(Blank.Add<MissionClear>("MissionClear", inGame.transform));
        Blank.Fill(Blank.Add<Map>("Map", inGame.transform));

        GameObject touchScreen = Blank.Obj("TouchScreen", ui.transform);
        Blank.Fill(touchScreen.AddComponent<TouchScreen>());
        GameObject pause = Blank.Obj("Pause", ui.transform);
        Blank.Fill(pause.AddComponent<Pause>());
        foreach (int item in new[] { 3, 5, 6, 7, 8, 9 })
        {
            BattleZoneOnClick slot = Blank.Add<BattleZoneOnClick>("Item" + item, pause.transform);
            slot.idx = item;
            Blank.Fill(slot);
        }
        GameObject landing = Blank.Obj("Landing", ui.transform);
        Blank.Fill(landing.AddComponent<Landing>());
        GameObject tutorial = Blank.Obj("Tutorial", ui.transform);
        Tutorial(tutorial.AddComponent<Tutorial>());
        GameObject gyro = Blank.Obj("GyroSetting", ui.transform);
        Blank.Fill(gyro.AddComponent<Gyrosetting>());
        GameObject touchMe = Blank.Obj("TouchMe", ui.transform);
        Blank.Fill(touchMe.AddComponent<TouchMe>());
        GameObject reward = Blank.Obj("Reward", ui.transform, false);
        ChooseReward(reward.AddComponent<ChooseReward>());
        Scenes.Panel<VirtualPADSetting>(ui, "VirtualPADSetting", "_Label", 7, "_Type", 3);

        GameUIMgr mgr = Blank.Add<GameUIMgr>("GameUIMgr", ui.transform);
        Camera uiCamera = Blank.Add<Camera>("UICamera", mgr.transform);
        uiCamera.orthographic = true;
        uiCamera.orthographicSize = UnityEngine.Screen.height / 2f;
        VirtualPad(inGame, uiCamera, mgr);
        mgr.store_02 = Scenes.Exchange(ui.transform, out mgr.UIGrid_G, out mgr.UIGrid_M);
        mgr.store_02.SetActive(false);
        mgr.S_M_G = Blank.Fill(Blank.Add<SMGO>("S_M_G", ui.transform)).gameObject;
        mgr._Booster = Blank.Add<UISprite>("_Booster", inGame.transform);
        mgr._Evasion = Blank.Add<UISprite>("_Evasion", inGame.transform);
        mgr._Gun = Blank.Add<UISprite>("_Gun", inGame.transform);
        mgr._EvastionIcon = Blank.Obj("_EvastionIcon", inGame.transform).transform;
        mgr._GunBullet = Blank.Obj("_GunBullet", inGame.transform).transform;
        mgr.inGame = inGame;
        mgr.autoCannon = autoCannon;
        mgr.touchScreen = touchScreen;
        mgr.pause = pause;
        mgr.landing = landing;
        mgr.tutorial = tutorial;
        mgr.gyroSetting = gyro;
        mgr.inGame_touchMe = touchMe;
        Scenes.Tap(touchMe, mgr, "InGame_TouchMe");
        Landing landed = landing.GetComponent<Landing>();
        Scenes.Tap(landed.lobby, mgr, "Pause_MainMenu");
        Scenes.Tap(landed.restart, mgr, "Landing_ReStart");
        Scenes.Tap(landed.selectMission, mgr, "Pause_SelectMission");
        mgr.reward = reward;
        mgr.Anchor = anchor;
        mgr._Popup = (GameObject)Resources.Load("Popup");
        mgr._WaitPopup = (GameObject)Resources.Load("WaitPopup");
        mgr._PopupIngame = (GameObject)Resources.Load("Game/PopupIngame");
        mgr._DropItemText = (GameObject)Resources.Load("Game/DropItemText");
        mgr.npcHpGreenBar = mgr.npcHpRedBar = (GameObject)Resources.Load("Game/NpcHpBar");
        mgr.GameText = Blank.Fill(Blank.Add<GameText>("GameText", ui.transform)).gameObject;
        mgr.Bomb_empty_text = EmptyText(ui, "Bomb_empty_text", 119);
        mgr.rocket_empty_text = EmptyText(ui, "rocket_empty_text", 120);
        mgr.refresh_empty_text = EmptyText(ui, "refresh_empty_text", 121);
        mgr.gun_empty_text = EmptyText(ui, "gun_empty_text", 122);
        mgr.autoCannon_empty_text = EmptyText(ui, "autoCannon_empty_text", 123).GetComponent<GameText>();
        mgr._CntEffect = Blank.Add<UILabel>("_CntEffect", ui.transform);
        mgr._CntEffect.gameObject.AddComponent<TweenAlpha>();
        mgr._CntEffect.gameObject.AddComponent<TweenScale>();
        Blank.FillUnder(mgr, ui.transform);
    }

    // The reward boxes: three boxes in a row before their camera, high above the field, and the sight that sweeps
    // across them (its world x from -3 to 3); the touch area and the auto button show once the boxes are in.
    static void ChooseReward(ChooseReward choose)
    {
        choose.reward = Blank.Obj("reward", choose.transform);
        choose.reward.transform.position = new Vector3(0f, 5000f, 0f);
        choose.camera = Blank.Add<Camera>("camera", choose.reward.transform);
        choose.camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        for (int i = 0; i < global::ChooseReward.ITEM_COUNT; i++)
        {
            choose.boxes[i] = Blank.Obj("BOOTY_" + i, choose.reward.transform);
            choose.boxes[i].transform.localPosition = new Vector3(-3f + 3f * i, 0f, 0f);
            choose.boxes[i].tag = "RewardItem";
            choose.boxes[i].AddComponent<MeshRenderer>();
            choose.boxes[i].AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            choose.effects[i] = Blank.Add<ParticleSystem>("Effect" + i, choose.boxes[i].transform);
        }
        choose.mask = Blank.Obj("Mask", choose.reward.transform);
        choose.mask.transform.localPosition = Vector3.zero;
        MovePingPong sight = choose.mask.AddComponent<MovePingPong>();
        sight.minX = -3f;
        sight.maxX = 3f;
        sight.minSpeed = 2f;
        sight.maxSpeed = 4f;
        Blank.Fill(choose);
        choose.retryItem.transform.parent = choose.retryItem02.transform.parent = choose.TwoButtonsLeft.transform.parent = choose.secondButton.transform;
        choose.TwoButtonsRight.transform.parent = choose.TwoButtonsCenter.transform.parent = choose.secondButton.transform;
        choose.OneButton.transform.parent = choose.lastButton.transform;
        choose.AutoButton.transform.parent = choose.firstButton.transform;
        for (int i = 0; i < global::ChooseReward.ITEM_COUNT; i++) choose.itemNames[i].transform.parent = choose.items[i].transform.parent = choose.item.transform;
        choose.touchArea.SetActive(false);
        choose.firstButton.SetActive(false);
        choose.gameObject.AddComponent<RewardBoxesAppear>();
        Scenes.Tap(choose.touchArea, choose, "FindRewardItem");
        Scenes.Tap(choose.AutoButton.gameObject, choose, "AutoChooseItem");
        Scenes.Tap(choose.TwoButtonsLeft.gameObject, choose, "ChooseOnceAgain");
        Scenes.Tap(choose.TwoButtonsCenter.gameObject, choose, "ChooseOnceAD");
        Scenes.Tap(choose.TwoButtonsRight.gameObject, choose, "OnClickOK");
        Scenes.Tap(choose.OneButton.gameObject, choose, "OnClickOK");
    }

    // The tutorial's tips, a copy for each virtual pad type (0..2) but the last, each with its labels.
    static void Tutorial(Tutorial t)
    {
        t.tutorial_tip01 = Tips(t, "tutorial_tip01", "textIdx98", "textIdx99", "textIdx101", "textIdx117");
        t.tutorial_tip02 = Tips(t, "tutorial_tip02", "textIdx159", "textIdx160");
        t.tutorial_tip03 = Tips(t, "tutorial_tip03", "textIdx83", "textIdx88", "textIdx92");
        t.tutorial_tip03_1 = Tips(t, "tutorial_tip03_1", "text", "textIdx161");
        t.tutorial_tip04 = Blank.Obj("tutorial_tip04", t.transform, false);
        t.textIdx118 = Blank.Add<UILabel>("textIdx118", t.tutorial_tip04.transform);
    }

    static GameObject[] Tips(Tutorial t, string tip, params string[] labels)
    {
        var tips = new GameObject[3];
        foreach (string label in labels) typeof(Tutorial).GetField(label).SetValue(t, new UILabel[3]);
        for (int i = 0; i < 3; i++)
        {
            tips[i] = Blank.Obj(tip + "_" + i, t.transform, false);
            foreach (string label in labels)
            {
                ((UILabel[])typeof(Tutorial).GetField(label).GetValue(t))[i] = Blank.Add<UILabel>(label, tips[i].transform);
            }
        }
        return tips;
    }

    // The virtual pad: its back follows the finger, its front (child of the back) is the stick; 1 UI unit = 1 pixel.
    static void VirtualPad(GameObject inGame, Camera uiCamera, GameUIMgr mgr)
    {
        VirtualPAD pad = Blank.Add<VirtualPAD>("VirtualPAD", inGame.transform);
        mgr._VirtualPAD = pad.gameObject.AddComponent<UISprite>();
        pad._Camera = uiCamera;
        pad._VirtualPADBack = Blank.Add<UISprite>("_VirtualPADBack", pad.transform, false);
        pad._VirtualPADFront = Blank.Add<UISprite>("_VirtualPADFront", pad._VirtualPADBack.transform);
        Blank.Fill(pad);
    }

    static GameObject EmptyText(GameObject ui, string name, int text)
    {
        GameText gameText = Blank.Fill(Blank.Add<GameText>(name, ui.transform, false));
        gameText.TextIdx = text;
        return gameText.gameObject;
    }

}

// The reward boxes' appearance animation, played in unscaled time (the game is paused): its event at the end,
// a second after the boxes show, calls ReadyToSelect on the Reward object.
class RewardBoxesAppear : MonoBehaviour
{
    float played;

    void OnEnable() { played = 0f; }

    void Update()
    {
        if (played < 1f && (played += Time.unscaledDeltaTime) >= 1f) SendMessage("ReadyToSelect");
    }
}
