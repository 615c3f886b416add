/*
 * Drives the home screen's profile windows as a player would. Each test starts a game with the
 * tutorial marked done and runs frames until the home scene is current. It then clicks window
 * buttons by their path under UIRoot/Windows and checks the windows, camera, saved prefs and model
 * that result. Click sends OnClick and then runs one frame, so a check right after it sees that
 * frame's work; waits that need easing or loading run more frames. Every test but the map one ends
 * by requiring that Host logged no errors.
 */
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using SDK.Pay;
using SDK.Reference;
using UnityEngine;
using Xunit;

public class ProfileWindowsTests
{
    /// <summary>
    /// Runs 100 frames so the start can load and switch to the home scene; the cast throws if any
    /// other scene is current by then.
    /// </summary>
    private static HomeScene StartHome()
    {
        StartTests.StartGame(true);
        Host.RunFrames(100);
        return (HomeScene)SceneManager.Instance.CurrentSence;
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a null result in these tests means the
    /// window or part is hidden or gone.
    /// </summary>
    private static GameObject Find(string path)
    {
        return GameObject.Find("UIRoot/Windows/" + path);
    }

    private static void Click(string path)
    {
        // The frame after the message lets handlers that finish on the next update complete before
        // the caller checks.
        Find(path).SendMessage("OnClick");
        Host.RunFrame();
    }

    [Fact]
    public void TheAvatarWindowMovesItsHighlightAndEasesTheCameraThereAndBack()
    {
        HomeScene home = StartHome();
        Vector3 homePos = home.GetCamera.localPosition;
        // Ten frames let the camera ease to the avatar view; Unity's Vector3 == compares within a
        // small tolerance, so the floats need not match bit for bit.
        Click("HomeInfoWnd/Avatar");
        Host.RunFrames(10);
        Assert.True(home.GetCamera.localPosition == new Vector3(-0.21f, 0.4f, 2.6f));
        Assert.True(Find("ChangeAvatarWindow/items/1/selbg").activeSelf);
        Click("ChangeAvatarWindow/items/2");
        Assert.True(Find("ChangeAvatarWindow/items/2/selbg").activeSelf);
        // Null means item 1's highlight is no longer active: a single highlight moves between
        // items.
        Assert.Null(Find("ChangeAvatarWindow/items/1/selbg"));
        Click("ChangeAvatarWindow/closeBtn");
        // Twenty frames cover the close and the camera easing back to the position read before the
        // window opened.
        Host.RunFrames(20);
        Assert.Null(Find("ChangeAvatarWindow"));
        Assert.True(home.GetCamera.localPosition == homePos);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheKeFuButtonShowsTheServiceLayoutWithTheOffDeviceContacts()
    {
        StartHome();
        Click("HomeInfoWnd/KeFu");
        Host.RunFrame();
        NoticeWindow window = Find("NoticeWindow").GetComponent<NoticeWindow>();
        // Type 1 is the service layout: close button 1 is hidden, both call buttons show, and the
        // three contact labels must match GiftManager's values.
        Assert.Equal(1, window.type);
        Assert.False(window.btnClose1.activeSelf);
        Assert.True(window.btnCallPhone.activeSelf && window.btnCallQQ.activeSelf);
        Assert.Equal(GiftManager.Instance.GetKeFuPhone(), window.txtPhone.GetComponent<UILabel>().text);
        Assert.Equal(GiftManager.Instance.GetKeFuQQ(), window.txtQQ.GetComponent<UILabel>().text);
        Assert.Equal(GiftManager.Instance.GetKeFuEmail(), window.txtEmail.GetComponent<UILabel>().text);
        // Pressing call phone must log no error and leave the window open until close 2 shuts it.
        Click("NoticeWindow/btnCallPhone");
        Click("NoticeWindow/btnClose2");
        Assert.Null(Find("NoticeWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheNoticeShowsOnlyItsCloseButtonAndItsCloseGoesOn()
    {
        HomeScene home = StartHome();
        int closed = 0;
        // The handler is set on the component ShowWindow returns, before any frame runs, so the
        // count shows whether close button 1 raises it.
        home.ShowWindow("NoticeWindow").GetComponent<NoticeWindow>().OnCloseEvent = () => closed++;
        Host.RunFrame();
        NoticeWindow window = Find("NoticeWindow").GetComponent<NoticeWindow>();
        Assert.False(window.btnClose2.activeSelf || window.btnCallPhone.activeSelf || window.btnCallQQ.activeSelf);
        Click("NoticeWindow/btnClose1");
        Assert.Equal(1, closed);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALevelUpFromATaskAwardShowsTheOldAndNewLevel()
    {
        StartHome();
        BaseModle model = new BaseModle();
        // The exp and the finished task row are saved through the model before the award command
        // is sent, so its handler can read them.
        model.PLAYER_INFO["exp"] = 60;
        model.M("player").Save();
        model.M("player_task")[1]["state"] = model.C("TASK_FINISH");
        model.M("player_task").Save();
        CCMD15608 cmd = new CCMD15608();
        cmd.task_id = 2;
        NetManager.Instance.SendData(15608, cmd);
        // No frame runs after SendData, so the level-up window must already be open when it
        // returns.
        PlayerLevelUpWin window = Find("PlayerLevelUpWin").GetComponent<PlayerLevelUpWin>();
        Assert.Equal("1", window.labOldLevel.text);
        Assert.Equal("2", window.labNewLevel.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARankRowOpensTheUserInfoOfItsPlayer()
    {
        StartHome();
        Click("HomeInfoWnd/Challenge");
        Click("ChallengeWindow/Anchor_Content/left/list/content/3");
        Assert.Equal(3, Find("UserInfoWindow").GetComponent<UserInfoWindow>().uid);
        Click("UserInfoWindow/closeBtn");
        Assert.Null(Find("UserInfoWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APaidRoleIsBoughtAndEquipped()
    {
        HomeScene home = StartHome();
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/btnBuy");
        // The inner buy button gets OnClick without an extra frame, then PayComplete is called on
        // the pay component directly; one frame later role 2 must be owned and equipped, and the
        // buy window closed.
        Find("BuyRoleWindow/btnBuy").SendMessage("OnClick");
        UnityEngine.Object.FindObjectOfType<SCodePay>().PayComplete("9");
        Host.RunFrame();
        Assert.True(GamePrefsManager.Instance.isBuyRole(2));
        Assert.Equal(2, new BaseModle().intval(new BaseModle().PLAYER_INFO["career"]));
        Assert.Null(Find("BuyRoleWindow"));
        Assert.True(Find("HomeInfoWnd/btnUpgrade").activeSelf);
        Assert.Empty(Host.Errors);
    }

    // The billing stand-in answers unpaid.
    [Fact]
    public void AnUnpaidRoleStaysUnbought()
    {
        StartHome();
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/btnBuy");
        Click("BuyRoleWindow/btnBuy");
        Host.RunFrames(2);
        Assert.False(GamePrefsManager.Instance.isBuyRole(2));
        Assert.NotNull(Find("BuyRoleWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMapWithAnUnboughtRoleShowsTheTipAndTheBuyWindow()
    {
        StartHome();
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/Map");
        Assert.Equal("Buy this fighter first", Find("AlertWindow/labMessage").GetComponent<UILabel>().text);
        // Entering the map with role 2 selected but not owned opens the buy window on role 2
        // instead of the world map.
        Assert.Equal(2, Find("BuyRoleWindow").GetComponent<BuyRoleWindow>().curRole);
        Assert.Null(Find("WorldMap"));
    }

    [Fact]
    public void TheStartingRoleStaysOwnedAfterAnotherIsEquipped()
    {
        StartHome();
        Click("HomeInfoWnd/btnNext");
        Click("HomeInfoWnd/btnBuy");
        Find("BuyRoleWindow/btnBuy").SendMessage("OnClick");
        UnityEngine.Object.FindObjectOfType<SCodePay>().PayComplete("9");
        Host.RunFrame();
        Click("HomeInfoWnd/btnPrev");
        // Back on the first role, a hidden buy button shows that buying role 2 kept the starting
        // role owned.
        Assert.False(Find("HomeInfoWnd").GetComponent<HomeInfoWnd>().btnBuy.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
