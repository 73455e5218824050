using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// NPC relations: the NPC list with favor levels, investigating an NPC's intel, the
/// intel (gen) list and the NPC trade; all from the hub's intel button (8) and trade button (12).
/// </summary>
public class NpcTests
{
    const string Plane = HubTests.Panels + "Gen_Plane(Clone)/";
    const string Page = Plane + "Npc_Infomation(Clone)/";
    const string Investigate = Plane + "Npc_Investigate(Clone)/BackGround/";

    /// <summary>
    /// The hub with Julian (4000001) met at favor level 3, 20 of the 90 favor to level 4, then the
    /// NPC list of the intel button.
    /// </summary>
    static Player ToNpcList(System.Action<Player> setup = null)
    {
        Player p = HubTests.ToHub(q =>
        {
            q.npc[4000001] = new NpcFavor { favor_level = 3, favor = 110, current_exp = 20, level_up_exp = 90 };
            setup?.Invoke(q);
        });
        Play.Click(HubTests.Menu + "Gen");
        Play.Sees("Met: 1/6");
        return p;
    }

    [Fact]
    public void NpcListShowsWhoIsMetAndTheirFavorLevels()
    {
        ToNpcList();
        Play.Sees("Ashford");
        Play.Click(Plane + "Npc_List(Clone)/Npc_Grid/Npc_Item/Npc_Btn");
        Play.Sees("Julian Ashford");
        Play.Sees("Heir of an old house who loves to dance.");
        Play.Click(Page + "Infomation/Mother");
        Play.Sees("Julian asked about you twice this week. He pretends he did not.");
        // favor level 3: three stars, the levels 2 and 3 reached
        Assert.True(Play.Shown(Page + "Infomation/Stars/Star2"));
        Assert.False(Play.Shown(Page + "Infomation/Stars/Star3"));
        Play.Click(Page + "Reward");
        Play.Sees("Next level in 70 favor");
        Play.Sees("Soulmate");
        Assert.True(Play.Shown(Plane + "Npc_Favor_Reward(Clone)/Level3/Finish"));
        Assert.False(Play.Shown(Plane + "Npc_Favor_Reward(Clone)/Level4/Finish"));
    }

    /// <summary>
    /// The first intel of Julian costs a common art gen, a common fashion gen and 500 coins: without
    /// the fashion gen it is refused and nothing is taken; with it, his likes show.
    /// </summary>
    [Fact]
    public void InvestigatingAnNpcTakesGensAndCoinsAndRefusesWhenShort()
    {
        Player p = ToNpcList(q => q.intelligence = new Dictionary<string, int> { ["4005001"] = 1 });
        Play.Click(Plane + "Npc_List(Clone)/Npc_Grid/Npc_Item/Npc_Btn");
        Assert.False(Play.Shown(Page + "Infomation/Npc_Hobby_Nature"));
        Play.Click(Page + "Infomation/Npc_Hobby_Nature_Button");
        Play.Sees("Common Fashion intel");
        Play.Sees("x500");
        Play.Click(Investigate + "ButtonInvestigate");
        Play.Sees("You don't meet the requirements yet.");
        Assert.Equal(5000, p.coin);
        Assert.Equal(0, p.NpcIntel(4000001)[0]);

        lock (Play.Server.Sync)
        {
            p.intelligence["4005005"] = 1;
        }
        Play.Click(Investigate + "ButtonInvestigate");
        Play.Sees("Fashion");
        Assert.True(Play.Shown(Page + "Infomation/Npc_Hobby_Nature"));
        Assert.Equal(4500, p.coin);
        Assert.Equal(1, p.NpcIntel(4000001)[0]);
        Assert.Empty(p.intelligence);
    }

    /// <summary>
    /// The fourth intel of an NPC brings the award of NpcIntelUnlock.csv (Julian: a brooch).
    /// </summary>
    [Fact]
    public void TheLastIntelOfAnNpcBringsItsAward()
    {
        Player p = ToNpcList(q =>
        {
            q.npc_intel[4000001] = new[] { 1, 1, 1, 0 };
            q.intelligence = new Dictionary<string, int> { ["4005006"] = 2, ["4005007"] = 1 };
        });
        Play.Click(Plane + "Npc_List(Clone)/Npc_Grid/Npc_Item/Npc_Btn");
        Play.Click(Page + "Infomation/Npc_Camp/Npc_Camp3");
        Play.Sees("x2000");
        Play.Click(Investigate + "ButtonInvestigate");
        Play.Sees("Ashford Brooch");
        Assert.Equal(3000, p.coin);
        Assert.Equal(1, p.cloth[1000901].num);
        Assert.Contains(4000001, p.npc_intel_award);
    }

