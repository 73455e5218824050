using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shops, the diamond mall and the paid packs: NPC shop goods, the paid refresh,
/// buying, big bags, real-money recharge, special offers and the growth pack.
/// </summary>
public class ShopTests
{
    const string Menu = "ForeCanvas/UI_MainMenu_View_Foreground/MainMenu/MainMenu_12_";
    const string Panels = "ForeCanvas/PartyMainBack/MainMenu_Panle/";
    const string Shop = Panels + "ShopSystem(Clone)/";
    const string Goods = Shop + "Shop_Goods(Clone)/Panel/Goods/";
    const string Mall = Panels + "FrameBackPlane(Clone)/GoolsUIForm(Clone)/";

    /// <summary>
    /// Jean's shop (store 4010001) from the hub: the mall button, Jean, his "Shop" option.
    /// </summary>
    static void OpenJeansShop()
    {
        Play.Click(Menu + "Mall");
        Play.Click(Panels + "Shop(Clone)/Jean");
        Play.Click(Panels + "Shop(Clone)/Select/Options/Option3");
        Play.Sees("Jean's Goods");
    }

    /// <summary>
    /// The goods on offer, as the store table names them.
    /// </summary>
    static string[] OnOffer(Player p, int storeId)
    {
        Table goods = Play.Server.Table("AbundleShop/store_jd.csv");
        lock (Play.Server.Sync)
        {
            return p.stores[storeId].goods.Keys.Select(id => goods.Cell(goods.Row(id.ToString()), "store_list_item_id")).ToArray();
        }
    }

    /// <summary>
    /// Offers exactly these goods of Jean's table (their store_list_id), for the next three hours.
    /// </summary>
    static void Offer(Player p, params int[] products)
    {
        Player.Store store = new Player.Store { next = System.DateTime.Now.AddHours(3) };
        foreach (int id in products)
        {
            store.goods[id] = false;
        }
        p.stores[4010001] = store;
    }

    [Fact]
    public void NpcShopShowsFourOfItsGoods()
    {
        Play.Start();
        Player p = Play.ToMain();
        OpenJeansShop();
        string[] items = OnOffer(p, 4010001);
        Assert.Equal(4, items.Length);
        foreach (string item in items)
        {
            string name = Play.Server.Table(item.StartsWith("4003") ? "Materia.csv" : "Cloth.csv").Row(item)[1];
            Play.Sees(name);
        }
        Play.Sees("02:59");
    }

