using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// In battle: flying, weapons, enemies, mission goals, drop items, the map and the pause shop.
public class BattleTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("battle");
    readonly Constant c = Constant.Instance;

    public void Dispose()
    {
        Input.acceleration = Vector3.zero;
        Input.SetTouches();
        PrefsMgr._VirtualPAD = 0;
        Time.timeScale = 1f;
        Directory.Delete(dir, true);
    }

    static AirplaneCtl Plane { get { return TagMgr.AirplaneCtl; } }

    // Out of reach of the enemies' fire (as the evasion does), for the tests that take their time.
    static void Invulnerable()
    {
        Plane.AvoidabilityTimeBackup = 1000f;
        Plane.StartAvoidability();
    }

    // An enemy of the mission's first kill group (or of another unit), put in the sights of the fighter.
    static NPCCtl EnemyAhead(float distance, int unit = 0)
    {
        NPCCtl npc = TagMgr.NPCMgr.npc2.First(n => n != null && n.tableIndex == unit && n.hp > 0);
        npc.transform.position = Plane.transform.position + Plane.transform.forward * distance;
        GameHelper.Frames(4);
        return npc;
    }

    [Fact]
    public void TheFighterFliesAtItsSpeedTurnsByKeysAndTiltWithTheBoosterAndKeepsItsHeights()
    {
        GameHelper.StartMission(dir, 0);
        Assert.False(TagMgr.GameMgr.isPause);
        Assert.True(Plane.w1_plane_dy_fire01.gameObject.activeSelf);
        Vector3 start = Plane.transform.position;
        GameHelper.Frames(30);
        Assert.Equal(Plane.MoveSpeed(), Vector3.Distance(start, Plane.transform.position), 0);

        Input.PressKey(KeyCode.Space);
        GameHelper.Frames(1);
        Assert.Equal(Plane.MoveSpeed() + Plane.boosterUpAdd, Plane.speed);
        Assert.True(TagMgr.CameraCtl.accelEffect.activeSelf);
        Input.ReleaseKey(KeyCode.Space);
        GameHelper.Frames(1);
        Assert.Equal(Plane.MoveSpeed(), Plane.speed);

        GameHelper.Hold(KeyCode.LeftArrow, 15);
        float left = Plane.transform.eulerAngles.y;
        Assert.InRange(left, 300f, 350f);
        Input.acceleration = new Vector3(0.3f, 0f, 0f);
        GameHelper.Frames(15);
        Input.acceleration = Vector3.zero;
        Assert.InRange(Plane.transform.eulerAngles.y, left + 10f, 360f);

        GameHelper.Hold(KeyCode.DownArrow, 90);
        GameHelper.Frames(150);
        Assert.InRange(Plane.transform.position.y, Plane.m_fMinLength - 1f, Plane.m_fMinLength + 5f);
        Plane.transform.position = new Vector3(0f, Plane.m_fMaxLength - 2f, 0f);
        GameHelper.Hold(KeyCode.UpArrow, 60);
        Assert.InRange(Plane.transform.position.y, 0f, Plane.m_fMaxLength);
    }

    [Fact]
    public void TheVirtualPadSteersByTouchAndGyroResetTakesTheTiltNowAsLevel()
    {
        GameHelper.StartMission(dir, 0, () => PrefsMgr.SetVirtualPAD(1));
        VirtualPAD pad = TagMgr.GameUIMgr.inGame.GetComponentInChildren<VirtualPAD>();
        float yaw = Plane.transform.eulerAngles.y;
        Input.SetTouches(new Touch { position = new Vector2(200f, 200f), phase = TouchPhase.Began });
        pad.SendMessage("OnPress", true);
        Assert.True(pad._VirtualPADBack.gameObject.activeSelf);
        Input.SetTouches(new Touch { position = new Vector2(300f, 200f), phase = TouchPhase.Moved });
        pad.SendMessage("OnDrag", new Vector2(100f, 0f));
        GameHelper.Frames(15);
        Assert.InRange(Plane.transform.eulerAngles.y, yaw + 5f, yaw + 90f);
        pad.SendMessage("OnPress", false);
        Input.SetTouches();
        Assert.Equal(Vector3.zero, pad._VirtualPADFront.transform.localPosition);

        PrefsMgr._VirtualPAD = 0;
        Input.acceleration = new Vector3(0f, 0.6f, 0f);
        TagMgr.GameUIMgr.InGame_Pause();
        TagMgr.GameUIMgr.Pause_GyroReSetting();
        Assert.True(TagMgr.GameUIMgr.gyroSetting.activeSelf);
        TagMgr.GameUIMgr.ReGyroSetting();
        float pitch = Plane.transform.eulerAngles.x;
        GameHelper.Frames(20);
        Assert.Equal(pitch, Plane.transform.eulerAngles.x, 1);
        Input.acceleration = Vector3.zero;
        GameHelper.Frames(20);
        Assert.NotEqual(pitch, Plane.transform.eulerAngles.x, 1);
    }

    [Fact]
    public void TheGunFiresItsMagazineThenReloadsAndCountsItsCost()
    {
        GameHelper.StartMission(dir, 0);
        Invulnerable();
        int magazine = Plane.gunCntMax;
        TagMgr.GameUIMgr.InGame_GunPress();
        GameHelper.Frames(30);
        int fired = magazine - Plane.gunCntCur;
        Assert.InRange(fired, (int)TableMgr.fighter[Plane.tableIndex].RateOfFire - 1, (int)TableMgr.fighter[Plane.tableIndex].RateOfFire + 1);
        Assert.Equal(Plane.gunCntCur.ToString(), TagMgr.BtnGun.cnt.text);
        for (int i = 0; i < 900 && TagMgr.BtnGun.isReay(); i++) GameHelper.Frames(1);
        TagMgr.GameUIMgr.InGame_GunRelease();
        Assert.False(TagMgr.BtnGun.isReay());
        Assert.Equal(TableMgr.fighter[Plane.tableIndex].BulletCost, Plane.bulletCost);
        Assert.True(TagMgr.GameUIMgr.gun_empty_text.activeSelf);
        GameHelper.Frames((int)(TableMgr.fighter[Plane.tableIndex].BulletReloadTime * 30) + 5);
        Assert.True(TagMgr.BtnGun.isReay());
        Assert.Equal(magazine, Plane.gunCntCur);
    }

    [Fact]
    public void RocketsBombsAndEvasionSpendTheirCountsAndWaitForTheirCoolDowns()
    {
        GameHelper.StartMission(dir, 0);
        int rockets = Plane.missileCnt;
        GameHelper.Hold(KeyCode.X, 2);
        Assert.Equal(rockets - 1, Plane.missileCnt);
        Assert.False(TagMgr.BtnMissile.isReay());
        GameHelper.Hold(KeyCode.X, 2);
        Assert.Equal(rockets - 1, Plane.missileCnt);

        int bombs = Plane.bombCnt;
        Input.PressKey(KeyCode.A);
        GameHelper.Frames(2);
        Assert.True(Plane.bombBar.activeSelf);
        Input.ReleaseKey(KeyCode.A);
        GameHelper.Frames(2);
        Assert.Equal(bombs - 1, Plane.bombCnt);
        BulletCtl bomb = UnityEngine.Object.FindObjectOfType<BULLET_004>().GetComponent<BulletCtl>();
        Assert.Equal(Global.FromQ2(Plane.transform.rotation).y, bomb.transform.eulerAngles.y, 1);
        for (int i = 0; i < 300 && bomb != null && bomb.GetComponent<SphereCollider>().radius < 2f; i++) GameHelper.Frames(1);
        Assert.Equal(Plane.BombDRadius(), bomb.GetComponent<SphereCollider>().radius);

        int dummies = Plane.dummyCnt;
        GameHelper.Hold(KeyCode.S, 1);
        Assert.Equal(dummies - 1, Plane.dummyCnt);
        Assert.True(Plane.isAvoidabilityTime);
        Assert.Equal(Plane.dummyCnt.ToString(), TagMgr.BtnDummy.cnt.text);
        Assert.False(TagMgr.GameUIMgr.autoCannon.activeSelf);
    }

    [Fact]
    public void AnUnlockedFighterFiresItsAutocannon()
    {
        GameHelper.StartMission(dir, 0, () => c.UpdateUserAirUnlock(0));
        Assert.True(TagMgr.GameUIMgr.autoCannon.activeSelf);
        int shells = Plane.autoCannonCntCur;
        GameHelper.Hold(KeyCode.C, 20);
        Assert.True(Plane.autoCannonCntCur < shells);
        Assert.Equal(Plane.autoCannonCntCur.ToString(), TagMgr.BtnAutoCannon.cnt.text);
    }

    [Fact]
    public void ShotEnemiesLoseHpShowItOnTheirBarAndDyingCountForTheGoalsQuestsDropsAndScore()
    {
        GameHelper.StartMission(dir, 0);
        NPCCtl npc = EnemyAhead(60f);
        long infantry = NPCMgr.InfantryKilled;
        npc.item_ConsumableIdx = 15;
        TagMgr.GameUIMgr.InGame_GunPress();
        for (int i = 0; i < 300 && npc.hp > 0; i++) GameHelper.Frames(1);
        TagMgr.GameUIMgr.InGame_GunRelease();
        Assert.True(npc.IsState(NPCCtl.STATE.DIE));
        Assert.Equal(infantry + 1, NPCMgr.InfantryKilled);
        Assert.Equal(1, c.questNow[0]);
        Assert.Equal(1, TagMgr.NPCMgr.Kill_SucCondition1Cur);
        Assert.Equal(string.Format(TableMgr.MissionText_MissClear1(0), 1, 5), TagMgr.MissionClear.clear1.text);
        Assert.Equal(TableMgr.npc[0].DScore, TagMgr.NPCMgr.DScore);
        Assert.Equal(100, TagMgr.DropItemMgr.Mmoney);
        Assert.Contains(TagMgr.GameUIMgr.Anchor.GetComponentsInChildren<DropItemText>(), t => t.text.text == "M (小) を獲得しました");

        // the missile infantry (class 2) counts as infantry too
        for (int i = 0; i < 300 && !TagMgr.NPCMgr.npc2.Any(n => n != null && n.tableIndex == 2); i++) GameHelper.Frames(1);
        npc = EnemyAhead(60f, 2);
        TagMgr.GameUIMgr.InGame_GunPress();
        for (int i = 0; i < 300 && npc.hp > 0; i++) GameHelper.Frames(1);
        TagMgr.GameUIMgr.InGame_GunRelease();
        Assert.Equal(infantry + 2, NPCMgr.InfantryKilled);
    }

    static NPCCtl Spawn(int unit, Vector3 at) { return TagMgr.NPCMgr.Create(unit, at, Quaternion.identity).GetComponent<NPCCtl>(); }

    [Fact]
    public void AUnitTakesOnAnEnemyInItsSecondWeaponsRangeByThatWeaponsRule()
    {
        GameHelper.StartMission(dir, 0);
        // far from the fighter, a tank of each side (first weapon: ground only, second: ground and air) with an
        // enemy aircraft beyond its first weapon's range and within its second's
        Vector3 away = new Vector3(Plane.transform.position.x + 700f, 0f, Plane.transform.position.z);
        NPCCtl enemyTank = Spawn(3, away);
        NPCCtl ourAircraft = Spawn(27, away + Vector3.right * 150f);
        NPCCtl ourTank = Spawn(20, away + Vector3.forward * 600f);
        NPCCtl enemyAircraft = Spawn(10, away + Vector3.forward * 600f + Vector3.right * 150f);
        GameHelper.Frames(3);
        Assert.Equal(ourAircraft, enemyTank.npcTarget);
        Assert.Equal(enemyAircraft, ourTank.npcTarget);
    }

    [Fact]
    public void EnemyFireTakesThePlayersHpAndAtZeroTheContinuePopupStopsTheGame()
    {
        GameHelper.StartMission(dir, 0);
        NPCCtl npc = EnemyAhead(40f);
        for (int i = 0; i < 600 && Plane.hp == Plane.tHP; i++)
        {
            npc.transform.position = Plane.transform.position + Plane.transform.forward * 40f;
            GameHelper.Frames(1);
        }
        Assert.True(Plane.hp < Plane.tHP);
        Assert.Equal((float)Plane.hp / TableMgr.fighter[Plane.tableIndex].HP, TagMgr.AirPlaneHP.fBar.fillAmount, 3);

        Plane.hp = 0;
        GameHelper.Frames(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(TableMgr.Text_MessageGetText(UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_CONTINUE), GameHelper.PopupText());
    }

    [Fact]
    public void GoalsMetOfferTheLandingALostProtectedUnitFailsAndTimeOutAsksToContinue()
    {
        GameHelper.StartMission(dir, 0);
        NPCMgr goals = TagMgr.NPCMgr;
        goals.Kill_SucCondition1Cur = goals.Kill_SucCondition1;
        goals.Kill_SucCondition2Cur = goals.Kill_SucCondition2;
        goals.CheckResult();
        Assert.True(TagMgr.GameUIMgr.inGame_touchMe.activeSelf);

        GameHelper.StartMission(dir, 0);
        goals = TagMgr.NPCMgr;
        NPCCtl npc = EnemyAhead(300f);
        goals.Protect_OnOff = true;
        goals.Protect_TgGroup1[0] = npc.tableIndex;
        goals.Protect_TgGroup1HP[0] = 100;
        goals.Protect_SucCondition1 = 1;
        npc.CheckHP(npc.hp, 0);
        Assert.True(TagMgr.GameUIMgr.landing.activeSelf);
        Assert.False(Landing.isComplete);

        GameHelper.StartMission(dir, 0);
        TagMgr.SpotCtl.LimitedTime = 0.1f;
        GameHelper.Frames(5);
        Assert.Equal(TableMgr.Text_MessageGetText((int)POP_IDX_UI.POP32_MISSION_END), GameHelper.PopupText());
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ItemsInTheFieldAreTakenInFlightCountedForTheLandingAndLeaveTheMap()
    {
        GameHelper.StartMission(dir, 0, () => UnityEngine.Random.InitState(1));   // the same draws each run (with these the drops once ended after the first rifleman)
        Assert.Equal(3, TagMgr.DropItemMgr.dropItem.Count);
        DropItemCtl item = TagMgr.DropItemMgr.dropItem[0];
        GameObject mark = item.mark;
        GameHelper.Frames(10);
        Assert.True(mark.activeSelf);

        Plane.transform.position = item.transform.position;
        GameHelper.Frames(2);
        Assert.Equal(2, TagMgr.DropItemMgr.dropItem.Count);
        Assert.Equal(TableMgr.item_consumable[item.item_ConsumableIdx].BP, TagMgr.DropItemMgr.BP);
        // the mission's drops: its item box to two of the squad's riflemen
        Assert.Equal(2, TagMgr.NPCMgr.npc2.Count(n => n.tableIndex == 0 && n.item_ConsumableIdx > -1));
        Assert.False(mark);
        Assert.Contains(TagMgr.GameUIMgr.Anchor.GetComponentsInChildren<DropItemText>(), t => t.text.text == "BP (小) を獲得しました");
    }

    [Fact]
    public void TheMapMarksTheFighterAndTheEnemiesInRange()
    {
        GameHelper.StartMission(dir, 0);
        NPCCtl near = EnemyAhead(100f);
        NPCCtl far = TagMgr.NPCMgr.npc2.First(n => n != near && n.tableIndex == 0);
        far.transform.position = Plane.transform.position + Plane.transform.forward * 900f;
        GameHelper.Frames(10);
        Assert.True(near.mark.activeSelf);
        Assert.False(far.mark.activeSelf);
        Transform marks = TagMgr.Map.mapbg.transform;
        Transform fighter = marks.GetComponentsInChildren<Transform>().Single(t => t.name == "mark(Clone)");
        Assert.Equal(Plane.transform.position.z / 10, -fighter.localPosition.y, 0);
    }

    [Fact]
    public void ThePauseShopSellsTheSelectedItemForItsPriceAndAppliesIt()
    {
        GameHelper.StartMission(dir, 0);
        GameUIMgr ui = TagMgr.GameUIMgr;
        GameHelper.Key(KeyCode.Escape);
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Plane.hp = 100;
        ui.pause.transform.Find("Item8").SendMessage("OnClick");
        Assert.Equal(TableMgr.Item_Consumable_Name(8), TagMgr.Pause.itemTitle.text);
        ui.pause.transform.Find("Item7").SendMessage("OnClick");
        c.UpdateUser(0, 400, 30);
        ui.Pause_ItemGet();
        Assert.Equal(TableMgr.Text_MessageGetText(4), GameHelper.PopupText());
        Assert.Equal(100, Plane.hp);

        c.UpdateUser(0, 600, 30);
        ui.Pause_ItemGet();
        Assert.Equal(100, c.userM.Self);
        Assert.Equal(TableMgr.fighter[Plane.tableIndex].HP, Plane.hp);
        Assert.Equal(1, c.questNow[15]);

        ui.Pause_GoCoin();
        Assert.True(ui.UIGrid_M.activeInHierarchy);
        ui.UIGrid_M.transform.Find("M0").SendMessage("OnClick");
        Assert.Equal(1100, c.userM.Self);
        Assert.Equal(20, c.userGold.Self);
        ui.CoinCash_GoPause();
        Assert.True(ui.pause.activeSelf);

        ui.Pause_VirtualPADSetting();
        Assert.True(VirtualPADSetting.Instance._Visible.activeSelf);
        VirtualPADSetting.Instance.Click_Right();
        VirtualPADSetting.Instance.Click_Right();
        VirtualPADSetting.Instance.Click_Submit();
        Assert.True(ui.pause.activeSelf);
        ui.Pause_InGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ui.inGame.activeSelf);

        ui.InGame_Pause();
        ui.Pause_MainMenu();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_MENU);
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
    }
}
