using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Entering the game: loading the player in "GameStart", the unfinished party,
/// the new player's intro and first name in "GameNewName", the tutorial steps kept by the server,
/// the hub's tutorial played to the whole menu, and logging out.
/// </summary>
public class EnterTests
{
    const string Name = "Canvas/FirstChangeUserName(Clone)/";

    /// <summary>
    /// UserPlayer holds what get_player_data answered (HttpPlayInfo): the currencies, the level's
    /// progress (exp less the level's total in Exp.csv), the name and the clothes held but the body.
    /// </summary>
    [Fact]
    public void ReturningPlayerIsLoadedAndEntersTheHub()
    {
        Play.Start();
        Play.ToMain(p =>
        {
            p.coin = 1234;
            p.diamond = 56;
            p.level = 3;
            p.exp = 350;
        });
        UserPlayer user = UserPlayer.Instance;
        Assert.Equal((1234, 56, 3, 50, "Ann"), (user.Coin, user.Masonry, user.Level, user.Current_exp, user.Nick));
        Assert.Equal(new[] { 1000361, 1000041, 1000042, 1000043 }, user.ClothPlayerList);
    }

    /// <summary>
    /// The hub's own tutorial counts step2 on past 1 (GameMainTeach, GameInviTeach...); a player
    /// part-way through it still goes straight to the hub.
    /// </summary>
    [Fact]
    public void PlayerPartWayThroughTheHubTutorialStillEntersTheHub()
    {
        Play.Start();
        Play.ToMain(p => p.greenhand[1] = 3);
    }

