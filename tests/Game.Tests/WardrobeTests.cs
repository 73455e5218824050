using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The dressing room and the suit collection.
/// </summary>
public class WardrobeTests
{
    internal const string UI = "Canvas/UI_Root/UI_Interface/";
    const string Level3 = UI + "Menu/Level3/";

    /// <summary>
    /// From the start to the hub, for a player who also holds the given clothes.
    /// </summary>
    public static Player ToMain(Action<Player> setup = null, params int[] clothes)
    {
        return HubTests.ToHub(p =>
        {
            foreach (int id in clothes)
            {
                p.AddCloth(id, 1);
            }
            setup?.Invoke(p);
        });
    }

    /// <summary>
    /// Clicks the button (child path) of the shown cell of a list whose Name text is name.
    /// </summary>
    internal static void ClickCell(string list, string name, string button)
    {
        Play.Sees(name);
        Transform cells = Play.Find(list).transform;
        for (int i = 0; i < cells.childCount; i++)
        {
            Transform cell = cells.GetChild(i);
            if (cell.gameObject.activeSelf && cell.Find("Name").GetComponent<Text>().text == name)
            {
                Play.Click(list + "/#" + i + (button.Length > 0 ? "/" + button : ""));
                return;
            }
        }
        throw new InvalidOperationException("no " + name + " in " + list);
    }

    /// <summary>
    /// The hub's dressed player opens the dressing room.
    /// </summary>
    internal static void ToDressingRoom()
    {
        Play.Click("ForeCanvas/UI_MainMenu_View_Foreground/Dialog/BobyGame");
        Assert.True(Play.Scene("GameCloth"));
        Play.Frames(10);
    }

    /// <summary>
    /// The kinds drawn on the body: its layers that show.
    /// </summary>
    static int[] Drawn()
    {
        Transform body = Play.Find("Canvas/UI_Root/Player/Body").transform;
        return Enumerable.Range(0, body.childCount).Select(body.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<BodyItem>().pv.hierarchyId).ToArray();
    }

    [Fact]
    public void ChangeClothesAndLeaveSavesTheWornOutfit()
    {
        Player p = ToMain(null, 1000131, 1000411, 1000451);
        ToDressingRoom();
        // the partner stands beside her
        Play.Click(UI + "Menu/Level1/More");
        Play.Click(UI + "Menu/Level2/Partner");
        ClickCell(UI + "Icons/Grid", "Dance Partner", "Frame");
        Assert.Equal(1, Play.Find("Canvas/UI_Root/Player/Body/NpcObject(Clone)").GetComponent<BodyItem>().wear);
        Play.Click(UI + "Icons/Back");
        Play.Click(UI + "Menu/Level2/Back");
        Play.Click(UI + "Menu/Level1/Trousers");
        ClickCell(UI + "Icons/Grid", "Pleated Skirt", "Frame");
        Assert.Contains(31, Drawn());
        Play.Click(UI + "Icons/Back");
        Play.Click(UI + "Menu/Level1/Dress");
        ClickCell(UI + "Icons/Grid", "Rose Gown", "Frame");
        // the gown takes the skirt off (PartManage: a dress clears both kinds of trousers)
        Assert.Contains(3, Drawn());
        Assert.DoesNotContain(31, Drawn());
        Play.Click(UI + "AllGroundExit/Exit");
        Assert.True(Play.Scene("GameMain"));
        Play.Sees("Dance Floor");
        lock (Play.Server.Sync)
        {
            // the gown took the new player's cotton dress off
            Assert.Contains(1000131, p.dress["0"].cloth_list);
            Assert.DoesNotContain(1000041, p.dress["0"].cloth_list);
            Assert.DoesNotContain(1000411, p.dress["0"].cloth_list);
        }
        ToDressingRoom();
        Assert.Contains(3, Drawn());
    }

    [Fact]
    public void SaveListAndDeleteNamedOutfits()
    {
        Player p = ToMain(null, 1000131);
        ToDressingRoom();
        Play.Click(UI + "Menu/Level1/Dress");
        ClickCell(UI + "Icons/Grid", "Rose Gown", "Frame");
        Play.Click(UI + "Icons/Back");
        Play.Click(UI + "Menu/Level1/Outfits");
        Play.Click(Level3 + "Object_Enter_Button1");
        Play.Sees("Name this outfit");
        Play.Type(Level3 + "_SetNameView(Clone)/Set_Input", "idiot");
        Play.Click(Level3 + "_SetNameView(Clone)/Set_Save");
        Play.Sees("That name contains a word that can't be used.");
        Play.Type(Level3 + "_SetNameView(Clone)/Set_Input", "Rose Day");
        Play.Click(Level3 + "_SetNameView(Clone)/Set_Save");
        Play.Sees("Outfit saved.");
        Play.Click(Level3 + "Set");
        Play.Sees("Rose Day");
        lock (Play.Server.Sync)
        {
            Assert.Equal("Rose Day", p.dress["1"].name);
            Assert.Contains(1000131, p.dress["1"].cloth_list);
        }
        Play.Click(UI + "Icons/Back");
        Play.Click(Level3 + "Task_Info");
        Play.Click(Level3 + "_SetRemoveView(Clone)/Set_Group/#0");
        Play.Click(Level3 + "_SetRemoveView(Clone)/Set_Custom");
        Play.Sees("Outfit deleted.");
        lock (Play.Server.Sync)
        {
            Assert.False(p.dress.ContainsKey("1"));
        }
    }

