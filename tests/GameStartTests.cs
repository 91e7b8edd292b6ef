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

    static void PressReturn()
    {
        Input.PressKey(KeyCode.Return);
        GameHelper.Frames(1);
        Input.ReleaseKey(KeyCode.Return);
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

        PressReturn();
        GameHelper.Frames(40);
        PressReturn();
        GameHelper.Frames(30);
        Assert.False(TagMgr.GameMgr.isPause);
        Assert.True(TagMgr.AirplaneCtl.transform.position.z > start.position.z + 10f);
    }
}