    /// <summary>
    /// continue_chapter reports the party left unfinished: the start asks to continue it or give it
    /// up; giving up tells the server (abandon_chapter) and goes on into the game, continuing goes
    /// on into the party (CountionBody) in its clothes with the time it had left.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void UnfinishedPartyCanBeGivenUpOrResumed(bool resume)
    {
        Play.Start();
        Player p = Play.SignIn();
        lock (Play.Server.Sync)
        {
            p.chapter = new Chapter { chapter_id = "3000001", party_time = 300, party_flower = 5, cloth_list = { 1000041 }, npc = { [4000001] = new ChapterNpc() } };
        }
        Play.Click("Canvas/BackGround/StartGame");
        Play.Sees("You have an unfinished party.\\nContinue it?");
        if (resume)
        {
            Play.Click("ForeCanvas/Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
            Assert.True(Play.Scene("GameDebut"));
            Play.Click(PartyTests.Main + "TargetUIForm(Clone)/Close");
            Play.Click(PartyTests.Main + "Player_Main_Windows/Stroll");
            Play.Sees("Julian Ashford");
            const string top = PartyTests.Main + "Party_Top/Party/";
            Assert.Equal(("299", "5"), (PartyTests.Text(top + "Time/Number"), PartyTests.Text(top + "Flowers/Number")));
            Assert.Equal(1000041, Assert.Single(UserPlayer.Instance.ClothDanceList).CCDid);
            return;
        }
        Play.Click("ForeCanvas/Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Exit");
        Assert.True(Play.Scene("GameNewName"));
        Assert.Null(Play.Player.chapter);
    }

    /// <summary>
    /// After the intro the new player names herself: an empty name, one longer than 14 and a banned
    /// word (pbz.txt) are refused on the spot; a good name is the server's, and the guide greets her
    /// by it. The intro goes on: a first change of clothes, then the hub.
    /// </summary>
    [Fact]
    public void NewPlayerNamesHerselfAndTheIntroEndsInTheHub()
    {
        Play.Start();
        Play.ToNewName();
        Play.Click(Name + "Confirm");
        Play.Sees("Please enter a name.");
        Play.Type(Name + "Name", "Anastasia Rosewood");
        Play.Click(Name + "Confirm");
        Play.Sees("That name is too long.");
        Play.Type(Name + "Name", "my admin");
        Play.Click(Name + "Confirm");
        Play.Sees("That text contains a word that can't be used.");
        Assert.Equal("", Play.Player.nickname);
        Play.Type(Name + "Name", "Alice");
        Play.Click(Name + "Confirm");
        Play.Sees("Alice? What a lovely name!");
        Assert.Equal("Alice", Play.Player.nickname);
        IntroToHub();
    }

    /// <summary>
    /// After the first name: the guide, a first change of clothes, the way to the hub.
    /// </summary>
    static void IntroToHub()
    {
        Play.Click("Canvas/Object_Talk_Plane/TalkFrame/Next");
        Play.Sees("I'm Mira. I look after the newcomers of the ballroom.", 30);
        Talk(3);
        Assert.True(Play.Scene("GameCloth"));
        Play.Click("Canvas/ForeCanvas/PrefabTeachImage(Clone)/Close");
        // the pointer's dress list; its Back holds the menu's button and the tutorial's
        Play.Click("Canvas/UI_Root/UI_Interface/Menu/Level1/Dress");
        Play.Click("Canvas/ForeCanvas/Teach/TeachBackNew(Clone)/Tap");
        Play.Click("Canvas/UI_Root/UI_Interface/Icons/Back");
        Play.Sees("Now choose some shoes.");
        Play.Click("Canvas/UI_Root/UI_Interface/AllGroundExit/Exit");
        Play.Sees("Lovely! Now you look ready for the ballroom.", 20);
        Talk(1);
        Play.Sees("The season opens tonight. Come, the hall is this way!", 40);
        Talk(1);
        Assert.True(Play.Scene("GameMain"));
    }

    static void Talk(int lines)
    {
        for (int i = 0; i < lines; i++)
        {
            Play.Click("Canvas/Dialogs_Task_Plane(Clone)/Words/Next");
        }
    }

    const string Giver = Foreground + "TaskAccpet/";
    const string Menu = HubTests.Menu;
    const string Panels = HubTests.Panels;
    const string Plane = Panels + "Task_Plane(Clone)/";
    const string Shop = Panels + "Shop(Clone)/";
    const string Creat = "Canvas/Creat/";
    const string Foreground = "ForeCanvas/UI_MainMenu_View_Foreground/";

    /// <summary>
    /// The hub's tutorial (TeachMainTask, and on the other screens TeachInviTask, FirstOpenShop,
    /// TeachEchantTask, TeachAddrTask), played by what its pointers show: the giver offers its tasks
    /// one by one (Quest.csv 2020003 to 2020007), each opening the buttons it needs: a party, the
    /// lottery, a party's guests, the tailor's dyeing, the designer's pattern, the Maid Cafe, the
    /// enchanter; then the intel and the trade end it (step9) and the whole menu shows.
    /// </summary>
    [Fact]
    public void NewPlayerPlaysTheTutorialToTheWholeHub()
    {
        Play.Start();
        Play.ToNewName();
        Play.Type(Name + "Name", "Alice");
        Play.Click(Name + "Confirm");
        Play.Sees("Alice? What a lovely name!");
        IntroToHub();
        Assert.False(Play.Shown(Menu + "Outing"));

        // An Invitation: the giver, the story book, accept; out to the tea party; hand it in
        Point("Tap here to see your next task.", Giver + "TaskPush");
        Point("Tap here to read the story.", Current());
        Play.Click(Giver + "Details/Accept");
        Words();
        Point("Tap here to go out.", Menu + "Outing");
        Assert.True(Play.Scene("GameInvi"));
        Play.Sees("- 1/");
        Play.Click("Canvas/BackUI/PrefabTeachImage(Clone)/Close");
        Point("Tap here to set off.", "Canvas/Invitation/Enter");
        Party(true);
        Point("Tap here to see your tasks.", Menu + "Task");
        Point("Tap here to see the task details.", Card() + "Open");
        Point("Tap here to hand in the task.", Card() + "Task_Finish");
        Words();
        Rewards();
        Point("Tap here to close the task list.", Plane + "Close");

        // Julian's Word; The Guest List: the lottery, then a party's guests
        Picture(Foreground);
        Tasks(1);
        Picture(Foreground);
        Take();
        Point("Tap here to visit the shops.", Menu + "Shop");
        Words();
        Point("Tap here to draw.", Panels + "FrameBackPlane(Clone)/LotteryGoods(Clone)/List/Cards/#0/Draws/Free");
        LotteryTests.OpenTheEgg("LotteryAnim(Clone)/Tap");
        Words();
        Point("Tap here to close.", Panels + "FrameBackPlane(Clone)/Exit");
        Picture(Foreground);
        Play.Click(Menu + "Outing");
        Assert.True(Play.Scene("GameInvi"));
        Play.Sees("- 1/");
        Point("Tap her to send an invitation.", "Canvas/Invitation/Guests");
        Play.Click("ForeCanvas/PrefabTeachImage(Clone)/Close");
        Point("Tap here to close.", "Canvas/Npc_Infomation(Clone)/Talk_Find_Table(Clone)/LookForSb_No_Btn");
        Assert.True(Play.Shown("Canvas/BackUI/TeachBack(Clone)"));
        Play.Click("Canvas/Invitation/Enter");
        Party(false);
        HandIn();

        // Letters and Gifts; A Gift from Yann: a hairstyle to dye; A New Colour: the tailor
        Tasks(2);
        Take();
        Assert.True(Play.Until(() => Play.Shown(Foreground + "TeachBack(Clone)")));
        Keeper("Tap here to visit the tailor.", "Yann", true);
        HandIn();

        // Yann's Patterns; Lisette's Sketches: a pattern; The Designer's Way: the designer
        Tasks(2);
        Take();
        Picture(Panels);
        Keeper("Tap here to visit the designer.", "Lisette", true);
        HandIn();

        // The Maid Cafe: a special stage
        Take();
        Point("Go out to carry on with your task.", Menu + "Outing");
        Assert.True(Play.Scene("GameInvi"));
        Play.Sees("- 1/");
        Point("Choose where to meet.", "Canvas/Invitation/Map");
        Assert.True(Play.Scene("GameAddr"));
        Assert.True(Play.Until(() => Play.Find("Canvas/InvitationAddr/Maid").GetComponent<Button>().interactable));
        Point("Tap here to go to this place.", "Canvas/InvitationAddr/Maid");
        Play.Click("Canvas/InvitationAddr/GmaeDanceAddr(Clone)/GameEnter");
        Party(false);
        HandIn();

        // A Touch of Magic: the enchanter, before the task is taken (it counts what is enchanted)
        Assert.True(Play.Until(() => Play.Shown(Foreground + "TeachBack(Clone)")));
        Keeper("Tap here to visit the enchanting shop.", "Zoe", false);
        Tasks(1);

        // Jean's Wares; The Season Opens; then the intel and the trade
        Tasks(2);
        Point("Tap here to open your intel.", Menu + "Gen");
        Point("Tap here to see the people you know.", Panels + "Gen_Plane(Clone)/Gen_Tab/Gen_Npc_Btn");
        Play.Click(Panels + "Gen_Plane(Clone)/PrefabTeachImage(Clone)/Close");
        Point("Tap here to go back.", Panels + "Gen_Plane(Clone)/Gen_Exit_Btn");
        Point("Tap here to trade.", Menu + "Trade");
        Words();
        Picture(Panels);
        // the trade is made or refused (the intel it asks for changes by the hour); the tutorial ends
        Play.Click(Panels + "ChangeClothUIForm(Clone)/Panel/Change");
        Assert.True(Play.Until(() => Play.Player.greenhand[8] == 1));
        Play.Until(() => Play.Shown(Panels + "Dialogs_Task_Plane(Clone)/Words") || Play.Screen().Contains("You don't meet the requirements yet."));
        Words();

        // Know the Ballroom: the next task taken, the whole menu shows
        Take();
        foreach (string button in new[] { "Outing", "Task", "Mail", "Shop", "Materia", "Mall", "Gen", "Activity", "Friend", "Checkin" })
        {
            Assert.True(Play.Until(() => Play.Shown(Menu + button)), button);
        }
        // the shopkeepers Yann, Lisette and Zoe opened by their talks (step13-15)
        Assert.Equal(new[] { 1, 1, 1 }, Play.Player.greenhand[12..15]);
    }

    static void Point(string hint, string path)
    {
        Play.Sees(hint);
        Play.Click(path);
    }

    /// <summary>
    /// Closes a picture of the tutorial.
    /// </summary>
    static void Picture(string at)
    {
        Assert.True(Play.Until(() => Play.Shown(at + "PrefabTeachImage(Clone)/Close")));
        Play.Click(at + "PrefabTeachImage(Clone)/Close");
    }

    /// <summary>
    /// Reads a dialog of the hub to its end.
    /// </summary>
    static void Words()
    {
        const string words = Panels + "Dialogs_Task_Plane(Clone)/Words";
        while (Play.Until(() => Play.Shown(words + "/Next") || !Play.Shown(words), 5) && Play.Shown(words))
        {
            Play.Click(words + "/Next");
        }
    }

    /// <summary>
    /// The giver's task: from level 2 the giver lists it first; its story; accept; its dialog.
    /// </summary>
    static void Take()
    {
        Assert.True(Play.Until(() => Play.Shown(Giver + "TaskPush")));
        Play.Click(Giver + "TaskPush");
        if (Play.Shown(Panels + "AcceptThreadBranchLine(Clone)"))
        {
            Play.Click(Panels + "AcceptThreadBranchLine(Clone)/Story/Item");
        }
        Play.Click(Current());
        Play.Click(Giver + "Details/Accept");
        Words();
    }

    /// <summary>
    /// Tasks that point nowhere (a talk moves their counter): taken and handed in.
    /// </summary>
    static void Tasks(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Take();
            HandIn();
        }
    }

