using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.TestCaseOrderer("ByName", "Game.Tests")]
[assembly: Xunit.TestCollectionOrderer("ByName", "Game.Tests")]

/// <summary>
/// Tests run one after another in the order of their names, so a run is the same every time.
/// </summary>
public class ByName : Xunit.Sdk.ITestCaseOrderer, Xunit.ITestCollectionOrderer
{
    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : Xunit.Abstractions.ITestCase
    {
        return testCases.OrderBy(t => t.DisplayName, StringComparer.Ordinal);
    }

    public IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(IEnumerable<Xunit.Abstractions.ITestCollection> collections)
    {
        return collections.OrderBy(c => c.DisplayName, StringComparer.Ordinal);
    }
}

/// <summary>
/// Runs the game in this process as the start program does: the server stand-in on 127.0.0.1:10080
/// (where the client's first request goes), the first scene, then frames; tests drive it by object
/// paths like a person at the start program.
/// </summary>
public static class Play
{
    public static Server Server;

    /// <summary>
    /// A fresh engine and server, then the first scene.
    /// </summary>
    public static void Start(params string[] accounts)
    {
        if (Server != null)
        {
            Server.Stop();
        }
        EngineHost.ShowLogs = System.Environment.GetEnvironmentVariable("GAME_LOGS") == "1";
        EngineHost.Reset();
        // What a new run starts with (the game's state outlives a sign-in in one run): nothing
        // worn, no cloth held, the dressing room opens for the player's own outfit, no party outfit
        // kept, no party is played, the dialogs name Magda at the slowest text speed, no trade's
        // opening talk was heard.
        if (PartModleData.instance != null)
        {
            PartModleData.instance.ClearWear();
        }
        PartModleData.Init();
        foreach (int id in UserPlayer.Instance.ClothPlayerList.ToArray())
        {
            UserPlayer.Instance.listClothesUpdata(id, 0, false);
        }
        UserPlayer.Instance.ClothDanceList = new List<Game.ModleMate.ClothModle>();
        Game.Logic.DanceLogic.Instance.ClearCurrDance();
        UserPlayer.Instance.playerName = false;
        UserPlayer.Instance.wordSpeed = 0;
        TradeVersion.mdicTradeVersion = null;
        Server = new Server(Server.DefaultPort, null, accounts);
        Server.Start();
        Scenes.Start();
    }

    /// <summary>
    /// Closes the notice, which signs in through the SDK; the player the server made for it.
    /// </summary>
    public static Player SignIn()
    {
        Sees("This is the local game server stand-in.");
        Click("Canvas/BackGround/NoticeUIForm(Clone)/Notice/Close");
        if (!Until(() => Server.Players.Count == 1 && Server.Players.Values.Single().token == Game.Sockets.HttpPublishClient.Token))
        {
            throw new Xunit.Sdk.XunitException("no sign-in:\n" + string.Join("\n", EngineHost.Errors));
        }
        return Player;
    }

    /// <summary>
    /// From the start to "GameMain" as a returning player: signs in, gives the server's player a
    /// name and a finished tutorial (and what the test's own setup gives it), and presses start.
    /// </summary>
    public static Player ToMain(Action<Player> setup = null)
    {
        Player player = SignIn();
        lock (Server.Sync)
        {
            player.nickname = "Ann";
            for (int i = 0; i < player.greenhand.Length; i++)
            {
                player.greenhand[i] = 1;
            }
            if (setup != null)
            {
                setup(player);
            }
        }
        Click("Canvas/BackGround/StartGame");
        if (!Scene("GameMain"))
        {
            throw new Xunit.Sdk.XunitException("not in GameMain:\n" + Host.Show() + string.Join("\n", EngineHost.Errors));
        }
        return player;
    }

    /// <summary>
    /// From the start as a new player: the intro plays ("GameNewName") until the first-name panel
    /// shows.
    /// </summary>
    public static Player ToNewName()
    {
        Player player = SignIn();
        Click("Canvas/BackGround/StartGame");
        Intro();
        return player;
    }

    /// <summary>
    /// Clicks through the new player's intro until the first-name panel shows.
    /// </summary>
    public static void Intro()
    {
        const string next = "Canvas/Dialogs_Task_Plane(Clone)/Words/Next";
        while (Until(() => Shown(next) || Shown("Canvas/FirstChangeUserName(Clone)"), 20) && !Shown("Canvas/FirstChangeUserName(Clone)"))
        {
            Click(next);
        }
        Sees("Hello there. What's your name?");
    }

    public static bool Until(Func<bool> condition, double seconds = 30)
    {
        return EngineHost.RunUntil(condition, seconds);
    }

    public static void Frames(int n)
    {
        Host.Step(n);
    }

    public static bool Scene(string name, double seconds = 20)
    {
        return Until(() => SceneManager.GetActiveScene().name == name, seconds);
    }

    public static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    public static bool Shown(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Clicks (a frame after what is on screen appeared, as a person would, who waits a little for
    /// the button to show and be enabled), then lets the frames run until the replies are in.
    /// </summary>
    public static void Click(string path, int frames = 30)
    {
        Host.Step(1);
        if (!Until(() => Host.Click(path), 10))
        {
            throw new InvalidOperationException("no button at " + path + "\n" + Host.Show());
        }
        Host.Step(frames);
    }

    /// <summary>
    /// Drags the scroll view (or object) at the path by dx, dy pixels, then lets the frames run.
    /// </summary>
    public static void Drag(string path, float dx, float dy)
    {
        Host.Step(1);
        if (!Host.Drag(path, dx, dy))
        {
            throw new InvalidOperationException("nothing to drag at " + path + "\n" + Host.Show());
        }
        Host.Step(30);
    }

    public static void Type(string path, string text)
    {
        if (!Host.Type(path, text))
        {
            throw new InvalidOperationException("no input field at " + path);
        }
    }

    /// <summary>
    /// The texts on screen, one object a line, as the start program's "show" prints them.
    /// </summary>
    public static string Screen()
    {
        return Host.Show();
    }

    /// <summary>
    /// Waits until the text is on screen; fails with what the screen shows.
    /// </summary>
    public static void Sees(string text, double seconds = 30)
    {
        if (!Until(() => Host.Show().Contains(text), seconds))
        {
            throw new Xunit.Sdk.XunitException("\"" + text + "\" is not on screen:\n" + Host.Show() + string.Join("\n", EngineHost.Errors));
        }
    }

    /// <summary>
    /// The only player the server holds.
    /// </summary>
    public static Player Player
    {
        get
        {
            lock (Server.Sync)
            {
                return Server.Players.Values.Single();
            }
        }
    }
}
