/*
 * Loads the home scene and checks its windows, room taps, role carousel, offer chain and badges
 * against the local tables. LoadHome starts the game and can hook the loading progress to change
 * data just before the home loads. The carousel and offer tests use that hook to preset roles or
 * guide steps. Tests that tap the room go through LoadHomeAndCloseTheBox first. Window and Click
 * find and act on windows under UIRoot/Windows, and Click runs one frame after each click.
 */
using System;
using System.Collections.Generic;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using UnityEngine;
using Xunit;

public class HomeTests
{
    private static GameObject Window(string name)
    {
        return GameObject.Find("UIRoot/Windows/" + name);
    }

    private static void Click(string path)
    {
        GameObject.Find("UIRoot/Windows/" + path).SendMessage("OnClick");
        Host.RunFrame();
    }

    // beforeLoad runs once the data is read, just before the home scene's OnSceneLoaded.
    private static HomeScene LoadHome(Action beforeLoad = null)
    {
        StartTests.StartGame(true);
        // Fires beforeLoad only at 100 percent; the hook is removed after the 300 frames so later
        // loads in the test do not call it again.
        LoadingSenceProgressDelegateEvent hook = (text, percent) =>
        {
            if (percent == 100 && beforeLoad != null)
            {
                beforeLoad();
            }
        };
        SceneManager.Instance.OnLoadingSenceDelegateEvent += hook;
        Host.RunFrames(300);
        SceneManager.Instance.OnLoadingSenceDelegateEvent -= hook;
        // The cast throws unless the load ended in the home.
        return (HomeScene)SceneManager.Instance.CurrentSence;
    }

    // A fresh player: guide step "20" is pending, so the supply box opens; closing it frees the room.
    private static HomeScene LoadHomeAndCloseTheBox()
    {
        HomeScene home = LoadHome();
        Click("DropJinXi/btnClose");
        // Five frames let the box's close finish before any tap.
        Host.RunFrames(5);
        return home;
    }

    [Fact]
    public void TheHomeLoadsCleanAndItsLoadingWindowCloses()
    {
        bool loaded = false;
        LoadHome(() => loaded = true);
        // loaded shows that the hook saw 100 percent.
        Assert.True(loaded);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        Assert.Empty(Host.Errors);
        Assert.Null(Window("SceneLoadingWindow"));
        Assert.NotNull(Window("HomeInfoWnd"));
        // The VIP effect draws at render queue 3100.
        Assert.Equal(3100, Window("HomeInfoWnd/Vip/vipuiEffect").GetComponent<Renderer>().material.renderQueue);
        Assert.NotNull(Window("DropJinXi"));
    }

