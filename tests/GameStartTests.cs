using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start of the game scene (GameMgr), reached as a new player does: the first camp choice leads to the tutorial.
public class GameStartTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("game");

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TheFirstCampChoiceStartsTheTutorialWithTheFighterAtTheStartSpot()
    {
        GameHelper.StartToLobby(dir);
        TagMgr.CampChoice.TheCentralPowers();
        TagMgr.CampChoice.SelectCampChoice();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_A_TUTORIAL);

        Assert.Equal(2, Constant.Instance.userGroup);
        Assert.True(TagMgr.GameMgr.isPause);
        Assert.Equal(2, TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].Group);
        Transform start = TagMgr.SpotCtl.transform.Find("StartPoint");
        Assert.Equal(start.position, TagMgr.AirplaneCtl.transform.position);
        Assert.True(TagMgr.NPCMgr.Move_OnOff);
        Assert.Equal("チェックポイント 0/5", TagMgr.MissionClear.clear1.text);

        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(40);
        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(30);
        Assert.False(TagMgr.GameMgr.isPause);
        Assert.True(TagMgr.AirplaneCtl.transform.position.z > start.position.z + 10f);
    }

    [Fact]
    public void TheTutorialIsFlownThroughItsCheckPointsInOrderToTheLandingAndBackToTheLobby()
    {
        GameHelper.StartToLobby(dir);
        TagMgr.CampChoice.SelectTheAllies();
        TagMgr.CampChoice.SelectCampChoice();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_C_TUTORIAL);
        GameHelper.Key(KeyCode.Return);
        GameHelper.Frames(40);
        Tutorial tutorial = TagMgr.GameUIMgr.tutorial.GetComponent<Tutorial>();
        Assert.True(tutorial.tutorial_tip01[0].activeInHierarchy);
        GameHelper.Key(KeyCode.Return);

        Transform plane = TagMgr.AirplaneCtl.transform;
        Vector3 start = plane.position;
        plane.position = TagMgr.SpotCtl.transform.Find("CheckPoint1").position;
        GameHelper.Frames(2);
        Assert.Equal(0, TagMgr.NPCMgr.Move_SucConditionCur);
        plane.position = start;

        Input.PressKey(KeyCode.Space);
        for (int i = 0; i < 3000 && TagMgr.NPCMgr.Move_SucConditionCur < 1; i++) GameHelper.Frames(1);
        GameHelper.Frames(1);
        Assert.True(tutorial.tutorial_tip02[0].activeSelf);
        Assert.False(tutorial.tutorial_tip01[0].activeSelf);
        Assert.Equal("チェックポイント 1/5", TagMgr.MissionClear.clear1.text);
        for (int i = 0; i < 3000 && !TagMgr.GameUIMgr.landing.activeSelf; i++)
        {
            if (Time.timeScale == 0f) GameHelper.Key(KeyCode.Return); else GameHelper.Frames(1);
        }
        Input.ReleaseKey(KeyCode.Space);
        Assert.Equal("チェックポイント 5/5", TagMgr.MissionClear.clear1.text);
        Assert.Equal("1,000", TagMgr.Landing.M.text);
        Assert.Equal(1, Constant.Instance.userBP.Self);

        TagMgr.GameUIMgr.Pause_MainMenu();
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_MENU);
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
        Assert.False(TagMgr.MainUIMgr.campChoice.activeSelf);
        Assert.Equal(4000, Constant.Instance.userM.Self);
    }
}
