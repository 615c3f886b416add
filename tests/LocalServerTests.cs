/*
 * Exercises the local server's command handlers directly. Each test starts the game, sends a
 * numbered command through NetManager and then checks the reply or the player tables that
 * BaseModle holds. Send captures the reply by attaching a handler for a single SendData call, so
 * it relies on the reply arriving before SendData returns. Find, Num and Row build and read the
 * JsonData rows the tables are made of, with values compared as strings or parsed as ints. Many
 * tests send the same command twice to show that a reward or claim is paid only once.
 */
using System;
using System.Collections.Generic;
using BrateLix.Local;
using BrateLix.Local.DB;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.Task;
using LitJson;
using UnityEngine;
using Xunit;

public class LocalServerTests
{
    private static BaseModle Start()
    {
        StartTests.StartGame();
        Host.RunFrames(100);
        // The home's windows listen too; these tests read the server's reply alone.
        NetManager.Instance.OnReceiveServerData = null;
        return new BaseModle();
    }

    private static BaseCommand Send(int cmd, BaseCommand data)
    {
        BaseCommand reply = null;
        // The handler keeps only the last reply it sees, and reply stays null if nothing arrives
        // during the call.
        ReceiveNetWorkData got = (c, r) => reply = r;
        NetManager.Instance.OnReceiveServerData += got;
        NetManager.Instance.SendData(cmd, data);
        // Unsubscribing right away keeps one Send's handler from catching the next command's
        // reply.
        NetManager.Instance.OnReceiveServerData -= got;
        return reply;
    }

    private static JsonData Find(BaseModle db, string table, string key, object value)
    {
        JsonData cond = new JsonData();
        // The condition value is turned into a string, so Find(db, "goods", "goods_id", 1001) and
        // a value of "1001" match the same row.
        cond[key] = value.ToString();
        // find returns null when no row matches, which the Assert.Null checks rely on.
        return db.M(table).where(cond).find();
    }

    private static int Num(JsonData row, string key)
    {
        // Parses through ToString, so it reads both int and string JSON values but throws on a
        // missing key or on text that is not a number.
        return int.Parse(row[key].ToString());
    }

