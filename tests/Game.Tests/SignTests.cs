using System;
using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The daily sign-in and 7-day reward, the activity panel, the event centre, the limited-time event
/// and the friend requests.
/// </summary>
public class SignTests
{
    const string Menu = "ForeCanvas/UI_MainMenu_View_Foreground/MainMenu/MainMenu_12_";
    const string Panels = "ForeCanvas/PartyMainBack/MainMenu_Panle/";

    /// <summary>
    /// The main menu of a returning player (setup changes the server's player first).
    /// </summary>
    static Player ToMain(Action<Player> setup = null)
    {
        Play.Start();
        Player p = Play.ToMain(setup);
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
        Assert.Equal("icon_1000121", Play.Find(week + "Day1/Icon/Icon").GetComponent<UnityEngine.UI.Image>().sprite?.name);
        // a quick double tap: the second check-in of the day is refused
        Host.Click(week + "Day1/Get");
        Play.Click(week + "Day1/Get");
        Play.Sees("This gift has already been claimed.");
        Play.Sees("Soft Blush");
        Assert.Equal(1, p.seven_days);
        Assert.Equal(1, p.cloth[1000121].num);
        Assert.True(Play.Shown(week + "Day1/Icon/Got"));
        Assert.True(Play.Until(() => Play.Screen().Split('\n').Any(l => l.Contains("Loots_Cloth(Clone)/") && l.Contains("\"Soft Blush\""))));
        Play.Click(week + "Close");
        Play.Click(Menu + "Checkin");
        Assert.True(Play.Shown(week + "Day1/Icon/Got"));
        Assert.False(Play.Shown(week + "Day2/Get"));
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
        Assert.Equal("icon_1000191", Play.Find(sign + "Days/Grid/Row1/SignItem5/Icon/Icon").GetComponent<UnityEngine.UI.Image>().sprite?.name);
        Play.Click(sign + "Days/Grid/Row1/SignItem1");
        Play.Sees("\"x 1000\"");
        Assert.Equal(6000, p.coin);
        Play.Click(sign + "Days/Grid/Row1/SignItem2");
        Play.Sees("Make up a missed check-in for");
        Play.Click(Panels + "Shop_Refresh_Prompt(Clone)/#1/#3");
        Play.Sees(sign + "FillCount/Text  \"Make-up check-ins: 1/2\"");
        Assert.Equal(80, p.diamond);
        Assert.Equal(110, p.power);
        Assert.Equal(2, p.checkin_num);
        Play.Click(sign + "Close");
        Play.Click(Menu + "Checkin");
        Assert.Empty(Play.Find(sign + "Days/Grid").GetComponentsInChildren<UnityEngine.UI.Button>());
    }

    /// <summary>
    /// The activity panel: today's liveness chest, a level's gift and the timed power, each once.
    /// </summary>
    [Fact]
    public void ActivityPanelGivesTheLivenessChestTheLevelGiftAndTheTimedPower()
    {
        Player p = ToMain(s => s.level = 5);
        Play.Click(Menu + "Activity");
        string active = Panels + "ActiveUIForm(Clone)/";
        Play.Sees(active + "Liveness/Value  \"10\"");
        // quick double taps: each gift is given once, the second tap is refused
        Host.Click(active + "Liveness/Chests/Chest10");
        Play.Click(active + "Liveness/Chests/Chest10");
        Play.Sees("This gift has already been claimed.");
        Play.Sees("\"x 1000\"");
        Assert.Equal(6000, p.coin);
        Play.Sees(active + "LevelGift/Title  \"Reach Lv.2\"");
        Play.Click(active + "LevelGift");
        Play.Sees(active + "LevelGift/Title  \"Reach Lv.5\"");
        Assert.Equal(8000, p.coin);
        Host.Click(active + "PowerGift");
        Play.Click(active + "PowerGift");
        Assert.Equal(150, p.power);
    }

    /// <summary>
    /// At level 60 with every level gift claimed, the gift button gives the login-day gifts, each once.
    /// </summary>
    [Fact]
    public void ActivityPanelAtTheTopLevelGivesTheLoginDayGift()
    {
        Player p = ToMain(s => { s.level = 60; s.level_gift_claimed.UnionWith(new[] { 2, 5, 10, 20, 30, 60 }); });
        Play.Click(Menu + "Activity");
        string active = Panels + "ActiveUIForm(Clone)/";
        Play.Sees(active + "LevelGift/Title  \"Log in for 1 days\"");
        Host.Click(active + "LevelGift");
        Play.Click(active + "LevelGift");
        Play.Sees("This gift has already been claimed.");
        Play.Sees(active + "LevelGift/Title  \"Log in for 3 days\"");
        Assert.Equal(6000, p.coin);
        Assert.Contains(1, p.login_gift_claimed);
    }

