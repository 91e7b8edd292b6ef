using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's tables and the player's data, as the screens call them.
public class TablesTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "aceofsky-tables-" + Guid.NewGuid().ToString("N"));

    public TablesTests()
    {
        Application.persistentDataPath = dir;
        PlayerPrefs.FilePath = Path.Combine(dir, "prefs.json");
        PrefsMgr.SetLanguage(PrefsMgr.Language.Japanese);
        TableMgr.SetDefault();
        TableMgr.LoadAll();
    }

    public void Dispose()
    {
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    [Fact]
    public void TextsComeInTheCurrentLanguageWithTheirFormatPlaces()
    {
        Assert.Equal("OK", TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.OK));
        Assert.Equal("ゲームを終了しますか？", TableMgr.Text_MessageGetText(19));
        Assert.Equal(2, TableMgr.text_message[19].RType);
        Assert.Equal("歩兵を 10 人撃破する", string.Format(TableMgr.Text_QuestOrderGetText(null, TableMgr.quest_Info[0].QuestText), TableMgr.GetQuestMax(0)));
        Assert.Equal("チュートリアル", TableMgr.MissionText_MissTitle(null, 60));
        Assert.Equal("", TableMgr.Text_UIGetText(null, 9999));
        PrefsMgr.SetLanguage(PrefsMgr.Language.Korean);
        Assert.Equal("적 보병과 전차를 격파하라", TableMgr.MissionText_MissOrder(null, 0));
    }

    [Fact]
    public void ResearchPriceGrowsAndStopsAtTheCaps()
    {
        Constant c = Constant.Instance;
        int hp = (int)TableMgr.eRESEARCH_TYPE.HP;
        int[] first = TableMgr.GetResearchInstitutePrice(0, TableMgr.eRESEARCH_TYPE.HP, hp);
        Assert.True(c.UpdateUpInfo(0, 0, hp));
        int[] second = TableMgr.GetResearchInstitutePrice(0, TableMgr.eRESEARCH_TYPE.HP, hp);
        Assert.Equal(first[0] * 2, second[0]);
        Assert.Equal(TableMgr.fighter[0].HP + TableMgr.researchInstitute_Info[hp].UPValue, TableMgr.GetAirplaneData(0, TableMgr.eRESEARCH_TYPE.HP));

        while (c.UpdateUpInfo(0, 0, hp)) { }
        Assert.Equal(Constant.MAX_RESEARCH_TYPE_COUNT, TableMgr.GetResearchInstituteCount(0, TableMgr.eRESEARCH_TYPE.HP));

        c.SetMaxResearchCnt(0, 16);
        Assert.True(c.UpdateUpInfo(0, 0, (int)TableMgr.eRESEARCH_TYPE.SPEED));
        Assert.True(c.isMaxResearch(0));
        Assert.False(c.UpdateUpInfo(0, 0, (int)TableMgr.eRESEARCH_TYPE.BOMB_LOAD));

        c.ResetUpInfo(0);
        Assert.Equal(0, c.GetResearchCnt(0));
        Assert.Equal(16, c.GetMaxResearchCnt(0));
        Assert.Equal(TableMgr.fighter[1].MaxResearch, c.GetMaxResearchCnt(1));
    }

    [Fact]
    public void QuestLevelSetsTheTargetAndTheRewardUpToTheLastLevel()
    {
        Constant c = Constant.Instance;
        Assert.Equal(1, TableMgr.GetQuestLV(5));
        Assert.Equal(TableMgr.quest_Info[5].QuestMax[0], TableMgr.GetQuestMax(5));
        for (int i = 0; i < 5; i++) c.UpdateQuestLV(5);
        Assert.Equal(TableMgr.quest_Info[5].QuestLV, c.questLV[5]);
        Assert.Equal(TableMgr.quest_Info[5].QuestMax[2], TableMgr.GetQuestMax(5));
        Assert.Equal(TableMgr.quest_Info[5].RewardValue[2], TableMgr.GetRewardValue(5));
        Assert.Equal(TableMgr.quest_Info[5].RewardType[2], TableMgr.GetRewardType(5));
    }

    [Fact]
    public void ClearingAMissionOpensTheNextOneAndTheHarderOne()
    {
        Constant c = Constant.Instance;
        c.userGroup = 2;
        EpisodeCtl.missionIdx[0] = 24;
        EpisodeCtl.missionIdx[1] = 27;
        TableMgr.LastSelMission = 1;
        MissionInfoCtl.mSelectIdx = 0;
        DifficultyBtn.DifficultyLevel = 0;
        int stage = 20 + 36 * 1;
        Assert.Equal(1, c.saveData2[stage]);
        Assert.Equal(0, c.saveData2[stage + 1]);

        TableMgr.SaveCheckResult(false);
        Assert.Equal(1, c.saveData2[stage]);

        TableMgr.SaveCheckResult(true);
        Assert.Equal(2, c.saveData2[stage]);
        Assert.Equal(1, c.saveData2[stage + 1]);
        Assert.Equal(1, c.saveData2[stage + 12]);
        Assert.Equal(0, c.saveData1[stage + 1]);
    }

    [Fact]
    public void SaveThenLoadGivesBackTheSameDataFromAnEncryptedFile()
    {
        Constant c = Constant.Instance;
        c.userNick = "TestPilot";
        c.userGroup = 1;
        c.UpdateUser(120, 4500, 77);
        c.UdateUserAir(5, true);
        c.UpdateUserAirUnlock(0);
        c.UpdateItem(3, 9);
        c.UpdateQuestNow(2, 4);
        c.UpdateUpInfo(8, 0, 3);
        c.saveData1[21] = 2;
        TableMgr.SaveForEncrypt(true);

        string file = Path.Combine(dir, "save.dat");
        Assert.DoesNotContain("TestPilot", Encoding.UTF8.GetString(File.ReadAllBytes(file)));

        c.SetNewUser();
        TableMgr.LoadForDecrypt(true);
        Assert.Equal("TestPilot", c.userNick);
        Assert.Equal(1, c.userGroup);
        Assert.Equal(4500, c.userM.Self);
        Assert.Equal(77, c.userGold.Self);
        Assert.True(c.IsUnlocked(0));
        Assert.NotEqual('X', c.userAirplaneIdx[5]);
        Assert.Equal(9, c.userItems[3]);
        Assert.Equal(4, c.questNow[2]);
        Assert.Equal(1, TableMgr.GetResearchInstituteCount(8, TableMgr.eRESEARCH_TYPE.BULLET_POWER));
        Assert.Equal(2, c.saveData1[21]);

        TableMgr.DeleteLocalSave();
        c.SetNewUser();
        TableMgr.LoadForDecrypt(true);
        Assert.NotEqual("TestPilot", c.userNick);
    }

    [Fact]
    public void ConvertStringReadsTheBracketFormat()
    {
        int[] values = { -1, -1, -1 };
        string s = "[3:40:-2]";
        TableMgr.ConvertString(ref values, ref s);
        Assert.Equal(new[] { 3, 40, -2 }, values);

        string empty = "[]";
        TableMgr.ConvertString(ref values, ref empty);
        Assert.Equal(new[] { 3, 40, -2 }, values);

        Assert.Equal("00ff10", TableMgr.ByteArrayToString(new byte[] { 0, 255, 16 }));
        Assert.Equal(new byte[] { 0, 255, 16 }, TableMgr.StringToByteArray("00ff10"));
    }
}
