using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The lottery: its pools, draws once and ten times, tickets, the points exchange and
/// the material inventory.
/// </summary>
public class LotteryTests
{
    const string Menu = "ForeCanvas/UI_MainMenu_View_Foreground/MainMenu/MainMenu_12_";
    const string Panels = "ForeCanvas/PartyMainBack/MainMenu_Panle/";
    const string Frame = Panels + "FrameBackPlane(Clone)/";
    // the diamond pool's card is made first, the heart pool's second
    const string Diamond = Frame + "LotteryGoods(Clone)/List/Cards/#0/";
    const string Heart = Frame + "LotteryGoods(Clone)/List/Cards/#1/";

    static int Prizes(Player p)
    {
        lock (Play.Server.Sync)
        {
            return p.cloth.Values.Sum(c => c.num) + p.material.Values.Sum();
        }
    }

    /// <summary>
    /// Taps the egg open (under eggAt), then each prize popup (under prizesAt), as they come; how
    /// many came.
    /// </summary>
    internal static int OpenTheEgg(string egg, string eggAt = Frame, string prizesAt = Panels)
    {
        Play.Click(eggAt + egg);
        int n = 0;
        for (; n < 12 && Play.Until(() => Prize(prizesAt) != null, 3); n++)
        {
            Play.Click(prizesAt + Prize(prizesAt), 40);
        }
        return n;
    }

    static string Prize(string at)
    {
        return new[] { "Loots_Cloth(Clone)", "Loots_Materia(Clone)", "Loots_diamond_coin(Clone)" }.FirstOrDefault(l => Play.Shown(at + l));
    }

    [Fact]
    public void LotteryShowsItsPoolsPricesAndFreeDraws()
    {
        Play.Start();
        Player p = Play.ToMain(q => q.freeDraw[2060001] = System.DateTime.Now.AddHours(5));
        Play.Click(Menu + "Shop");
        Play.Sees("\"90\"");
        Assert.True(Play.Shown(Diamond + "Draws/Free"));
        Assert.False(Play.Shown(Heart + "Draws/Free"));
        Play.Sees("04:59");
        Play.Sees("Fill the heart bar to earn a free draw");
    }

    /// <summary>
    /// 100 diamonds: the free draw, ten draws for 90, one for 10, then one more is refused.
    /// </summary>
    [Fact]
    public void DiamondDrawsFreeThenTenThenOneAndTooFewAreRefused()
    {
        Play.Start();
        Player p = Play.ToMain();
        Play.Click(Menu + "Shop");
        int held = Prizes(p);
        Play.Click(Diamond + "Draws/Free");
        OpenTheEgg("LotteryAnim(Clone)/Tap");
        Assert.Equal(held + 1, Prizes(p));
        Assert.Equal(100, p.diamond);
        Play.Click(Diamond + "Ten");
        OpenTheEgg("LotteryAnim(Clone)/Tap");
        Assert.Equal(held + 11, Prizes(p));
        Assert.Equal(10, p.diamond);
        Assert.True(Play.Shown(Panels + "LotteryJumpTen(Clone)"));
        Play.Click(Panels + "LotteryJumpTen(Clone)/Close");
        Play.Click(Diamond + "One");
        OpenTheEgg("LotteryAnim(Clone)/Tap");
        Assert.Equal(0, p.diamond);
        Assert.Equal(120, p.points_diamond);
        Play.Click(Diamond + "One");
        Play.Sees("Not enough diamonds.");
        Assert.Equal(held + 12, Prizes(p));
    }

    /// <summary>
    /// A ticket draw shows its prize on the tickets tab; the next paid draw opens an egg of its own.
    /// </summary>
    [Fact]
    public void TicketDrawsFromItsPool()
    {
        Play.Start();
        Player p = Play.ToMain(q => { q.tickets[4090001] = 1; q.freeDraw[2060002] = System.DateTime.Now.AddHours(5); });
        Play.Click(Menu + "Shop");
        Play.Click(Frame + "Tabs/Tab2");
        Play.Sees("Diamond Ticket");
        int held = Prizes(p);
        Play.Click(Frame + "LottertTicketList(Clone)/View/Grid/TicketItem(Clone)/Use");
        Assert.Equal(1, OpenTheEgg("LotteryAnim(Clone)/Tap"));
        Assert.Equal(0, p.tickets[4090001]);
        Assert.Equal(held + 1, Prizes(p));
        Assert.Equal(100, p.diamond);
        Play.Click(Frame + "Tabs/Tab0");
        Play.Click(Diamond + "One");
        Assert.Equal(1, OpenTheEgg("LotteryAnim(Clone)/Tap"));
        Assert.Equal(90, p.diamond);
    }