    [Fact]
    public void PaidRefreshTakesDiamondsAndPutsSoldGoodsBackOnSale()
    {
        Play.Start();
        Player p = Play.ToMain(q => Offer(q, 1, 2));
        OpenJeansShop();
        Play.Click(Goods + "#0/Goods");
        Play.Click(Shop + "Shop_Goods(Clone)/Shop_Buy_Prompt(Clone)/Buttons/Buy");
        Assert.True(Play.Until(() => p.stores[4010001].goods.ContainsValue(true)));
        Play.Click(Shop + "Shop_Time(Clone)/Refresh");
        Play.Sees("20");
        Play.Click(Shop + "Shop_Goods(Clone)/Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        Assert.True(Play.Until(() => p.diamond == 80));
        Assert.DoesNotContain(true, p.stores[4010001].goods.Values);
        Play.Sees("\"80\"");
    }

    /// <summary>
    /// The refresh info of Jean's shop, then of Lisette's boutique: its text, closed by its button.
    /// </summary>
    [Fact]
    public void RefreshInfoShowsItsTextAndCloses()
    {
        const string Text = "The goods on offer change when the timer runs out.";
        // the tip layer (GameObjectDont's 2/5)
        const string Info = "GameObjectDont/#2/#5/UIWindownsShopInfoPrompt(Clone)/";
        Play.Start();
        Play.ToMain();
        OpenJeansShop();
        Play.Click(Shop + "Shop_Time(Clone)/Info");
        Play.Sees(Text);
        Play.Click(Info + "Close");
        Assert.DoesNotContain(Text, Play.Screen());
        Play.Click(Shop + "Shop_Goods(Clone)/Panel/Exit");
        Play.Click(Panels + "Shop(Clone)/Lisette");
        Play.Click(Panels + "Shop(Clone)/Select/Options/Option2");
        Play.Sees("Lisette's Boutique");
        Play.Click(Shop + "Shop_Time(Clone)/Info");
        Play.Sees(Text);
        Play.Click(Info + "Close");
        Assert.DoesNotContain(Text, Play.Screen());
    }

    /// <summary>
    /// Silk thread (5 for 500 coins) is bought; round glasses (6000) with the 4500 coins left are refused
    /// by the server. Earrings got at Yann's exchange (30 diamonds) are in the dressing room at once.
    /// </summary>
    [Fact]
    public void BuyingTakesCoinsAndGivesTheMaterialAndTooFewCoinsAreRefused()
    {
        Play.Start();
        Player p = Play.ToMain(q => Offer(q, 1, 8));
        OpenJeansShop();
        string silk = Goods + "#" + (OnOffer(p, 4010001)[0] == "4003001" ? 0 : 1) + "/Goods";
        string glasses = Goods + "#" + (OnOffer(p, 4010001)[0] == "4003001" ? 1 : 0) + "/Goods";
        Play.Click(silk);
        Play.Click(Shop + "Shop_Goods(Clone)/Shop_Buy_Prompt(Clone)/Buttons/Buy");
        Assert.True(Play.Until(() => p.coin == 4500));
        Assert.Equal(5, Player.Count(p.material, 4003001));
        Play.Sees("\"4500\"");
        Play.Click(glasses);
        Play.Click(Shop + "Shop_Goods(Clone)/Shop_Buy_Prompt(Clone)/Buttons/Buy");
        Play.Sees("You don't meet the requirements yet.");
        Assert.Equal(4500, p.coin);
        Assert.Equal(0, (p.cloth.TryGetValue(1000321, out OwnedCloth c1000321) ? c1000321.num : 0));
        const string Exchange = Panels + "StoreExchange(Clone)/";
        Play.Click(Shop + "Shop_Goods(Clone)/Panel/Exit");
        Play.Click(Panels + "Shop(Clone)/Yann");
        Play.Click(Panels + "Shop(Clone)/Select/Options/Option1");
        Play.Click(Exchange + "Kind_view/Others");
        WardrobeTests.ClickCell(Exchange + "MusicLotteryCloth/ExchangeClothIcon/Colth_View", "Silver Earrings", "Button");
        Play.Click(Exchange + "MusicLotteryCloth/ExchangeCloth");
        Play.Click(Exchange + "Store_Buy_Prompt(Clone)/Buttons/Buy");
        Play.Sees("Owned: 1");
        Play.Click(Exchange + "ExchangeExit");
        WardrobeTests.ToDressingRoom();
        Play.Click(WardrobeTests.UI + "Menu/Level1/More");
        Play.Click(WardrobeTests.UI + "Menu/Level2/Earrings");
        WardrobeTests.ClickCell(WardrobeTests.UI + "Icons/Grid", "Silver Earrings", "Frame");
    }

    /// <summary>
    /// The mall tab of the shop window: the starter bag (60 diamonds, once) gives 2000 coins and ten
    /// materials; the lucky bag (50) is then refused with 40 diamonds left.
    /// </summary>
    [Fact]
    public void MallBigBagGivesItsContentsAndTooFewDiamondsAreRefused()
    {
        Play.Start();
        Player p = Play.ToMain();
        Play.Click(Menu + "Shop");
        Play.Click(Panels + "FrameBackPlane(Clone)/Tabs/Tab1");
        Play.Sees("Starter Bag");
        Play.Click(Mall + "Scroll/Content/Items/#0/Buy");
        Play.Sees("Confirm purchase");
        Play.Click(Mall + "MallRecover/Body/RefreshPrompt_ChangeValue_Buy");
        Play.Sees("x 2000");
        Assert.Equal(40, p.diamond);
        Assert.Equal(7000, p.coin);
        Assert.Equal(5, Player.Count(p.material, 4003002));
        Assert.False(Play.Until(() => Play.Screen().Contains("Starter Bag"), 1));
        // the first bag shown now: the lucky bag
        Play.Click(Mall + "Scroll/Content/Items/LotShopItem(Clone)/Buy");
        Play.Click(Mall + "MallRecover/Body/RefreshPrompt_ChangeValue_Buy");
        Play.Sees("Not enough diamonds.");
        Assert.Equal(40, p.diamond);
    }

    /// <summary>
    /// The billing platform's notice that an order was paid, and the device's answer that the payment
    /// went through: what a real payment would bring, here only by the test's own call.
    /// </summary>
    static void PayTheOrder(Player p)
    {
        lock (Play.Server.Sync)
        {
            Assert.True(p.PayOrder(p.orders.Keys.Single()));
        }
        GameObject.Find("sdkBridge").GetComponent<SDKBridge>().PayCallBack("0");
    }

    [Fact]
    public void RechargeStaysUnpaidUntilTheOrderIsPaid()
    {
        Play.Start();
        Player p = Play.ToMain();
        Play.Click(Menu + "Shop");
        Play.Click(Panels + "FrameBackPlane(Clone)/Tabs/Tab1");
        Play.Sees("60 Diamonds");
        Play.Click(Mall + "Scroll/Content/Recharge/#0/Buy");
        Play.Click(Mall + "MallRecover/Body/RefreshPrompt_ChangeValue_Buy");
        Play.Sees("Payment failed.");
        Assert.False(p.orders.Values.Single().paid);
        Assert.Equal(100, p.diamond);
        PayTheOrder(p);
        Play.Sees("x 120");
        Assert.Equal(220, p.diamond);
    }

    [Fact]
    public void SpecialOfferIsPaidThenGivenAndGone()
    {
        Play.Start();
        Player p = Play.ToMain();
        Play.Click(Menu + "Offers");
        Play.Click(Panels + "_SpecialOffersView(Clone)/OffersTab");
        Play.Sees("Limit 1");
        Play.Click(Panels + "_SpecialOffersView(Clone)/Offers/Scroll/_SpecialOffersContent/_SpecialOffersItem(Clone)/_SpecialOffersOneBtn");
        Play.Sees("Payment failed.");
        Assert.Equal(100, p.diamond);
        PayTheOrder(p);
        Play.Sees("x 100");
        Assert.Equal(200, p.diamond);
        Assert.Equal(1, (p.cloth.TryGetValue(1000471, out OwnedCloth c1000471) ? c1000471.num : 0));
        Assert.False(Play.Shown(Panels + "_SpecialOffersView(Clone)/Offers/Scroll/_SpecialOffersContent/_SpecialOffersItem(Clone)"));
    }

    /// <summary>
    /// Bought (100 diamonds at once), the pack's level-1 reward (50 diamonds) is claimed once; its level-5
    /// one waits for that level.
    /// </summary>
    [Fact]
    public void GrowthPackIsClaimedAtItsLevelOnce()
    {
        const string Pack = Panels + "ShopGrowingPlan(Clone)/";
        Play.Start();
        Player p = Play.ToMain();
        Play.Click(Menu + "Growing");
        Play.Sees("Buy the pack first");
        Play.Click(Pack + "Buy");
        Play.Sees("Payment failed.");
        PayTheOrder(p);
        Play.Sees("x 100");
        Play.Click(Panels + "Loots_Materia(Clone)");
        Play.Sees("\"Claim\"");
        Play.Sees("Reach Lv.5");
        Play.Click(Pack + "Rewards/Reward0/Slot/Claim");
        Play.Sees("x 50");
        Assert.Equal(250, p.diamond);
        Play.Click(Panels + "Loots_Materia(Clone)");
        Play.Sees("Claimed");
        Assert.Equal(new[] { 1 }, p.growing[4070001]);
    }
}
