using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// After the mission: the landing, continue and retry, the reward boxes, saving and the ranking.
public class LandingTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("landing");
    readonly Constant c = Constant.Instance;

    public void Dispose()
    {
        Supersonic.Agent.MakeAvailable(false, false);
        Time.timeScale = 1f;
        Directory.Delete(dir, true);
    }

    static GameUIMgr UI { get { return TagMgr.GameUIMgr; } }

    // The mission's goals are met (as the kills count them) and the player taps the touch-me.
    static void WinAndTouchMe()
    {
        NPCMgr goals = TagMgr.NPCMgr;
        goals.Kill_SucCondition1Cur = goals.Kill_SucCondition1;
        goals.Kill_SucCondition2Cur = goals.Kill_SucCondition2;
        goals.CheckResult();
        UI.InGame_TouchMe();
        GameHelper.Frames(2);
    }

    static void ChooseFirstBoxAndGoOn()
    {
        TagMgr._ChooseReward.AutoChooseItem();
        TagMgr._ChooseReward.OnClickOK();
        GameHelper.Frames(2);
    }

    [Fact]
    public void AWonMissionPaysItsRewardAndWhatWasGatheredLessTheWeaponsAndOpensTheNextMission()
    {
        GameHelper.StartMission(dir, 0);
        TagMgr.DropItemMgr.AddCnt(13);
        TagMgr.DropItemMgr.AddCnt(14);
        TagMgr.DropItemMgr.AddCnt(15);
        TagMgr.NPCMgr.AddDScore(30);
        GameHelper.Key(KeyCode.X);
        int cost = TagMgr.AirplaneCtl.GetCost();
        Assert.Equal(TableMgr.fighter[0].RocketCost, cost);

        WinAndTouchMe();
        Assert.True(UI.reward.activeSelf);
        TagMgr._ChooseReward.AutoChooseItem();
        int bp = c.userBP.Self, m = c.userM.Self, gold = c.userGold.Self;
        TagMgr._ChooseReward.OnClickOK();
        GameHelper.Frames(2);

        Assert.True(UI.landing.activeSelf);
        TableMgr.MissionRow mission = TableMgr.mission[0];
        Assert.Equal(bp + mission.ClearRewardStar1 + 5, c.userBP.Self);
        Assert.Equal(m + mission.ClearRewardM1 + 30 + 100 - cost, c.userM.Self);
        Assert.Equal(gold + mission.ClearRewardG1 + 1, c.userGold.Self);
        Assert.Equal((mission.ClearRewardM1 + 30 + 100 - cost).ToString("n0"), TagMgr.Landing.M.text);
        Assert.Equal(1, c.questNow[5]);
        Assert.Equal(new byte[] { 2, 1 }, c.saveData1.Skip(20).Take(2));
        Assert.Equal(1, c.saveData1[20 + 12]);
        GameHelper.Reloaded();
        Assert.Equal(2, c.saveData1[20]);
        Assert.Equal(bp + mission.ClearRewardStar1 + 5, c.userBP.Self);
    }

    [Fact]
    public void ALostMissionTakesItsPenaltyAndNoTotalGoesBelowZero()
    {
        GameHelper.StartMission(dir, 0, () => Constant.Instance.UpdateUser(3, 0, 30));
        GameHelper.Key(KeyCode.X);
        TagMgr.SpotCtl.LimitedTime = 0.1f;
        GameHelper.Frames(5);
        GameHelper.LastPopup().PopupSelectNO();
        GameHelper.Frames(1);

        Assert.True(UI.landing.activeSelf);
        Assert.False(Landing.isComplete);
        Assert.Equal("-" + TableMgr.mission[0].FailPenaltyStar1, TagMgr.Landing.star.text);
        Assert.Equal(0, c.userBP.Self);
        Assert.Equal(0, c.userM.Self);
        Assert.Equal(30, c.userGold.Self);
        Assert.Equal(1, c.saveData1[20]);
        Assert.Equal(0, c.questNow[5]);
    }

    [Fact]
    public void TheLandingLeadsToTheSameMissionTheMissionListOrTheLobby()
    {
        GameHelper.StartMission(dir, 0);
        WinAndTouchMe();
        ChooseFirstBoxAndGoOn();
        UI.Landing_ReStart();
        GameHelper.Frames(1);
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_GAME);
        Assert.Equal(0, EpisodeCtl.CurrentMissionIdx());
        Assert.True(UI.touchScreen.activeSelf);

        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(40);
        WinAndTouchMe();
        ChooseFirstBoxAndGoOn();
        UI.Pause_SelectMission();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_MENU);
        Assert.True(TagMgr.MainUIMgr.mission_info.activeSelf);
        Assert.True(TagMgr.MainUIMgr.mission.activeSelf);

        TagMgr.MainUIMgr.MissionInfo_StartMission();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_GAME);
        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(40);
        WinAndTouchMe();
        ChooseFirstBoxAndGoOn();
        GameHelper.Key(KeyCode.Escape);
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_MENU);
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
    }

    [Fact]
    public void ContinueIsOfferedOnceAndOnlyAWatchedVideoRepairsTheFighterElseItFallsToAFailedLanding()
    {
        GameHelper.StartMission(dir, 0);
        TagMgr.AirplaneCtl.hp = 0;
        GameHelper.Frames(1);
        Assert.Equal(TableMgr.Text_MessageGetText(33), GameHelper.LastPopup().text.text);
        GameHelper.LastPopup().PopupSelectOK();
        Assert.True(UI.pause.activeSelf);
        Assert.Equal(0, TagMgr.AirplaneCtl.hp);
        UI.Pause_InGame();
        GameHelper.Frames(100);
        Assert.True(UI.landing.activeSelf);
        Assert.False(Landing.isComplete);

        GameHelper.StartMission(dir, 0);
        AirplaneCtl plane = TagMgr.AirplaneCtl;
        plane.hp = 0;
        GameHelper.Frames(1);
        Supersonic.Agent.MakeAvailable(true, false);
        GameHelper.LastPopup().PopupSelectOK();
        Supersonic.Agent.DeliverEnd();
        Assert.Equal(TableMgr.fighter[plane.tableIndex].HP / 2, plane.hp);
        Assert.True(UI._ContinueAD);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UI.inGame.activeSelf);
        GameHelper.Frames(2);
        int popups = UI.Anchor.childCount;
        plane.hp = 0;
        GameHelper.Frames(100);
        Assert.Equal(popups, UI.Anchor.childCount);
        Assert.True(UI.landing.activeSelf);

        GameHelper.StartMission(dir, 0);
        TagMgr.AirplaneCtl.hp = 0;
        GameHelper.Frames(1);
        GameHelper.LastPopup().PopupSelectNO();
        Assert.True(TagMgr.GameMgr.isPause);
        Assert.False(UI.inGame.activeSelf);
        GameHelper.Frames(100);
        Assert.True(UI.landing.activeSelf);
        Assert.False(Landing.isComplete);
    }

    [Fact]
    public void TimeOutOffersMoreTimeForAWatchedVideo()
    {
        GameHelper.StartMission(dir, 0);
        TagMgr.SpotCtl.LimitedTime = 0.1f;
        GameHelper.Frames(5);
        Supersonic.Agent.MakeAvailable(true, false);
        GameHelper.LastPopup().PopupSelectOK();
        Supersonic.Agent.DeliverEnd();
        Assert.Equal(TableMgr.item_consumable[UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_TIME].ServiceTime, TagMgr.SpotCtl.LimitedTime, 0);
        Assert.True(UI._ContinueAD);
        Assert.Equal(1f, Time.timeScale);
        GameHelper.Frames(40);
        Assert.Equal("00 : 28", TagMgr.MissionTimer.label.text);
        UI.SendMessage("OnApplicationFocus", false);    // the player leaves the game: it pauses
        Assert.True(UI.pause.activeSelf);
    }

    // The player taps the touch area as the sweeping sight passes over a box still closed: that box.
    static int TapAsTheSightPasses(ChooseReward boxes)
    {
        for (int i = 0; i < 300; i++)
        {
            float x = boxes.mask.transform.position.x;
            int box = Array.FindIndex(boxes.boxes, b => b.GetComponent<Collider>().enabled && Math.Abs(b.transform.position.x - x) < 0.5f);
            if (box >= 0)
            {
                GameHelper.Tap(boxes.touchArea);
                return box;
            }
            GameHelper.Frames(1);
        }
        throw new InvalidOperationException("the sight passed no box");
    }

    // The box's label shows what its pick paid (M, gold or an item).
    void AssertPaysWhatItShows(ChooseReward boxes, int box, int m, int gold, int[] items)
    {
        string shown = boxes.itemNames[box].text;
        Assert.True(shown == string.Format("{0} M", (c.userM.Self - m).ToString("n0"))
            || shown == string.Format("{0} ゴールド", (c.userGold.Self - gold).ToString("n0"))
            || Enumerable.Range(0, items.Length).Any(i => c.userItems[i] > items[i] && shown == TableMgr.Item_Info_Name(null, i) + " x" + (c.userItems[i] - items[i])), shown);
    }

    [Fact]
    public void RewardBoxesGiveTheBoxUnderTheSightAndASecondOneForItsPrice()
    {
        GameHelper.StartMission(dir, 0);
        WinAndTouchMe();
        ChooseReward boxes = TagMgr._ChooseReward;
        Assert.False(boxes.touchArea.activeSelf);
        Assert.False(boxes.firstButton.activeSelf);
        GameHelper.Frames(30);
        Assert.True(boxes.touchArea.activeSelf);
        Assert.True(boxes.firstButton.activeSelf);
        int m = c.userM.Self, gold = c.userGold.Self;
        int[] items = c.userItems.ToArray();
        int first = TapAsTheSightPasses(boxes);
        Assert.True(boxes.item.activeSelf);
        Assert.True(boxes.secondButton.activeSelf);
        Assert.False(boxes.boxes[first].GetComponent<Collider>().enabled);
        AssertPaysWhatItShows(boxes, first, m, gold, items);

        c.UpdateUser(c.userBP.Self, c.userM.Self, 4);
        GameHelper.Tap(boxes.TwoButtonsLeft.gameObject);
        Assert.Equal(TableMgr.Text_MessageGetText(3), GameHelper.LastPopup().text.text);
        Assert.Equal(4, c.userGold.Self);
        GameHelper.Tap(boxes.TwoButtonsCenter.gameObject);
        Assert.False(boxes.touchArea.activeSelf);

        c.UpdateUser(c.userBP.Self, c.userM.Self, 20);
        GameHelper.Tap(boxes.TwoButtonsLeft.gameObject);
        Assert.Equal(15, c.userGold.Self);
        Assert.True(boxes.touchArea.activeSelf);
        m = c.userM.Self;
        gold = c.userGold.Self;
        items = c.userItems.ToArray();
        int second = TapAsTheSightPasses(boxes);
        Assert.NotEqual(first, second);
        Assert.True(boxes.lastButton.activeSelf);
        Assert.False(boxes.boxes[second].GetComponent<Collider>().enabled);
        AssertPaysWhatItShows(boxes, second, m, gold, items);

        GameHelper.Tap(boxes.OneButton.gameObject);
        Assert.True(UI.landing.activeSelf);
        Assert.False(UI.reward.activeSelf);

        // a watched video pays for the second pick instead
        GameHelper.StartMission(dir, 0);
        WinAndTouchMe();
        boxes = TagMgr._ChooseReward;
        GameHelper.Frames(30);
        TapAsTheSightPasses(boxes);
        c.UpdateUser(c.userBP.Self, c.userM.Self, 4);
        Supersonic.Agent.MakeAvailable(true, false);
        GameHelper.Tap(boxes.TwoButtonsCenter.gameObject);
        Supersonic.Agent.DeliverEnd();
        Assert.Equal(4, c.userGold.Self);
        Assert.True(boxes.touchArea.activeSelf);
    }

    [Fact]
    public void TheLandingIsSavedOnTheServerWithItsBPForTheRankingAndComesBackAfterARestart()
    {
        GameHelper.WithInProcessServer(dir, () =>
        {
            GameHelper.StartMission(dir, 0);
            WinAndTouchMe();
            ChooseFirstBoxAndGoOn();
            int bp = c.userBP.Self, m = c.userM.Self;
            Assert.True(bp > 0);
            for (int i = 0; i < 300 && !File.ReadAllText(Path.Combine(dir, "users.json")).Contains("\"BP\": " + bp); i++) GameHelper.Frames(1);

            GameHelper.StartToLobby(dir);
            for (int i = 0; i < 300 && c.userBP.Self != bp; i++) GameHelper.Frames(1);
            Assert.Equal(bp, c.userBP.Self);
            Assert.Equal(m, c.userM.Self);
            TagMgr.MainUIMgr.Main_GoRank();
            GameHelper.Frames(1);
            for (int i = 0; i < 300 && TagMgr.RankingCtl.myScore.text == ""; i++) GameHelper.Frames(1);
            Assert.Equal("1", TagMgr.RankingCtl.myRank.text);
            Assert.Equal(bp.ToString("#,##0"), TagMgr.RankingCtl.rankOnClick[0].score.text);
        });
    }
}