    /// <summary>
    /// The mall's shopkeeper the pointer shows: her talk, (her third option,) her workshop.
    /// </summary>
    static void Keeper(string hint, string keeper, bool option)
    {
        Play.Click(Menu + "Mall");
        Point(hint, Shop + keeper);
        Words();
        if (option)
        {
            Play.Click(Shop + "Select/Options/Option3");
        }
        Workshop(keeper == "Yann");
    }

    /// <summary>
    /// The current task of the story book.
    /// </summary>
    static string Current()
    {
        const string story = "ForeCanvas/ForeLayer/TaskLayer/TaskViewBackGround(Clone)/Story/Scroll/Content/";
        Assert.True(Play.Until(() => Play.Find(story + "#0") != null));
        Transform rows = Play.Find(story).transform;
        for (int i = 0; i < rows.childCount; i++)
        {
            if (Play.Shown(story + "#" + i + "/Current"))
            {
                return story + "#" + i + "/Current/Open";
            }
        }
        throw new Xunit.Sdk.XunitException("no current task:\n" + Play.Screen());
    }

    /// <summary>
    /// The shown card of the task list.
    /// </summary>
    static string Card()
    {
        Assert.True(Play.Until(() => Play.Find(Plane + "Scroll/Content/#0") != null));
        Transform list = Play.Find(Plane + "Scroll/Content").transform;
        for (int i = 0; i < list.childCount; i++)
        {
            if (list.GetChild(i).gameObject.activeSelf)
            {
                return Plane + "Scroll/Content/#" + i + "/";
            }
        }
        throw new Xunit.Sdk.XunitException("no task:\n" + Play.Screen());
    }

