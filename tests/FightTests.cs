/*
 * Plays the tutorial and stage fights through the UI by finding windows under UIRoot/Windows,
 * sending OnClick and running frames. Click waits 30 frames by default, and ClickStep gives a
 * guide step its two clicks. Monsters reads the live monster table from the current scene by
 * reflection. Fight presses attack until that table is empty or the clicks run out. EnterStage
 * starts a game, marks the opening story seen, closes the home's supply box and enters a stage, so
 * the fight tests begin inside an NGameSence.
 */
using System.Collections.Generic;
using System.Linq;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using UnityEngine;
using Xunit;

public class FightTests
{
    const string Windows = "UIRoot/Windows/";

    static void Click(string path, int frames = 30)
    {
        GameObject.Find(Windows + path).SendMessage("OnClick");
        Host.RunFrames(frames);
    }

    // A guide step: the first click shows the whole text, the second does the step's action.
    static void ClickStep()
    {
        Click("NewStepWindow", 1);
        Click("NewStepWindow");
    }

    static Dictionary<int, Character> Monsters()
    {
        // _monsterDic is private, so it is read by reflection through NGameSence; the tutorial,
        // stage and challenge scenes are all read this way here.
        return (Dictionary<int, Character>)typeof(NGameSence).GetField("_monsterDic", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SceneManager.Instance.CurrentSence);
    }

    static void Fight(int clicks)
    {
        // The count is checked before each press, so a cleared stage takes no more presses; each
        // press runs 30 frames.
        for (int i = 0; i < clicks && Monsters().Count > 0; i++)
        {
            Click("ControlPanelWindow/btnAttack");
        }
    }

