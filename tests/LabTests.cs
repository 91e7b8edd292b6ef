using System;
using System.IO;
using UnityEngine;
using Xunit;

// The lab: research, unlocking the autocannon, initialization and repair.
public class LabTests : IDisposable
{
    const int BombRadius = 6;    // researchInstitute_Info row: 700 M and one research document (item 2) a step
    readonly string dir = GameHelper.TempDir("lab");
    readonly Constant c = Constant.Instance;
    readonly Lab lab;
    readonly LabPopup popup;

    public LabTests()
    {
        GameHelper.StartToLobby(dir);
        GameHelper.HasCamp(1);
        TagMgr.MainUIMgr.Main_GoLab();
        GameHelper.Frames(1);
        lab = TagMgr.lab;
        popup = lab.labPopup;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // A seed whose first Random.Range(0f, 100f) is at most (or above) the probability.
    static void SeedRolling(bool atMost, float probability)
    {
        int seed = 0;
        while ((new System.Random(seed).NextDouble() * 100 <= probability) != atMost) seed++;
        UnityEngine.Random.InitState(seed);
    }

    void Research(int row)
    {
        lab.transform.Find("Research" + row).SendMessage("OnClick");
        popup.StartProcess();
        GameHelper.Frames(40);
    }

    // An initialization paid in M whose roll fails.
    void FailedInitialization(float probability)
    {
        lab.ClickInitialization();
        lab.labChoicePopup.GetComponent<LabChoicePopup>().ChooseM();
        SeedRolling(false, probability);
        popup.StartProcess();
        GameHelper.Frames(40);
    }

    int Count(TableMgr.eRESEARCH_TYPE type) { return TableMgr.GetResearchInstituteCount(0, type); }

    [Fact]
    public void AResearchPaysItsPriceRaisesTheFighterEverywhereAndCountsTheQuests()
    {
        c.UpdateItem(2, 3);
        c.dailyQuestNum[2] = TableMgr.dailyQuest_InfoList[2].FindIndex(q => q.QuestType == (int)TableMgr.eQUEST_TYPE_DAILY.BOMBLOAD);
        lab.transform.Find("Research" + BombRadius).SendMessage("OnClick");
        Assert.Equal("爆弾 / 爆発範囲 10  →  [AFFF77FF]爆弾 / 爆発範囲 11", popup.data.text);
        Assert.Equal("Lab_tab_bomb", popup.icon.spriteName);

        popup.StartProcess();
        GameHelper.Frames(40);
        Assert.Equal(TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.MSG_UPGRADE_INFO_COMPLETE), popup.message.text);
        Assert.Equal(1, Count(TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
        Assert.Equal(3000 - 700, c.userM.Self);
        Assert.Equal(2, c.userItems[2]);
        Assert.Equal(1, c.questNow[12]);
        Assert.Equal(1, c.dailyQuestNow[2]);
        Assert.Contains("(+1)", lab.weaponInfo.bombRadius.text);

        Research(BombRadius);
        Assert.Equal(2, Count(TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
        Assert.Equal(3000 - 700 - 1400, c.userM.Self);
        Assert.Equal(0, c.userItems[2]);
        GameHelper.Reloaded();
        Assert.Equal(2, Count(TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
    }

    [Fact]
    public void AResearchStopsWithoutItsPriceAtTheStepsOfATypeAndAtTheFightersLimit()
    {
        Research(BombRadius);
        Assert.Equal(0, Count(TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
        Assert.Equal(3000, c.userM.Self);
        Assert.False(popup.gameObject.activeSelf);

        c.UpdateUser(0, 1000000, 30);
        c.UpdateItem(2, 1000);
        c.UpdateItem(7, 1000);
        for (int i = 0; i < Constant.MAX_RESEARCH_TYPE_COUNT; i++) c.UpdateUpInfo(0, 0, BombRadius);
        Research(BombRadius);
        Assert.Equal(Constant.MAX_RESEARCH_TYPE_COUNT, Count(TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
        Assert.Equal(1000000, c.userM.Self);

        c.SetMaxResearchCnt(0, Constant.MAX_RESEARCH_TYPE_COUNT);
        Research(4);
        Assert.Equal(0, Count(TableMgr.eRESEARCH_TYPE.BOMB_LOAD));
        Assert.Equal(1000000, c.userM.Self);
    }

    [Fact]
    public void UnlockingTheAutocannonPaysTheFightersPriceOnlyWhenItIsThere()
    {
        lab.ClickUnlock();
        Assert.Equal(TableMgr.Text_MessageGetText(3), GameHelper.PopupText());
        Assert.False(c.IsUnlocked(0));

        c.UpdateUser(0, 3000, 100);
        lab.ClickUnlock();
        Assert.Equal(TableMgr.Text_MessageGetText(25), GameHelper.PopupText());
        GameHelper.LastPopup().PopupSelectOK();
        GameHelper.Frames(40);
        Assert.True(c.IsUnlocked(0));
        Assert.Equal(100 - TableMgr.fighter[0].UnlockPriceValue, c.userGold.Self);
        Assert.Equal("Hotchkiss 37mm が使えるようになりました。", GameHelper.PopupText());
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void InitializationResetsTheResearchOrOnFailureAlsoLowersTheLimit()
    {
        c.UpdateUpInfo(0, 0, 0);
        c.UpdateUpInfo(0, 0, 1);
        lab.ClickInitialization();
        lab.labChoicePopup.GetComponent<LabChoicePopup>().ChooseM();
        Assert.Equal("M で初期化します (成功確率 86%)\n失敗すると最大研究回数が減ります", popup.data.text);
        SeedRolling(true, 86f);
        popup.StartProcess();
        GameHelper.Frames(40);
        Assert.Equal(0, c.GetResearchCnt(0));
        Assert.Equal(30, c.GetMaxResearchCnt(0));
        Assert.Equal(3000 - 1200, c.userM.Self);
        Assert.Equal(1, c.questNow[13]);
        Assert.False(lab.labChoicePopup.activeSelf);
        Assert.Equal("最大研究回数が 0 減りました", popup.data.text);

        c.UpdateUpInfo(0, 0, 0);
        FailedInitialization(88f);
        int down = 30 - c.GetMaxResearchCnt(0);
        Assert.InRange(down, 1, 3);
        Assert.Equal("最大研究回数が " + down + " 減りました", popup.data.text);
        Assert.Equal(0, c.GetResearchCnt(0));
        Assert.Equal(3000 - 1200 - 1100, c.userM.Self);

        // the limit goes no lower than none
        c.SetMaxResearchCnt(0, 0);
        c.UpdateUser(0, 3000, 30);
        FailedInitialization(90f);
        Assert.Equal(0, c.GetMaxResearchCnt(0));
    }

    [Fact]
    public void RepairRaisesTheLimitOnSuccessAndIsPaidForEitherWay()
    {
        LabChoicePopup choice = lab.labChoicePopup.GetComponent<LabChoicePopup>();
        c.SetMaxResearchCnt(0, 20);
        c.UpdateUser(0, 1000, 30);
        lab.ClickRepair();
        choice.ChooseM();
        Assert.Equal(TableMgr.Text_MessageGetText(4), GameHelper.PopupText());
        Assert.False(popup.gameObject.activeSelf);

        c.UpdateUser(0, 10000, 30);
        SeedRolling(false, 50f);
        choice.ChooseM();
        GameHelper.Frames(40);
        Assert.Equal(TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.MSG_REPAIR_FAIL), popup.message.text);
        Assert.Equal(20, c.GetMaxResearchCnt(0));
        Assert.Equal(8000, c.userM.Self);

        lab.ClickRepair();
        SeedRolling(true, 50f);
        choice.ChooseM();
        GameHelper.Frames(40);
        Assert.Equal(TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.MSG_REPAIR_COMPLETE), popup.message.text);
        Assert.InRange(c.GetMaxResearchCnt(0), 21, 23);
        Assert.Equal(6000, c.userM.Self);
        Assert.True(popup.oneButton.activeSelf);
    }

    [Fact]
    public void TheLabIsLeftForTheMainPageAndShowsTheFighterSelectedInTheHangar()
    {
        c.UdateUserAir(2, true);
        TagMgr.MainPivot.ReSet();
        TagMgr.MainUIMgr.Lab_GoMain();
        TagMgr.MainUIMgr.Main_Right();
        TagMgr.MainUIMgr.Main_GoLab();
        GameHelper.Frames(1);
        Assert.Equal(2, Lab.index);
        Assert.StartsWith("[8C8AF1FF]" + TableMgr.fighter[2].BulletLoad + "[-]", lab.weaponInfo.gunBulletCnt.text);

        GameHelper.Key(KeyCode.Escape);
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
        Assert.False(TagMgr.MainUIMgr.lab.activeSelf);
    }
}
