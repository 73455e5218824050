using GameServer;
using UnityEngine.SceneManagement;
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
    /// continue_chapter reports the party left unfinished: the start asks to continue it or give it
    /// up; giving up tells the server (abandon_chapter) and goes on into the game.
    /// </summary>
    [Fact]
    public void UnfinishedPartyCanBeGivenUp()
    {
        Play.Start();
        Player p = Play.SignIn();
        lock (Play.Server.Sync)
        {
            p.chapter = new Chapter { chapter_id = "3000001", party_time = 300, cloth_list = { 1000041 } };
        }
        Play.Click("Canvas/BackGround/StartGame");
        Play.Sees("You have an unfinished party.\\nContinue it?");
        Play.Click("ForeCanvas/Shop_Refresh_Prompt(Clone)/#1/#4");
        Assert.True(Play.Scene("GameNewName"));
        Assert.Null(Play.Player.chapter);
    }

    /// <summary>
    /// After the intro the new player names herself: an empty name, one longer than 14 and a banned
    /// word (pbz.txt) are refused on the spot; a good name is the server's, and the guide greets her by it.
    /// </summary>
    [Fact]
    public void NewPlayerChoosesAFirstName()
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
    }

    /// <summary>
    /// The tutorial's steps are the server's (set_greenhand_info): once named (step2), the next
    /// start goes on with the second part of the intro, which ends in the dressing room.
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
        Play.Sees("I'm Mira. I look after the newcomers of the ballroom.", 20);
        Play.Click("Canvas/Dialogs_Task_Plane(Clone)/Words/Next");
        Play.Click("Canvas/Dialogs_Task_Plane(Clone)/Words/Next");
        Play.Click("Canvas/Dialogs_Task_Plane(Clone)/Words/Next");
        Assert.True(Play.Scene("GameCloth"));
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
