/*
 * Drives the equipment, bag, badge and HUD windows through the running game and checks what each
 * shows and what it changes in the player's data. Each test starts a fresh game through Start and
 * then works through small helpers. GiveGoods adds an item and refreshes GoodsListManage so its id
 * can be looked up. Open and Click act on a window and run one frame so it can respond, and Gold
 * and TipShown read back the player's gold and any alert text. Tests that check for a clean run
 * clear Host.Errors first and expect it empty at the end.
 */
using System.IO;
using System.Linq;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    /// <summary>
    /// Starts the game with the true flag and runs 300 frames before the test opens any window, as
    /// every test here does first.
    /// </summary>
    private static void Start()
    {
        StartTests.StartGame(true);
        Host.RunFrames(300);
    }

    /// <summary>
    /// Gold is read fresh on every call, so an assert sees the value left by the last click.
    /// </summary>
    private static int Gold()
    {
        BaseModle m = new BaseModle();
        return m.intval(m.PLAYER_INFO["gold"]);
    }

    /// <summary>
    /// The goods string is passed as given with "2" and 1; ResetGoodsList follows so getGoodsInfo
    /// and the bag windows can find the returned id.
    /// </summary>
    private static int GiveGoods(string goods)
    {
        int id = new BaseModle().give_goods(goods, "2", 1);
        GoodsListManage.Instance.ResetGoodsList();
        return id;
    }

    private static GameObject Open(string name)
    {
        GameObject go = SceneManager.Instance.CurrentSence.ShowWindow(name);
        Host.RunFrame();
        return go;
    }

    private static void Click(GameObject go)
    {
        // SendMessage is how NGUI buttons receive clicks; without DontRequireReceiver, Unity
        // reports an error if nothing on the object handles OnClick.
        go.SendMessage("OnClick");
        Host.RunFrame();
    }

    private static string TipShown()
    {
        GameObject tip = GameObject.Find("UIRoot/Windows/AlertWindow");
        // Returns null when no alert window is open, so an assert against a message text fails
        // instead of throwing.
        return tip == null ? null : tip.GetComponent<BrateLix.HUD.Windows.AlertWindow>().labMessage.text;
    }

    [Fact]
    public void StrengthenTwiceRaisesTheLevelAndCostsGoldUntilTooLittleIsLeft()
    {
        Start();
        // Cleared after start-up so only errors raised by the steps below count against the final
        // Assert.Empty.
        Host.Errors.Clear();
        int id = GiveGoods("1002|1");
        GameObject sel = Open("SelEquipStrenWindow");
        Click(GameObject.Find("UIRoot/Windows/SelEquipStrenWindow/EquipInfoPanel/offset/btnStrengthen"));
        StrengthenWindow win = GameObject.Find("UIRoot/Windows/StrengthenWindow").GetComponent<StrengthenWindow>();
        // The first step's price shows before any click.
        Assert.Equal("150", win.labCost.text);
        Click(win.btnStren);
        Click(win.btnStren);
        // Costs rise by step, 150 then 300, so a start of 1000 gold leaves 550 after two steps
        // with the level at 2.
        Assert.Equal(1000 - 150 - 300, Gold());
        Assert.Equal(2, GoodsListManage.Instance.getGoodsInfo(id).level);
        Assert.Equal("+2", win.labLevel.text);
        Assert.Equal("2", sel.GetComponentsInChildren<UILabel>().First(l => l.name == "labStrenNum").text);
        Click(win.btnStren);
        // The third step costs 450: 550 − 450 = 100.
        Assert.Equal(100, Gold());
        // With 100 gold the fourth step is refused with the GOLD_NOT_ENOUGH alert and changes
        // neither gold nor level.
        Click(win.btnStren);
        Assert.Equal(LanguageManager.Instance.GetValueByKey("GOLD_NOT_ENOUGH"), TipShown());
        Assert.Equal(100, Gold());
        Assert.Equal(3, GoodsListManage.Instance.getGoodsInfo(id).level);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBagGridPagesItsItemsAndAPickReachesTheStrengthenList()
    {
        Start();
        Host.Errors.Clear();
        int last = 0;
        for (int i = 0; i < 20; i++)
        {
            // Even i gives one goods string and odd i the other, so last is the 20th item, from
            // the odd branch.
            last = GiveGoods(i % 2 == 0 ? "2001|0" : "1002|0");
        }
        GameObject bag = Open("BagBgWindow");
        Transform page2 = bag.transform.Find("PolishEquipList/weaponBox/weaponList1");
        // The newest item sits in cell 1 of weaponList1, and cell 2 is an empty slot labelled -1.
        Assert.Equal(last.ToString(), page2.GetChild(1).Find("labID").GetComponent<UILabel>().text);
        Assert.Equal("-1", page2.GetChild(2).Find("labID").GetComponent<UILabel>().text);
        GameObject cell = page2.GetChild(1).gameObject;
        // A press, a 300-unit drag to the left and a release, then 150 frames to settle: the
        // list's parent stops at x = -885, checked to one decimal place.
        cell.SendMessage("OnPress", true);
        cell.SendMessage("OnDrag", new Vector2(-300f, 0f));
        cell.SendMessage("OnPress", false);
        Host.RunFrames(150);
        Assert.Equal(-885f, page2.parent.localPosition.x, 1);
        Click(cell);
        // Clicking the empty cell after the pick leaves the picked item as the listed entry, as
        // checked below.
        Click(page2.GetChild(2).gameObject);
        WeaponItemUI entry = bag.GetComponentInChildren<WeaponItemUI>();
        Assert.Equal(last, entry.equip.id);
        Assert.Equal("Gun 2", entry.transform.Find("LabName").GetComponent<UILabel>().text);
        // The role preview holds exactly one gunBody after the pick.
        Assert.Single(bag.transform.Find("RolePreview").GetComponentsInChildren<Transform>(), t => t.name == "gunBody");
        Click(entry.gameObject);
        Assert.NotNull(GameObject.Find("UIRoot/Windows/SelEquipStrenWindow"));
        // Picking the item again keeps the entry's one listener: a click is handled once.
        Click(cell);
        int clicks = 0;
        BralaVio.FightCorpse.HUD.DelegateClass.DelegateBagWindow.Instance.OnClickItem += vo => clicks++;
        Click(entry.gameObject);
        Assert.Equal(1, clicks);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFailedCommandShowsNetErrorWindowAndOkPostsItAgain()
    {
        Start();
        // A directory at the path of db_player_dialy.json stops that file from being written, so
        // the 61000 command fails and the net error window opens.
        string path = Path.Combine(Application.persistentDataPath, "db_player_dialy.json");
        Directory.CreateDirectory(path);
        int replies = 0;
        // Counts only replies for command 61000.
        BrateLix.Net.ReceiveNetWorkData count = (cmd, data) => replies += cmd == 61000 ? 1 : 0;
        NetManager.Instance.OnReceiveServerData += count;
        CCMD61000 check = new CCMD61000();
        check.id = 1;
        NetManager.Instance.SendData(61000, check);
        Host.RunFrame();
        NetErrorWindow win = GameObject.Find("UIRoot/Windows/NetErrorWindow").GetComponent<NetErrorWindow>();
        Assert.Equal(0, replies);
        // The directory is removed before OK, so the re-post succeeds: one reply arrives and the
        // window is destroyed, which Unity's == null reports.
        Directory.Delete(path);
        Click(win.btnOK);
        // Removed before the asserts so the counter does not outlive the test.
        NetManager.Instance.OnReceiveServerData -= count;
        Assert.Equal(1, replies);
        Assert.True(win == null);
    }

    [Fact]
    public void BadgesShowOnlyForUpgradesThePlayerCanPay()
    {
        Start();
        BaseModle m = new BaseModle();
        int full = GiveGoods("1001|0");
        int open = GiveGoods("1002|0");
        // The first item's level is set to MAX_STRAN_LEVEL straight in the goods table, and
        // ResetGoodsList makes the list read it.
        m.M("goods").Cast<LitJson.JsonData>().First(g => m.intval(g["id"]) == full)["level"] = EquipManager.MAX_STRAN_LEVEL;
        GoodsListManage.Instance.ResetGoodsList();
        Assert.False(NoticeManager.Instance.CheckEquipUpGrade(full));
        Assert.True(NoticeManager.Instance.CheckEquipUpGrade(open));
        GameObject sel = Open("SelEquipStrenWindow");
        // The first two notice marks in the window, inactive ones included, follow the items'
        // order: off for the maxed item, on for the other.
        Assert.Equal(new[] { false, true }, sel.GetComponentsInChildren<Transform>(true).Where(t => t.name == "notice").Select(t => t.gameObject.activeSelf).Take(2));
        m.PLAYER_INFO["gold"] = 100;
        // At 100 gold no equipment badge shows at all.
        Assert.False(NoticeManager.Instance.CheckEquipUpGrade());

        // Skill 15001 at level 1: with 200 gold the badge shows only once the player is level 2,
        // and 199 gold hides it again, so the price at this step is 200.
        m.addPlayerSkill(1, 15001, 1, 0);
        m.PLAYER_INFO["gold"] = 200;
        Assert.False(NoticeManager.Instance.CheckSkillUpGrade());
        m.PLAYER_INFO["level"] = 2;
        Assert.True(NoticeManager.Instance.CheckSkillUpGrade());
        m.PLAYER_INFO["gold"] = 199;
        Assert.False(NoticeManager.Instance.CheckSkillUpGrade());
    }

    [Fact]
    public void TheQuantityPickerRefusesANumberAboveTheCount()
    {
        Start();
        BrateLix.HUD.Windows.InPutNumWin win = BrateLix.HUD.HUDManager.Instance.ShowModelWindow("InPutNumWin").GetComponent<BrateLix.HUD.Windows.InPutNumWin>();
        int picked = 0;
        win.OnSelNumDelegateEvent = num => picked = num;
        BralaVio.FightCorpse.VO.Equip.EquipVO vo = new BralaVio.FightCorpse.VO.Equip.EquipVO();
        vo.num = 7;
        win.ShowData(vo);
        // A count of 7 gives the range 1-7.
        Assert.Equal("1-7", win.labLimit.text);
        win.txtNum.value = "0";
        Click(win.OKBtn);
        Assert.Equal(LanguageManager.Instance.GetValueByKey("ILLGAL_INPUT"), TipShown());
        // Object.Destroy takes effect at the end of the frame, so one frame runs before the next
        // tip is looked for.
        Object.Destroy(GameObject.Find("UIRoot/Windows/AlertWindow"));
        Host.RunFrame();
        win.txtNum.value = "8";
        Click(win.OKBtn);
        // 8 is above the count, so the tip is SALE_MAX_NUM with # replaced by 7, and the callback
        // is not called.
        Assert.Equal(LanguageManager.Instance.GetValueByKey("SALE_MAX_NUM").Replace("#", "7"), TipShown());
        Assert.Equal(0, picked);
        win.txtNum.value = "7";
        Click(win.OKBtn);
        // 7 is accepted: the callback gets 7 and the window closes.
        Assert.Equal(7, picked);
        Assert.True(win == null);
    }
    [Fact]
    public void TheFightHudsBarShowsThePlayersHp()
    {
        Start();
        // The opening story is marked as seen before entering stage 101.
        GamePrefsManager.Instance.SaveOpenGame();
        SceneManager.Instance.RequestEnterScence(1, 101);
        Host.RunFrames(10);
        PlayerInfoBar bar = GameObject.Find("UIRoot/Windows/ControlPanelWindow/PlayerInfoBar").GetComponent<PlayerInfoBar>();
        BrateLix.Scene.VO.LiveThingVo hp = SceneManager.Instance.CurrentSence.Player.DataVo;
        // For example, maxHp 1000 gives hp 250, the label "250 /1000" and a bar at 0.25, checked
        // to two places.
        hp.hp = hp.maxHp / 4;
        Host.RunFrame();
        Assert.Equal(hp.hp + " /" + hp.maxHp, bar.labHp.text);
        Assert.Equal(0.25f, bar.HPBar.value, 2);
        Assert.Equal("seer_ztx_01", bar.tetAvatar.spriteName);
    }

    [Fact]
    public void TheFriendListsListViewNamesItsTemplatesAndViewsThroughTheHudCamera()
    {
        Start();
        GameObject list = Open("FriendWindow").transform.Find("List").gameObject;
        // The item template's give button carries the LABLE_193 text, and the list camera's
        // viewport takes the HUD camera as its source.
        Assert.Equal(LanguageManager.Instance.GetValueByKey("LABLE_193"), list.transform.Find("Offset/FriendItem/buttons/btnGive/labSel").GetComponent<UILabel>().text);
        Assert.Same(BrateLix.HUD.HUDManager.mHUDCamera, list.GetComponent<BralaVio.FightCorpse.HUD.ListView>().listCamera.GetComponent<UIViewport>().sourceCamera);
    }
}
