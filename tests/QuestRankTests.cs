using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Quests, daily quests and the ranking.
public class QuestRankTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("quest");
    readonly Constant c = Constant.Instance;

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AQuestAtItsTargetPaysItsRewardOnceAndGoesToTheNextLevel()
    {
        GameHelper.StartToLobby(dir);
        GameHelper.HasCamp(1);
        c.UdateUserAir(1, true);
        c.UpdateQuestNow(0, 10);
        TagMgr.MainUIMgr.Main_GoQuest();
        GameHelper.Frames(2);
        QuestItem[] items = Quest.Instance._QuestItem.ToArray();
        Assert.Equal(TableMgr.quest_Info.Count, items.Length);
        Assert.Equal("歩兵を 10 人撃破する", items[0]._Label[1].text);
        Assert.True(items[0]._ButtonReward.activeSelf);
        Assert.True(items[14]._ButtonReward.activeSelf);
        Assert.False(items[1]._ButtonReward.activeSelf);
        Assert.Equal("0 / 5", items[1]._Label[2].text);

        GameHelper.Tap(items[14]._ButtonReward);
        Assert.Equal(3500, c.userM.Self);
        Assert.Equal(1, c.questLV[14]);
        Assert.Equal(TableMgr.Text_MessageGetText(28), GameHelper.PopupText());
        items = Quest.Instance._QuestItem.ToArray();
        Assert.Equal("3 / 6", items[14]._Label[2].text);
        Assert.False(items[14]._ButtonReward.activeSelf);

        c.questLV[5] = TableMgr.quest_Info[5].QuestLV;
        c.UpdateQuestNow(5, 100);
        Quest.Instance.Click_Quest();
        GameHelper.Frames(2);
        Assert.Equal(TableMgr.Text_UIGetText(null, 185), Quest.Instance._QuestItem[5]._Label[2].text);
        Assert.False(Quest.Instance._QuestItem[5]._ButtonReward.activeSelf);

        Quest.Instance.Click_Submit();
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
        GameHelper.Reloaded();
        Assert.Equal(1, c.questLV[14]);
        Assert.Equal(3500, c.userM.Self);
    }

    [Fact]
    public void ADailyQuestPaysBothRewardsOnce()
    {
        GameHelper.StartToLobby(dir);
        GameHelper.HasCamp(1);
        c.dailyQuestNum[1] = 0;
        c.dailyQuestNum[4] = 0;
        c.UpdateDailyQuestNow(1, TableMgr.dailyQuest_InfoList[1][0].QuestValue);
        TagMgr.MainUIMgr.Main_GoQuest();
        Quest.Instance.Click_DailyQuest();
        GameHelper.Frames(2);
        DailyQuestItem[] items = Quest.Instance._DailyQuestItem.ToArray();
        Assert.Equal(Constant.DAILY_QUEST_KIND_COUNT, items.Length);
        Assert.Equal("x 5", items[1]._Label[4].text);

        GameHelper.Tap(items[1]._ButtonReward);
        Assert.Equal(3500, c.userM.Self);
        Assert.Equal(35, c.userGold.Self);
        Assert.True(c.dailyQuestClear[1]);
        Assert.Equal(1, c.dailyQuestNow[4]);
        Assert.Equal(TableMgr.Text_UIGetText(null, 185), Quest.Instance._DailyQuestItem[1]._Label[2].text);
        Assert.False(Quest.Instance._DailyQuestItem[1]._ButtonReward.activeSelf);
    }

    [Fact]
    public void ARestartOfTheSameDayKeepsTheDaysDailyQuestsAndAClaim()
    {
        GameHelper.WithInProcessServer(dir, () =>
        {
            GameHelper.StartToLobby(dir);
            GameHelper.HasCamp(1);
            int[] set = c.dailyQuestNum.ToArray();
            c.UpdateDailyQuestNow(1, TableMgr.dailyQuest_InfoList[1][set[1]].QuestValue);
            TagMgr.MainUIMgr.Main_GoQuest();
            Quest.Instance.Click_DailyQuest();
            GameHelper.Frames(2);
            GameHelper.Tap(Quest.Instance._DailyQuestItem[1]._ButtonReward);

            GameHelper.StartToLobby(dir);
            Assert.Equal(set, c.dailyQuestNum);
            TagMgr.MainUIMgr.Main_GoQuest();
            Quest.Instance.Click_DailyQuest();
            GameHelper.Frames(2);
            DailyQuestItem[] items = Quest.Instance._DailyQuestItem.ToArray();
            Assert.Equal(TableMgr.Text_UIGetText(null, 185), items[1]._Label[2].text);
            Assert.False(items[1]._ButtonReward.activeSelf);
            Assert.Equal("1 / 3", items[4]._Label[2].text);
        });
    }

    [Fact]
    public void ASaveDatedAnotherDayDrawsANewSetAtTheStart()
    {
        GameHelper.WithInProcessServer(dir, () =>
        {
            GameHelper.StartToLobby(dir);
            c.dailyQuestDate = "20000101";
            c.UpdateDailyQuestNow(4, 2);
            c.dailyQuestClear[4] = true;
            TableMgr.SaveForEncrypt(true);

            GameHelper.StartToLobby(dir);
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), c.dailyQuestDate);
            Assert.Equal(new int[Constant.DAILY_QUEST_KIND_COUNT], c.dailyQuestNow);
            Assert.DoesNotContain(true, c.dailyQuestClear);
            int[] drawn = c.dailyQuestNum.ToArray();

            GameHelper.StartToLobby(dir);
            Assert.Equal(drawn, c.dailyQuestNum);
        });
    }

    [Fact]
    public void WithoutAnAnswerFromTheServerTheRankingStaysEmptyAndTheLobbyWorks()
    {
        GameHelper.StartToLobby(dir);
        GameHelper.HasCamp(1);
        TagMgr.MainUIMgr.Main_GoRank();
        GameHelper.Frames(10);
        Assert.Equal("", TagMgr.RankingCtl.myRank.text);
        Assert.DoesNotContain(TagMgr.RankingCtl.rankOnClick, r => r.gameObject.activeSelf);
        TagMgr.MainUIMgr.Rank_GoMain();
        Assert.True(TagMgr.MainUIMgr.main.activeSelf);
        Assert.False(TagMgr.MainUIMgr.Rank.activeSelf);
    }

    [Fact]
    public void TheRankingShowsEveryPlayerOfTheServerInOrderOfBP()
    {
        File.WriteAllText(Path.Combine(dir, "users.json"), "[" +
            "{\"IDX\":1,\"TYPE\":\"UUID\",\"ID\":\"a\",\"DATE\":\"2026-12-01 10:00:00\",\"NICK\":\"Ace\",\"BP\":900,\"LAN\":\"JP\"}," +
            "{\"IDX\":2,\"TYPE\":\"UUID\",\"ID\":\"b\",\"DATE\":\"2026-12-01 10:00:00\",\"NICK\":\"Baron\",\"BP\":1500,\"LAN\":\"DE\"}]");
        int port = GameHelper.FreePort();
        using (Process server = GameHelper.StartServer(dir, port))
        {
            try
            {
                string output = GameHelper.RunGame(dir, GameHelper.ServerSetting(dir, port), "seconds 6\nsend \"UI Root\" Main_GoRank\nseconds 1\nscreen\n");
                string[] names = Regex.Matches(output, @"rank_slot\(Clone\)/name: (\S+)").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(new[] { "Baron", "Ace", Regex.Match(output, @"myNickName: (\S+)").Groups[1].Value }, names);
                Assert.Contains("UI Root/Rank/allRank/myRank: 3", output);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
