/*
 * UI tests for the dress contest, driven through the client with Play. Each test builds a server
 * player through its setup lambda and walks the screens. Entered sets the contest entry, ToContest
 * opens the contest from the hub, and Judging goes one step further to the pair judging scene.
 * Checks read client text and singletons directly. Server Player fields are read only inside lock
 * (Play.Server.Sync), so they are not read while the server is changing them.
 */
using GameServer;
using Xunit;

/// <summary>
/// The dress contest: the hub, the contest outfit, judging, friends and ranking,
/// pushes and the contest shop. The stand-in's own contest players are Amelie, Bianca and Colette.
/// </summary>
public class ContestTests
{
    const string Pair = "Canvas/_MatchChangePair/";
    const string Push = "Canvas/_MatchChangePush/";
    const string Friends = "Canvas/_MatchChangeFreinds/";

    /// <summary>
    /// The hub's dance floor button opens the contest.
    /// </summary>
    static void ToContest()
    {
        Play.Click(HubTests.Menu + "Match");
        Assert.True(Play.Scene("GameMatch"));
        // Ten frames run after the scene check, so the contest panels exist before callers look
        // for them or click them.
        Play.Frames(10);
    }

    /// <summary>
    /// A player whose contest entry is set.
    /// </summary>
    static Player Entered(System.Action<Player> setup = null)
    {
        // The entry is assigned before setup runs, so a setup lambda can change q.competition's
        // fields, as the hub test does with its vote counts.
        return WardrobeTests.ToMain(p =>
        {
            p.competition = new ContestEntry { uid = p.uid, dress = new Dress { name = "Rose Day", cloth_list = { 1000131 } } };
            setup?.Invoke(p);
        }, 1000131);
    }

    /// <summary>
    /// A player with an entry and this many votes used today, at the judging of pairs.
    /// </summary>
    static Player Judging(int used)
    {
        Player p = Entered(q =>
        {
            // Setting competition_day to today makes ticket_used count against today's votes. The
            // screen shows five a day, so Judging(4) shows "Votes left: 1/5".
            q.competition_day = System.DateTime.Today;
            q.ticket_used = used;
        });
        ToContest();
        Play.Click(Pair + "TheJudges");
        Assert.True(Play.Scene("GameVoted"));
        return p;
    }

