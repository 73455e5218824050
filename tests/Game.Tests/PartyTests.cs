using System;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Parties (jobs J59-J62, J65-J67): the invitations, the special locations, entering a party in the
/// outfit worn, talking with its guests, its counters, its loot and its end.
/// </summary>
public class PartyTests
{
    const string Invi = "Canvas/Invitation/";
    const string Addr = "Canvas/Addr/";

    /// <summary>
    /// From the hub's outing button to the invitations.
    /// </summary>
    static void Outing(Action<Player> setup = null)
    {
        Play.Start();
        Play.ToMain(setup);
        Play.Click(HubTests.Menu + "Outing");
        Assert.True(Play.Scene("GameInvi"));
    }

    static string Text(string path)
    {
        return Play.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// get_chapter_list gives the parties open at the player's level (Party.csv up to a star above
    /// it) and the random ones of PartyHen.csv; the cards go back and forth, a TaskInvi.csv party
    /// shows its cover.
    /// </summary>
    [Fact]
    public void BrowseInvitations()
    {
        Outing();
        Play.Sees("- 1/6 -");
        Assert.Equal("Garden Tea Party", Text(Invi + "Card/Name"));
        Assert.Equal("Garden Tea Party", Text(Invi + "Card/Task/Name"));
        Play.Click(Invi + "Next");
        Play.Click(Invi + "Next");
        Play.Click(Invi + "Next");
        Play.Sees("- 4/6 -");
        Assert.Equal("Spring Debut", Text(Invi + "Card/Name"));
        Assert.False(Play.Shown(Invi + "Card/Task"));
        Play.Click(Invi + "Next");
        Play.Sees("Grand Soiree");
        Play.Click(Invi + "Last");
        Play.Sees("- 4/6 -");
    }

    /// <summary>
    /// get_special_chapter_list: each location's entries left; a location without any offers an
    /// entry for Variable go_*_diamond diamonds (buy_chapter_num), refused when the server finds
    /// the diamonds short; with an entry, the location's party is dressed for.
    /// </summary>
    [Fact]
    public void SpecialLocationsAndBuyingEntries()
    {
        const string panel = Addr + "GmaeDanceAddr(Clone)/";
        Outing(p =>
        {
            p.chapter_num["maid"] = 0;
            p.chapter_buy["maid"] = 2;
        });
        Play.Click(Invi + "Map");
        Assert.True(Play.Scene("GameAddr"));
        Play.Click(Addr + "Maid");
        Play.Sees("Maid Cafe");
        lock (Play.Server.Sync)
        {
            Play.Player.diamond = 5;
        }
        Assert.Equal("0", Text(panel + "Numbers/Entries"));
        Play.Click(panel + "Enter");
        Play.Click(Addr + "Shop_Refresh_Prompt(Clone)/Body/Yes");
        Play.Sees("Couldn't buy another entry.");
        Assert.Equal(0, Play.Player.chapter_num["maid"]);

        lock (Play.Server.Sync)
        {
            Play.Player.diamond = 100;
        }
        Play.Click(panel + "Enter");
        Play.Click(Addr + "Shop_Refresh_Prompt(Clone)/Body/Yes");
        Play.Until(() => Text(panel + "Numbers/Entries") == "1");
        Assert.Equal(80, Play.Player.diamond);
        Assert.Equal(1, Play.Player.chapter_num["maid"]);
        Play.Click(panel + "Enter");
        Assert.True(Play.Scene("GameCloth"));
        Assert.Equal("3000201", Game.Logic.DanceLogic.Instance.mCurrDanceId);
    }
}