    /// <summary>
    /// 100 diamond-pool points each buy the parasol and the falling petals (a cell the list made after its
    /// first fill) of the pool's prize list; then the points are short.
    /// </summary>
    [Fact]
    public void PointsAreExchangedForAPrizeUntilTheyRunShort()
    {
        const string List = Frame + "MusicLotteryCloth(Clone)/";
        Play.Start();
        Player p = Play.ToMain(q => q.points_diamond = 250);
        Play.Click(Menu + "Shop");
        Play.Click(Diamond + "Draws/Box/Prizes");
        Play.Sees("Bonus draws: 2");
        Play.Click(List + "KindScroll/Kinds/Others");
        Play.Sees("Parasol");
        Play.Click(List + "Clothes/View/List/#0/Button");
        Play.Click(List + "Claim");
        Play.Sees("Bonus draws: 1");
        Assert.Equal(1, (p.cloth.TryGetValue(1000301, out OwnedCloth c1000301) ? c1000301.num : 0));
        Play.Click(List + "Clothes/View/List/#1/Button");
        Play.Click(List + "Claim");
        Play.Sees("Bonus draws: 0");
        Assert.Equal(50, p.points_diamond);
        Assert.Equal(1, (p.cloth.TryGetValue(1000351, out OwnedCloth c1000351) ? c1000351.num : 0));
        Play.Click(List + "Clothes/View/List/#0/Button");
        Play.Click(List + "Claim");
        Play.Sees("Fill the bar to 100 to claim the reward.");
        Assert.Equal(50, p.points_diamond);
    }

    /// <summary>
    /// The prize list's filter: the tag White leaves the parasol of the two prizes under Others, the
    /// nature Pure (White taken off) the falling petals; Clear unmarks the tags.
    /// </summary>
    [Fact]
    public void PrizeListFilterShowsWhatMatches()
    {
        const string List = Frame + "MusicLotteryCloth(Clone)/";
        const string Filter = List + "SearouUIPanle(Clone)/";
        Play.Start();
        Play.ToMain();
        Play.Click(Menu + "Shop");
        Play.Click(Diamond + "Draws/Box/Prizes");
        Play.Click(List + "KindScroll/Kinds/Others");
        Play.Click(List + "Filter");
        Play.Click(Filter + "Tags/Scroll/List/20161");
        Play.Click(Filter + "OK", 90);
        Assert.False(Play.Shown(Filter));
        Play.Sees("Parasol");
        Assert.DoesNotContain("Falling Petals", Play.Screen());
        Play.Click(List + "Filter");
        Play.Click(Filter + "Tags/Scroll/List/20161");
        Play.Click(Filter + "Natures/pure");
        Play.Click(Filter + "OK", 90);
        Play.Sees("Falling Petals");
        Assert.DoesNotContain("Parasol", Play.Screen());
        // Clear takes every chosen tag's mark off (Plant, the last of GetIndex's cases)
        Play.Click(List + "Filter");
        Play.Click(Filter + "Tags/Scroll/List/60014");
        Play.Click(Filter + "Clear");
        Assert.False(Play.Find(Filter + "Tags/Scroll/List/60014/#1").GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void MaterialListShowsWhatIsHeld()
    {
        Play.Start();
        Player p = Play.ToMain(q => { q.material[4003001] = 3; q.material[4003003] = 1; });
        Play.Click(Menu + "Materia");
        Play.Click("ForeCanvas/PartyMainBack/MainMenu_Panle/MateriaSuit(Clone)/Tabs/Materials");
        Play.Sees("Silk Thread");
        Play.Sees("Pearl");
        Play.Sees("\"3\"");
    }
}
