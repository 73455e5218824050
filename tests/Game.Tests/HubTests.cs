using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu hub: its buttons and red dots, the month cards, the event entry and
/// posters, the support gift and the forum.
/// </summary>
public class HubTests
{
    public const string Menu = "ForeCanvas/UI_MainMenu_View_Foreground/MainMenu/MainMenu_12_";
    public const string Panels = "ForeCanvas/PartyMainBack/MainMenu_Panle/";
    const string Cards = Panels + "MonthCardShow(Clone)/Scroll/Grid/";

    /// <summary>
    /// A returning player reaches the hub (setup changes the server's player first) and its first
    /// replies come in: tasks, then the top bar's refresh, the red dots.
    /// </summary>
    public static Player ToHub(Action<Player> setup = null)
    {
        Play.Start();
        Player p = Play.ToMain(setup);
        Play.Sees("Dance Floor");
        Play.Frames(60);
        return p;
    }

    [Fact]
    public void MenuShowsItsButtonsAndTheMonthCardDot()
    {
        ToHub(p => p.card_end[Commands.MoneyBag] = DateTime.Today.AddDays(3));
        Play.Sees("Check-in");
        Assert.True(Play.Until(() => Play.Shown(Menu + "MonthCard/RedPoint")));
        Assert.False(Play.Shown(Menu + "Friend/RedPoint"));
    }

    [Fact]
    public void MonthCardGivesDiamondsAndPowerOnceADay()
    {
        Player p = ToHub(p => p.card_end[Commands.MoneyBag] = DateTime.Today.AddDays(30));
        Play.Click(Menu + "MonthCard");
        Play.Sees("Time left: 30 days left");
        // only the money bag has a daily claim
        Assert.False(Play.Shown(Cards + "#0/Claim") || Play.Shown(Cards + "#2/Claim") || Play.Shown(Cards + "#3/Claim"));
        // a quick double tap: the second claim of the day is refused
        Host.Click(Cards + "#1/Claim");
        Play.Click(Cards + "#1/Claim");
        Play.Sees("x 50");
        Play.Frames(60);
        Play.Click(Panels + "Loots_Materia(Clone)");
        Play.Sees("x 60");
        Assert.Equal(150, p.diamond);
        Assert.Equal(160, p.power);
        Assert.False(Play.Shown(Cards + "#1/Claim"));
        Assert.False(Play.Shown(Menu + "MonthCard/RedPoint"));
    }

    [Fact]
    public void EventEntryOpensTheRunningEvent()
    {
        ToHub();
        Assert.True(Play.Until(() => Play.Shown(Menu + "Event/Open")));
        Play.Click(Menu + "Event/Open");
        Assert.True(Play.Scene("GameActive"));
        Play.Click("Canvas/MenuActive/Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    /// <summary>
    /// The desk posters (ActiveCenter.csv "tabletop") open at the player's level pop up on the first
    /// entry to the hub of a run; a click goes where the poster leads.
    /// </summary>
    [Fact]
    public void DeskPosterShowsOnceAndLeadsToTheEvent()
    {
        QuestCsvSave.isPost = false; // as a new run of the game starts
        ToHub();
        Assert.True(Play.Shown("ForeCanvas/ForeLayer/ActiveClothImage(Clone)"));
        Play.Click("ForeCanvas/ForeLayer/ActiveClothImage(Clone)/Poster");
        Assert.True(Play.Scene("GameActive"));
        Play.Click("Canvas/MenuActive/Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    [Fact]
    public void SupportGiftIsClaimedOnTheTeamsLastPage()
    {
        Player p = ToHub();
        Play.Click("ForeCanvas/PartyMainBack/Player_Infomation/PlayerInfo/Head");
        Play.Click(ProfileTests.Info + "Team");
        for (int i = 0; i < 20; i++)
        {
            Play.Click(ProfileTests.Info + "UIWindowTeamLv2(Clone)/Page", 1);
        }
        Play.Click(ProfileTests.Info + "UIWindowTeamLv2(Clone)/Gift");
        Play.Sees("Support gift claimed!");
        Assert.Equal(1, p.get_support_gift);
        Assert.Equal(200, p.diamond);
        Assert.False(Play.Shown(ProfileTests.Info + "UIWindowTeamLv2(Clone)/Gift"));
    }

    [Fact]
    public void ForumButtonOpensTheSdkForum()
    {
        ToHub();
        TextWriter console = Console.Out;
        bool logs = EngineHost.ShowLogs;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        EngineHost.ShowLogs = true;
        try
        {
            Play.Click(Menu + "Navercafe");
        }
        finally
        {
            Console.SetOut(console);
            EngineHost.ShowLogs = logs;
        }
        Assert.Contains("AndroidSDKBridge: forum", log.ToString());
        Assert.Equal("GameMain", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
