using System;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Parties: the invitations, the special locations, entering a party in the
/// outfit worn, talking with its guests, its counters, its loot and its end.
/// </summary>
public class PartyTests
{
    const string Invi = "Canvas/Invitation/";
    const string Addr = "Canvas/InvitationAddr/";
    const string UI = "Canvas/UI_Root/UI_Interface/";
    internal const string Main = "Dance_Party_Main/";
    internal const string Npc = Main + "Npc_Main_Windows/";
    // the party's dialogs: its own (PartyTaskDialog) and the talks with its guests (DanceDiclog)
    internal const string Story = Main + "Dialogs_Task_Plane(Clone)/Words";
    internal const string Talk = Main + "Dance_Diclog/Words";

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

    internal static string Text(string path)
    {
        return Play.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// The invitation of that name.
    /// </summary>
    static void Card(string name)
    {
        Play.Sees("- 1/");
        for (int i = 0; i < 6 && Text(Invi + "Card/Name") != name; i++)
        {
            Play.Click(Invi + "Next");
        }
        Assert.Equal(name, Text(Invi + "Card/Name"));
    }

    /// <summary>
    /// Dresses in a cloth of the dressing room's dress list. A second click when the first took it
    /// off: the icons keep their worn marks from an earlier sign-in of the same run.
    /// </summary>
    static void Dress(string cloth, int id)
    {
        Play.Click(UI + "Menu/Level1/Dress");
        WardrobeTests.ClickCell(UI + "Icons/Grid", cloth, "Frame");
        if (!IconModleMgr.Intante.FindIconId(id).clothWear)
        {
            WardrobeTests.ClickCell(UI + "Icons/Grid", cloth, "Frame");
        }
        Play.Click(UI + "Icons/Back");
    }

    /// <summary>
    /// From the hub to the Spring Debut (one star: no dress code) in the new player's Cotton Dress
    /// (or a dress the setup gives), past the debut.
    /// </summary>
    internal static void ToParty(Action<Player> setup = null, string dress = "Cotton Dress", int id = 1000041)
    {
        Outing(setup);
        Card("Spring Debut");
        Play.Click(Invi + "Enter");
        Assert.True(Play.Scene("GameCloth"));
        Dress(dress, id);
        Play.Click(UI + "Enter");
        Assert.True(Play.Scene("GameDebut"));
        Play.Click(Main + "Debut_DanceCanvas/Score/Continue");
        Words(Story);
        Assert.True(Play.Until(() => Play.Shown(Main + "Player_Main_Windows/Stroll")));
        Play.Click(Main + "TargetUIForm(Clone)/Close");
    }

    /// <summary>
    /// Reads a dialog to its end: each word shown whole, then the arrow.
    /// </summary>
    internal static void Words(string words)
    {
        while (Play.Until(() => Play.Shown(words), 2))
        {
            Play.Click(words, 5);
            if (!Play.Until(() => Play.Shown(words + "/Next") || !Play.Shown(words), 3) || !Play.Shown(words))
            {
                return;
            }
            Play.Click(words + "/Next", 10);
        }
    }

    /// <summary>
    /// One of the three chat topics: the guest's hobby (Art or Fashion for Julian) or another.
    /// </summary>
    static void Topic(bool hobby)
    {
        Play.Until(() => Play.Shown(Main + "Object_Option"));
        for (int i = 0; i < 3; i++)
        {
            string topic = Text(Main + "Object_Option/Topic" + i + "/Text");
            if ((topic == "Art" || topic == "Fashion") == hobby)
            {
                Play.Click(Main + "Object_Option/Topic" + i);
                return;
            }
        }
        throw new InvalidOperationException("no such topic");
    }

    /// <summary>
    /// A stroll meets the next guest not met (Julian first); chatting with him: his greeting, its
    /// choice, then the topic.
    /// </summary>
    internal static void Chat(int choice, bool hobby)
    {
        Greeting(choice);
        Topic(hobby);
        Words(Talk);
    }

    /// <summary>
    /// Chatting with the guest met: his greeting and its choice, up to the topics.
    /// </summary>
    static void Greeting(int choice)
    {
        Play.Click(Npc + "Chat");
        Play.Until(() => Play.Shown(Main + "Dance_Diclog/Choices/#" + choice));
        Play.Click(Main + "Dance_Diclog/Choices/#" + choice);
        Words(Talk);
    }

    /// <summary>
    /// get_chapter_list gives the parties open at the player's level (Party.csv up to a star above
    /// it) and the random ones of PartyHen.csv; the cards go back and forth, a TaskInvi.csv party
    /// shows its cover; a guest's page opens its favor levels.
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
        // a guest's page: its favor levels open in its place, each time
        const string Guest = "Canvas/Npc_Infomation(Clone)/Details/Mount/";
        Play.Click(Invi + "Guests");
        Play.Click("Canvas/Npc_Infomation(Clone)/Talk_Find_Table(Clone)/View/Grid/#0/Head");
        Play.Sees("Julian Ashford");
        for (int i = 0; i < 2; i++)
        {
            Play.Click(Guest + "Npc_Infomation(Clone)/Reward");
            Play.Sees("Acquaintance");
            Assert.False(Play.Shown(Guest + "Npc_Infomation(Clone)"));
            Play.Click(Guest + "Npc_Favor_Reward(Clone)/Close");
        }
    }

