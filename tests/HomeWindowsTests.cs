/*
 * Drives the home scene's windows the way a player would and checks both what the labels show and
 * what lands in the player's saved data. Each test starts the game fresh with StartHome. It then
 * clicks buttons by their path under UIRoot/Windows and advances the host by frames, giving
 * windows time to open, count down or switch scenes. Click, Text and Tip are the shared steps. Tip
 * also removes the alert, so a later tip in the same test is read instead of the stale one. Every
 * test ends by asserting that the host logged no errors.
 */
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Challenge;
using BralaVio.FightCorpse.HUD.Windows;
using SDK.Pay;
using UnityEngine;
using Xunit;

public class HomeWindowsTests
{
    /// <summary>
    /// Starts the game and runs 100 frames so the home scene is loaded before it is cast. The cast
    /// throws if any other scene is current by then.
    /// </summary>
    private static HomeScene StartHome()
    {
        StartTests.StartGame(true);
        Host.RunFrames(100);
        return (HomeScene)SceneManager.Instance.CurrentSence;
    }

    private static void Click(string path)
    {
        // GameObject.Find returns null for a missing path, so a window that failed to open shows
        // up here as a null reference and not as an assertion failure.
        GameObject.Find("UIRoot/Windows/" + path).SendMessage("OnClick");
        // One frame lets the click's handler open or close windows before the caller looks for
        // them.
        Host.RunFrame();
    }

    private static string Text(string path)
    {
        // Reads the UILabel's text directly, so Text only works on paths that end at a label
        // object.
        return GameObject.Find("UIRoot/Windows/" + path).GetComponent<UILabel>().text;
    }

    // The tip's text; the tip is then removed so that the next one is read.
    private static string Tip()
    {
        string text = Text("AlertWindow/labMessage");
        // Destroy only takes effect at the end of a frame, so the frame that follows is what
        // actually clears the alert before the next lookup.
        UnityEngine.Object.Destroy(GameObject.Find("UIRoot/Windows/AlertWindow"));
        Host.RunFrame();
        return text;
    }

    // Map button, the opening story skipped, back to the first city's page, its first stage.
    private static void OpenFirstStage()
    {
        Click("HomeInfoWnd/Map");
        Click("OpenGameWindow/Bg1/btnSkip1");
        // The 60-frame waits give the map time to appear after the skip and after paging back,
        // before the next button is looked up.
        Host.RunFrames(60);
        Click("WorldMap/btnPrev");
        Host.RunFrames(60);
        Click("WorldMap/cityScroll/content/CityItem/maps/FuBenListItem");
    }