    [Fact]
    public void ContestHubShowsTheEntryVotesAndCrownCoins()
    {
        Player p = Entered(q =>
        {
            q.money_competition = 40;
            q.competition.voted_normal = 2;
            q.competition.voted_friend = 1;
        });
        ToContest();
        Play.Sees("Rose Day");
        // The ballot count is the sum of normal and friend votes: 2 + 1 gives "3".
        Assert.Equal("3", Play.Find(Pair + "BallotNumTex").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("40", Play.Find(Pair + "MatchCoin/MatchCoinTex").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1, Game.Match.SetCompetitionDressSmg.Rank);
        // a new contest wardrobe, for the first price of Variable competition_random_price
        Play.Click(Pair + "ResetChangeClothes");
        Play.Sees("Buy one more outfit change for the contest?");
        Play.Click(Pair + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        lock (Play.Server.Sync)
        {
            // The first purchase leaves 80 diamonds. The second shows a price of 40 and takes 80
            // down to 40, so each buy charges the price the prompt showed.
            Assert.Equal(80, p.diamond);
            Assert.Equal(1, p.random_cloth_times);
        }
        // The client's Masonry follows the server's diamond count after each purchase.
        Assert.Equal(80, UserPlayer.Instance.Masonry);
        // the next open shows, checks and takes the second price
        Play.Click(Pair + "ResetChangeClothes");
        Assert.Equal("40", PartyTests.Text(Pair + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_CoinNum"));
        Play.Click(Pair + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        lock (Play.Server.Sync)
        {
            Assert.Equal(40, p.diamond);
        }
        Assert.Equal(40, UserPlayer.Instance.Masonry);
    }

    [Fact]
    public void SetTheContestOutfitFromTheContestWardrobe()
    {
        Player p = WardrobeTests.ToMain();
        ToContest();
        Play.Click(Pair + "ChangeClothes");
        Assert.True(Play.Scene("GameCloth"));
        Play.Frames(10);
        Play.Click("Canvas/UI_Root/UI_Interface/Menu/Level1/Dress");
        int dress;
        lock (Play.Server.Sync)
        {
            dress = p.competition_cloth.Find(id => Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(id).CCDType == 3);
        }
        WardrobeTests.ClickCell("Canvas/UI_Root/UI_Interface/Icons/Grid", Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(dress).CCDname, "Frame");
        Play.Click("Canvas/UI_Root/UI_Interface/AllGroundExit/Exit");
        Play.Type("Canvas/UI_Root/UI_Interface/_SetNameView(Clone)/Set_Input", "Evening Star");
        Play.Click("Canvas/UI_Root/UI_Interface/_SetNameView(Clone)/Set_Save");
        Assert.True(Play.Scene("GameMatch"));
        Play.Sees("Evening Star");
        lock (Play.Server.Sync)
        {
            Assert.Equal("Evening Star", p.competition.dress.name);
            Assert.Equal(new[] { dress }, p.competition.dress.cloth_list);
        }
        // the entry ranks under the player's name
        Play.Click(Pair + "_MatchRank");
        Play.Sees("FreindsList/_RankTicketFriend(Clone)/Nick  \"Ann\"");
    }

    [Fact]
    public void VoteOnPairsUntilNoTicketsAreLeft()
    {
        Player p = Judging(4);
        Play.Sees("Votes left: 1/5");
        Play.Sees("Garden Party");
        Play.Sees("Midnight Blue");
        // One vote with one ticket left brings ticket_used from 4 to 5. The tap on the next pair
        // then only shows the no-votes message, and ticket_used stays 5.
        Play.Click(Push + "ChangePush1");
        Play.Sees("1 votes");
        Play.Sees("Votes left: 0/5");
        Play.Sees("Spring Morning", 10);
        Play.Click(Push + "ChangePush1");
        Play.Sees("You have no votes left.");
        lock (Play.Server.Sync)
        {
            Assert.Equal(5, p.ticket_used);
            // a vote for the entry that leads earns two pushes
            Assert.Equal(2, p.push_remains);
        }
    }

    /// <summary>
    /// A tap while the next pair loads votes for nothing: the pair it would name is gone.
    /// </summary>
    [Fact]
    public void AVoteTappedWhileTheNextPairLoadsIsNotSent()
    {
        Player p = Judging(3);
        Play.Sees("Votes left: 2/5");
        Play.Sees("Midnight Blue");
        Play.Click(Push + "ChangePush1");
        Play.Sees("1 votes");
        // The wait lasts until the chosen pair's select mark is gone. The following tap lands
        // while the next pair is loading.
        Assert.True(Play.Until(() => !Play.Shown(Push + "RankTicketSelect1")));
        Host.Click(Push + "ChangePush2");
        Play.Sees("Spring Morning");
        Play.Sees("Votes left: 1/5");
        // Judging(3) plus the one counted vote gives 4, and "Votes left: 1/5" confirms that the
        // late tap used no ticket.
        lock (Play.Server.Sync)
        {
            Assert.Equal(4, p.ticket_used);
        }
    }

    [Fact]
    public void FriendsEntriesRankingAndAVoteForAFriend()
    {
        Player p = Entered(q => q.competition.voted_normal = 5);
        ToContest();
        Play.Click(Pair + "_MatchRank");
        Play.Sees("Amelie");
        Assert.Equal(1, Game.Match.GetCompetitionFriend.CompetitionFriendList[0].Rank);
        Assert.Equal(p.uid, Game.Match.GetCompetitionFriend.CompetitionFriendList[0].VotedId);
        Play.Click(Friends + "Exit");
        Play.Click(Pair + "SupportFriends");
        Play.Sees("Bianca");
        // rows by rank: the player, then Amelie, Bianca, Colette
        Play.Click(Friends + "FreindsListArray/FreindsList/#2");
        Play.Click(Friends + "ChangeMatchFreinds");
        Play.Sees("1 votes");
        // The second tap on the same friend adds no second record, so voted_friend holds a single
        // entry.
        Play.Click(Friends + "ChangeMatchFreinds");
        lock (Play.Server.Sync)
        {
            Assert.Single(p.voted_friend);
        }
    }

    [Fact]
    public void BuyingPushesFillsThemForDiamonds()
    {
        Player p = Entered(q => q.push_remains = 30);
        ToContest();
        Play.Click(Pair + "Crystal");
        Play.Click(Pair + "MatchCrystal/MatchCrystalBuy");
        // A fill of 1 shows a full bar after the purchase raises push_remains from 30 to 100.
        Assert.Equal(1f, Play.Find(Pair + "Scrollbar").GetComponent<UnityEngine.UI.Image>().fillAmount);
        lock (Play.Server.Sync)
        {
            Assert.Equal(100, p.push_remains);
            Assert.Equal(80, p.diamond);
        }
    }

    /// <summary>
    /// Crown coins are earned by play: Ballroom Gossip handed in gives 30. They buy Crown Curls (30);
    /// the Champion Gown (60) is then refused.
    /// </summary>
    [Fact]
    public void ContestShopSellsForCrownCoinsATaskGave()
    {
        Player p = HubTests.ToHub(q => q.tasks["2020204"] = new[] { 1, 0, 0 });
        Play.Click(HubTests.Menu + "Task");
        Play.Click(TaskTests.Card("Ballroom Gossip"));
        Play.Click(TaskTests.Card("Ballroom Gossip") + "Task_Finish");
        Play.Sees("Reached Lv.2!");
        ToContest();
        // Handing in the task gives 30 crown coins, which the contest hub shows.
        Assert.Equal("30", Play.Find(Pair + "MatchCoin/MatchCoinTex").GetComponent<UnityEngine.UI.Text>().text);
        Play.Click(Pair + "ExchangeReward");
        WardrobeTests.ClickCell("Canvas/_MatchExchange/Panel/ClothScroll/Colth_View", "Crown Curls", "Choose");
        Play.Click("Canvas/_MatchExchange/Panel/Exchange");
        Play.Sees("Owned: 1");
        Play.Click("Canvas/_MatchExchange/Panel/Kind_view/Dress");
        WardrobeTests.ClickCell("Canvas/_MatchExchange/Panel/ClothScroll/Colth_View", "Champion Gown", "Choose");
        Play.Click("Canvas/_MatchExchange/Panel/Exchange");
        Play.Sees("Not enough crown coins.");
        lock (Play.Server.Sync)
        {
            // Crown Curls (1000801) costs all 30 coins, leaving 0. The Champion Gown (1000802) at
            // 60 is then refused, so it is not owned.
            Assert.Equal(1, p.ClothNum(1000801));
            Assert.Equal(0, p.ClothNum(1000802));
            Assert.Equal(0, p.money_competition);
        }
    }
}