    /// <summary>
    /// get_special_chapter_list: each location's entries left (the Arena and the Church, with no
    /// picture, hold no party); a location without any offers an entry for Variable go_*_diamond
    /// diamonds (buy_chapter_num), refused when the server finds the diamonds short; with an entry,
    /// the location's party is dressed for.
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
        foreach (string place in new[] { "Arena", "Church" })
        {
            Play.Click(Addr + place);
            Play.Until(() => Play.Shown(panel + "GameEnter"));
            Assert.Equal(("Special Stage", "0"), (Text(panel + "Name/Text"), Text(panel + "Numbers/Entries")));
            Play.Click(panel + "GameEnter");
            Play.Sees("No parties here right now.");
        }
        // the prompt goes after two seconds
        Play.Frames(60);
        Assert.DoesNotContain("No parties here right now.", Play.Screen());
        Assert.Empty(EngineHost.Errors);
        Play.Click(Addr + "Maid");
        Play.Sees("Maid Cafe");
        lock (Play.Server.Sync)
        {
            Play.Player.diamond = 5;
        }
        Assert.Equal("0", Text(panel + "Numbers/Entries"));
        Play.Click(panel + "GameEnter");
        Play.Click(Addr + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        Play.Sees("Couldn't buy another entry.");
        Assert.Equal(0, Play.Player.chapter_num["maid"]);

        lock (Play.Server.Sync)
        {
            Play.Player.diamond = 100;
        }
        Play.Click(panel + "GameEnter");
        Play.Click(Addr + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        Play.Until(() => Text(panel + "Numbers/Entries") == "1");
        Assert.Equal(80, Play.Player.diamond);
        Assert.Equal(1, Play.Player.chapter_num["maid"]);
        Play.Click(panel + "GameEnter");
        Assert.True(Play.Scene("GameCloth"));
        Assert.Equal("3000201", Game.Logic.DanceLogic.Instance.mCurrDanceId);
    }

    /// <summary>
    /// Entering: a top and a skirt or trousers (the client's check), then is_can_enter_chapter: from
    /// two stars up the outfit worn must carry the party's theme (the dress code prompt says which)
    /// and the power the party costs must be there (the power prompt); then the power is taken and
    /// the party begins.
    /// </summary>
    [Fact]
    public void EnterAPartyInTheOutfitWorn()
    {
        Outing(p => p.AddCloth(1000133, 1));
        Card("Royal Ball");
        Play.Click(Invi + "Enter");
        Assert.True(Play.Scene("GameCloth"));
        Play.Click(UI + "Enter");
        Play.Sees("Dress code:You need a top and a skirt or trousers");
        Play.Click("Object_To_Dance(Clone)/OK");
        Dress("Cotton Dress", 1000041);
        Play.Click(UI + "Enter");
        Play.Sees("Dress code:Royal");
        Play.Click("Object_To_Dance(Clone)/OK");
        Dress("Waltz Gown", 1000133);
        lock (Play.Server.Sync)
        {
            Play.Player.power = 9;
        }
        Play.Click(UI + "Enter");
        Play.Sees("Purchase");
        Assert.Null(Play.Player.chapter);
        lock (Play.Server.Sync)
        {
            Play.Player.power = 100;
        }
        Play.Click(UI + "Enter");
        Assert.True(Play.Scene("GameDebut"));
        Assert.Equal(90, Play.Player.power);
        Assert.Equal("3000002", Play.Player.chapter.chapter_id);
        Assert.Contains(1000133, Play.Player.chapter.cloth_list);
        Play.Sees("Continue");
    }

    /// <summary>
    /// A stroll meets Julian: how he likes the outfit (npc_like_dress), his first-meeting dialog
    /// (has_special_dialog, set_first_meet); a chat: his greeting's choices, a topic not his
    /// hobby bores him, his hobby wins his heart (choice_dialog_type_correct): a heart for the party
    /// and his menu offers more.
    /// </summary>
    [Fact]
    public void TalkWithAGuest()
    {
        ToParty();
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Julian Ashford");
        Play.Click(Npc + "Special");
        Play.Sees("I don't believe we have met.");
        Words(Story);
        Assert.Equal(1, Play.Player.npc[4000001].favor_level);
        Chat(0, false);
        Assert.Equal(0, Play.Player.chapter.npc[4000001].feeling_level);
        Chat(0, true);
        Play.Sees("\"1\"");
        Assert.Equal("1", Text(Main + "Party_Top/Party/Hearts"));
        Assert.Equal(1, Play.Player.chapter.npc[4000001].feeling_level);
        Assert.True(Play.Until(() => Play.Shown(Npc + "Secret") || Play.Shown(Npc + "Favor") || Play.Shown(Npc + "Dance")));
    }

    /// <summary>
    /// The counters NetChange sends, shown and kept in the party: a stroll and a topic take time,
    /// a word of a talk gives duel money, a topic not liked costs a flower, the hobby gives two and
    /// coins; time run out (twice), the rest of the party is bought and the menu comes back.
    /// </summary>
    [Fact]
    public void PartyCounters()
    {
        const string top = Main + "Party_Top/Party/";
        ToParty();
        int flowers = int.Parse(Text(top + "Flowers/Number"));
        Assert.Equal(flowers, Play.Player.chapter.party_flower);
        Assert.Equal("6", Text(top + "Time/Number"));
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Julian Ashford");
        Assert.Equal("5", Text(top + "Time/Number"));
        Chat(1, false);
        Assert.Equal(1, Play.Player.money_duel);
        Assert.True(Play.Until(() => Text(top + "Flowers/Number") == (flowers - 1).ToString()));
        Chat(0, true);
        Assert.True(Play.Until(() => Text(top + "Flowers/Number") == (flowers + 1).ToString()));
        Assert.Equal(flowers + 1, Play.Player.chapter.party_flower);
        Assert.Equal(5020, Play.Player.coin);
        Assert.Equal("3", Text(top + "Time/Number"));
        for (int i = 0; i < 2; i++)
        {
            while (!Play.Shown(Main + "Party_Top/EndDancePrompt(Clone)"))
            {
                if (Play.Shown(Npc + "Leave"))
                {
                    Play.Click(Npc + "Leave");
                }
                Play.Click(Main + "Player_Main_Windows/Stroll");
            }
            Assert.Equal(0, Play.Player.chapter.party_time);
            Play.Click(Main + "Party_Top/EndDancePrompt(Clone)");
            Play.Click(Main + "TalkBuyTimer(Clone)/Panel/Buy");
            Assert.True(Play.Until(() => Play.Shown(Main + "Player_Main_Windows/Stroll")));
            Assert.Equal("6", Text(top + "Time/Number"));
            Assert.Equal(6, Play.Player.chapter.party_time);
        }
    }

    /// <summary>
    /// A word of a talk names a loot group (get_loots): its exp (the exp bar shows) and diamonds
    /// are given, and its intel (three here) shown one by one.
    /// </summary>
    [Fact]
    public void CollectLoot()
    {
        ToParty();
        lock (Play.Server.Sync)
        {
            Table loots = Play.Server.Table("LootGroup.csv");
            loots.Row("3300002")[loots.Column("loot_intelligence")] = "4005002|4005003|4005009";
        }
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Julian Ashford");
        Greeting(0);
        Topic(true);
        Play.Click(Talk, 5);
        Play.Click(Talk + "/Next");
        // each intel found shows until tapped, then the next
        const string Gen = Main + "Loots/Loots_Gen(Clone)";
        Play.Click(Gen);
        Assert.Equal("Military Rare", Text(Gen + "/Kind/Text"));
        Play.Click(Gen);
        Assert.Equal("Military Common", Text(Gen + "/Kind/Text"));
        Assert.True(Play.Shown(Gen));
        Words(Talk);
        Play.Sees("Next level in: 90");
        Assert.Equal(10, Play.Player.exp);
        Assert.Equal(105, Play.Player.diamond);
    }

    /// <summary>
    /// Time run out and not bought: the party's closing dialog, then the results (get_target_info,
    /// leave_chapter): exp for the party's star and flowers, hearts for the targets reached (two
    /// guests met; the five flowers of the debut fall short of eight); the party closed and counted
    /// for the task held (a party, any); back to the hub.
    /// </summary>
    [Fact]
    public void FinishAPartyAndSeeTheResults()
    {
        ToParty(p => p.tasks["2020201"] = new[] { 0, 0, 0 });
        while (!Play.Shown(Main + "Party_Top/EndDancePrompt(Clone)"))
        {
            if (Play.Shown(Npc + "Leave"))
            {
                Play.Click(Npc + "Leave");
            }
            Play.Click(Main + "Player_Main_Windows/Stroll");
            Words(Story);
        }
        int flowers = Play.Player.chapter.party_flower;
        Play.Click(Main + "Party_Top/EndDancePrompt(Clone)");
        Play.Click(Main + "TalkBuyTimer(Clone)/Panel/Leave");
        Play.Sees("The music is over. You did well tonight!");
        Words(Story);
        Assert.True(Play.Until(() => Play.Find("Dance_Party_Main/DanceSettleAccounts(Clone)/Exit").GetComponent<Button>().interactable));
        Play.Sees("\"+" + (10 + flowers) + "\"");
        Play.Sees("\"+5\"");
        Play.Sees("\"" + flowers + "/8\"");
        Play.Sees("Evening Party");
        Assert.Null(Play.Player.chapter);
        Assert.Equal(10 + flowers, Play.Player.exp);
        Assert.Equal(5, Play.Player.heart);
        Assert.Equal(1, Play.Player.tasks["2020201"][0]);
        Play.Click(Main + "DanceSettleAccounts(Clone)/Exit");
        Assert.True(Play.Scene("GameMain"));
    }
}
