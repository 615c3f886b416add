using System;
using System.IO;
using System.Reflection;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using SDK.Pay;
using UnityEngine;
using Xunit;

public class StartTests
{
    // tutorialDone: the guide's first step is kept as done, so the start goes home; folder: an earlier game's data, to restart it.
    public static GameMain StartGame(bool tutorialDone = false, string folder = null)
    {
        Host.Reset(folder ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
        // One game runs per process in Unity: the pay manager keeps the first game's pay component.
        typeof(PayManager).GetField("_inited", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PayManager.Instance, false);
        // and the first home load of a game opens the functions that the player's level reaches.
        BralaVio.FightCorpse.Scene.OpenFunction.OpenFunctionManager.Instance.isLogin = true;
        // Windows of an earlier game were dropped with their level, not closed: none listens now.
        BrateLix.Net.NetManager.Instance.OnReceiveServerData = null;
        SceneManager.Instance.isBack = SceneManager.Instance.isDeath = false;
        BrateLix.Scene.Challenge.ChallengeManager.Instance.isBack = BrateLix.Scene.Arena.ArenaManager.Instance.isBack = false;
        GameMain game = new GameObject("GameMain").AddComponent<GameMain>();
        Host.RunFrame();
        if (tutorialDone)
        {
            // Kept as 30001 keeps it; sent before the config is read, a command would log in too early.
            BrateLix.Local.BaseModle model = new BrateLix.Local.BaseModle();
            model.PLAYER_INFO["step"] = "1";
            model.M("player").Save();
        }
        return game;
    }

    [Fact]
    public void EachSceneTypeOpensItsSceneClass()
    {
        GameMain game = StartGame();
        var scenes = new (int type, Type scene)[]
        {
            (0, typeof(HomeScene)), (5, typeof(NewStepScene)), (2, typeof(ArenaScene)),
            (3, typeof(ChallengeScene)), (1, typeof(NGameSence)), (-1, typeof(StartSence)),
        };
        // The data loaded and, for a new player, the intro seen and the tutorial's map entered (the fight scenes read it).
        Host.RunFrames(120);
        for (int slide = 0; slide < 2; slide++)
        {
            GameObject.Find("UIRoot/Windows/PianTouWindow").SendMessage("OnClick");
            Host.RunFrames(60);
        }
        foreach (var (type, scene) in scenes)
        {
            game.OnEntedSence(100 + type, type);
            GameScene created = game.CurentSence;
            Assert.IsType(scene, created);
            for (int frame = 0; frame < 10 && SceneManager.Instance.CurrentSence != created; frame++)
            {
                Host.RunFrame();
            }
            Assert.Same(created, SceneManager.Instance.CurrentSence);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        StartGame();
        Host.PressKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.True(Host.IsQuit);
    }

    [Fact]
    public void DelayCallFiresItsHandlerOnceAfterTheDelay()
    {
        GameMain game = StartGame(true);
        int calls = 0;
        game.OnDelayCallDelegateEvent = () => calls++;
        game.DelayCall(1f);
        Host.RunFrames(28);
        Assert.Equal(0, calls);
        Host.RunFrames(60);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ClosingAWindowFiresOnCloseEventAndRemovesIt()
    {
        StartGame();
        int closed = 0;
        SceneManager.Instance.CurrentSence.AlertConfirm("?", null);
        AlertWindow window = GameObject.Find("UIRoot/Windows/AlertWindow").GetComponent<AlertWindow>();
        window.OnCloseEvent = () => closed++;
        window.btnCancel.SendMessage("OnClick");
        Host.RunFrame();
        Assert.Equal(1, closed);
        Assert.True(window == null);
    }
}
