using Game.Award;
using Npc.Favor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// NPC relations: the intel and NPC panel of the hub's button 8 (Gen_Plane), the NPC
/// list, an NPC's page, its favor levels, the intel investigation and its award, the trade offer
/// and the favor popup.
/// </summary>
public static partial class Prefabs
{
    static T Add<T>(string path, Transform parent) where T : Component
    {
        return Host.Make(path, parent).AddComponent<T>();
    }

    static Sprite[] Sprites(int n)
    {
        Sprite[] sprites = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            sprites[i] = Resources.Load<Sprite>("UI/UIPartyMain/Npc/Packer_" + i);
        }
        return sprites;
    }

    /// <summary>
    /// Hub button 8: 0 the tabs (PartySelect: NPC list first, intel, dances), 1 the backdrop (0 and
    /// 1 hide while an NPC's favor levels show), 2 the exit button (NpcCount hides it while an NPC's
    /// page is open), 3 the intel list with its info panel; the NPC list and pages open after them.
    /// </summary>
    [Prefab("Prefab/MainMenu/Gen_Plane")]
    static void Gen_Plane(GameObject go)
    {
        GameObject tabs = Host.Make("Gen_Tab", go.transform);
        Image npcTab = Add<Image>("Gen_Npc_Btn", tabs.transform);
        Image genTab = Add<Image>("Gen_Gen_Btn", tabs.transform);
        Image danceTab = Add<Image>("Gen_Dance_Btn", tabs.transform);
        foreach (Image tab in new[] { npcTab, genTab, danceTab })
        {
            tab.gameObject.AddComponent<Button>();
        }
        Host.Make("Gen_Back", go.transform);
        Button exit = Add<Button>("Gen_Exit_Btn", go.transform);
        GameObject genPlane = Host.Make("Gen_Info_Plane", go.transform);
        PlayerGenList list = Add<PlayerGenList>("Gen_List", genPlane.transform);
        Host.Set(list, "pglPrefab", Resources.Load<GameObject>("Prefab/MainMenu/Gen_Item"));
        // info texts in order: name, (goods), (price), type, rarity, content, count; then the sort tabs
        GameObject info = Host.Make("Gen_Info", genPlane.transform);
        foreach (string t in new[] { "Name", "Goods", "Price", "Type", "Rarity", "Content", "Count" })
        {
            Add<Text>(t, info.transform);
        }
        Button byType = Add<Button>("Sort_Type", info.transform);
        Button byRate = Add<Button>("Sort_Rate", info.transform);
        PartyMainGInf inf = info.AddComponent<PartyMainGInf>();
        Host.Set(inf, "GenThis", go);
        inf.color = new Color32[] { new Color32(255, 255, 255, 255), new Color32(120, 200, 120, 255), new Color32(90, 150, 255, 255), new Color32(200, 120, 255, 255) };
        GameObject none = Host.Make("Gen_Nor", genPlane.transform);

        SendMessageGen gens = go.AddComponent<SendMessageGen>();
        Host.Set(gens, "pglGenList", list);
        Host.Set(gens, "pglGenInf", inf);
        Host.Set(gens, "Gen_Nor", none);
        PartySelect select = tabs.AddComponent<PartySelect>();
        Host.Set(select, "psGen", npcTab);
        Host.Set(select, "psNpc", genTab);
        Host.Set(select, "psDance", danceTab);
        Host.Set(select, "psGenObj", genPlane);
        Host.Set(select, "psSpr", Sprites(2));

        // the inspector's click lists
        exit.onClick.AddListener(inf.GenExit);
        byType.onClick.AddListener(gens.OnSortType);
        byType.onClick.AddListener(inf.OnImageType);
        byRate.onClick.AddListener(gens.OnSortRate);
        byRate.onClick.AddListener(inf.OnImageRata);
    }

    /// <summary>
    /// One owned intel in the list: rarity frame, icon, count; clicking shows it in the info panel.
    /// </summary>
    [Prefab("Prefab/MainMenu/Gen_Item")]
    static void Gen_Item(GameObject go)
    {
        go.AddComponent<Image>();
        PlayerGen gen = go.AddComponent<PlayerGen>();
        Host.Set(gen, "pgIcon", Add<Image>("Icon", go.transform));
        Host.Set(gen, "pgNum", Add<Text>("Num", go.transform));
        Host.Set(gen, "pgBtn", go.AddComponent<Button>());
    }

    /// <summary>
    /// The dances tab (DanceItemController: a Dance_Container, blank, a section of DanceSection.csv
    /// under child 0, with a Dance_Item for ids 1-24; DanceListController opens a tapped dance).
    /// </summary>
    [Prefab("Prefab/MainMenu/Dance_List")]
    static void Dance_List(GameObject go)
    {
        go.AddComponent<ScrollRect>().content = (RectTransform)Host.Make("Content", go.transform).transform;
        go.AddComponent<DanceGame.DanceListController>();
        go.AddComponent<DanceItemController>();
    }

    /// <summary>
    /// A dance of the tab (DanceItem): Dance_Back, the button, with its icon; Text, its name.
    /// </summary>
    [Prefab("Prefab/MainMenu/Dance_Item")]
    static void Dance_Item(GameObject go)
    {
        Btn("Dance_Back", go.transform);
        Img("Dance_Back/iCon", go.transform);
        Add<Text>("Text", go.transform);
        go.AddComponent<DanceItem>();
    }

    /// <summary>
    /// A tapped dance (DanceInf): Button closes it, Title / 0 its name, Dance_Main/Point_Infomation
    /// (PointInf: the ten points, those of the dance marked right, lines between them).
    /// </summary>
    [Prefab("Prefab/MainMenu/Dance_Infomation")]
    static void Dance_Infomation(GameObject go)
    {
        Add<Button>("Button", go.transform);
        Add<Text>("Title/Text", go.transform);
        GameObject points = Host.Make("Dance_Main/Point_Infomation", go.transform);
        points.AddComponent<OldLineController>();
        points.AddComponent<PointInf>();
        go.AddComponent<DanceInf>();
    }

    /// <summary>
    /// The NPC list (NpcCount): 0 the sort tabs, 1 the grid of cells, 2 "Met: n/m", 3 the favor
    /// button's frame, 4 the met-only switch with its text.
    /// </summary>
    [Prefab("Prefab/MainMenu/Npc_List")]
    static void Npc_List(GameObject go)
    {
        GameObject sort = Host.Make("Npc_Sort", go.transform);
        foreach (string t in new[] { "Sort_Favor", "Sort_Family", "Sort_Level" })
        {
            Add<Button>(t, sort.transform);
        }
        UguiButtonChange change = sort.AddComponent<UguiButtonChange>();
        NpcManage grid = Add<NpcManage>("Npc_Grid", go.transform);
        NpcCell(Host.Make("Npc_Item", grid.transform));
        Text met = Add<Text>("Npc_Met", go.transform);
        Host.Make("Npc_Frame", go.transform);
        Button have = Add<Button>("Npc_Have", go.transform);
        Add<Text>("Text", have.transform);

        NpcCount count = go.AddComponent<NpcCount>();
        Host.Set(count, "m_NpcManage", grid);
        Host.Set(count, "m_sort", change);
        Host.Set(count, "m_Npc_Tex", met);
        have.onClick.AddListener(count.OnClickHave);
    }

    /// <summary>
    /// A cell: portrait (with its frame) and ten stars, family name and faction, the button to the
    /// NPC's page.
    /// </summary>
    static void NpcCell(GameObject go)
    {
        Image frame = Add<Image>("Frame", go.transform);
        Image[] pics = new Image[11];
        pics[0] = Add<Image>("Pic", frame.transform);
        for (int i = 1; i < 11; i++)
        {
            pics[i] = Add<Image>("Stars/Star" + i, go.transform);
        }
        Text[] texts = { Add<Text>("Name", go.transform), Add<Text>("Faction", go.transform) };
        Button button = Add<Button>("Npc_Btn", go.transform);
        button.gameObject.AddComponent<Image>();
        NpcFavor cell = go.AddComponent<NpcFavor>();
        Host.Set(cell, "m_Infomation", texts);
        Host.Set(cell, "m_Npc_Pic_Favor", pics);
        Host.Set(cell, "b_Npc_Display", button);
    }

    /// <summary>
    /// An NPC's page (NpcDisplay). Buttons by order: 0 the zoomed picture (back), 1 exit, 2 zoom,
    /// 3 favor levels; texts by order: 1/2 likes, 4/5 natures, 7 name, 8 faction, 9 story (0, 3, 6
    /// labels). Child 4 is the "no favor reward" tip. The intel part (NPCIntelligence) hides the
    /// likes and natures (Npc_Hobby_Nature) and the three camps until they are investigated.
    /// </summary>
    [Prefab("Prefab/MainMenu/Npc_Infomation")]
    static void Npc_Infomation(GameObject go)
    {
        Button zoomed = Add<Button>("Pic", go.transform);
        Image pic = zoomed.gameObject.AddComponent<Image>();
        Add<Image>("Head", pic.transform);
        Add<Button>("Exit", go.transform);
        Add<Button>("Zoom", go.transform);
        Add<Button>("Reward", go.transform).gameObject.AddComponent<Image>();
        Host.Make("Reward_Tip", go.transform).SetActive(false);
        GameObject back = Host.Make("Background", go.transform);
        GameObject info = Host.Make("Infomation", go.transform);

        GameObject hobby = Host.Make("Npc_Hobby_Nature", info.transform);
        Text[] texts = new Text[10];
        string[] names = { "Hobby_Title", "Hobby1", "Hobby2", "Nature_Title", "Nature1", "Nature2", "Name_Title", "Name", "Faction", "Story" };
        for (int i = 0; i < 10; i++)
        {
            texts[i] = Add<Text>(names[i], i < 6 ? hobby.transform : info.transform);
        }
        GameObject[] frames = { Host.Make("Frame_Small", info.transform), Host.Make("Frame_Big", info.transform), Host.Make("Frame_Button", info.transform) };
        Add<Text>("Text", frames[0].transform);
        frames[2].AddComponent<Image>();
        GameObject[] stars = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            stars[i] = Host.Make("Stars/Star" + i, info.transform);
        }
        // intel: the hobby/nature button beside the camps, the survey (award list) button
        Host.Make("Npc_Hobby_Nature_Button", info.transform);
        Add<Button>("Survey", info.transform);
        GameObject camp = Host.Make("Npc_Camp", info.transform);
        Image[] zhenying = new Image[3];
        GameObject[] camps = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Add<Button>("Npc_Camp" + (i + 1), camp.transform);
            zhenying[i] = Add<Image>("Zhenying" + (i + 1), camp.transform);
            camps[i] = zhenying[i].gameObject;
        }
        NPCIntelligence intel = camp.AddComponent<NPCIntelligence>();
        Host.Set(intel, "npc_Camp", camps);
        Host.Set(intel, "npc_Hobby_Nature", new[] { hobby });
        // what the NPC says of the player
        GameObject mother = Host.Make("Mother", info.transform);
        mother.AddComponent<Button>();
        GameObject opinion = Host.Make("Opinion", mother.transform);
        Add<Text>("Text", opinion.transform);
        Host.Make("Dialog", opinion.transform);
        opinion.SetActive(false);
        mother.AddComponent<NpcOpinion>();

        go.AddComponent<SpritePackerAtla>().Packer = Sprites(4);
        NpcDisplay display = go.AddComponent<NpcDisplay>();
        Host.Set(display, "m_Pic", pic);
        Host.Set(display, "game_frame", frames);
        Host.Set(display, "Zhenying", zhenying);
        display.m_Favor = stars;
        display.m_Background = back;
        display.m_Infomation = info;
    }

    /// <summary>
    /// Favor levels of an NPC (NpcCheck): 0-8 the levels 2-10 (NpcFavorCheck: back, text, name,
    /// reached mark), 9 the cover over levels not reached, 10 "Next level in n favor", 14 close.
    /// </summary>
    [Prefab("Prefab/MainMenu/Npc_Favor_Reward")]
    static void Npc_Favor_Reward(GameObject go)
    {
        for (int i = 0; i < 9; i++)
        {
            GameObject row = Host.Make("Level" + (i + 2), go.transform);
            Host.Make("Back", row.transform);
            Add<Text>("Check", row.transform);
            Add<Text>("Name", row.transform);
            Host.Make("Finish", row.transform);
            row.AddComponent<NpcFavorCheck>();
        }
        GameObject cover = Host.Make("Foreground", go.transform);
        Text exp = Add<Text>("Exp", go.transform);
        Host.Make("Title", go.transform);
        Host.Make("Frame", go.transform);
        Host.Make("Back", go.transform);
        Button close = Add<Button>("Close", go.transform);
        NpcCheck check = go.AddComponent<NpcCheck>();
        Host.Set(check, "r_Foreground", cover.GetComponent<RectTransform>());
        Host.Set(check, "t_Exp_Check", exp);
        close.onClick.AddListener(check.OnClickCheck);
    }

    /// <summary>
    /// Investigating one intel (NpcInvestigate): the cost (gens and coins) under
    /// BackGround/ChangeForeGen, 1 the NPCs who like a chosen gen (slots 3-6), "Image" the blur.
    /// </summary>
    [Prefab("Prefab/MainMenu/Npc_Investigate")]
    static void Npc_Investigate(GameObject go)
    {
        GameObject back = Host.Make("BackGround", go.transform);
        Add<Button>("ButtonClose", back.transform);
        Add<Button>("ButtonInvestigate", back.transform);
        Host.Make("ChangeForeGen", back.transform);
        HelpList(Host.Make("NpcHelp", go.transform));
        Host.Make("Image", go.transform);
        go.AddComponent<NpcInvestigate>();
    }

    /// <summary>
    /// NPCs who like a gen: 1 the mark under the chosen gen, 3-6 portraits with first names.
    /// </summary>
    static void HelpList(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Select", go.transform);
        Host.Make("Title", go.transform);
        for (int i = 0; i < 4; i++)
        {
            Image npc = Add<Image>("Npc" + i, go.transform);
            Add<Text>("Name", npc.transform);
        }
        go.SetActive(false);
    }

    /// <summary>
    /// A gen a cost asks for: 0 frame/icon/"rarity type intel", 1 "xN", 2 the shortage mark.
    /// </summary>
    [Prefab("Prefab/Shop/ChangeGenItem")]
    static void ChangeGenItem(GameObject go)
    {
        GameObject icon = Host.Make("Icon", go.transform);
        Add<RawImage>("Frame", icon.transform);
        Add<RawImage>("Gen", icon.transform);
        Add<Text>("Name", icon.transform);
        Add<Text>("Num/Text", go.transform);
        Host.Make("Short", go.transform);
    }

    /// <summary>
    /// The coins a cost asks for, with the shortage mark.
    /// </summary>
    [Prefab("Prefab/Shop/GoldItem")]
    static void GoldItem(GameObject go)
    {
        Add<Text>("MateriaItem/MateriaText", go.transform);
        Host.Make("Image", go.transform);
    }

    /// <summary>
    /// Awards of investigating every NPC (NpcReward): the list of NPCs and their awards, and the
    /// award of the NPC shown (a skill's text or a cloth's icon).
    /// </summary>
    [Prefab("Prefab/MainMenu/Npc_SurveyReward")]
    static void Npc_SurveyReward(GameObject go)
    {
        GameObject reward = Host.Make("BackGround/Reward", go.transform);
        GameObject skill = Host.Make("Skill", reward.transform);
        Add<Text>("Text", skill.transform);
        skill.SetActive(false);
        GameObject cloth = Host.Make("Cloth", reward.transform);
        Icon(Host.Make("Icon", cloth.transform));
        cloth.SetActive(false);
        Add<Button>("BackGround/ButtonDefine", go.transform);
        GameObject grid = Host.Make("Npc_SurveyRewardPanel/RewardGridContent", go.transform);
        GameObject cell = Host.Make("Cell", grid.transform);
        Add<Text>("Npc", cell.transform);
        Add<Text>("Award", cell.transform);
        grid.AddComponent<ScrollViewFormLoader>();
        go.AddComponent<NpcReward>();
    }

    /// <summary>
    /// A cloth icon (IconView): frame, picture, name, stars.
    /// </summary>
    static void Icon(GameObject go)
    {
        IconView view = go.AddComponent<IconView>();
        view.iconFrame = go.AddComponent<Image>();
        view.iconImage = Add<Image>("Image", go.transform);
        view.nameText = Add<Text>("Name", go.transform);
        view.rarityTran = Host.Make("Stars", go.transform).transform;
        view.rarityGo = Resources.Load<GameObject>("Prefab/MainMenu/Star");
    }

    [Prefab("Prefab/MainMenu/Star")]
    static void Star(GameObject go)
    {
        go.AddComponent<Image>();
    }

    /// <summary>
    /// Favor gained (NpcFavorUp): texts name, next level, level reached, "Favor +n"; the bar, ten
    /// stars, the confirm button (first press skips the bar, the next closes).
    /// </summary>
    [Prefab("Prefab/Award/Npc_Favor")]
    static void Npc_Favor(GameObject go)
    {
        foreach (string t in new[] { "Name", "Next", "Level", "Add" })
        {
            Add<Text>(t, go.transform);
        }
        NpcFavorUp up = go.AddComponent<NpcFavorUp>();
        up.pic = Add<Image>("Pic", go.transform);
        Host.Set(up, "exp_bar", Add<Image>("Bar", go.transform));
        up.star = new NpcFavorStar[10];
        for (int i = 0; i < 10; i++)
        {
            up.star[i] = Add<NpcFavorStar>("Stars/Star" + i, go.transform);
            GameObject effect = Host.Make("Effect", up.star[i].transform);
            effect.SetActive(false);
            Host.Set(up.star[i], "e_effect_star", effect);
        }
        Button confirm = Add<Button>("Confirm", go.transform);
        up.su_Confirm = confirm.gameObject;
        confirm.onClick.AddListener(up.OnDisEnable);
    }

    /// <summary>
    /// The trade offer (ChangeUIForm): 0 the panel (1 close, 2 trade, 3 the NPC with the favor it
    /// gives, 4 the gens asked, 5 the items given), 1 the NPCs who like a chosen gen, 2 the backdrop
    /// that closes it.
    /// </summary>
    [Prefab("Prefab/MainMenu/ChangeClothUIForm")]
    static void ChangeClothUIForm(GameObject go)
    {
        GameObject panel = Host.Make("Panel", go.transform);
        Host.Make("Title", panel.transform);
        Add<Button>("Close", panel.transform);
        Add<Button>("Change", panel.transform);
        GameObject npc = Host.Make("Npc", panel.transform);
        Host.Make("Back", npc.transform);
        Host.Make("Frame", npc.transform);
        Add<Text>("Favor", npc.transform);
        Add<Image>("Pic", npc.transform);
        Host.Make("Gens", panel.transform);
        Host.Make("Items", panel.transform);
        HelpList(Host.Make("NpcHelp", go.transform));
        Add<Button>("Backdrop", go.transform);
    }

    /// <summary>
    /// An item a trade gives (SuitClothIcon, added by ChangeUIForm): images root, icon, frame, back,
    /// "not owned" mark, selection; texts name and count.
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitIconItem")]
    static void SuitIconItem(GameObject go)
    {
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        foreach (string i in new[] { "Icon", "Frame", "Back", "Dang", "Select" })
        {
            Add<Image>(i, go.transform);
        }
        Add<Text>("Name", go.transform);
        Add<Text>("Num", go.transform);
    }
}
