using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's mission pages and the start of a mission.
public class MissionTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("mission");
    readonly Constant c = Constant.Instance;
    readonly MainUIMgr mgr;

    public MissionTests()
    {
        GameHelper.StartToLobby(dir);
        GameHelper.HasCamp(1);
        mgr = TagMgr.MainUIMgr;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    GameObject Find(string name) { return mgr.transform.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject; }

    void ChooseEpisode(int idx)
    {
        mgr.Main_GoMissionEp();
        Find("Episode" + idx).SendMessage("OnClick");
        GameHelper.Frames(2);
    }

    [Fact]
    public void AnEpisodeShowsItsMissionsLockedOpenOrClearedAsSaved()
    {
        c.saveData1[20 + 36] = 2;
        ChooseEpisode(1);
        Assert.Equal(1, EpisodeCtl.selectIdx);
        Assert.Equal(new[] { 6, 9, -1 }, EpisodeCtl.missionIdx.Take(3));
        Assert.True(mgr.mission_info.activeSelf);
        Assert.False(mgr.mission_ep.activeSelf);
        MissionOnClick[] missions = mgr.mission_info.GetComponentsInChildren<MissionOnClick>(true);
        Assert.Equal(new[] { true, true, false }, missions.Take(3).Select(m => m.gameObject.activeSelf));
        Assert.True(missions[0].miscom.activeSelf);
        Assert.True(missions[1].mislock.activeSelf);

        mgr.MissionInfo_GoEp();
        mgr.MissionEp_GoMain();
        Assert.True(mgr.main.activeSelf);
        Assert.False(mgr.mission.activeSelf);
    }

    [Fact]
    public void MissionInfoShowsTheChosenMissionAndDifficultyAndStartsOnlyAnOpenOne()
    {
        ChooseEpisode(1);
        MissionInfoCtl info = TagMgr.MissionInfoCtl;
        MissionOnClick[] missions = mgr.mission_info.GetComponentsInChildren<MissionOnClick>();
        missions[1].SendMessage("OnClick");
        Assert.Equal(0, MissionInfoCtl.mSelectIdx);
        Assert.Equal(TableMgr.MissionText_MissTitle(null, 6), info.labelTitle.text);
        Assert.False(info.btnHard.activeSelf);

        c.saveData1[20 + 36 + 1] = 1;
        c.saveData1[20 + 36 + 12 + 1] = 1;
        GameHelper.Frames(1);
        missions[1].SendMessage("OnClick");
        Assert.Equal(1, MissionInfoCtl.mSelectIdx);
        Assert.True(info.btnHard.activeSelf);
        Assert.False(info.btnExtremel.activeSelf);
        info.btnHard.GetComponent<DifficultyBtn>().Select();
        Assert.Equal(TableMgr.MissionText_MissTitle(null, 10), info.labelTitle.text);
        Assert.Equal(TableMgr.mission[10].ClearRewardM1.ToString("n0"), info.money.text);

        GameObject start = Find("btnStart");
        c.saveData1[20 + 36 + 12 + 1] = 0;
        GameHelper.Frames(1);
        start.SendMessage("OnClick");
        GameHelper.Frames(2);
        Assert.Equal(LoadingMgr.SCENE_MENU, Application.loadedLevelName);
        c.saveData1[20 + 36 + 12 + 1] = 1;
        GameHelper.Frames(1);
        start.SendMessage("OnClick");
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_GAME);
        Assert.Equal(1, TableMgr.LastSelMission);
        Assert.Equal(10, EpisodeCtl.CurrentMissionIdx());
        Assert.Equal("event Mission/Mission/Mission/1", GoogleAnalyticsManager.Instance.googleAnalytics.Logged.Last());
    }

    [Fact]
    public void AMissionStartsWithTheSelectedFighterItsNpcSpotsGoalsTimerAndMap()
    {
        c.UdateUserAir(2, true);
        TagMgr.MainPivot.ReSet();
        mgr.Main_Right();
        ChooseEpisode(0);
        mgr.MissionInfo_StartMission();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_GAME);

        AirplaneCtl plane = TagMgr.AirplaneCtl;
        Assert.Equal(2, plane.tableIndex);
        Assert.Equal(TableMgr.fighter[2].BulletLoad, plane.gunCntCur);
        Assert.Equal(TagMgr.SpotCtl.transform.Find("StartPoint").position, plane.transform.position);
        Assert.True(TagMgr.GameMgr.isPause);
        Assert.True(TagMgr.NPCMgr.Kill_OnOff);
        Assert.Equal(string.Format(TableMgr.MissionText_MissClear1(0), 0, TableMgr.mission[0].Kill_SucCondition1), TagMgr.MissionClear.clear1.text);
        Assert.Equal("03 : 00", TagMgr.MissionTimer.label.text);
        Assert.All(TagMgr.SpotCtl.GetSpots(), s => Assert.True(s.normal));

        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(120);
        Assert.False(TagMgr.GameMgr.isPause);
        Assert.NotEmpty(TagMgr.NPCMgr.npc0);
        Assert.Equal("02 : 5", TagMgr.MissionTimer.label.text.Substring(0, 6));
    }

    [Fact]
    public void ACustomMissionIsPaidForInMBeforeItStarts()
    {
        c.UpdateUser(0, 1000, 30);
        mgr.Main_GoMissionEp();
        mgr.MissionEp_GoCustomMission();
        CustomOnClick[] missions = TagMgr.CustomCtl.objs.Select(o => o.GetComponent<CustomOnClick>()).ToArray();
        Assert.Equal(TableMgr.mission.Count(m => m.EpisodeNo == 0), missions.Length);
        Assert.Equal("-1,500", missions[2].AccessFee_M.text);

        missions[2].MissionStart();
        Assert.Equal(TableMgr.Text_MessageGetText(1), GameHelper.PopupText());
        Assert.Equal(1000, c.userM.Self);

        missions[3].MissionStart();
        Assert.Equal(500, c.userM.Self);
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_GAME);
        Assert.Equal(missions[3].missionIdx, EpisodeCtl.CurrentMissionIdx());
        // a score mission: the units that score are marked above them
        Assert.True(TagMgr.NPCMgr.Score_OnOff);
        NPCCtl scoring = TagMgr.NPCMgr.npc2.First(n => n.icon != null);
        Assert.Equal(Vector3.up * 6f, scoring.icon.transform.localPosition);
    }
}
