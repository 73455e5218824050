using GameServer;
using Xunit;

/// <summary>
/// Entering the game (jobs J5-J8, J10): loading the player in "GameStart", the unfinished party,
/// the new player's intro and first name in "GameNewName", the tutorial steps kept by the server,
/// and logging out.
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
            Assert.Equal(("299", "5"), (Text("Time/Number"), Text("Flowers/Number")));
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
        Play.Click("Canvas/Object_Talk_Plane/TalkFrame/Next");
        Play.Sees("I'm Mira. I look after the newcomers of the ballroom.", 30);
        Talk(3);
        Assert.True(Play.Scene("GameCloth"));
        Play.Click("Canvas/ForeCanvas/PrefabTeachImage(Clone)/Close");
        Play.Click("Canvas/UI_Root/UI_Interface/AllGroundExit/Exit");
        Play.Sees("Lovely! Now you look ready for the ballroom.", 20);
        Talk(1);
        Play.Sees("The season opens tonight. Come, the hall is this way!", 40);
        Talk(1);
        Assert.True(Play.Scene("GameMain"));
    }

    static string Text(string path)
    {
        return Play.Find(PartyTests.Main + "Party_Top/Party/" + path).GetComponent<UnityEngine.UI.Text>().text;
    }

    static void Talk(int lines)
    {
        for (int i = 0; i < lines; i++)
        {
            Play.Click("Canvas/Dialogs_Task_Plane(Clone)/Words/Next");
        }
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