    [Fact]
    public void ATapOpensAnOpenRoomObjectsWindowAndALockedOneShowsItsLevel()
    {
        LoadHomeAndCloseTheBox();
        // wangge01 is open and opens WeaponWindow; zuozi02 is locked, so it shows its level in an
        // alert instead of opening BetWindow.
        Host.Tap(GameObject.Find("HomeCamera/wangge01"));
        Assert.NotNull(Window("WeaponWindow"));
        Click("WeaponWindow/closeBtn");
        Assert.Null(Window("WeaponWindow"));

        Host.Tap(GameObject.Find("HomeCamera/zuozi02"));
        Assert.Null(Window("BetWindow"));
        Assert.Equal("Opens at level 3", Window("AlertWindow").GetComponent<AlertWindow>().labMessage.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHudButtonOpensItsWindowAndItsCloseLetsTapsWorkAgain()
    {
        LoadHomeAndCloseTheBox();
        // With SkillWindow open, a tap on jiazi01 opens nothing; after its close the same tap
        // opens MaterialWindow.
        Click("HomeInfoWnd/Skill");
        Assert.NotNull(Window("SkillWindow"));
        Host.Tap(GameObject.Find("HomeCamera/jiazi01"));
        Assert.Null(Window("MaterialWindow"));

        Click("SkillWindow/closeBtn");
        Host.Tap(GameObject.Find("HomeCamera/jiazi01"));
        Assert.NotNull(Window("MaterialWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APopupsBackgroundStopsTapsOnTheRoomUntilItCloses()
    {
        LoadHomeAndCloseTheBox();
        // The VIP popup's background blocks the room the same way until btnClose.
        Click("HomeInfoWnd/Vip");
        Host.Tap(GameObject.Find("HomeCamera/wangge01"));
        Assert.Null(Window("WeaponWindow"));

        Click("VipWindow/btnClose");
        Host.Tap(GameObject.Find("HomeCamera/wangge01"));
        Assert.NotNull(Window("WeaponWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheCarouselStepsThroughTheRolesAndEquipChangesTheFighter()
    {
        // BUY_ROLE_2 is set before the load, so role 2 is owned and role 3 is not; the carousel
        // starts on role 1.
        HomeScene home = LoadHome(() => PlayerPrefs.SetInt("BUY_ROLE_2", 1));
        HomeInfoWnd hud = Window("HomeInfoWnd").GetComponent<HomeInfoWnd>();
        Assert.Equal(1, home.CurCareer);
        Assert.True(hud.btnUpgrade.activeSelf);

        Click("HomeInfoWnd/btnNext");
        Assert.Equal(2, home.CurCareer);
        // An owned role not in use shows Equip; equipping it shows Upgrade instead.
        Assert.True(hud.btnEquip.activeSelf);
        Click("HomeInfoWnd/btnEquip");
        Assert.Equal("Fighter changed", Window("AlertWindow").GetComponent<AlertWindow>().labMessage.text);
        Assert.True(hud.btnUpgrade.activeSelf);
        Assert.False(hud.btnEquip.activeSelf);

        // Two Next presses go from role 2 to role 3, which is unbought and shows Buy;
        // BuyRoleWindow opens on role 3.
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/btnNext");
        Assert.Equal(3, home.CurCareer);
        Assert.True(hud.btnBuy.activeSelf);
        Click("HomeInfoWnd/btnBuy");
        Assert.Equal(3, Window("BuyRoleWindow").GetComponent<BuyRoleWindow>().curRole);

        // Back on role 2, Upgrade opens UseDaoJuWin.
        Click("HomeInfoWnd/btnPrev");
        Click("HomeInfoWnd/btnUpgrade");
        Assert.NotNull(Window("UseDaoJuWin"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AfterAStageTheHomesReplyReachesOnlyTheNewHud()
    {
        // With every role bought the home keeps showing the player's own one.
        LoadHome(() => { PlayerPrefs.SetInt("BUY_ROLE_2", 1); PlayerPrefs.SetInt("BUY_ROLE_3", 1); });
        // Role 2 on the first HUD too: a reply reaching it would touch its destroyed buttons.
        Click("HomeInfoWnd/btnNext");
        // Stage 101 and back home: the second HUD must take role 2's equip and show Upgrade, with
        // no error from the first HUD.
        SceneManager.Instance.RequestEnterScence(1, 101);
        Host.RunFrames(300);
        SceneManager.Instance.EnterHomeScence();
        Host.RunFrames(300);
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/btnEquip");
        Assert.Equal("Fighter changed", Window("AlertWindow").GetComponent<AlertWindow>().labMessage.text);
        Assert.True(Window("HomeInfoWnd").GetComponent<HomeInfoWnd>().btnUpgrade.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithTheGuideDoneTheOfferChainLeadsFromDOverZJToVipToTheCheckIn()
    {
        // With step 20 done before the load there is no supply box; DOverZJ comes first, priced
        // 30, then VipWindow, then the check-in.
        LoadHome(() => NewStepManager.Instance.UpdateNewStep(new List<string> { "20" }));
        Assert.Null(Window("DropJinXi"));
        Assert.Equal(30f, Window("DOverZJ").GetComponent<DOverZJ>().DropItem.price);
        Click("DOverZJ/closeBtn");
        Assert.Null(Window("DOverZJ"));
        Assert.NotEqual("", Window("VipWindow").GetComponent<VipWindow>().labMyVip.text);
        Click("VipWindow/btnClose");
        Assert.NotNull(Window("DialyCheckWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBadgesFollowTheLocalTables()
    {
        LoadHome();
        BaseModle m = new BaseModle();
        // A mail turns the mail badge on, and sending 61001 with its id turns it off.
        Assert.False(NoticeManager.Instance.CheckMailNotice());
        int mail = m.PushGoodsInMail(1, "t", "c", "1", 10, "", "");
        Assert.True(NoticeManager.Instance.CheckMailNotice());
        NetManagerSend61001(mail);
        Assert.False(NoticeManager.Instance.CheckMailNotice());

        Assert.False(NoticeManager.Instance.CheckPlayerLevelUpNotice());
        // Two exp goods in the backpack show the level-up badge, and level 100 hides it.
        m.give_goods(m.C("GOODS_EXP"), m.C("IN_BACKPACK"), 2);
        Assert.Equal(2, GoodsListManage.Instance.GoodsNumByGoodsId(int.Parse(m.C("GOODS_EXP"))));
        Assert.True(NoticeManager.Instance.CheckPlayerLevelUpNotice());
        m.PLAYER_INFO["level"] = 100;
        Assert.False(NoticeManager.Instance.CheckPlayerLevelUpNotice());

        // A fresh player is on login day 1.
        Assert.Equal(1, BrateLix.Scene.Task.TaskManager.Instance.GetLoginDay());
    }

    /// <summary>
    /// Sends command 61001 for the given mail id.
    /// </summary>
    private static void NetManagerSend61001(int mailId)
    {
        BrateLix.Net.Command.CCMD61001 cmd = new BrateLix.Net.Command.CCMD61001();
        cmd.id = mailId;
        BrateLix.Net.NetManager.Instance.SendData(61001, cmd);
    }
}
