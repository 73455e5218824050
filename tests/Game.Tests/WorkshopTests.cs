using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The clothing workshop: craft, recolour, enchant, take apart.
/// </summary>
public class WorkshopTests
{
    const string C = "Canvas/Creat/";
    const string Menu = C + "ClothMenu/Menu/";

    /// <summary>
    /// The hub's shops: a shopkeeper's option opens the workshop (Lisette 2 crafts, Yann 2
    /// recolours, Zoe 1 enchants and 2 takes apart).
    /// </summary>
    static void ToWorkshop(string keeper, int option)
    {
        Play.Click(HubTests.Menu + "Mall");
        Play.Click(HubTests.Panels + "Shop(Clone)/" + keeper);
        Play.Click(HubTests.Panels + "Shop(Clone)/Select/Options/Option" + (option + 1));
        Assert.True(Play.Scene("GameEnchant"));
        Play.Frames(10);
    }

    /// <summary>
    /// Opens the cloth menu on a kind's tab and picks a cloth.
    /// </summary>
    static void Pick(string tab, string cloth)
    {
        Play.Click(C + "ClothMenu/Open");
        Play.Click(Menu + "Tabs/" + tab);
        WardrobeTests.ClickCell(Menu + "Part/Grid", cloth, "Frame");
    }

    /// <summary>
    /// The blueprint is bought in Lisette's boutique (1000 coins less her 10%), then crafted from once
    /// the missing pearl is bought by its icon (240 coins); a hair blueprint fills the menu's first tab.
    /// </summary>
    [Fact]
    public void CraftFromABlueprintNeedsItsMaterials()
    {
        Player p = WardrobeTests.ToMain(q =>
        {
            q.stores[4010003] = new Player.Store { next = System.DateTime.Now.AddHours(3), goods = { [7] = false } };
            q.material[4003001] = 3;
            q.material[4003003] = 1;
            q.blueprint[6000002] = 1;
        });
        const string Goods = HubTests.Panels + "ShopSystem(Clone)/Shop_Goods(Clone)/";
        Play.Click(HubTests.Menu + "Mall");
        Play.Click(HubTests.Panels + "Shop(Clone)/Lisette");
        Play.Click(HubTests.Panels + "Shop(Clone)/Select/Options/Option2");
        Play.Sees("Starlight Gown");
        Play.Click(Goods + "Panel/Goods/#0/Goods");
        Play.Click(Goods + "Shop_Buy_Prompt(Clone)/Buttons/Buy");
        Play.Sees("\"4100\"");
        Play.Click(Goods + "Panel/Exit");
        Play.Click(HubTests.Panels + "Shop(Clone)/Lisette");
        Play.Click(HubTests.Panels + "Shop(Clone)/Select/Options/Option3");
        Assert.True(Play.Scene("GameEnchant"));
        Play.Frames(10);
        Pick("Dress", "Starlight Gown");
        Play.Sees("1/2");
        Play.Click(C + "Make");
        Play.Sees("Not enough materials.");
        Play.Click(C + "Materials/Materia1/Icon");
        Play.Click(C + "BuyMaterialPrompt(Clone)/Buttons/Buy");
        Play.Sees("\"2/2\"");
        Play.Click(C + "Make");
        Play.Sees("Starlight Gown");
        Play.Sees("\"3060\"");
        Play.Sees("\"0/3\"");
        Play.Sees("Owned: ");
        Assert.DoesNotContain(EngineHost.Errors, e => e.Contains("Exception"));
        lock (Play.Server.Sync)
        {
            Assert.Equal(1, p.ClothNum(1000777));
            Assert.Equal(0, p.blueprint[6000001]);
            Assert.Equal(0, p.MaterialNum(4003001));
            Assert.Equal(0, p.MaterialNum(4003003));
            Assert.Equal(3060, p.coin);
        }
        Play.Click(C + "Exit");
        WardrobeTests.ToDressingRoom();
        Play.Click(WardrobeTests.UI + "Menu/Level1/Dress");
        WardrobeTests.ClickCell(WardrobeTests.UI + "Icons/Grid", "Starlight Gown", "Frame");
    }

    [Fact]
    public void RecolourAClothIntoAnotherOfItsTeam()
    {
        Player p = WardrobeTests.ToMain(q =>
        {
            q.material[4003004] = 2;
            q.material[4003001] = 1;
        }, 1000131);
        ToWorkshop("Yann", 2);
        Pick("Dress", "Rose Gown");
        Play.Sees("Azure");
        // typed at the start program, which takes a path with a space whole
        Program.Run("click Canvas/Instantiate/CreatClothMakeDisign(Clone)/CreatClothMake (1)/Select");
        Play.Click(C + "Make");
        Play.Sees("Azure Gown");
        lock (Play.Server.Sync)
        {
            Assert.Equal(0, p.ClothNum(1000131));
            Assert.Equal(1, p.ClothNum(1000132));
            Assert.Equal(0, p.MaterialNum(4003004));
            Assert.Equal(4700, p.coin);
        }
        // the dyed gown is offered, the dyed-away one no more
        Play.Click(C + "Exit");
        Play.Sees("Dance Floor");
        ToWorkshop("Yann", 2);
        Pick("Dress", "Azure Gown");
        Assert.DoesNotContain("\"Rose Gown\"", Play.Screen());
    }

    [Fact]
    public void EnchantAClothForEnchantMoney()
    {
        Player p = WardrobeTests.ToMain(q => q.money_enchant = 25, 1000161);
        ToWorkshop("Zoe", 1);
        Pick("Trousers", "Denim Trousers");
        Play.Click(C + "Make");
        Play.Sees("Denim Trousers was enchanted.");
        lock (Play.Server.Sync)
        {
            Assert.Equal(1, p.cloth[1000161].is_enchanted);
            Assert.Equal(5, p.money_enchant);
        }
        Assert.Equal(5, UserPlayer.Instance.Ingot);
    }

    [Fact]
    public void TakeSpareClothesApartForMaterials()
    {
        Player p = WardrobeTests.ToMain(q => { q.AddCloth(1000161, 2); q.AddCloth(1000131, 1); }, 1000161, 1000131);
        ToWorkshop("Zoe", 2);
        Pick("Trousers", "Denim Trousers");
        Play.Click(C + "Make");
        Play.Sees("Pearl");
        Play.Sees("Dye");
        lock (Play.Server.Sync)
        {
            Assert.Equal(2, p.ClothNum(1000161));
            Assert.Equal(1, p.MaterialNum(4003003));
            Assert.Equal(1, p.MaterialNum(4003004));
            Assert.Equal(4900, p.coin);
        }
        // a spare Rose Gown, the last of its team held, asks first; cancelled, the rest still goes
        Play.Click(Menu + "Tabs/Dress");
        WardrobeTests.ClickCell(Menu + "Part/Grid", "Rose Gown", "Frame");
        Play.Click(C + "Make");
        Play.Click("Canvas/Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Exit");
        // the last spare, all at once; one copy is always kept
        Play.Click("Canvas/Instantiate/CreatRevover(Clone)/All");
        Play.Click(C + "Shop_Refresh_Prompt(Clone)/Body/RefreshPrompt_ChangeValue_Buy");
        lock (Play.Server.Sync)
        {
            Assert.Equal(1, p.ClothNum(1000161));
            Assert.Equal(2, p.MaterialNum(4003004));
            Assert.Equal(4800, p.coin);
        }
    }
}
