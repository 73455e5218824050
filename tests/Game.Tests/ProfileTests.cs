/*
 * These tests drive the top bar and the player info window of the hub by hierarchy path, then
 * compare what is shown with the server's player record. ToInfo enters the hub, applies an
 * optional setup to the player and opens the info window, and most tests start there. Purchases go
 * through the prompt found by Yes. Whenever a test changes the player directly, it takes the
 * server's Sync lock so the write does not overlap a request the server is handling.
 */
using GameServer;
using Xunit;

/// <summary>
/// The player's profile and currencies, from the top bar of the hub: the player info
/// window (name, introduction, portrait, gift code, attributes, feedback, VIP) and buying coins and
/// power.
/// </summary>
public class ProfileTests
{
    const string Bar = "ForeCanvas/PartyMainBack/Player_Infomation/PlayerInfo/";
    public const string Frame = "ForeCanvas/PartyMainBack/Player_Infomation/FrameBackPlane(Clone)/";
    public const string Info = Frame + "PalyerInfoPlan(Clone)/";
    const string Popup = Info + "ChangeUserName(Clone)/";
    const string Options = Frame + "PalyerOptionsPlane(Clone)/Options/";

    /// <summary>
    /// The yes button of the purchase prompt open now.
    /// </summary>
    static string Yes()
    {
        // The prompt is created only after the click, so the test waits for it before reading the
        // path of its yes button.
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<BuyPromptView>() != null));
        return Host.PathOf(UnityEngine.Object.FindObjectOfType<BuyPromptView>().BtnYes.transform);
    }

    /// <summary>
    /// The setup runs before the hub loads, so the window shows the changed player. Waiting for the
    /// uid line ensures the window has its data before later clicks.
    /// </summary>
    static Player ToInfo(System.Action<Player> setup = null)
    {
        Player p = HubTests.ToHub(setup);
        Play.Click(Bar + "Head");
        Play.Sees("ID: " + p.uid);
        return p;
    }

    [Fact]
    public void RenameCostsTheDiamondsItShowsAndRefusesEmptyAndBannedNames()
    {
        Player p = ToInfo();
        Play.Click(Info + "Info/ChangeNick");
        Play.Sees("Change name");
        Play.Sees("50");
        // Confirming with no input is refused before any diamonds are charged.
        Play.Click(Popup + "Confirm");
        Play.Sees("Enter a new name that differs from the current one.");
        Play.Type(Popup + "Input", "admin");
        Play.Click(Popup + "Confirm");
        Play.Sees("That text contains a word that can't be used.");
        Play.Type(Popup + "Input", "Bella");
        Play.Click(Popup + "Confirm");
        Play.Sees("\"Bella\"");
        Assert.Equal("Bella", p.nickname);
        // The rename costs the 50 diamonds it showed, so 100 becomes 50, and the top bar must show
        // the same value.
        Assert.Equal(50, p.diamond);
        Play.Sees(Bar + "Diamond  \"50\"");
    }

    [Fact]
    public void IntroductionIsSavedWhenTheWindowCloses()
    {
        Player p = ToInfo();
        Play.Type(Info + "Info/Intro", "I love waltzes.");
        // Nothing is sent while typing. The server only gets the text once the window closes, so
        // the test waits for it after Exit.
        Play.Click(Frame + "Exit");
        Assert.True(Play.Until(() => p.self_introduction == "I love waltzes."));
        Play.Click(Bar + "Head");
        Play.Sees("[input \"I love waltzes.\"]");
    }

    [Fact]
    public void PortraitIsTheHeadCentredInThePicker()
    {
        Player p = ToInfo();
        Play.Click(Info + "Info/Head");
        // the heads stand in one row 240 apart, the first in the middle: about three to the left
        Play.Drag(Info + "PlayerInfoTop(Clone)/Scroll", -700, 0);
        Play.Click(Info + "PlayerInfoTop(Clone)/Buttons/Confirm");
        Play.Sees("A look nobody can read.");
        Assert.True(Play.Until(() => p.portrait == 4));
    }

    [Fact]
    public void GiftCodeIsRefusedByTheServer()
    {
        ToInfo();
        Play.Click(Info + "Redeem");
        Play.Sees("Redeem a code");
        Play.Click(Popup + "Confirm");
        Play.Sees("Please enter a code.");
        Play.Type(Popup + "Input", "SPRING-2024");
        Play.Click(Popup + "Confirm");
        Play.Sees("Invalid gift parameters.");
    }

    [Fact]
    public void AttributesSumTheSkillsOfTheSuitsWornWhole()
    {
        // Six items are added to the worn dress in slot 0 before the hub loads, and the attributes
        // tab must list the bonus they give together.
        ToInfo(p => p.dress["0"].cloth_list.AddRange(new[] { 1000112, 1000133, 1000183, 1000212, 1000241, 1000271 }));
        Play.Click(Frame + "Tabs/Tab1");
        Play.Sees("Style bonuses");
        Play.Sees("Graceful");
        Play.Sees("+10%");
    }

    [Fact]
    public void FeedbackIsSentAndTheNextWaitsAMoment()
    {
        Player p = ToInfo();
        Play.Click(Info + "Feedback");
        Play.Type(Frame + "PlayerFeedBackPlane(Clone)/Panel/Input", "The music is lovely.");
        Play.Click(Frame + "PlayerFeedBackPlane(Clone)/Send", 1);
        Play.Sees("Feedback sent. Thank you!");
        Assert.True(Play.Until(() => p.feedback.Contains("The music is lovely.")));
        // The second send comes right after the first and must hit the server's waiting period.
        Play.Click(Info + "Feedback", 1);
        Play.Click(Frame + "PlayerFeedBackPlane(Clone)/Send", 1);
        Play.Sees("You sent feedback a moment ago. Please wait a while.");
    }

    [Fact]
    public void HubRefreshesTheTopBarFromTheServer()
    {
        Play.Start();
        Player p = Play.SignIn();
        lock (Play.Server.Sync)
        {
            p.nickname = "Ann";
            // Every greenhand flag is set to 1 before the game starts.
            for (int i = 0; i < p.greenhand.Length; i++)
            {
                p.greenhand[i] = 1;
            }
        }
        Play.Click("Canvas/BackGround/StartGame");
        // Coins and diamonds are changed while the player is in another scene, so the hub can only
        // show them by fetching them again on its return.
        Assert.True(Play.Scene("GameOver"));
        lock (Play.Server.Sync)
        {
            p.coin = 1234;
            p.diamond = 222;
        }
        Assert.True(Play.Scene("GameMain"));
        Play.Sees(Bar + "Coin  \"1234\"");
        Play.Sees(Bar + "Diamond  \"222\"");
    }

    [Fact]
    public void CoinsAreBoughtUntilTheDayIsUsedUpAndNotWhenDiamondsRunShort()
    {
        Player p = HubTests.ToHub(p => p.diamond = 1000);
        lock (Play.Server.Sync)
        {
            // The hub loaded with 1000 diamonds, so the client still offers the purchase and the
            // refusal must come from the server.
            p.diamond = 10;
        }
        Play.Click(Bar + "Coin/Add");
        Play.Sees("Get 1000 coins");
        Play.Click(Yes());
        Play.Sees("Not enough diamonds.");
        // After 60 frames the refusal message must be gone, and the coins must still be 5000.
        Play.Frames(60);
        Assert.DoesNotContain("Not enough diamonds.", Play.Screen());
        Assert.Equal(5000, p.coin);
        lock (Play.Server.Sync)
        {
            p.diamond = 1000;
        }
        // Each purchase adds 1000 coins and costs more than the one before: 20, 40, then 60
        // diamonds. Three purchases take 5000 to 8000 coins and 1000 to 880 diamonds.
        for (int i = 0; i < 3; i++)
        {
            Play.Click(Bar + "Coin/Add");
            Play.Click(Yes());
        }
        Play.Sees(Bar + "Coin  \"8000\"");
        Assert.Equal(1000 - 20 - 40 - 60, p.diamond);
        // After the three paid purchases the next one is refused for the day.
        Play.Click(Bar + "Coin/Add");
        Play.Sees("No coin purchases left today.");
    }

    [Fact]
    public void PowerIsBoughtForDiamondsAsOftenAsTheVipLevelAllows()
    {
        Player p = HubTests.ToHub(p => p.diamond = 1000);
        Play.Click(Bar + "Power/Add");
        Play.Sees("Restore 50 power");
        Play.Click(Yes());
        Play.Sees("x 50");
        // One purchase adds 50 power to 100 for 20 diamonds. The bar shows 150/100, so bought
        // power may go above the cap.
        Assert.Equal(150, p.power);
        Assert.Equal(980, p.diamond);
        Play.Sees(Bar + "Power/Value  \"150/100\"");
        for (int i = 0; i < 2; i++)
        {
            Play.Click(Bar + "Power/Add");
            Play.Click(Yes());
        }
        Assert.True(Play.Until(() => p.power == 250));
        // The second and third purchases cost 40 and 60, the same rising steps as coins, and then
        // the limit is reached.
        Assert.Equal(1000 - 20 - 40 - 60, p.diamond);
        Play.Click(Bar + "Power/Add");
        Play.Sees("No power purchases left today.");
    }

    /// <summary>
    /// The options tab: with the player's own name chosen the trade's talk names her (Magda before);
    /// the music dragged down is kept for the next start.
    /// </summary>
    [Fact]
    public void OptionsPutThePlayersNameInTheDialogsAndKeepTheVolume()
    {
        ToInfo();
        Play.Click(Frame + "Tabs/Tab2");
        Play.Sees(Options + "Names/Player/Name  \"Ann\"");
        Play.Click(Options + "Names/Player");
        // Once chosen, the player-name button stays disabled.
        Play.Sees(Options + "Names/Player  [button, disabled]");
        Play.Drag(Options + "Music/Slider", -100, 0);
        Play.Sees(Options + "Music/Slider  [slider 0.25]");
        // The volume is written to PlayerPrefs as soon as the slider moves, before the window
        // closes.
        Assert.Equal(0.25f, UnityEngine.PlayerPrefs.GetFloat("bg_audio"));
        Play.Click(Frame + "Exit");
        Play.Click(HubTests.Menu + "Trade");
        Play.Sees("rumours");
        Play.Click(HubTests.Panels + "Dialogs_Task_Plane(Clone)/Words/Next");
        Play.Sees("Let me see what you want.");
        Play.Sees("Left/Name  \"Ann\"");
    }

    [Fact]
    public void VipViewStepsThroughTheLevels()
    {
        ToInfo();
        Play.Click(Info + "Vip/Button");
        Play.Sees("VIP 1 perks");
        // 0/60 is the player's progress shown toward this level.
        Play.Sees("0/60");
        Play.Sees("Buy coins 4 times a day");
        Play.Click(Frame + "VIPInterview(Clone)/Next");
        Play.Sees("VIP 2 perks");
    }
}