    [Fact]
    public void AStageFromTheWorldMapSpendsEnergyAndStartsTheFightLoad()
    {
        StartHome();
        OpenFirstStage();
        Assert.Equal("Town 1", Text("FuBenWindow/labName"));
        Click("FuBenWindow/btnModel2");
        // Model 2's cost shows as 6 on the label, and the 44 asserted after entering is what is
        // left once those 6 are spent.
        Assert.Equal("6", Text("FuBenWindow/labEnergy"));
        Click("FuBenWindow/btnEnter");
        Assert.Equal(44, new BaseModle().intval(new BaseModle().PLAYER_INFO["energy"]));
        Assert.Equal(101, SceneManager.Instance.CurMapId);
        // The scene switch is checked on MainManager's current scene as well as SceneManager's map
        // id, so both the id and the loaded fight scene are confirmed.
        Assert.IsType<NGameSence>(((BralaVio.FightCorpse.Main.GameMain)MainManager.Instance).CurentSence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheWorldMapsTongGuanButtonOpensTheSupplyBox()
    {
        StartHome();
        OpenFirstStage();
        Click("FuBenWindow/btnClose");
        Click("WorldMap/TongGuan");
        Assert.NotNull(GameObject.Find("UIRoot/Windows/DropJinXi"));
        // The TongGuan button itself is gone once the box opens, so it cannot be pressed a second
        // time.
        Assert.Null(GameObject.Find("UIRoot/Windows/WorldMap/TongGuan"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooLittleEnergyShowsItsTipAndStaysHome()
    {
        HomeScene home = StartHome();
        BaseModle model = new BaseModle();
        // Energy is set to 2 and saved before the stage opens, which is less than the stage costs.
        model.PLAYER_INFO["energy"] = 2;
        model.M("player").Save();
        OpenFirstStage();
        Click("FuBenWindow/btnEnter");
        Assert.Equal("Not enough energy", Tip());
        // The refused entry must leave the stored energy untouched.
        Assert.Equal(2, model.intval(model.PLAYER_INFO["energy"]));
        // Thirty more frames show that no delayed scene load follows the refusal, because the same
        // home instance is still current.
        Host.RunFrames(30);
        Assert.Same(home, SceneManager.Instance.CurrentSence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CheckingInGivesTodaysAwardOnceADay()
    {
        HomeScene home = StartHome();
        home.OnShowDialyCheckWin();
        Host.RunFrame();
        GameObject content = GameObject.Find("UIRoot/Windows/DialyCheckWindow/list/content");
        Assert.Equal(23, content.transform.childCount);
        Assert.Equal("签到", Text("DialyCheckWindow/btncheckIn/Lable"));
        Click("DialyCheckWindow/btncheckIn");
        BaseModle model = new BaseModle();
        // The check-in adds the day's 10 cash, which takes the player to 110; the goods popup
        // shows the same x10.
        Assert.Equal(110, model.intval(model.PLAYER_INFO["cash"]));
        Assert.EndsWith("x10", Text("GetGoodsWin/labGoods"));
        Assert.False(DialyCtrl.Instance.canDialy);
        Assert.Equal("Month " + System.DateTime.Today.Month + ": checked in on 1 days", Text("DialyCheckWindow/labTip"));
        // A second click right away must do nothing harmful; only the lack of errors is checked
        // here.
        Click("DialyCheckWindow/btncheckIn");
        Assert.Empty(Host.Errors);

        Click("DialyCheckWindow/btnClose");
        // Reopening the window makes it rebuild from the saved state, and the button label then
        // changes to the already-checked text.
        home.OnShowDialyCheckWin();
        Host.RunFrame();
        Assert.Equal("已签", Text("DialyCheckWindow/btncheckIn/Lable"));
        Click("DialyCheckWindow/btncheckIn");
        Assert.Equal("Checked in today", Tip());
        // The refused second check-in leaves cash at 110.
        Assert.Equal(110, model.intval(model.PLAYER_INFO["cash"]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMailsAwardIsClaimedOnce()
    {
        HomeScene home = StartHome();
        BaseModle model = new BaseModle();
        // The first mail carries 500 of goods id 1 (gold) and its id is kept, so the claim can be
        // replayed later. The second mail carries goods 1001 with "|2", which the test later reads
        // back as a star of 2.
        int first = model.PushGoodsInMail(1, "t1", "c1", "1", 500, "", "");
        model.PushGoodsInMail(1, "t2", "c2", "1001|2", 1, "", "");
        home.OnShowMailWin();
        Host.RunFrame();
        Transform list = GameObject.Find("UIRoot/Windows/MailWindow/list/content").transform;
        Assert.Equal(2, list.childCount);
        Click("MailWindow/list/content/MailItem");
        Assert.Equal("c1", Text("MailDetailWindow/labContent"));
        Assert.Equal("X500", Text("MailDetailWindow/goods_content/labawardNum"));
        Click("MailDetailWindow/Anchor/btnGetAll");
        // The 500 gold from the mail, added to the 1000 the test expects as the player's starting
        // gold, gives 1500.
        Assert.Equal(1500, model.intval(model.PLAYER_INFO["gold"]));
        Assert.Null(GameObject.Find("UIRoot/Windows/MailDetailWindow"));
        // Claiming removes the mail row from the same list transform, so the only item left is the
        // second mail.
        Assert.Equal(1, list.childCount);
        Assert.Equal("t2", Text("MailWindow/list/content/MailItem/labTitle"));
        Click("MailWindow/list/content/MailItem");
        Click("MailDetailWindow/Anchor/btnGetAll");
        Assert.Equal("2", model.GetPlayerGoodsByGoodsId(1001)["star"].ToString());

        // Replays the claim command for the first mail straight to the server, past the UI, to
        // prove that a claimed mail pays nothing twice.
        CCMD61001 again = new CCMD61001();
        again.id = first;
        NetManager.Instance.SendData(61001, again);
        Assert.Equal(1500, model.intval(model.PLAYER_INFO["gold"]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheChallengeLobbyTakesTheServersTimesAndStartsTheChallengeLoad()
    {
        StartHome();
        Click("HomeInfoWnd/Challenge");
        Assert.Equal(10, GameObject.Find("UIRoot/Windows/ChallengeWindow/Anchor_Content/left/list/content").transform.childCount);
        Assert.StartsWith("当前排名：", Text("ChallengeWindow/Anchor_Content/right/labChallengeTime"));
        // Command 59001 is sent with no body. The asserts that follow expect the reply to set 5
        // challenges left and refresh the label without rebuilding the 10-row list.
        NetManager.Instance.SendData(59001, null);
        Host.RunFrame();
        Assert.Equal(5, ChallengeManager.Instance.playerChallengeInfoVO.left_times);
        Assert.Equal(10, GameObject.Find("UIRoot/Windows/ChallengeWindow/Anchor_Content/left/list/content").transform.childCount);
        Assert.EndsWith("\nChallenges left: 5/5", Text("ChallengeWindow/Anchor_Content/right/labChallengeTime"));
        Click("ChallengeWindow/Anchor_Content/right/btnChallenge");
        Assert.Equal(602, SceneManager.Instance.CurMapId);
        Assert.IsType<ChallengeScene>(((BralaVio.FightCorpse.Main.GameMain)MainManager.Instance).CurentSence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheChallengeResultShowsAfterItsDelayAndGoesHome()
    {
        HomeScene home = StartHome();
        ChallengeResultWindow result = home.ShowWindow("ChallengeResultWindow").GetComponent<ChallengeResultWindow>();
        // After ShowData the window stays hidden at first even though its labels are already
        // filled. The 31 frames that follow are enough for it to appear.
        result.ShowData(12, 3400, 250, 1);
        Assert.False(result.gameObject.activeSelf);
        Assert.Equal("250", result.labGold.text);
        Host.RunFrames(31);
        Assert.True(result.gameObject.activeSelf);
        Click("ChallengeResultWindow/Anchor/btnOK");
        Host.RunFrames(30);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        // Pressing OK loads a new HomeScene instance instead of returning to the old one.
        Assert.NotSame(home, SceneManager.Instance.CurrentSence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheVipOfferShowsTheNextLevelAndSends30007OnlyWhenPaid()
    {
        StartHome();
        int sent = 0;
        // Counts only replies to command 30007, which is the one the VIP purchase is expected to
        // send.
        NetManager.Instance.OnReceiveServerData += (cmd, data) => sent += cmd == 30007 ? 1 : 0;
        Click("HomeInfoWnd/Vip");
        // At the start the offer shows the next level's icon and its goods. Only slot 1 is filled,
        // with 2 of goods 4001, and slot 2 is hidden.
        Assert.Equal("vip_icon_01", GameObject.Find("UIRoot/Windows/VipWindow/spNextLevel").GetComponent<UISprite>().spriteName);
        Assert.Equal("4001", Text("VipWindow/goods/1/labID"));
        Assert.Equal("x2", Text("VipWindow/goods/1/labNum"));
        Assert.False(GameObject.Find("UIRoot/Windows/VipWindow").transform.Find("goods/2").gameObject.activeSelf);
        GameObject.Find("UIRoot/Windows/VipWindow/btnOK").SendMessage("OnClick");
        // Pressing OK alone must not grant anything. Command 30007 is sent only after the payment
        // callback reports completion.
        Assert.Equal(0, sent);
        UnityEngine.Object.FindObjectOfType<SCodePay>().PayComplete("8");
        Assert.Equal(1, sent);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EventTabsCountLoginDaysAndRedEnvelopesAndAClaimPaysTheReward()
    {
        HomeScene home = StartHome();
        BaseModle model = new BaseModle();
        // Puts 5 of goods 20012 into the backpack, which fills the red-envelope target to 5/5.
        model.give_goods("20012|0", model.C("IN_BACKPACK"), 5);
        home.ShowHuodongWindow();
        Host.RunFrame();
        Assert.Equal("Log in 3 days\n[33ffff](1/3)[-]", Text("SQHuoDongWindow/content1/list/content/SQ_QD_Item/labName"));
        Click("SQHuoDongWindow/tab2");
        Assert.Equal("Collect 5 red envelopes\n[33ffff](5/5)[-]", Text("SQHuoDongWindow/content2/list/content/SQ_QD_Item/labName"));
        Click("SQHuoDongWindow/content2/list/content/SQ_QD_Item/btnViewInfo");
        // The claim uses up all 5 envelopes and gives weapon 1002 in their place.
        Assert.Equal(0, BrateLix.Scene.BackPack.GoodsListManage.Instance.GoodsNumByGoodsId(20012));
        Assert.NotNull(model.GetPlayerGoodsByGoodsId(1002));
        Assert.Equal("Gun 2x1", Text("GetGoodsWin/labGoods"));
        Click("SQHuoDongWindow/tab4");
        // The online-time tab is given 31 frames so its label can refresh before it is read.
        Host.RunFrames(31);
        Assert.StartsWith("您已累计在线：0小时0分", Text("SQHuoDongWindow/content4/labOnlineTime"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AClaimedEventShowsClaimedAfterTheClaimAndAfterARestart()
    {
        HomeScene home = StartHome();
        // Sets the login-day total to 3, enough to complete the 3-day login event.
        new BaseModle().M("player_loginday")["total"] = 3;
        home.ShowHuodongWindow();
        Host.RunFrame();
        string claimed = "UIRoot/Windows/SQHuoDongWindow/content1/list/content/SQ_QD_Item/btnViewInfo/Background3";
        int claims = 0;
        NetManager.Instance.OnReceiveServerData += (cmd, data) => claims += cmd == 15608 ? 1 : 0;
        Click("SQHuoDongWindow/content1/list/content/SQ_QD_Item/btnViewInfo");
        // The second click on the same claim must not send another 15608, so the counter stays at
        // 1.
        Click("SQHuoDongWindow/content1/list/content/SQ_QD_Item/btnViewInfo");
        Assert.Equal(1, claims);
        Assert.NotNull(GameObject.Find(claimed));
        // Restarting from the persistent data path reloads what was saved. The claimed marker must
        // come back from storage, not from the open window.
        StartTests.StartGame(true, Application.persistentDataPath);
        Host.RunFrames(100);
        ((HomeScene)SceneManager.Instance.CurrentSence).ShowHuodongWindow();
        Host.RunFrame();
        Assert.NotNull(GameObject.Find(claimed));

        // A five-hour online target counts whole hours: a minute online is still 0 of 5.
        BrateLix.Scene.Task.TaskManager.Instance.HuoDongDic[3003].condition = "300";
        Click("SQHuoDongWindow/tab4");
        Host.RunFrames(1830);
        Assert.EndsWith("(0/5)[-]", Text("SQHuoDongWindow/content4/list/content/SQ_QD_Item/labName"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AGiftCodeGivesItsRewardOnceAndABadOneShowsItsTip()
    {
        HomeScene home = StartHome();
        home.ShowHuodongWindow();
        Host.RunFrame();
        Click("SQHuoDongWindow/tab3");
        UIInput code = GameObject.Find("UIRoot/Windows/SQHuoDongWindow/content3/txtCode").GetComponent<UIInput>();
        // Pressing the button with an empty input gives the enter-a-code tip.
        Click("SQHuoDongWindow/content3/btnCode");
        Assert.Equal("Enter a gift code", Tip());
        code.value = "NOPE";
        Click("SQHuoDongWindow/content3/btnCode");
        Assert.Equal("Invalid gift code", Tip());
        code.value = "gift1";
        Click("SQHuoDongWindow/content3/btnCode");
        BaseModle model = new BaseModle();
        Assert.Equal(150, model.intval(model.PLAYER_INFO["cash"]));
        // A good code clears the input after paying, so the same code has to be typed again to be
        // reused.
        Assert.Equal("", code.value);
        code.value = "gift1";
        Click("SQHuoDongWindow/content3/btnCode");
        Assert.Equal("This gift code has been used", Tip());
        // Reusing the code is refused and cash stays at the 150 from the first use.
        Assert.Equal(150, model.intval(model.PLAYER_INFO["cash"]));
        Assert.Empty(Host.Errors);
    }
}