    private static JsonData Row(params object[] pairs)
    {
        JsonData row = new JsonData();
        // Pairs are read as key, value, key, value. An odd-length list throws when the last key
        // has no value.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // Int values stay JSON ints and everything else is stored as its string form, matching
            // how the tables hold numbers and text.
            row[(string)pairs[i]] = pairs[i + 1] is int ? new JsonData((int)pairs[i + 1]) : new JsonData(pairs[i + 1].ToString());
        }
        return row;
    }

    private static CCMD12005 Stage(int city, int map, int model)
    {
        CCMD12005 cmd = new CCMD12005();
        cmd.cityId = city;
        cmd.mapId = map;
        cmd.model = model;
        return cmd;
    }

    private static CCMD15305 Result(int city, int map, int level, int star, int score, string goods)
    {
        CCMD15305 cmd = new CCMD15305();
        cmd.cityId = city;
        cmd.mapId = map;
        cmd.level = level;
        cmd.star = star;
        cmd.score = score;
        // The monster count is fixed at 3 for every result sent.
        cmd.monster_num = 3;
        cmd.goods_str = goods;
        return cmd;
    }

    [Fact]
    public void EnteringAStageCostsEnergyAndDealsTheDrops()
    {
        BaseModle db = Start();
        Send(12005, Stage(1, 101, 2));
        Assert.Equal(44, Num(db.PLAYER_INFO, "energy"));
        // Entering records the pending stage in player_fuben, which the later result command pays
        // against.
        Assert.Equal(101, Num(db.M("player_fuben"), "map_id"));
        Assert.Equal(10001, Num(db.M("player_fuben"), "drop_id"));
        // one chest per monster with a drop, two weapon packs, one core pack
        Assert.Equal(4, db.M("player_fuben2").Count);

        db.PLAYER_INFO["energy"] = 7;
        Send(12005, Stage(1, 102, 3));
        // Map 102 on model 3 is refused with 7 energy: the energy is not spent and the pending
        // stage stays at 101.
        Assert.Equal(7, Num(db.PLAYER_INFO, "energy"));
        Assert.Equal(101, Num(db.M("player_fuben"), "map_id"));
    }

    [Fact]
    public void AFightResultPaysTheMapAndKeepsTheBestScore()
    {
        BaseModle db = Start();
        Send(12005, Stage(1, 101, 1));
        // Overwrites the dealt drops with ids 1, 2 and 3, so the pickup list in the result
        // ("1|1|2|3|4") is checked against a known set.
        db.M("player_fuben")["drop"] = "1|2|3|";
        db.PLAYER_INFO["exp"] = 95;
        db.PLAYER_INFO["vip"] = 1;
        Send(15305, Result(1, 101, 1, 2, 900, "1|1|2|3|4"));
        // The gold is the starting 1000, plus 50 for the map, plus 20 each for two picked gold
        // drops.
        Assert.Equal(1000 + 50 + 20 + 20, Num(db.PLAYER_INFO, "gold"));
        Assert.Equal(100 + 2, Num(db.PLAYER_INFO, "cash"));
        // 10 exp and 10% VIP bonus: level 1 -> 2 at 100 exp
        Assert.Equal(2, Num(db.PLAYER_INFO, "level"));
        // The exp works out as 95 + 10 + 1 (the 10% bonus) = 106. Reaching level 2 at 100 leaves
        // 6.
        Assert.Equal(6, Num(db.PLAYER_INFO, "exp"));
        Assert.NotNull(Find(db, "goods", "goods_id", 1001));
        Assert.Null(Find(db, "goods", "goods_id", 20012));
        JsonData map = Find(db, "player_map", "map_id", 101);
        Assert.Equal(new[] { 900, 2, 2 }, new[] { Num(map, "score"), Num(map, "star_1"), Num(map, "status_1") });
        // Clearing 101 opens the next map, 102, on difficulty 1.
        Assert.Equal(1, Num(Find(db, "player_map", "map_id", 102), "status_1"));
        Assert.Equal(1, Num(Find(db, "player_task", "task_id", 1), "num"));
        // Paying the result clears the pending stage, so a second result without a new entry has
        // nothing to pay against.
        Assert.Equal(0, db.M("player_fuben").Count);

        Send(12005, Stage(1, 101, 1));
        Send(15305, Result(1, 101, 1, 1, 500, ""));
        map = Find(db, "player_map", "map_id", 101);
        // A worse rerun (1 star, score 500) keeps the stored best of score 900 and 2 stars.
        Assert.Equal(new[] { 900, 2 }, new[] { Num(map, "score"), Num(map, "star_1") });
    }

    [Fact]
    public void ClearingACityOpensTheNextDifficultyAndCityAndPaysTheMapPlayed()
    {
        BaseModle db = Start();
        Send(12005, Stage(1, 102, 1));
        // Marks map 101 as cleared, so clearing 102 completes the city on difficulty 1.
        Find(db, "player_map", "map_id", 101)["status_1"] = 2;
        Send(15305, Result(1, 102, 1, 3, 100, ""));
        Assert.Equal(1000 + 60, Num(db.PLAYER_INFO, "gold"));
        Assert.Equal(12, Num(db.PLAYER_INFO, "exp"));
        // Completing the city opens difficulty 2 on its first map and difficulty 1 on the next
        // city's map 201.
        Assert.Equal(1, Num(Find(db, "player_map", "map_id", 101), "status_2"));
        Assert.Equal(1, Num(Find(db, "player_map", "map_id", 201), "status_1"));
    }

    [Fact]
    public void ACityStarChestIsClaimedOnce()
    {
        BaseModle db = Start();
        CCMD30003 cmd = new CCMD30003();
        cmd.cityId = 1;
        cmd.star = 3;
        BaseCommand reply = Send(30003, cmd);
        // In gotGoodsDic, goods id 1 is the gold amount, and the chest also gives 2 of goods
        // 20012.
        Assert.Equal(100, reply.gotGoodsDic[1]);
        Assert.Equal(2, reply.gotGoodsDic[20012]);
        Send(30003, cmd);
        // After the repeated claim, gold is 1000 + 100 and the goods count is still 2, so the
        // chest paid once.
        Assert.Equal(1100, Num(db.PLAYER_INFO, "gold"));
        Assert.Equal(2, Num(Find(db, "goods", "goods_id", 20012), "num"));
    }

    [Fact]
    public void TheCollectionRewardPaysEachOpenStarOnce()
    {
        BaseModle db = Start();
        db.M("player_tujian").Add(Row("goods_id", 1001, "star", 1, "status", 1));
        db.M("player_tujian").Add(Row("goods_id", 1001, "star", 2, "status", 1));
        CCMD30004 cmd = new CCMD30004();
        cmd.goods_id = 1001;
        // Goods id 2 in the reply is cash. Two open stars together pay 15.
        Assert.Equal(15, Send(30004, cmd).gotGoodsDic[2]);
        Send(30004, cmd);
        Assert.Equal(115, Num(db.PLAYER_INFO, "cash"));
        // The second star's row is marked status 2 once paid, and the repeat claim adds nothing to
        // the 115 cash.
        Assert.Equal(2, Num(db.M("player_tujian")[1], "status"));
    }

    [Fact]
    public void AClaimGivesTheWeaponWithItsPartsEquippedAndACodeClaimsOnce()
    {
        BaseModle db = Start();
        CCMD30005 cmd = new CCMD30005();
        // Builds a local drop code from drop 10014 with the list { 20 }, which the claim command
        // then redeems.
        cmd.code = LocalManager.Instance.MakeLocalDrop(10014, new List<int> { 20 }).ToString();
        cmd.price = "30";
        cmd.isEquip = true;
        cmd.partList = new List<int> { 3001, 3002 };
        Assert.Equal(1, Send(30005, cmd).gotGoodsDic[1002]);
        JsonData gun = Find(db, "goods", "goods_id", 1002);
        // The weapon arrives at star 5 and equipped (location 1), and each fitted part is stored
        // in location 3.
        Assert.Equal(new[] { 5, 1 }, new[] { Num(gun, "star"), Num(gun, "location") });
        Assert.Equal(3, Num(Find(db, "goods", "id", Num(gun, "part_1")), "location"));
        Assert.Equal(2, Num(db.PLAYER_INFO, "vip"));
        Send(30005, cmd);
        // The repeated code adds nothing: the 3 rows are the gun and its 2 parts.
        Assert.Equal(3, db.M("goods").Count);
        cmd = new CCMD30005();
        cmd.code = LocalManager.Instance.MakeLocalDrop(10010, new List<int> { 17 }).ToString();
        Assert.Equal(3, Send(30005, cmd).gotGoodsDic[4001]);
        // The second code gives 3 of goods 4001 as separate rows, so the count goes from 3 to 6.
        Assert.Equal(6, db.M("goods").Count);
    }

    [Fact]
    public void TheChallengeDropsAreDealtAndThePickedGoldPaid()
    {
        BaseModle db = Start();
        Send(30009, null);
        Assert.Equal(602, Num(db.M("player_fuben"), "map_id"));
        // The dealt drops are overwritten with 1 and 2, so pickup 5 in the sent list is not part
        // of the drop.
        db.M("player_fuben")["drop"] = "1|2|";
        CCMD30010 cmd = new CCMD30010();
        cmd.goods_str = "1|2|5";
        Send(30010, cmd);
        // The picks that pay bring gold from 1000 to 1020. The repeat send pays nothing more.
        Assert.Equal(1020, Num(db.PLAYER_INFO, "gold"));
        Send(30010, cmd);
        Assert.Equal(1020, Num(db.PLAYER_INFO, "gold"));
    }

    [Fact]
    public void AFinishedQuestPaysOnceLevelsUpAndOpensItsFollowUp()
    {
        BaseModle db = Start();
        // An empty 30001 gives the new player their first quests, which are needed before quest 2
        // can be found.
        Send(30001, new CCMD30001());
        JsonData quest = Find(db, "player_task", "task_id", 2);
        quest["state"] = 2;
        // The award string mixes currency, exp and goods entries separated by commas, and each
        // entry's parts are separated by "|".
        quest["award"] = "cash|10,exp|150,goods|1001|2|1,goods|20012|2";
        CCMD15608 cmd = new CCMD15608();
        cmd.task_id = Num(quest, "id");
        BaseCommand reply = Send(15608, cmd);
        Assert.Equal(new[] { 10, 1, 2 }, new[] { reply.gotGoodsDic[2], reply.gotGoodsDic[1001], reply.gotGoodsDic[20012] });
        // Cash goes from 100 to 110. The exp works out as 150 - 100 = 50 after the level-up to 2.
        Assert.Equal(new[] { 110, 2, 50 }, new[] { Num(db.PLAYER_INFO, "cash"), Num(db.PLAYER_INFO, "level"), Num(db.PLAYER_INFO, "exp") });
        // State 3 marks the quest as paid, and the repeat send leaves cash at 110.
        Assert.Equal(3, Num(quest, "state"));
        Assert.NotNull(Find(db, "player_task", "task_id", 3));
        Send(15608, cmd);
        Assert.Equal(110, Num(db.PLAYER_INFO, "cash"));
    }

    [Fact]
    public void EventsExchangesAndCodesPayByTheirRules()
    {
        BaseModle db = Start();
        CCMD15608 cmd = new CCMD15608();
        cmd.type = 1;
        cmd.task_id = 3001;
        // Type 1 sends an event claim instead of a quest claim. The reply lists the claimed event.
        Assert.Equal(3001, Send(15608, cmd).huoDongList[0].task_id);
        Send(15608, cmd);
        Assert.Equal(1500, Num(db.PLAYER_INFO, "gold"));

        cmd.task_id = 3002;
        Send(15608, cmd);
        // Exchange 3002 gives nothing while the player has no 20012.
        Assert.Null(Find(db, "goods", "goods_id", 1002));
        db.give_goods("20012", "2", 7);
        Send(15608, cmd);
        // With 7 envelopes the exchange uses 5, leaves 2 and gives weapon 1002.
        Assert.Equal(2, Num(Find(db, "goods", "goods_id", 20012), "num"));
        Assert.NotNull(Find(db, "goods", "goods_id", 1002));

        cmd.task_id = 3000;
        cmd.code = "gift1";
        Send(15608, cmd);
        cmd.code = "GIFT1";
        Send(15608, cmd);
        cmd.code = "NOPE";
        Send(15608, cmd);
        // Of the three codes only one pays, taking cash from 100 to 150.
        Assert.Equal(150, Num(db.PLAYER_INFO, "cash"));
    }

    [Fact]
    public void ReadingMarksTheQuestsRead()
    {
        BaseModle db = Start();
        Send(30001, new CCMD30001());
        JsonData quest = Find(db, "player_task", "task_id", 2);
        CCMD15609 cmd = new CCMD15609();
        cmd.task_ids.Add(Num(quest, "id"));
        Send(15609, cmd);
        // Reading sets the quest's state to 1.
        Assert.Equal(1, Num(quest, "state"));
    }

    [Fact]
    public void TheGuideStepAndTheCareerAreKept()
    {
        BaseModle db = Start();
        CCMD30001 step = new CCMD30001();
        step.step = "3";
        Send(30001, step);
        CCMD30018 career = new CCMD30018();
        career.career = 2;
        Send(30018, career);
        Assert.Equal("3", db.PLAYER_INFO["step"].ToString());
        Assert.Equal(2, Num(db.PLAYER_INFO, "career"));
    }

    [Fact]
    public void EnergyComesBackAPointPerIntervalAndKeepsTheRestOfTheTime()
    {
        BaseModle db = Start();
        long now = db.time();
        db.PLAYER_INFO["energy"] = 10;
        db.PLAYER_INFO["last_energy_time"] = now - 660;
        Send(12005, Stage(1, 101, 1));
        Assert.Equal(12 - 5, Num(db.PLAYER_INFO, "energy"));
        // Sixty seconds of the 660 are left over, so an interval of 300 seconds brings back 2
        // points (10 + 2 = 12) before the stage's 5 are spent.
        Assert.Equal(now - 60, long.Parse(db.PLAYER_INFO["last_energy_time"].ToString()));
    }

    [Fact]
    public void TheLoginStreakGrowsOnTheNextDayStaysOnTheSameDayAndResetsAfterAGap()
    {
        BaseModle db = Start();
        MData days = db.M("player_loginday");
        // Each case holds the last login date and the total it should lead to from 3. A date
        // earlier today keeps 3, yesterday adds one (4), and a two-day gap restarts at 1.
        var cases = new[] { (DateTime.Today, 3), (DateTime.Today.AddMinutes(-1), 4), (DateTime.Today.AddDays(-2), 1) };
        foreach (var (last, total) in cases)
        {
            days["date"] = last.ToString();
            days["total"] = 3;
            new TaskModel().CountLoginDay();
            Assert.Equal(total, Num(days, "total"));
        }
    }

    [Fact]
    public void ANewPlayerGetsTheFirstQuestsAndTheResetRenewsDailiesAndChecksPerfectClears()
    {
        BaseModle db = Start();
        Send(30001, new CCMD30001());
        MData tasks = db.M("player_task");
        Assert.Equal(new[] { 1, 2 }, new[] { Num(tasks[0], "task_id"), Num(tasks[1], "task_id") });
        Assert.Equal(1, Num(tasks[0], "state"));
        Find(db, "player_task", "task_id", 1)["end_time"] = db.time() - 86400;
        new TaskModel().ResetTask();
        // The reset pushes the expired daily's end time forward past the day-old value.
        Assert.True(Num(Find(db, "player_task", "task_id", 1), "end_time") > db.time() - 86400);

        // Adds a perfect-clear quest with a target of 1 to the shared TaskManager. The finally
        // block removes it again so that other tests using the same instance never see it.
        TaskManager.Instance.TaskDic[90] = new TaskVO { task_id = 90, type = 2, condition = "wanmeitongguan|1", award = "cash|1" };
        try
        {
            tasks.Add(Row("id", 90, "task_id", 90, "state", 1, "num", 0, "end_time", 0, "op", "wanmeitongguan", "total_num", 1));
            JsonData map = Find(db, "player_map", "map_id", 101);
            // Stars 3 on difficulties 1 and 2 are set beforehand, so only the difficulty-3 run
            // decides whether every difficulty is perfect.
            map["star_1"] = map["star_2"] = 3;
            foreach (int star in new[] { 2, 3 })
            {
                Send(12005, Stage(1, 101, 3));
                Send(15305, Result(1, 101, 3, star, 100, ""));
                // A 2-star clear leaves the quest open (state 1). A 3-star clear completes it
                // (state 2).
                Assert.Equal(star == 3 ? 2 : 1, Num(Find(db, "player_task", "task_id", 90), "state"));
            }
        }
        finally
        {
            TaskManager.Instance.TaskDic.Remove(90);
        }
    }

    [Fact]
    public void AFullBackpackRefusesAGoodsAwardAndAnAwardListsEveryItemGiven()
    {
        BaseModle db = Start();
        Send(30001, new CCMD30001());
        JsonData quest = Find(db, "player_task", "task_id", 2);
        quest["state"] = 2;
        quest["award"] = "cash|10,goods|1001|1,goods|2001|1";
        CCMD15608 cmd = new CCMD15608();
        cmd.task_id = Num(quest, "id");
        // Fills the goods table up to 99 rows with copies of goods 4001.
        db.give_goods("4001", "2", 99 - db.M("goods").Count);
        JsonData reply = JsonMapper.ToObject(new TaskModel().HandleCMD(15608, cmd));
        Assert.True(reply.ContainsKey("error"));
        // At 99 rows the two-goods award is refused as a whole: cash, goods count and quest state
        // are all unchanged.
        Assert.Equal(new[] { 100, 99, 2 }, new[] { Num(db.PLAYER_INFO, "cash"), db.M("goods").Count, Num(quest, "state") });
        ((System.Collections.IList)db.M("goods")).RemoveAt(0);
        reply = JsonMapper.ToObject(new TaskModel().HandleCMD(15608, cmd));
        // With one row freed the award is paid, and the reply lists both goods given.
        Assert.Equal(2, reply["goods"].Count);
        Assert.Equal(110, Num(db.PLAYER_INFO, "cash"));
    }
}
