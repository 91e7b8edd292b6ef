using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The lobby's jobs through the services (billing, ads, Facebook, the version check) and the game's own
// helpers, in the lobby as the program starts it.
public class LobbyTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("lobby");
    readonly Constant c = Constant.Instance;

    public LobbyTests()
    {
        GameHelper.StartToLobby(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    static void ReloadLobby()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(LoadingMgr.SCENE_MENU);
        GameHelper.Frames(3);
    }

    // A seed whose first Random.Range(0, 100) is at most (or above) the probability.
    static int SeedRolling(bool atMost, int probability)
    {
        int seed = 0;
        while ((new System.Random(seed).Next(0, 100) <= probability) != atMost) seed++;
        return seed;
    }

    [Fact]
    public void ThePackageOfferShowsOnceADayAndAfterAMissionByChance()
    {
        GameHelper.HasCamp(1);
        ReloadLobby();
        Assert.True(Package.Instance._Visible.activeSelf);
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("PackageDay"));
        GameHelper.Key(KeyCode.Escape);
        Assert.False(Package.Instance._Visible.activeSelf);

        ReloadLobby();
        Assert.False(Package.Instance._Visible.activeSelf);

        TableMgr.LastSelMission = 0;
        UnityEngine.Random.InitState(SeedRolling(false, TableMgr.package_Info[4].probability));
        ReloadLobby();
        Assert.False(Package.Instance._Visible.activeSelf);
        UnityEngine.Random.InitState(SeedRolling(true, TableMgr.package_Info[4].probability));
        ReloadLobby();
        Assert.True(Package.Instance._Visible.activeSelf);
        TableMgr.LastSelMission = -1;
    }

    [Fact]
    public void ThePackagePagesOfferWhatThePlayerLacksAndTheSpecialPageLeadsToTheGoldShop()
    {
        c.userGroup = 1;
        TagMgr.MainUIMgr.Click_Package();
        Package package = Package.Instance;
        Assert.Equal(new[] { 0, 8, 9, 10, 11, 12, 13 }, package._PackageList);
        package.Click_Prev();
        Assert.Equal(TableMgr.Text_UIGetText(null, TableMgr.package_Info[13].packageText), package._Label[0].text);
        package.Click_Next();
        package.Click_Next();
        Assert.Equal(TableMgr.Text_UIGetText(null, TableMgr.package_Info[8].packageText), package._Label[0].text);
        Assert.False(package._Price[0].activeSelf);

        c.UdateUserAir(3, true);
        c.UdateUserAir(7, true);
        c.UdateUserAir(15, true);
        package.SetList();
        Assert.Equal(new[] { 1, 8, 9, 10, 11, 12 }, package._PackageList);

        package.Click_SpecialPage();
        Assert.False(package._Visible.activeSelf);
        Assert.True(TagMgr.MainUIMgr.store_02.activeSelf);
        Assert.True(TagMgr.MainUIMgr.UIGrid_G.activeSelf);
    }

    [Fact]
    public void AnUnpaidPurchaseGivesNothingAndAPaidOneGivesThePackage()
    {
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
    public void AGoldSlotBuysItsGoldOnlyWithAPaidPurchase()
    {
        GameHelper.HasCamp(1);
        TagMgr.MainUIMgr.Main_GoCash();
        GameObject slot = TagMgr.MainUIMgr.UIGrid_G.transform.Find("G2").gameObject;
        int gold = c.userGold.Self;

        slot.SendMessage("OnClick");
        Assert.Equal(gold, c.userGold.Self);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(TableMgr.Text_MessageGetText(24), GameHelper.PopupText());

        Prime31.IAB.PayNextPurchase();
        slot.SendMessage("OnClick");
        Assert.Equal(gold + 60, c.userGold.Self);
        Assert.Empty(TagMgr.MainUIMgr.waitPopup);
        Assert.Equal(TableMgr.Text_MessageGetText(20), GameHelper.PopupText());
        GameHelper.Reloaded();
        Assert.Equal(gold + 60, c.userGold.Self);
    }

    [Fact]
    public void TheFreeGoldAdRewardsOnlyAWatchedAdAndThenWaitsForItsCoolDown()
    {
        int gold = c.userGold.Self;
        TagMgr.MainUIMgr.ClickAD();
        Supersonic.Agent.DeliverEnd();
        GameHelper.Frames(1);
        Assert.Equal(gold, c.userGold.Self);
        Assert.True(TagMgr.MainUIMgr._ADCoolTime[0].activeSelf);

        Supersonic.Agent.MakeAvailable(true, false);
        GameHelper.Frames(1);
        Assert.False(TagMgr.MainUIMgr._ADCoolTime[0].activeSelf);
        TagMgr.MainUIMgr.ClickAD();
        Assert.Equal(gold, c.userGold.Self);
        Supersonic.Agent.DeliverEnd();
        GameHelper.Frames(1);
        Assert.Equal(gold + 2, c.userGold.Self);
        Assert.Equal(TableMgr.Text_MessageGetText(28), GameHelper.PopupText());

        Supersonic.Agent.MakeAvailable(true, false);
        GameHelper.Frames(1);
        Assert.True(TagMgr.MainUIMgr._ADCoolTime[0].activeSelf);
        Assert.Matches("^(30:00|29:5[0-9])$", TagMgr.MainUIMgr._CoolTime[0].text);
        TagMgr.MainUIMgr.ClickAD();
        Supersonic.Agent.DeliverEnd();
        Assert.Equal(gold + 2, c.userGold.Self);
        Supersonic.Agent.MakeAvailable(false, false);
    }

    [Fact]
    public void SigningInToFacebookMakesTheAccountTheFacebookUsersAndReloadsTheGame()
    {
        GameHelper.HasCamp(1);
        TableMgr.SaveForEncrypt(true);
        TagMgr.MainUIMgr.ClickFacebook();
        Assert.Equal("Facebook", PlayerPrefs.GetString("Type"));
        Assert.Equal(AccessToken.CurrentAccessToken.UserId, PlayerPrefs.GetString("ID"));
        Assert.Equal(0, c.userGroup);
        Assert.False(File.Exists(Path.Combine(dir, "save.dat")));

        GameHelper.FramesUntilScene("LoadingUIScene");
        GameHelper.FramesUntilScene(LoadingMgr.SCENE_MENU);
        Assert.True(TagMgr.MainUIMgr.campChoice.activeSelf);

        TagMgr.MainUIMgr.ClickFacebook();
        Assert.True(FacebookBox.Instance._Visible.activeSelf);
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
    public void AnInviteRewardsOnceAFriendAndFiveTimesADay()
    {
        FB.LogInWithReadPermissions();
        TagMgr.MainUIMgr.ClickFacebook();
        FacebookItem[] friends = FacebookBox.Instance._Scroll._ItemPool.Select(s => s.GetComponent<FacebookItem>()).ToArray();
        int gold = c.userGold.Self;

        friends[0].Click_Invite();
        Assert.Equal(gold + 10, c.userGold.Self);
        Assert.NotEqual('X', c.userAirplaneIdx[1]);
        Assert.Equal(TableMgr.Text_MessageGetText(28), GameHelper.PopupText());
        friends[0].Click_Invite();
        Assert.Equal(gold + 10, c.userGold.Self);

        for (int i = 1; i < 6; i++) friends[i].Click_Invite();
        Assert.Equal(gold + 50, c.userGold.Self);
        Assert.Equal("5/5", FacebookBox.Instance._Label[3].text);
        Assert.Equal(5, PlayerPrefs.GetInt("InviteCnt"));
    }

    [Fact]
    public void ANewerServerVersionOffersTheUpdateThatOpensTheStorePage()
    {
        TagMgr.NetworkMgr.VerCheckReceive("{\"Ver\":" + (c.Version + 1) + "}");
        GameHelper.HasCamp(1);
        TagMgr.MainUIMgr.Main_GoOption();
        TagMgr.MainUIMgr.Option_GoMain();
        Assert.True(TagMgr.MainUIMgr.PleaseUpdateNewVersion.activeSelf);

        TagMgr.MainUIMgr.GoPleaseUpdateNewVersion();
        Assert.Equal(TableMgr.Text_MessageGetText(18), GameHelper.PopupText());
        GameHelper.LastPopup().PopupSelectOK();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.lordalix.aceofsky", Application.OpenedURLs.Last());
        TagMgr.MainUIMgr.ClickMoreGame();
        Assert.Equal("https://play.google.com/store/apps/developer?id=JallaVio", Application.OpenedURLs.Last());
        c.isNewVersion = false;
    }

    [Fact]
    public void ShuffleGivesEachValueOnceWithTheUpperBoundLeftOut()
    {
        Assert.Equal(new[] { 0, 1, 2 }, Shuffle.ShuffleIndex(3).OrderBy(v => v));
        Assert.Equal(new[] { 4, 5, 6 }, Shuffle.ShuffleData(4, 7).OrderBy(v => v));
    }
}
