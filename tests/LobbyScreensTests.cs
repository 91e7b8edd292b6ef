using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's own screens: camp choice, hangar, store, exchange, options, profile.
public class LobbyScreensTests : IDisposable
{
    readonly string dir = GameHelper.TempDir("screens");
    readonly Constant c = Constant.Instance;
    readonly MainUIMgr mgr;

    public LobbyScreensTests()
    {
        GameHelper.StartToLobby(dir);
        mgr = TagMgr.MainUIMgr;
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ChangingTheCampFromTheLobbyMovesTheHangarAndTheStoreAndBackKeepsIt()
    {
        GameHelper.HasCamp(1);
        mgr.Main_GoCampChoice();
        TagMgr.CampChoice.TheCentralPowers();
        TagMgr.CampChoice.Back();
        Assert.False(mgr.campChoice.activeSelf);
        Assert.Equal(1, c.userGroup);

        mgr.Main_GoCampChoice();
        TagMgr.CampChoice.TheCentralPowers();
        TagMgr.CampChoice.SelectCampChoice();
        GameHelper.Frames(3);
        Assert.Equal("MainUIScene", Application.loadedLevelName);
        Assert.False(mgr.campChoice.activeSelf);
        Assert.Equal(8, TagMgr.MainPivot.GetTableIdx());

        mgr.Main_GoStore();
        GameHelper.Frames(2);
        Assert.Equal(TableMgr.shop_fighter_a.Count, StoreCtl.selectidx);
        Assert.Equal("Fokker Dr.I", TagMgr.Store.name.text);
        Assert.Equal(2, GameHelper.Reloaded().userGroup);
    }

    [Fact]
    public void TheHangarMovesThroughTheOwnedFightersOfTheCampAndTurnsByADrag()
    {
        GameHelper.HasCamp(1);
        c.UdateUserAir(2, true);
        c.UdateUserAir(9, true);
        c.UpdateUpInfo(2, 0, (int)TableMgr.eRESEARCH_TYPE.BOMB_LOAD);
        MainPivot pivot = TagMgr.MainPivot;
        pivot.ReSet();
        plane_popup info = mgr.main.GetComponentInChildren<plane_popup>();
        GameHelper.Frames(3);
        Assert.Equal("Sopwith Camel", info.name.text);
        Assert.False(pivot.curLeft[0].activeSelf);
        Assert.True(pivot.curRight[0].activeSelf);

        mgr.Main_Right();
        mgr.Main_Right();
        GameHelper.Frames(3);
        Assert.Equal(2, MainPivot.selectIdx);
        Assert.Equal("Nieuport 17", info.name.text);
        Assert.Equal("X " + (TableMgr.fighter[2].BombLoad + TableMgr.researchInstitute_Info[(int)TableMgr.eRESEARCH_TYPE.BOMB_LOAD].UPValue), info.bomb.text);
        Assert.True(pivot.curLeft[0].activeSelf);
        Assert.False(pivot.curRight[0].activeSelf);

        Transform plane = pivot.GetComponentsInChildren<AirtPlanePivot>().Single(p => p.index == 2).transform.GetChild(0);
        Input.mousePosition = new Vector3(500f, 300f, 0f);
        Input.SetMouseButton(true);
        GameHelper.Frames(1);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        GameHelper.Frames(1);
        Input.SetMouseButton(false);
        GameHelper.Frames(2);
        Assert.Equal(330f, plane.localEulerAngles.y, 1);

        mgr.Main_Left();
        Assert.Equal(0, MainPivot.selectIdx);
        Assert.Equal(230f, plane.localEulerAngles.y, 1);
    }

    [Fact]
    public void TheStoreSellsTheSelectedFighterOnlyForEnoughMoneyAndOnlyOnce()
    {
        GameHelper.HasCamp(1);
        mgr.Main_GoStore();
        GameHelper.Frames(2);
        Store store = TagMgr.Store;
        GameObject[] slots = store._Scroll._ItemPool;
        Assert.Equal(TableMgr.shop_fighter_a.Count, slots.Count(s => s.activeSelf));

        slots[1].SendMessage("OnClick");
        Assert.Equal("SPAD S.XIII", store.name.text);
        Assert.Equal("5,000", store.price.text);
        store.GoInfo();
        GameHelper.Frames(1);
        Assert.Equal("SPAD S.XIII", store.store_info_popup.GetComponent<storeinfo_popup>().plane_name.text);
        store.GoStore();
        Assert.False(store.store_info_popup.activeSelf);

        mgr.AirplaneBuy();
        Assert.Equal(TableMgr.Text_MessageGetText(4), GameHelper.PopupText());
        slots[7].SendMessage("OnClick");
        mgr.AirplaneBuy();
        Assert.Equal(TableMgr.Text_MessageGetText(3), GameHelper.PopupText());
        Assert.Equal("OXXXXXXXOXXXXXXXXXXXXXXXXXXXXXXX", c.userAirplaneIdx);
        Assert.Equal(3000, c.userM.Self);

        c.UpdateUser(0, 6000, 30);
        slots[1].SendMessage("OnClick");
        mgr.AirplaneBuy();
        mgr.AirplaneBuy();
        Assert.Equal(1000, c.userM.Self);
        Assert.Equal(TableMgr.Text_MessageGetText(5), GameHelper.PopupText());
        Assert.Contains(TagMgr.MainPivot.GetComponentsInChildren<AirtPlanePivot>(true), p => p.index == 1);
        Assert.Equal('O', GameHelper.Reloaded().userAirplaneIdx[1]);
    }

    [Fact]
    public void TheExchangeTurnsGoldIntoMOnlyWhenTheGoldIsThere()
    {
        GameHelper.HasCamp(1);
        mgr.Main_GoCoin();
        Assert.True(mgr.UIGrid_M.activeSelf);
        Assert.False(mgr.UIGrid_G.activeSelf);
        MmoneyOnClick[] slots = mgr.UIGrid_M.GetComponentsInChildren<MmoneyOnClick>();

        slots[0].SendMessage("OnClick");
        Assert.Equal(4000, c.userM.Self);
        Assert.Equal(20, c.userGold.Self);
        Assert.Equal(TableMgr.Text_MessageGetText(20), GameHelper.PopupText());

        slots[5].SendMessage("OnClick");
        Assert.Equal(4000, c.userM.Self);
        Assert.Equal(TableMgr.Text_MessageGetText(3), GameHelper.PopupText());

        mgr.Coin_GoMain();
        Assert.True(mgr.main.activeSelf);
        Assert.False(mgr.store_02.activeSelf);
        Assert.Equal(20, GameHelper.Reloaded().userGold.Self);
    }

    [Fact]
    public void OptionsShowAtOnceAndComeBackFromThePreferencesAfterARestart()
    {
        GameHelper.HasCamp(1);
        mgr.Main_GoOption();
        Option option = mgr.option.GetComponent<Option>();
        option.Vivration();
        option.BGM();
        option.SoundEffect();
        option.GraphicsSetUpLow();
        Assert.Equal("OFF", option.BGMLab.text);

        option.VirtualPAD();
        Assert.False(mgr.option.activeSelf);
        VirtualPADSetting.Instance.Click_Left();
        VirtualPADSetting.Instance.Click_Submit();
        Assert.True(mgr.option.activeSelf);
        Assert.False(VirtualPADSetting.Instance._Visible.activeSelf);
        Assert.Equal(TableMgr.Text_UIGetText(null, 169), option.VirtualPADLab.text);
        option.SensitiveBar.value = 0.25f;
        Assert.Equal("250", option.SensitiveLab.text);

        PrefsMgr._Vivration = PrefsMgr._Graphics = PrefsMgr._VirtualPAD = 1;
        PrefsMgr._BGM = PrefsMgr._FX = PrefsMgr._Sensitive = 1f;
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        PrefsMgr.LoadPrefs();
        Assert.Equal(new object[] { 0, 0f, 0f, 2, 2, 0.25f },
            new object[] { PrefsMgr._Vivration, PrefsMgr._BGM, PrefsMgr._FX, PrefsMgr._Graphics, PrefsMgr._VirtualPAD, PrefsMgr._Sensitive });
    }

    [Fact]
    public void TheNewNickIsTrimmedAndABlankOneIsRefused()
    {
        GameHelper.HasCamp(1);
        mgr.Main_GoProfile();
        GameHelper.Frames(1);
        Profile profile = TagMgr.Profile;
        UIInput input = profile.InputNickName.GetComponentsInChildren<UIInput>(true)[0];
        string nick = c.userNick;

        profile.ChangeNickName();
        input.value = "   ";
        profile.UpdateNicknameToServer();
        Assert.True(profile.InputNickName.activeSelf);
        Assert.Equal(nick, c.userNick);

        input.value = "  Red Baron ";
        profile.UpdateNicknameToServer();
        Assert.False(profile.InputNickName.activeSelf);
        GameHelper.Frames(1);
        Assert.Equal("Red Baron", profile.nickName.text);

        profile.ChangeNickName();
        GameHelper.Key(KeyCode.Escape);
        Assert.False(profile.InputNickName.activeSelf);
        Assert.True(mgr.Profile.activeSelf);
        Assert.Equal("Red Baron", GameHelper.Reloaded().userNick);
    }

    [Fact]
    public void EscapeGoesBackToTheMainPageFromEachScreen()
    {
        GameHelper.HasCamp(1);
        foreach (Action open in new Action[] { mgr.Main_GoStore, mgr.Main_GoCoin, mgr.Main_GoCash, mgr.Main_GoOption, mgr.Main_GoProfile })
        {
            open();
            GameHelper.Frames(1);
            Assert.False(mgr.main.activeSelf);
            GameHelper.Key(KeyCode.Escape);
            Assert.True(mgr.main.activeSelf);
            Assert.False(mgr.store_01.activeSelf || mgr.store_02.activeSelf || mgr.option.activeSelf || mgr.Profile.activeSelf);
        }
    }
}