    [Fact]
    public void ANewPlayerPlaysTheTutorialThroughTheBossToTheHome()
    {
        StartTests.StartGame();
        Host.RunFrames(120);
        // The first click leaves the intro in StartSence; the second, with 60 frames, reaches the
        // guide scene and closes the intro.
        Click("PianTouWindow");
        Assert.IsType<StartSence>(SceneManager.Instance.CurrentSence);
        Click("PianTouWindow", 60);
        Assert.IsType<NewStepScene>(SceneManager.Instance.CurrentSence);
        Assert.Null(GameObject.Find(Windows + "PianTouWindow"));
        ClickStep();
        // A step with no text takes its click once it shows.
        var step = GameObject.Find(Windows + "NewStepWindow").GetComponent<BralaVio.FightCorpse.HUD.Windows.NewStepWindow>();
        // The step's text is blanked, the step is shown again and clicked, then the text is put
        // back, so the blank step must pass on its single click to step 2.
        var blank = step.CurNewStepVO;
        string text = blank.message;
        blank.message = "";
        step.ShowStep();
        Host.RunFrames(20);
        Click("NewStepWindow");
        blank.message = text;
        Host.RunFrames(30);
        Assert.Equal("2", NewStepManager.Instance.CurStep);
        ClickStep();
        // Step 2's fight puts out two monsters, and beating them moves the guide to step 3.
        Assert.Equal(2, Monsters().Count);
        Fight(20);
        Assert.Equal("3", NewStepManager.Instance.CurStep);
        Assert.Empty(Monsters());
        ClickStep();
        Host.RunFrames(40);
        // Step 3 brings one more monster, and step 4 ends in the home scene.
        Assert.Single(Monsters());
        Assert.Equal("4", NewStepManager.Instance.CurStep);
        ClickStep();
        Host.RunFrames(60);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        // No step follows the last one.
        NewStepManager.Instance.ShowNextStep();
        // The call past the last step must raise no error.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ARestartDuringTheTutorialFightReplaysItFromTheIntro()
    {
        StartTests.StartGame();
        // Two rounds: the restart keeps persistentDataPath, yet the second round must again start
        // at the intro and reach the two-monster fight.
        for (int start = 0; start < 2; start++)
        {
            Host.RunFrames(120);
            Click("PianTouWindow");
            Click("PianTouWindow", 60);
            ClickStep();
            ClickStep();
            ClickStep();
            Assert.Equal(2, Monsters().Count);
            Assert.Empty(Host.Errors);
            StartTests.StartGame(false, Application.persistentDataPath);
        }
    }

    [Fact]
    public void AStartAfterTheFirstStepIsDoneGoesHome()
    {
        StartTests.StartGame();
        // Reporting step 1 done through command 30001 right after the start makes the load go home
        // instead of to the intro.
        NetManager.Instance.SendData(30001, new CCMD30001 { step = "1" });
        Host.RunFrames(300);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
    }

    static void EnterStage(int mapId = 101)
    {
        StartTests.StartGame(true);
        // The world map's opening story was seen on the way to the stage.
        BralaVio.FightCorpse.Common.GamePrefsManager.Instance.SaveOpenGame();
        Host.RunFrames(300);
        // The home's supply box is closed first, as a player does before the map.
        Click("DropJinXi/btnClose", 1);
        SceneManager.Instance.RequestEnterScence(1, mapId);
        Host.RunFrames(10);
        Assert.IsType<NGameSence>(SceneManager.Instance.CurrentSence);
    }

    [Fact]
    public void BeatingAStagesMonstersSubmitsTheResultAndReturnsToTheWorldMap()
    {
        // Map 102, cleared within forty attack presses.
        EnterStage(102);
        Fight(40);
        Assert.Empty(Monsters());
        // The stage's packs from 12005 come first: two free, the third priced, and its close
        // ends the fight.
        for (int i = 0; i < 2; i++)
        {
            Click("DOverJinXi/btnPay", 1);
            Click("GetGoodsWin/closeBtn", 1);
        }
        Click("DOverJinXi/btnClose", 1);
        Host.RunFrames(120);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        // isBack is set on the way back, and the map's row in player_map records status_1 as 2.
        Assert.True(SceneManager.Instance.isBack);
        LitJson.JsonData cond = new LitJson.JsonData();
        cond["map_id"] = 102;
        Assert.Equal("2", new BaseModle().M("player_map").where(cond).find()["status_1"].ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachBulletKindHitsAndDamagesAMonster()
    {
        EnterStage();
        // AI is stopped so the monster stays where it is put, 9 along z from the player, with
        // 10000 hp so that no skill kills it.
        SceneManager.Instance.CurrentSence.StopAllAI(true);
        Character player = SceneManager.Instance.CurrentSence.Player;
        Character monster = Monsters()[1];
        monster.transform.position = player.transform.position + new Vector3(0, 0, 9);
        monster.DataVo.hp = monster.DataVo.maxHp = 10000;
        // A collider with no Character inside the blasts is passed over.
        GameObject crate = new GameObject("crate");
        crate.AddComponent<BoxCollider>();
        crate.layer = monster.gameObject.layer;
        crate.transform.position = monster.transform.position + new Vector3(2, 0, 0);
        var shooter = (BralaVio.FightCorpse.Scene.Characters.Player.PlayerCharacter)player;
        int oneHit = 0;
        // Each of the four skills must lower the monster's hp within 60 frames; the damage from
        // 15001 is kept as one hit.
        foreach (int skill in new[] { 15001, 15002, 15003, 15004 })
        {
            int hp = monster.DataVo.hp;
            shooter.UserSkill(skill, 1);
            Host.RunFrames(60);
            Assert.True(monster.DataVo.hp < hp, "skill " + skill);
            if (skill == 15001)
            {
                oneHit = hp - monster.DataVo.hp;
            }
        }
        Assert.Empty(Host.Errors);

        // Two monsters met in the same step burst the shell once: each takes one hit.
        Monsters()[2].transform.position = monster.transform.position;
        int before = monster.DataVo.hp;
        shooter.UserSkill(15001, 1);
        Host.RunFrames(60);
        // The same damage as one hit, so the second monster in the blast added no hit to the
        // first.
        Assert.Equal(oneHit, before - monster.DataVo.hp);
    }

    [Fact]
    public void ThePlayersDeathOpensTheReLifePanel()
    {
        EnterStage();
        Character player = SceneManager.Instance.CurrentSence.Player;
        player.DataVo.hp = 1;
        // Runs up to 300 frames, stopping as soon as the panel appears.
        for (int i = 0; i < 300 && GameObject.Find(Windows + "ReLifePanel") == null; i++)
        {
            Host.RunFrame();
        }
        // Death tags the player and sets isDeath.
        Assert.Equal(Tags.DEATH, player.tag);
        Assert.True(SceneManager.Instance.isDeath);
        Assert.NotNull(GameObject.Find(Windows + "ReLifePanel"));
    }

    [Fact]
    public void AChallengeFightEndsWithItsResultAndGoesBackToTheChallenge()
    {
        EnterStage();
        // Goes from the stage straight into challenge 602, with 0 as the first argument.
        SceneManager.Instance.RequestEnterScence(0, 602);
        Host.RunFrames(10);
        Assert.IsType<ChallengeScene>(SceneManager.Instance.CurrentSence);
        Fight(40);
        Host.RunFrames(40);
        // After the fight the challenge is flagged to go back, and the result's OK returns to the
        // home.
        Assert.True(BrateLix.Scene.Challenge.ChallengeManager.Instance.isBack);
        Click("ChallengeResultWindow/Anchor/btnOK", 60);
        Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChallengesPickedDropsPayTheGoldItsResultShows()
    {
        StartTests.StartGame(true);
        Host.RunFrames(100);
        Click("HomeInfoWnd/Challenge", 1);
        BaseModle db = new BaseModle();
        // Gold before the challenge, to compare with the result.
        int gold = db.intval(db.PLAYER_INFO["gold"]);
        // This seed's pool drops gold.
        UnityEngine.Random.seed = 1;
        Click("ChallengeWindow/Anchor_Content/right/btnChallenge", 10);
        Fight(40);
        Host.RunFrames(40);
        string got = GameObject.Find(Windows + "ChallengeResultWindow/Anchor/labGold").GetComponent<UILabel>().text;
        Assert.NotEqual("0", got);
        // Gold rises by exactly the labGold amount, so the drop shown is the one paid.
        Assert.Equal(gold + int.Parse(got), db.intval(db.PLAYER_INFO["gold"]));
        Assert.Empty(Host.Errors);
    }
}
