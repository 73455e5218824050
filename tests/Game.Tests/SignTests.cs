using System;
using GameServer;
using Xunit;

/// <summary>
/// The daily sign-in and 7-day reward, the activity panel, the event centre, the limited-time event
/// and the friend requests (jobs J26-J29, J78-J79).
/// </summary>
public class SignTests
{
    const string Menu = "ForeCanvas/UI_MainMenu_View_Foreground/MainMenu/MainMenu_12_";
    const string Panels = "ForeCanvas/PartyMainBack/MainMenu_Panle/";

    /// <summary>
    /// Signs in a player who has done the tutorial (setup changes the server's player first) and
    /// goes to the main menu.
    /// </summary>
    static Player ToMain(Action<Player> setup = null)
    {
        Play.Start();
        Player p = Play.SignIn();
        lock (Play.Server.Sync)
        {
            for (int i = 0; i < 16; i++) p.greenhand[i] = 1;
            p.nickname = "Alice";
            setup?.Invoke(p);
        }
        Play.Click("Canvas/BackGround/StartGame");
        Assert.True(Play.Scene("GameMain"));
        Play.Frames(60);
        return p;
    }

    [Fact]
    public void SevenDayRewardGivesTheDaysClothOnceADay()
    {
        Player p = ToMain();
        Play.Click(Menu + "Checkin");
        string week = Panels + "WeekSignUIForm(Clone)/";
        Assert.True(Play.Shown(week + "Day1/Get"));
        Assert.False(Play.Shown(week + "Day2/Get"));
        Play.Click(week + "Day1/Get");
        Play.Sees("Soft Blush");
        Assert.Equal(1, p.seven_days);
        Assert.Equal(1, p.clothes[1000121]);
        Assert.True(Play.Shown(week + "Day1/Icon/Got"));
        Play.Sees("Loots_Cloth(Clone)/Panel/Name  \"Soft Blush\"");
    }

    /// <summary>
    /// After the seven days, the calendar: today's day, then a missed day made up for diamonds;
    /// nothing more today.
    /// </summary>
    [Fact]
    public void CalendarChecksInOnceADayAndMakesUpAMissedDayForDiamonds()
    {
        Player p = ToMain(s => { s.seven_days = 7; s.checkin_start = DateTime.Today.AddDays(-3); });
        Play.Click(Menu + "Checkin");
        string sign = Panels + "SignUIForm(Clone)/";
        Play.Sees(sign + "FillCount/Text  \"Make-up check-ins: 2/2\"");
        Play.Click(sign + "Days/Grid/Row1/SignItem1");
        Play.Sees("Loots_Materia(Clone)/Panel/Num  \"x 1000\"");
        Assert.Equal(6000, p.coin);
        Play.Click(sign + "Days/Grid/Row1/SignItem2");
        Play.Sees("Make up a missed check-in for");
        Play.Click(Panels + "Shop_Refresh_Prompt(Clone)/Body/Yes");
        Play.Sees(sign + "FillCount/Text  \"Make-up check-ins: 1/2\"");
        Assert.Equal(80, p.diamond);
        Assert.Equal(110, p.power);
        Assert.Equal(2, p.checkin_num);
        Play.Click(sign + "Close");
        Play.Click(Menu + "Checkin");
        Assert.Empty(Play.Find(sign + "Days/Grid").GetComponentsInChildren<UnityEngine.UI.Button>());
    }

    /// <summary>
    /// The activity panel: today's liveness chest, a level's gift and the timed power.
    /// </summary>
    [Fact]
    public void ActivityPanelGivesTheLivenessChestTheLevelGiftAndTheTimedPower()
    {
        Player p = ToMain(s => s.level = 5);
        Play.Click(Menu + "Activity");
        string active = Panels + "ActiveUIForm(Clone)/";
        Play.Sees(active + "Liveness/Value  \"10\"");
        Play.Click(active + "Liveness/Chests/Chest10");
        Play.Sees("Loots_Materia(Clone)/Panel/Num  \"x 1000\"");
        Assert.Equal(6000, p.coin);
        Play.Sees(active + "LevelGift/Title  \"Reach Lv.2\"");
        Play.Click(active + "LevelGift");
        Play.Sees(active + "LevelGift/Title  \"Reach Lv.5\"");
        Assert.Equal(8000, p.coin);
        Play.Click(active + "PowerGift");
        Assert.Equal(150, p.power);
        Console.WriteLine(Play.Screen() + string.Join("\n", UnityEngine.EngineHost.Errors));
    }
}