    [Fact]
    public void IntelListShowsTheGensOwned()
    {
        ToNpcList();
        Play.Click(Plane + "Gen_Tab/Gen_Gen_Btn");
        Play.Sees("Intel: 5");
        Play.Sees("Gallery Whisper");
        Play.Sees("A painter in the old quarter sells sketches of the nobles.");
        Play.Click(Plane + "Gen_Info_Plane/Gen_List/#2");
        Play.Sees("Market Talk");
        Play.Sees("Bread costs more since the bridge closed.");
    }

    /// <summary>
    /// The dances tab lists the sections of DanceSection.csv (fewer than a screen: a scroll moves
    /// none); a tapped one shows its name and marks its points (the Turn 2-3-4-5, the Bow 1 and 8).
    /// </summary>
    [Fact]
    public void DancesTabShowsADancesPoints()
    {
        ToNpcList();
        Play.Click(Plane + "Gen_Tab/Gen_Dance_Btn");
        Play.Sees("Curtsy");
        const string Dances = Plane + "Dance_List(Clone)/Content/";
        Play.Drag(Dances + "#0", 0, 300);
        Assert.DoesNotContain(UnityEngine.EngineHost.Errors, e => e.Contains("Exception"));
        const string Info = Plane + "Dance_Infomation(Clone)/";
        System.Func<string> marked = () => string.Join(" ", Enumerable.Range(0, 10)
            .Where(i => Play.Shown(Info + "Dance_Main/Point_Infomation/#" + i + "/Right")).Select(i => i + 1));
        Play.Click(Dances + "#1/Dance_Item(Clone)/Dance_Back");
        Assert.Equal("Turn", Play.Find(Info + "Title/Text").GetComponent<Text>().text);
        Assert.Equal("2 3 4 5", marked());
        Play.Click(Info + "Button");
        Play.Click(Dances + "#0/Dance_Item(Clone)/Dance_Back");
        Assert.Equal("Bow", Play.Find(Info + "Title/Text").GetComponent<Text>().text);
        Assert.Equal("1 8", marked());
    }

    const string Dialog = HubTests.Panels + "Dialogs_Task_Plane(Clone)/Words/Next";
    const string Offer = HubTests.Panels + "ChangeClothUIForm(Clone)/Panel/";

    /// <summary>
    /// The hub's trade button (12): the offer of the day comes with a dialog; it asks gens of a type
    /// and rarity and gives what NpcTrade.csv says.
    /// </summary>
    static Player ToTradeOffer(System.Action<Player> setup = null)
    {
        Player p = HubTests.ToHub(setup);
        Play.Sees("h ");
        Play.Click(HubTests.Menu + "Trade");
        // the first time "I need a few rumours...", after that "Have you brought me those rumours?"
        Play.Sees("rumours");
        Play.Click(Dialog);
        Play.Click(Dialog);
        Play.Sees("Sketch Hat");
        Play.Sees("Fashion Common");
        return p;
    }

    /// <summary>
    /// Lisette's trade: a common fashion and a common art gen for a hat and lace; 40 favor meets
    /// her and takes her to level 2.
    /// </summary>
    [Fact]
    public void TradeWithAnNpcGivesItsItemsAndFavor()
    {
        Player p = ToTradeOffer();
        Play.Click(Offer + "Change");
        Play.Sees("Wonderful.");
        Play.Click(Dialog, 90);
        Play.Sees("Sketch Hat");
        Play.Click(HubTests.Panels + "Loots_Cloth(Clone)", 90);
        Play.Sees("Lace");
        Play.Click(HubTests.Panels + "Loots_Materia(Clone)");
        Play.Sees("Favor +40");
        Assert.Equal(1, p.cloth[1000912].num);
        Assert.Equal(1, p.material[4003002]);
        Assert.Equal(new Dictionary<string, int> { ["4005001"] = 1, ["4005005"] = 1, ["4005008"] = 1 }, p.intelligence);
        Assert.Equal(2, p.npc[4000050].favor_level);
        Assert.True(p.trade_finish);
    }

    [Fact]
    public void TradeWithoutTheGensAskedIsRefused()
    {
        Player p = ToTradeOffer(q => q.intelligence.Remove("4005001"));
        Play.Click(Offer + "Change");
        Play.Sees("You don't meet the requirements yet.");
        Assert.False(p.cloth.ContainsKey(1000912));
        Assert.False(p.npc.ContainsKey(4000050));
        Assert.False(p.trade_finish);
    }
}
