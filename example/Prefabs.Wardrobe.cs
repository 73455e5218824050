using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prefabs of the dressing room, the suit collection, the workshop and the dress contest.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// One layer of a dressed body (PartManage, SuitShow): the BodyItem and, as child 0, its drawn
    /// part (BodyCloth on the Image).
    /// </summary>
    [Prefab("Prefab/Object")]
    static void BodyObject(GameObject go)
    {
        go.AddComponent<RectTransform>();
        GameObject part = Host.Make("Part", go.transform);
        part.AddComponent<RectTransform>();
        part.AddComponent<Image>();
        go.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
    }

    /// <summary>
    /// A dance partner layer: the partner's stand (child 0) and its second image (child 1).
    /// </summary>
    [Prefab("Prefab/NpcObject")]
    static void NpcObject(GameObject go)
    {
        BodyObject(go);
        Host.Make("Stand2", go.transform).AddComponent<Image>();
    }

    /// <summary>
    /// The loading screen after leaving the dressing room (PartyScreenLoad): five flowers and, at
    /// child 1 / 2, the tip.
    /// </summary>
    [Prefab("Prefab/Party/Screenshot")]
    static void Screenshot(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject load = Host.Make("Load", go.transform);
        Host.Make("Bar", load.transform);
        Host.Make("Flower", load.transform);
        Host.Make("Tip", load.transform).AddComponent<Text>();
        PartyScreenLoad screen = go.AddComponent<PartyScreenLoad>();
        screen.ImgFlowerLoad = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            screen.ImgFlowerLoad[i] = Host.Make("Flower" + i, load.transform).AddComponent<Image>();
        }
    }

    /// <summary>
    /// Naming an outfit (save, or the contest entry).
    /// </summary>
    [Prefab("Prefab/Party/_SetNameView")]
    static void SetNameView(GameObject go)
    {
        Host.Make("Set_Title", go.transform).AddComponent<Text>();
        Host.Make("Set_Input", go.transform).AddComponent<InputField>();
        Host.Make("Set_Save", go.transform).AddComponent<Button>();
        Host.Make("Set_Exit", go.transform).AddComponent<Button>();
        go.AddComponent<_SetFrame._SetNameView>();
    }

    /// <summary>
    /// Deleting named outfits: a toggle per outfit in Set_Group.
    /// </summary>
    [Prefab("Prefab/Party/_SetRemoveView")]
    static void SetRemoveView(GameObject go)
    {
        Host.Make("Set_Title", go.transform).AddComponent<Text>();
        Host.Make("Set_Group", go.transform).AddComponent<GridLayoutGroup>();
        Host.Make("Set_Custom", go.transform).AddComponent<Button>();
        Host.Make("Set_Cancel", go.transform).AddComponent<Button>();
        go.AddComponent<_SetFrame._SetRemoveView>();
    }

    /// <summary>
    /// A toggle with its label (outfits to delete, suit types to show).
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitTypeItem")]
    static void SuitTypeItem(GameObject go)
    {
        go.AddComponent<Toggle>();
        Host.Make("Label", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The suit list's type filter (SuitTypeSelect, added by the list): buttons 0 the back, 1 all,
    /// 2 none, 3 confirm, 4 exit; a toggle a type (SuitTypeItem) in the grid.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitTypeWindow")]
    static void SuitTypeWindow(GameObject go)
    {
        foreach (string b in new[] { "Back", "AllSelect", "NorSelect", "Select", "Exit" })
        {
            Btn(b, go.transform);
        }
        Host.Make("Types", go.transform).AddComponent<GridLayoutGroup>();
    }

    /// <summary>
    /// The suit list's sort (SuitSortSelect, added by the list): buttons 0 the back, 1 / 2 most /
    /// least complete first, 3 / 4 earliest / latest first, 5 confirm, 6 exit; the toggle keeps
    /// only the suits of which a piece is held.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitSortWindow")]
    static void SuitSortWindow(GameObject go)
    {
        foreach (string b in new[] { "Back", "FinishHigh", "FinishLow", "TimeEarly", "TimeLate", "Select", "Exit" })
        {
            Btn(b, go.transform);
        }
        Host.Make("Held", go.transform).AddComponent<Toggle>();
    }

    /// <summary>
    /// The blueprint panel (CreatDesignHave): 0 "owned" with its count, 1 recolour mark, 2 restyle mark.
    /// </summary>
    [Prefab("Prefab/Creat/CreatClothDesign")]
    static void CreatClothDesign(GameObject go)
    {
        Host.Make("Owned/Num", go.transform).AddComponent<Text>();
        go.transform.Find("Owned").gameObject.AddComponent<Text>();
        Host.Make("ChangeColor", go.transform);
        Host.Make("ClothMake", go.transform);
        go.AddComponent<CreatDesignHave>();
    }

    /// <summary>
    /// Five nature rows (ShowClothStar 0-4): five stars, the up/down arrow, the nature's name.
    /// </summary>
    [Prefab("Prefab/Creat/ShowClothStar")]
    static void ShowClothStar(GameObject go)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject row = Host.Make("Nature" + i, go.transform);
            for (int j = 0; j < 6; j++)
            {
                Host.Make(j < 5 ? "Star" + j : "Arrow", row.transform).AddComponent<Image>();
            }
            Host.Make("Name", row.transform).AddComponent<Text>();
            row.AddComponent<ShowClothStar>().mSelfId = i;
        }
    }

    /// <summary>
    /// Buying a material of the recipe (ShowCostMateril): 1 / 1 the price, 2 the material's icon (0),
    /// count (1) and name (2), 3 its buttons: more, fewer, buy, close.
    /// </summary>
    [Prefab("Prefab/Creat/BuyMaterialPrompt")]
    static void BuyMaterialPrompt(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject price = Host.Make("Price", go.transform);
        Img("Coin", price.transform);
        Txt("Num", price.transform);
        GameObject materia = Host.Make("Materia", go.transform);
        Img("Icon", materia.transform);
        Txt("Num", materia.transform);
        Txt("Name", materia.transform);
        GameObject buttons = Host.Make("Buttons", go.transform);
        foreach (string name in new[] { "More", "Fewer", "Buy", "Close" })
        {
            Btn(name, buttons.transform);
        }
    }

    /// <summary>
    /// The colours or styles of the chosen cloth's team (CreatMakeDesign 0-3, CreatClothMake to
    /// "CreatClothMake (3)" as the tutorial finds them): the select button, the name, the count held.
    /// </summary>
    [Prefab("Prefab/Creat/CreatClothMakeDisign")]
    static void CreatClothMakeDisign(GameObject go)
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Host.Make(i == 0 ? "CreatClothMake" : "CreatClothMake (" + i + ")", go.transform);
            Button select = Host.Make("Select", item.transform).AddComponent<Button>();
            Host.Make("Type", item.transform).AddComponent<Text>();
            Host.Make("Have", item.transform).AddComponent<Text>();
            CreatMakeDesign design = item.AddComponent<CreatMakeDesign>();
            design.mSelfId = i;
            select.onClick.AddListener(design.OnClick);
        }
    }

    /// <summary>
    /// The enchant effect switch (CreatEnchant): 0 the button, 1 the knob, 2 and 3 its labels.
    /// </summary>
    [Prefab("Prefab/Creat/CreatEnchantEftOpen")]
    static void CreatEnchantEftOpen(GameObject go)
    {
        Button button = Host.Make("Switch", go.transform).AddComponent<Button>();
        Host.Make("Knob", go.transform);
        Host.Make("Off", go.transform).AddComponent<Text>();
        Host.Make("On", go.transform).AddComponent<Text>();
        button.onClick.AddListener(go.AddComponent<CreatEnchant>().OnClick);
    }

    /// <summary>
    /// The workshop NPC: 0 the picture, 1 the box with (1 / 0) what she says.
    /// </summary>
    [Prefab("Prefab/Creat/CreatEnchantDialog")]
    static void CreatEnchantDialog(GameObject go)
    {
        Host.Make("Pic", go.transform).AddComponent<Image>();
        GameObject box = Host.Make("Box", go.transform);
        Host.Make("Name", box.transform);
        Host.Make("Talk/Text", box.transform).AddComponent<Text>();
    }

    /// <summary>
    /// Taking apart: 0 take apart all spares, 1 show the materials, 4 the spare count, 5 the cost.
    /// </summary>
    [Prefab("Prefab/Creat/CreatRevover")]
    static void CreatRevover(GameObject go)
    {
        Host.Make("All", go.transform).AddComponent<Button>();
        Host.Make("Materials", go.transform).AddComponent<Button>();
        Host.Make("Back", go.transform);
        Host.Make("Line", go.transform);
        Host.Make("Spares", go.transform).AddComponent<Text>();
        Host.Make("AllCost", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The materials got (RecoverGetUIForm): child 0 / 3 closes it; the list's rows show 1 the
    /// icon, 2 the count, 3 the name.
    /// </summary>
    [Prefab("Prefab/Creat/RecoverGetUIForm")]
    static void RecoverGetUIForm(GameObject go)
    {
        GameObject frame = Host.Make("Frame", go.transform);
        MaterialList(Host.Make("List", frame.transform));
        Host.Make("Title", frame.transform);
        Host.Make("Line", frame.transform);
        Host.Make("Close", frame.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The materials a part may give (RecoverUIForm): child 3 closes it.
    /// </summary>
    [Prefab("Prefab/Creat/RecoverUIForm")]
    static void RecoverUIForm(GameObject go)
    {
        MaterialList(Host.Make("List", go.transform));
        Host.Make("Title", go.transform);
        Host.Make("Line", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    static void MaterialList(GameObject list)
    {
        GameObject row = Host.Make("Row", list.transform);
        Host.Make("Back", row.transform);
        Host.Make("Icon", row.transform).AddComponent<RawImage>();
        Host.Make("Num", row.transform).AddComponent<Text>();
        Host.Make("Name", row.transform).AddComponent<Text>();
        row.SetActive(false);
        list.AddComponent<NpcManage>();
    }

    /// <summary>
    /// A row of the contest friends / ranking list: the nickname, votes and rank texts, the crown
    /// (child 3) for the first three.
    /// </summary>
    [Prefab("Prefab/Match/_RankTicketFriend")]
    static void RankTicketFriend(GameObject go)
    {
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        Host.Make("Nick", go.transform).AddComponent<Text>();
        Host.Make("Votes", go.transform).AddComponent<Text>();
        Host.Make("Rank", go.transform).AddComponent<Text>();
        Host.Make("King", go.transform).AddComponent<Image>();
    }

    /// <summary>
    /// The suit list (SuitList, added by the panel): 0-3 type filter, sort, search and clear, 4 the
    /// search text, 5 the grid of suits (SuitItem), 6 the player's model in the worn outfit.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitEntmy")]
    static void SuitEntmy(GameObject go)
    {
        foreach (string b in new[] { "TypeLine", "TypeSort", "Easou", "EasouClear" })
        {
            Host.Make(b, go.transform).AddComponent<Button>();
        }
        Host.Make("Search", go.transform).AddComponent<InputField>();
        GameObject grid = Host.Make("Scroll/Grid", go.transform);
        grid.AddComponent<GridLayoutGroup>();
        grid.AddComponent<NpcManage>();
        GameObject item = Host.Make("Item", grid.transform);
        item.AddComponent<Button>();
        Host.Make("Name", item.transform).AddComponent<Text>();
        Host.Make("Num", item.transform).AddComponent<Text>();
        Host.Make("Back", item.transform);
        Host.Make("Icon", item.transform).AddComponent<Image>();
        Host.Make("Frame", item.transform).AddComponent<Image>();
        Host.Make("Finish", item.transform);
        Host.Make("Progress", item.transform).AddComponent<Slider>();
        item.AddComponent<Main.SuitSpace.SuitItem>();
        item.SetActive(false);
        Model(Host.Make("Player", go.transform));
    }

    /// <summary>
    /// A model to dress: 0 the body (BodyItem over its BodyCloth), 1 what shows while it loads.
    /// </summary>
    static void Model(GameObject model)
    {
        GameObject body = Host.Make("Body", model.transform);
        GameObject part = Host.Make("Part", body.transform);
        part.AddComponent<Image>();
        body.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
        Host.Make("Loading", model.transform);
    }

    /// <summary>
    /// A suit's details (SuitInfomation, added by the list): texts 0 name, 1 type, 2 pieces held,
    /// 4 flavour; buttons 0 award (its badge as child 0), 1 exit, 2 pieces, 3 / 4 previous / next;
    /// children 0 the back, 9 the loading wait, 11 the story; the model (SuitShow).
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitInfoWindow")]
    static void SuitInfoWindow(GameObject go)
    {
        Host.Make("Back", go.transform).AddComponent<Image>();
        foreach (string t in new[] { "Name", "Type", "Pieces", "Note", "Flavor" })
        {
            Host.Make(t, go.transform).AddComponent<Text>();
        }
        GameObject award = Host.Make("Award", go.transform);
        GameObject badge = Host.Make("Badge", award.transform);
        Host.Make("Label", badge.transform).AddComponent<Text>();
        Host.Make("Dot", badge.transform);
        award.AddComponent<Button>();
        Host.Make("Exit", go.transform).AddComponent<Button>();
        Host.Make("Clothes", go.transform).AddComponent<Button>();
        GameObject wait = Host.Make("Wait", go.transform);
        Host.Make("Anim", wait.transform).AddComponent<LoadWaitAnim>().RectWait = wait.transform.Find("Anim").gameObject.AddComponent<Image>();
        Host.Make("Arrows/Left", go.transform).AddComponent<Button>();
        Host.Make("Arrows/Right", go.transform).AddComponent<Button>();
        Host.Make("Story", go.transform).AddComponent<Button>();
        Host.Make("Finish", go.transform).AddComponent<Slider>();
        GameObject model = Host.Make("Model", go.transform);
        Model(model);
        model.AddComponent<SuitShow>();
    }

    /// <summary>
    /// The suit's award (SuitAwardes): 1 exit, 2 the claim button, 3 the skill's name, 4 its text.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitAward")]
    static void SuitAward(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Exit", go.transform).AddComponent<Button>();
        Host.Make("Award/Text", go.transform).AddComponent<Text>();
        go.transform.Find("Award").gameObject.AddComponent<Button>();
        Host.Make("Name", go.transform).AddComponent<Text>();
        Host.Make("Info", go.transform).AddComponent<Text>();
        go.AddComponent<Main.SuitSpace.SuitAwardes>();
    }

    /// <summary>
    /// The pieces of a suit (SuitShowPart, added by the list): the close button and their grid.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitClothesWindows")]
    static void SuitClothesWindows(GameObject go)
    {
        Host.Make("Close", go.transform).AddComponent<Button>();
        Host.Make("Grid", go.transform).AddComponent<GridLayoutGroup>();
    }
}