    /// <summary>
    /// The task list: the task done, handed in, its rewards, closed.
    /// </summary>
    static void HandIn()
    {
        Play.Click(Menu + "Task");
        Play.Click(Card() + "Open");
        Play.Click(Card() + "Task_Finish");
        Words();
        Rewards();
        Play.Click(Plane + "Close");
    }

    static void Rewards()
    {
        Assert.True(Play.Until(() => Play.Shown(Plane + "Task_Finish(Clone)/Next")));
        if (Play.Shown(Plane + "Task_Finish(Clone)/Level_Up(Clone)"))
        {
            Play.Click(Plane + "Task_Finish(Clone)/Level_Up(Clone)/Close", 100);
        }
        Play.Click(Plane + "Task_Finish(Clone)/Next");
        string[] loots = { "Loots_Materia(Clone)", "Loots_Cloth(Clone)", "Loots_diamond_coin(Clone)" };
        while (Play.Until(() => loots.Any(l => Play.Shown(Plane + l)), 0.5))
        {
            Play.Click(Plane + loots.First(l => Play.Shown(Plane + l)));
        }
    }

    /// <summary>
    /// From the dressing room (in the Cotton Dress for the first) through a party to its end.
    /// </summary>
    static void Party(bool dress)
    {
        const string ui = "Canvas/UI_Root/UI_Interface/";
        const string main = PartyTests.Main;
        Assert.True(Play.Scene("GameCloth"));
        if (dress)
        {
            Play.Click(ui + "Menu/Level1/Dress");
            WardrobeTests.ClickCell(ui + "Icons/Grid", "Cotton Dress", "Frame");
            Play.Click(ui + "Icons/Back");
        }
        Play.Click(ui + "Enter");
        Assert.True(Play.Scene("GameDebut"));
        Play.Click(main + "Debut_DanceCanvas/Score/Continue");
        PartyTests.Words(PartyTests.Story);
        Assert.True(Play.Until(() => Play.Shown(main + "Player_Main_Windows/Stroll")));
        if (Play.Shown(main + "TargetUIForm(Clone)/Close"))
        {
            Play.Click(main + "TargetUIForm(Clone)/Close");
        }
        while (!Play.Shown(main + "Party_Top/EndDancePrompt(Clone)"))
        {
            // a maid party's guests have their own menu
            foreach (string menu in new[] { PartyTests.Npc, main + "Npc_Girl_Windows/" })
            {
                if (Play.Shown(menu + "Leave"))
                {
                    Play.Click(menu + "Leave");
                }
            }
            Play.Click(main + "Player_Main_Windows/Stroll");
            if (Play.Until(() => Play.Shown(PartyTests.Story), 0.3))
            {
                PartyTests.Words(PartyTests.Story);
            }
        }
        Play.Click(main + "Party_Top/EndDancePrompt(Clone)");
        Play.Click(main + "TalkBuyTimer(Clone)/Panel/Leave");
        PartyTests.Words(PartyTests.Story);
        Assert.True(Play.Until(() => Play.Find(main + "DanceSettleAccounts(Clone)/Exit").GetComponent<Button>().interactable));
        Play.Click(main + "DanceSettleAccounts(Clone)/Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    /// <summary>
    /// The workshop's pointers: the cloth menu, its first cloth, the menu closed, (the second
    /// colour,) the action; its result; back to the hub.
    /// </summary>
    static void Workshop(bool colour)
    {
        Assert.True(Play.Scene("GameEnchant"));
        Assert.True(Play.Until(() => Play.Shown("Canvas/TeachBackNew(Clone)")));
        Play.Click(Creat + "ClothMenu/Open");
        Play.Click("Canvas/TeachBackNew(Clone)/Tap");
        Play.Click(Creat + "ClothMenu/Menu/Close");
        if (colour)
        {
            Play.Click("Canvas/Instantiate/CreatClothMakeDisign(Clone)/CreatClothMake (1)/Select");
        }
        Play.Click(Creat + "Make");
        foreach (string loot in new[] { Creat + "Loots_Cloth(Clone)", "Canvas/Instantiate/Loots_Cloth(Clone)" })
        {
            if (Play.Until(() => Play.Shown(loot), 0.5))
            {
                Play.Click(loot);
            }
        }
        Play.Click(Creat + "Exit");
        Assert.True(Play.Scene("GameMain"));
    }

    /// <summary>
    /// The tutorial's steps are the server's (set_greenhand_info): once named (step2), the next
    /// start goes on with the second part of the intro.
    /// </summary>
    [Fact]
    public void TutorialGoesOnWhereTheServerKeptIt()
    {
        Play.Start("ann001:secret1");
        LogIn();
        Play.Intro();
        Play.Type(Name + "Name", "Ann");
        Play.Click(Name + "Confirm");
        Play.Sees("Ann? What a lovely name!");
        Assert.Equal(new[] { 0, 1 }, Play.Player.greenhand[0..2]);
        UnityEngine.EngineHost.Reset();
        Scenes.Start();
        LogIn();
        Play.Sees("I'm Mira. I look after the newcomers of the ballroom.", 30);
        Assert.Equal(1, SaveTeachInfo.TeachInfoDic["step2"]);
    }

    /// <summary>
    /// Logging out from the player's window (PlayerInfoPlane, through the SDK) empties the game and
    /// goes back to "GameLogin", where another sign-in starts afresh.
    /// </summary>
    [Fact]
    public void LogOutGoesBackToTheLoginScene()
    {
        Play.Start();
        Play.ToMain();
        Play.Click("ForeCanvas/PartyMainBack/Player_Infomation/PlayerInfo/Head");
        Play.Click(ProfileTests.Info + "Logout");
        Assert.True(Play.Scene("GameLogin"));
        Play.Sees("This is the local game server stand-in.");
        Play.Click("Canvas/BackGround/NoticeUIForm(Clone)/Notice/Close");
        Assert.True(Play.Until(() => Play.Server.Players.Count == 2));
        Play.Click("Canvas/BackGround/StartGame");
        Assert.True(Play.Scene("GameNewName"));
    }

    static void LogIn()
    {
        Play.Sees("This is the local game server stand-in.");
        Host.Open("Canvas/BackGround/LoginRegist");
        Play.Type("Canvas/BackGround/LoginRegist/LoginFrame/Account", "ann001");
        Play.Type("Canvas/BackGround/LoginRegist/LoginFrame/Password", "secret1");
        Play.Click("Canvas/BackGround/LoginRegist/LoginFrame/Login");
    }
}