    /// <summary>
    /// The event centre (the offers window's events page): the announcement, the quest event with
    /// its next quest, the recharge and diamond events.
    /// </summary>
    [Fact]
    public void EventCentreShowsTheEventsTheNoticeAndTheNextQuest()
    {
        Player p = ToMain(q => q.diamond_spent = 30);
        Assert.True(Play.Shown(Menu + "Offers/RedPoint"));
        Play.Click(Menu + "Offers");
        string rows = Panels + "_SpecialOffersView(Clone)/Events/Content/";
        Play.Sees(rows + "Row(Clone)/Text  \"Tasks done: 0/2\"");
        Play.Sees(rows + "Row(Clone)/Text  \"Total recharged: 0\"");
        Play.Sees(rows + "Row(Clone)/Text  \"消耗钻石：30\"");
        Assert.True(Play.Shown(rows + "Row/RedPoint"));
        Play.Click(rows + "Row/Notice");
        Assert.False(Play.Shown(rows + "Row/RedPoint"));
        Play.Sees("ActiveCenterCheck(Clone)/Title/Text  \"Welcome\"");
        Play.Sees("The summer festival has begun. Sign in every day, take part");
        Play.Click(Panels + "_SpecialOffersView(Clone)/ActiveCenterCheck(Clone)/Close");
        Play.Click(rows + "Row(Clone)/Quest");
        Play.Sees("QuestInfo/Name  \"Festival Colours");
        Play.Click(Panels + "_SpecialOffersView(Clone)/QuestInfo/Accept");
        Assert.True(Play.Until(() => p.tasks.ContainsKey("2020251")));
    }

    /// <summary>
    /// The event screen: the event's texts, its daily quest, the arena entries and one bought for
    /// diamonds; back to the main menu.
    /// </summary>
    [Fact]
    public void EventScreenShowsTheEventAndBuysAnArenaEntry()
    {
        Player p = ToMain(s => s.Bar(3005001).used = 3);
        Play.Click(Menu + "Event/Open");
        Assert.True(Play.Scene("GameActive"));
        string ev = "Canvas/MenuActive/";
        Play.Sees(ev + "Texts/Quest  \"Festival Debut\"");
        Play.Sees(ev + "Texts/Entries  \"0/3\"");
        Play.Click(ev + "Info/Title3/Info");
        Play.Sees("LotteryActiveShow(Clone)/Scroll/View/Content/Text  \"Summer Festival: dance in the festival arena, draw the theme outfits");
        Play.Click(ev + "Info/Quest");
        Play.Sees(ev + "QuestDetails/Name  \"Festival Debut");
        Play.Click(ev + "QuestDetails/Accept");
        Assert.True(Play.Until(() => p.tasks.ContainsKey("2020250")));
        Play.Click(ev + "Info/Arena");
        Play.Click("Canvas/Shop_Refresh_Prompt(Clone)/#1/#3");
        Play.Sees(ev + "Texts/Entries  \"1/3\"");
        Assert.Equal(80, p.diamond);
        Play.Click(ev + "Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    /// <summary>
    /// A theme draw of the event without the event's money: paid with the pool's diamonds after
    /// asking, through the lottery; the theme pool's points, the prize it shows and the pool's prizes.
    /// </summary>
    [Fact]
    public void EventThemeDrawIsPaidWithDiamondsWithoutTheEventsMoney()
    {
        Player p = ToMain();
        Play.Click(Menu + "Event/Open");
        Assert.True(Play.Scene("GameActive"));
        string ev = "Canvas/MenuActive/";
        Play.Sees(ev + "Texts/Points  \"0/100\"");
        Play.Click(ev + "Info/One");
        Play.Click("Canvas/Shop_Refresh_Prompt(Clone)/#1/#3", 120);
        Play.Sees(ev + "Texts/Points  \"10/100\"");
        Assert.Equal(10, p.points_music);
        // every diamond payment counts for the event centre's diamond spender event
        Assert.Equal(20, p.diamond_spent);
        Assert.Equal(1, LotteryTests.OpenTheEgg("LotteryAnim(Clone)/Tap", ev, ev));
        Play.Click(ev + "Texts/Share");
        Play.Sees("MusicLotteryCloth(Clone)");
        Play.Click(ev + "Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    /// <summary>
    /// The hub's Friends opens the friends screen: a search and a request by the ID typed, a
    /// request of another player accepted and one refused, none to oneself; Back to the hub.
    /// </summary>
    [Fact]
    public void FriendRequestsAreSentAcceptedAndRefused()
    {
        Player a = ToMain();
        Player b, c;
        lock (Play.Server.Sync)
        {
            b = Play.Server.SignIn(Play.Server.NewUid());
            b.nickname = "Bella";
            c = Play.Server.SignIn(Play.Server.NewUid());
            a.friend_requests.AddRange(new[] { b.uid, c.uid });
        }
        Play.Click(Menu + "Friend");
        Assert.True(Play.Scene("GameFriend"));
        string friends = "Canvas/PartyMainBack/MainMenu_Friends(Clone)/";
        Play.Type(friends + "ID", b.uid);
        Play.Click(friends + "Panel/Buttons/Search");
        Play.Click(friends + "Panel/Buttons/btn_Add");
        Play.Sees("You and <color=#FF81B1FF>Bella</color> are now friends.");
        Assert.Equal(new[] { a.uid }, b.friend_requests);
        Play.Click(friends + "Panel/Buttons/Accept");
        Assert.True(Play.Until(() => a.friends.Contains(b.uid) && b.friends.Contains(a.uid)));
        Play.Type(friends + "ID", c.uid);
        Play.Click(friends + "Panel/Buttons/Refuse");
        Assert.True(Play.Until(() => a.friend_requests.Count == 0));
        Assert.DoesNotContain(c.uid, a.friends);
        Play.Type(friends + "ID", a.uid);
        Play.Click(friends + "Panel/Buttons/btn_Add");
        Play.Sees("You can't add yourself as a friend.");
        Assert.Empty(a.friend_requests);
        Play.Click(friends + "Back");
        Assert.True(Play.Scene("GameMain"));
    }
}
