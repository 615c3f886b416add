/*
 * Covers the pay-backed offers: home packs, the deluxe box, the LiBao and ZhiZun windows, the
 * end-of-fight pack chain, the revive panel, and the opening story window. A pay starts with a
 * button's OnClick and is finished by CompletePay, which calls PayComplete on the SCodePay of
 * GameMain; tests that skip that call check that nothing is granted. Owned and Player read the
 * goods and player tables back to show what a pay granted. The revive tests dispose the home and
 * swap in FightScene, whose AddMainPlayer only counts.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.HUD;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using LitJson;
using SDK.Pay;
using UnityEngine;
using Xunit;

public class GiftPayTests
{
    // The fight scene as the death path leaves it; only the player's return is observed.
    private class FightScene : NGameSence
    {
        /// <summary>
        /// Read by the revive tests to see whether a revive went through.
        /// </summary>
        public int playersAdded;

        /// <summary>
        /// Does not call the base, so no player is built; only the call is counted.
        /// </summary>
        public override void AddMainPlayer()
        {
            playersAdded++;
        }
    }

    private static HomeScene StartAtHome()
    {
        StartTests.StartGame(true);
        Host.RunFrames(300);
        // The cast throws unless the scene 300 frames after the start is the home.
        return (HomeScene)SceneManager.Instance.CurrentSence;
    }

    private static void Click(GameObject button)
    {
        // DontRequireReceiver keeps a button without an OnClick handler from raising an error; one
        // frame runs after.
        button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Host.RunFrame();
    }

    private static void CompletePay()
    {
        // Finishes the pay that is waiting; the unpaid test checks that a late call grants
        // nothing.
        GameObject.Find("GameMain").GetComponent<SCodePay>().PayComplete("test");
    }

    private static int Player(string key)
    {
        BaseModle model = new BaseModle();
        return model.intval(model.M("player")[key]);
    }

    private static int Owned(int goodsId)
    {
        JsonData goods = new BaseModle().M("goods");
        int num = 0;
        for (int i = 0; i < goods.Count; i++)
        {
            // Sums num over every row with the goods id.
            if ((int)goods[i]["goods_id"] == goodsId)
            {
                num += (int)goods[i]["num"];
            }
        }
        return num;
    }

    [Fact]
    public void APackFromTheHomeIsClaimedOnce()
    {
        HomeScene home = StartAtHome();
        DropBoxWindow win = home.ShowLBWindow(2);
        Host.RunFrame();
        // The newest player_fuben2 row's id is used as the pack's code, kept to replay the claim
        // later.
        JsonData pool = new BaseModle().M("player_fuben2");
        string code = pool[pool.Count - 1]["id"].ToString();
        int gold = Player("gold");
        // CompletePay follows in the same frame; the unpaid test shows that a pay left for two
        // frames ends on its own.
        win.btnGet.SendMessage("OnClick");
        CompletePay();
        Host.RunFrame();
        Assert.True(win == null);
        // One pay grants one 2002, five 20012 and 500 gold, then the window closes and an alert
        // shows.
        Assert.Equal(1, Owned(2002));
        Assert.Equal(5, Owned(20012));
        Assert.Equal(gold + 500, Player("gold"));
        Assert.NotNull(GameObject.Find("UIRoot/Windows/AlertWindow"));

        // Replaying 30005 with the same code changes neither goods nor gold, so the pack is
        // claimed only once.
        CCMD30005 again = new CCMD30005();
        again.code = code;
        NetManager.Instance.SendData(30005, again);
        Assert.Equal(1, Owned(2002));
        Assert.Equal(gold + 500, Player("gold"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUnpaidPayGrantsNothingAndEndsTheLoading()
    {
        HomeScene home = StartAtHome();
        DropBoxWindow win = home.ShowLBWindow(1);
        Host.RunFrame();
        win.btnGet.SendMessage("OnClick");
        // The loading window shows at once and is gone two frames later, with the pack window
        // still open and nothing granted.
        Assert.NotNull(GameObject.Find("UIRoot/Windows/LoadingWindow"));
        Host.RunFrames(2);
        Assert.Null(GameObject.Find("UIRoot/Windows/LoadingWindow"));
        Assert.False(win == null);
        Assert.Equal(0, Owned(1002));
        Assert.Equal(0, Player("vip"));
        // A late completion finds no pay waiting.
        CompletePay();
        Assert.Equal(0, Owned(1002));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDeluxeBoxUnpaidGrantsNothing()
    {
        StartAtHome();
        int gold = Player("gold");
        // The deluxe box opens from ZhanDui; its get button, with no pay completed, leaves it open
        // with no goods and the gold unchanged.
        Click(GameObject.Find("UIRoot/Windows/HomeInfoWnd/ZhanDui"));
        Click(GameObject.Find("UIRoot/Windows/DropHaoHua/btnGet"));
        Host.RunFrame();
        Assert.NotNull(GameObject.Find("UIRoot/Windows/DropHaoHua"));
        Assert.Equal(0, Owned(2002));
        Assert.Equal(gold, Player("gold"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ACompletedPayGrantsThePackAndVipExp()
    {
        HomeScene home = StartAtHome();
        DropBoxWindow win = home.ShowLBWindow(1);
        Host.RunFrame();
        win.btnGet.SendMessage("OnClick");
        CompletePay();
        Host.RunFrames(2);
        Assert.True(win == null);
        Assert.Equal(1, Owned(1002));
        // total_pay becomes 20 and the player reaches vip 1.
        Assert.Equal(20, Player("total_pay"));
        Assert.Equal(1, Player("vip"));
        Assert.Null(GameObject.Find("UIRoot/Windows/LoadingWindow"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALiBaoBoughtFromTheHomeGrantsItsGoodsThroughItsCommand()
    {
        StartAtHome();
        Click(GameObject.Find("UIRoot/Windows/HomeInfoWnd/ZuanShi"));
        LiBaoBaseWin win = GameObject.Find("UIRoot/Windows/ZuanShiLiBao").GetComponent<LiBaoBaseWin>();
        int cash = Player("cash");
        // The first press goes through Click, which runs a frame, and grants no cash; only the
        // press completed in the same frame adds 200.
        Click(win.btnGet);
        Assert.Equal(cash, Player("cash"));
        win.btnGet.SendMessage("OnClick");
        CompletePay();
        Assert.Equal(cash + 200, Player("cash"));
        Assert.Equal(20, Player("total_pay"));
        Assert.Equal(1, Player("vip"));
        Host.RunFrame();
        Assert.True(win == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheEndOfFightPacksComeOneAfterAnother()
    {
        HomeScene home = StartAtHome();
        // Three packs are queued for the end-of-fight window, shown one after another.
        SceneManager.Instance.overDropList = new List<TDropVO>
        {
            Pack(10001, 1, 2, 3), Pack(10004, 11, 12, 13), Pack(10002, 5, 6, 7),
        };
        DOverJinXi win = home.ShowWindow("DOverJinXi").GetComponent<DOverJinXi>();
        Host.RunFrame();
        Click(win.btnPay);
        // The first pack is free: it grants one 1001 and hides DOverJinXi at zero scale while
        // GetGoodsWin lists "Gun 1x1"; closing that restores scale one.
        Assert.Equal(1, Owned(1001));
        Assert.Equal(Vector3.zero, win.transform.localScale);
        GameObject got = GameObject.Find("UIRoot/Windows/GetGoodsWin");
        Assert.Contains("Gun 1x1", got.GetComponent<GetGoodsWin>().labGoods.text);
        Click(got.GetComponent<GetGoodsWin>().closeBtn);
        Assert.Equal(Vector3.one, win.transform.localScale);

        Click(win.btnPay);
        // The second pack grants 3001, and after its close the pay part is active for the third.
        Assert.Equal(1, Owned(3001));
        Click(GameObject.Find("UIRoot/Windows/GetGoodsWin").GetComponent<GetGoodsWin>().closeBtn);
        Assert.True(win.pay.activeSelf);
        // The third press has no pay completed, so no 1002 is granted and the window stays.
        Click(win.btnPay);
        Host.RunFrames(2);
        Assert.Equal(0, Owned(1002));
        Assert.False(win == null);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Registers a local drop for the items and stores its code; Pack(10001, 1, 2, 3) gets itemStr
    /// "1|2|3".
    /// </summary>
    private static TDropVO Pack(int dropId, params int[] items)
    {
        TDropVO vo = new TDropVO();
        vo.drop_id = dropId;
        vo.code = LocalManager.Instance.MakeLocalDrop(dropId, new List<int>(items)).ToString();
        vo.itemStr = string.Join("|", items);
        return vo;
    }

    [Fact]
    public void TheZhiZunWeaponIsBoughtEquippedWithItsParts()
    {
        HomeScene home = StartAtHome();
        home.ShowZhiZunWindow();
        DOverZJ win = GameObject.Find("UIRoot/Windows/DOverZJ").GetComponent<DOverZJ>();
        Host.RunFrame();
        Assert.False(win.spOwned.activeSelf);
        win.btnPay.SendMessage("OnClick");
        CompletePay();
        JsonData goods = new BaseModle().M("goods");
        JsonData weapon = null;
        // The last 1002 row is kept as the bought weapon.
        for (int i = 0; i < goods.Count; i++)
        {
            if ((int)goods[i]["goods_id"] == 1002)
            {
                weapon = goods[i];
            }
        }
        // Bought equipped: star 5, location 1, a part_0 key, and total_pay at 30.
        Assert.Equal(5, new BaseModle().intval(weapon["star"]));
        Assert.Equal(1, new BaseModle().intval(weapon["location"]));
        Assert.True(weapon.ContainsKey("part_0"));
        Assert.Equal(30, Player("total_pay"));
        home.ShowZhiZunWindow();
        Host.RunFrame();
        win = GameObject.Find("UIRoot/Windows/DOverZJ").GetComponent<DOverZJ>();
        // Reopened, the window shows the weapon owned and hides the pay button.
        Assert.True(win.spOwned.activeSelf);
        Assert.False(win.btnPay.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheOpeningStoryIsTypedAndThenKeptAsSeen()
    {
        StartAtHome();
        Assert.True(GamePrefsManager.Instance.isOpenGame);
        OpenGameWindow story = HUDManager.Instance.ShowWindow("OpenGameWindow").GetComponent<OpenGameWindow>();
        Host.RunFrames(90);
        // 90 frames type out the first line of page 1; a tap shows the second line and opens page
        // 2.
        Assert.Equal("Opening, page 1, line 1", story.Bg1Text1.text);
        Click(story.gameObject);
        Assert.Equal("Opening, page 1, line 2", story.Bg1Text2.text);
        Assert.True(story.Bg2.activeSelf);
        // The tap stopped the typing it cut short: 2 s on, one typist has put 16 letters of the next line.
        Host.RunFrames(60);
        Assert.Equal("Opening, page 2,", story.Bg2Text1.text);
        // Skip closes the story and clears isOpenGame, so it is kept as seen.
        Click(story.btnSkip2);
        Assert.True(story == null);
        Assert.False(GamePrefsManager.Instance.isOpenGame);
        Assert.Empty(Host.Errors);
    }

    private static ReLifePanel Die(FightScene fight)
    {
        // The fight replaces the home and its windows, as a scene load does.
        StartAtHome().Dispose();
        // Drops every handler subscribed so far, so replies reach only what the fight adds.
        NetManager.Instance.OnReceiveServerData = null;
        // The fake fight becomes current without a load, and opening ReLifePanel sets isDeath.
        SceneManager.Instance.CurrentSence = fight;
        ReLifePanel panel = fight.ShowWindow("ReLifePanel").GetComponent<ReLifePanel>();
        Host.RunFrame();
        Assert.True(SceneManager.Instance.isDeath);
        return panel;
    }

    [Fact]
    public void ARevivePaidForBringsThePlayerBack()
    {
        FightScene fight = new FightScene();
        ReLifePanel panel = Die(fight);
        // An OK press left unpaid for two frames does not revive; a press completed at once adds
        // the player once, with reviveCost at 10 and three 4001 owned.
        panel.OKBtn.SendMessage("OnClick");
        Host.RunFrames(2);
        Assert.Equal(0, fight.playersAdded);
        panel.OKBtn.SendMessage("OnClick");
        CompletePay();
        Assert.Equal(1, fight.playersAdded);
        Assert.Equal(10, SceneManager.Instance.reviveCost);
        Assert.Equal(3, Owned(4001));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GivingUpOrWaitingOutTheReviveGoesHome()
    {
        ReLifePanel panel = Die(new FightScene());
        // Giving up returns home within 30 frames.
        Click(panel.CancleBtn);
        Host.RunFrames(30);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);

        FightScene fight = new FightScene();
        Die(fight);
        // Waiting: after 1800 frames the fight is still current, and after 1860 more it has gone
        // home.
        Host.RunFrames(60 * 30);
        Assert.Same(fight, SceneManager.Instance.CurrentSence);
        Host.RunFrames(62 * 30);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        Assert.Empty(Host.Errors);
    }
}