    [Fact]
    public void SharingPaysDiamondsOnceADay()
    {
        Player p = ToMain(q => q.level = 4, 1000131);
        ToDressingRoom();
        Play.Click(UI + "AllGroundExit/ShareFB");
        Play.Sees("x 20");
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/ShareClothing.jpg"));
        Play.Click(UI + "UI_Object/ShareBack/Exit");
        Play.Click(UI + "AllGroundExit/ShareKK");
        lock (Play.Server.Sync)
        {
            Assert.Equal(120, p.diamond);
            Assert.Equal(0, p.share_clothing_is_refresh);
        }
        Assert.Equal(120, UserPlayer.Instance.Masonry);
    }

    /// <summary>
    /// The hub's materials button opens the suit collection. Spring Waltz is held whole; its award
    /// (the suit's skill) is taken once. Moonlit Knight lacks pieces: its award stays locked.
    /// </summary>
    [Fact]
    public void SuitCollectionAwardsOnlyAWholeSuitOnce()
    {
        Player p = ToMain(null, 1000112, 1000133, 1000183, 1000212, 1000241, 1000271, 1000143);
        Play.Click(HubTests.Menu + "Materia");
        const string Suits = HubTests.Panels + "MateriaSuit(Clone)/SuitEntmy(Clone)/Scroll/Grid";
        Play.Sees("6/6");
        Play.Sees("1/5");
        ClickCell(Suits, "Moonlit Knight", "");
        const string Info = HubTests.Panels + "SuitInfoWindow(Clone)/";
        Play.Sees("The night guard's finest uniform.");
        Play.Click(Info + "Award");
        Play.Sees("Locked");
        Assert.False(Play.Find(Info + "SuitAward(Clone)/Award").GetComponent<Button>().interactable);
        Play.Click(Info + "SuitAward(Clone)/Exit");
        Play.Click(Info + "Exit");
        ClickCell(Suits, "Spring Waltz", "");
        Play.Sees("Made for the first waltz of spring.");
        Play.Click(Info + "Award");
        Play.Sees("Waltz Grace");
        Play.Click(Info + "SuitAward(Clone)/Award");
        Play.Sees("Claimed");
        lock (Play.Server.Sync)
        {
            Assert.Equal(new[] { 1100001 }, p.suit_award);
        }
    }

    /// <summary>
    /// The suit list's sort and type filter: least complete first puts Moonlit Knight (0/5) before
    /// Spring Waltz (6/6), held only leaves Spring Waltz; the Fantasy type alone leaves Moonlit Knight,
    /// all types but it Spring Waltz.
    /// </summary>
    [Fact]
    public void SuitListSortsAndFiltersByType()
    {
        ToMain(null, 1000112, 1000133, 1000183, 1000212, 1000241, 1000271);
        Play.Click(HubTests.Menu + "Materia");
        const string List = HubTests.Panels + "MateriaSuit(Clone)/SuitEntmy(Clone)/";
        Func<string> suits = () => string.Join(", ", Play.Find(List + "Scroll/Grid").GetComponentsInChildren<Text>().Where(t => t.name == "Name").Select(t => t.text));
        Play.Sees("0/5");
        Assert.Equal("Spring Waltz, Moonlit Knight", suits());
        Play.Click(List + "TypeSort");
        Play.Click(List + "SuitSortWindow(Clone)/FinishLow");
        Play.Click(List + "SuitSortWindow(Clone)/Select");
        Assert.Equal("Moonlit Knight, Spring Waltz", suits());
        // held only, then taken back: both suits again, in the order chosen
        Play.Click(List + "TypeSort");
        Play.Click(List + "SuitSortWindow(Clone)/Held");
        Play.Click(List + "SuitSortWindow(Clone)/Select");
        Assert.Equal("Spring Waltz", suits());
        Play.Click(List + "TypeSort");
        Play.Click(List + "SuitSortWindow(Clone)/Held");
        Play.Click(List + "SuitSortWindow(Clone)/Select");
        Assert.Equal("Moonlit Knight, Spring Waltz", suits());
        Play.Click(List + "TypeLine");
        Play.Sees("Fantasy");
        Play.Click(List + "SuitTypeWindow(Clone)/Types/#1");
        Play.Click(List + "SuitTypeWindow(Clone)/Select");
        Assert.Equal("Moonlit Knight", suits());
        // it opens again with every type on
        Play.Click(List + "TypeLine");
        Play.Click(List + "SuitTypeWindow(Clone)/Types/#1");
        Play.Click(List + "SuitTypeWindow(Clone)/Select");
        Assert.Equal("Spring Waltz", suits());
        // every type again keeps the sort
        Play.Click(List + "TypeLine");
        Play.Click(List + "SuitTypeWindow(Clone)/Select");
        Assert.Equal("Moonlit Knight, Spring Waltz", suits());
    }
}
