using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The game's wrappers of the services and its own helpers, in the lobby as the program starts it (issue 4).
public class LobbyTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("lobby");

    public LobbyTests()
    {
        GameHelper.StartToLobby(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AnUnpaidPurchaseGivesNothingAndAPaidOneGivesThePackage()
    {
        Constant c = Constant.Instance;
        c.userGroup = 1;
        Package.Instance.SetPage(0);
        int gold = c.userGold.Self;

        Package.Instance.Click_Buy();
        GameHelper.Frames(1);
        Assert.Equal('X', c.userAirplaneIdx[3]);
        Assert.Equal(gold, c.userGold.Self);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(TableMgr.Text_MessageGetText(24), GameHelper.PopupText());

        Prime31.IAB.PayNextPurchase();
        Package.Instance.Click_Buy();
        GameHelper.Frames(1);
        Assert.NotEqual('X', c.userAirplaneIdx[3]);
        Assert.Equal(gold + 50, c.userGold.Self);
        Assert.Equal(TableMgr.Text_MessageGetText(20), GameHelper.PopupText());
    }

    [Fact]
    public void TheFreeGoldAdRewardsOnlyWhenAnAdWasAvailableAndWatched()
    {
        int gold = Constant.Instance.userGold.Self;
        TagMgr.MainUIMgr.ClickAD();
        Supersonic.Agent.DeliverEnd();
        Assert.Equal(gold, Constant.Instance.userGold.Self);

        Supersonic.Agent.MakeAvailable(true, false);
        TagMgr.MainUIMgr.ClickAD();
        Assert.Equal(gold, Constant.Instance.userGold.Self);
        Supersonic.Agent.DeliverEnd();
        GameHelper.Frames(1);
        Assert.Equal(gold + 2, Constant.Instance.userGold.Self);
        Assert.True(PrefsMgr._ShowAD > TableMgr.GetTimestamp());
        Assert.Equal(TableMgr.Text_MessageGetText(28), GameHelper.PopupText());
    }

    [Fact]
    public void TheFriendListShowsExactlyTheFriendsOfEachPage()
    {
        FB.LogInWithReadPermissions();
        FacebookBox.Instance.Visible(true);
        GameObject[] slots = FacebookBox.Instance._Scroll._ItemPool;
        Assert.Equal(25, slots.Count(s => s.activeSelf));
        Assert.Equal("Akira Sato", slots[0].GetComponent<FacebookItem>()._Label[0].text);

        FacebookBox.Instance.Click_Right();
        Assert.Equal(3, slots.Count(s => s.activeSelf));
        Assert.Equal(new[] { "0", "1", "2" }, slots.Where(s => s.activeSelf).Select(s => s.name));
        Assert.Equal("Mio Goto", slots[2].GetComponent<FacebookItem>()._Label[0].text);
        Assert.Equal("2", FacebookBox.Instance._Label[4].text);
    }

    [Fact]
    public void ShuffleGivesEachValueOnceWithTheUpperBoundLeftOut()
    {
        Assert.Equal(new[] { 0, 1, 2 }, Shuffle.ShuffleIndex(3).OrderBy(v => v));
        Assert.Equal(new[] { 4, 5, 6 }, Shuffle.ShuffleData(4, 7).OrderBy(v => v));
    }
}
