using Game.Match;
using Logic.Party;
using Manage;
using UnityEngine;
using UnityEngine.UI;
using View.Party;

/// <summary>
/// The dressing room ("GameCloth"), the workshop ("GameEnchant") and the dress contest ("GameMatch",
/// "GameVoted"). Each scene is built inactive and shown at the end, so the scripts wake with their
/// inspector values set, parents before children.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The body and its camera (UI_Root, kept into a party), the menus of clothing types, the icon
    /// grid and the exit/share bar (PartyTaskInfoExit).
    /// </summary>
    [Scene("GameCloth")]
    static void GameCloth()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        Host.Make("ForeCanvas/Layer", canvas.transform);
        Host.Make("ForeCanvas/Teach", canvas.transform);

        // UI_Root: 0 the camera, 1 the player (its child 3 the cloth effects), the interface.
        GameObject root = Host.Make("UI_Root", canvas.transform);
        GameObject cam = Host.Make("GameCamera", root.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<RapidBlurEffect>();
        cam.AddComponent<PartyScreenshot>();
        GameObject player = Host.Make("Player", root.transform);
        Image back = Host.Make("Back", player.transform).AddComponent<Image>();
        GameObject body = Host.Make("Body", player.transform);
        RectTransform prompt = Host.Make("Prompt", player.transform).AddComponent<RectTransform>();
        GameObject effect = Host.Make("Effect", player.transform);
        PartyPlayerDont dont = root.AddComponent<PartyPlayerDont>();
        Host.Set(dont, "mCamera", cam.GetComponent<Camera>());
        Host.Set(dont, "mPlayerGame", body.GetComponent<RectTransform>());

        // The interface: 0 the exit bar, 1 the fore layer, 2 the suit button and the share view,
        // 3 the clothing menus, 4 the icon grid, 5 the cover panel, then the long-press info, the
        // theme rate and the party's enter button.
        GameObject ui = Host.Make("UI_Interface", root.transform);
        EffectCloth effects = ui.AddComponent<EffectCloth>();
        effects.ECtrans = effect.transform;
        GameObject exit = Host.Make("AllGroundExit", ui.transform);
        Host.Make("Change/Label", exit.transform).AddComponent<Text>();
        exit.transform.Find("Change").gameObject.AddComponent<Button>();
        foreach (string name in new[] { "ExitNoSave", "Exit", "ShareFB", "ShareKK" })
        {
            Host.Make(name, exit.transform).AddComponent<Button>();
        }
        exit.AddComponent<PartyTaskInfoExit>();
        Host.Make("Fore", ui.transform);
        GameObject uiObject = Host.Make("UI_Object", ui.transform);
        Host.Make("Suits", uiObject.transform).AddComponent<Button>();
        GameObject share = Host.Make("ShareBack", uiObject.transform);
        Button shareExit = Host.Make("Exit", share.transform).AddComponent<Button>();
        share.SetActive(false);

        GameObject menu = Host.Make("Menu", ui.transform);
        GameObject level1 = MenuButtons("Level1", menu.transform, "Hair", "Face", "Dress", "Coat", "Shirt", "Trousers", "Socks", "Shoes", "More", "Outfits", "Background", "Perfume", "Underwear");
        level1.AddComponent<MenuLevel1>();
        GameObject level2 = MenuButtons("Level2", menu.transform, "Hats", "Earrings", "Scarves", "Gloves", "Holds", "Belts", "Waist", "Partner", "PetFront", "PetBack");
        level2.AddComponent<MenuLevel2>();
        GameObject level3 = Host.Make("Level3", menu.transform);
        Button bSet = Host.Make("Set", level3.transform).AddComponent<Button>();
        Host.Make("Object_Enter_Button1/Text", level3.transform).AddComponent<Text>();
        level3.transform.Find("Object_Enter_Button1").gameObject.AddComponent<Button>();
        Host.Make("Task_Info/Text", level3.transform).AddComponent<Text>();
        level3.transform.Find("Task_Info").gameObject.AddComponent<Button>();
        level3.AddComponent<_SetFrame.MenuLvSet>().bSet = bSet;
        MenuManage menus = menu.AddComponent<MenuManage>();
        menus.menu_levle1 = level1;
        menus.menu_levle2 = level2;
        menus.menu_Level3 = level3;
        foreach (GameObject level in new[] { level2, level3 })
        {
            Host.Make("Back", level.transform).AddComponent<Button>().onClick.AddListener(menus.Ret_Index);
            level.SetActive(false);
        }

        GameObject icons = Host.Make("Icons", ui.transform);
        IconCell(Host.Make("Grid", icons.transform).AddComponent<NpcManage>().transform);
        Host.Make("Back", icons.transform).AddComponent<Button>().onClick.AddListener(menus.Ret_Index);
        icons.AddComponent<IconManger>();
        GameObject icons2 = Host.Make("Icons2", ui.transform);
        icons2.SetActive(false);
        menus.menu_icon2 = icons2;

        GameObject tag = Host.Make("ClothTag", ui.transform);
        ClothTag clothTag = tag.AddComponent<ClothTag>();
        Host.Set(clothTag, "parent", tag.transform);

        // TitleRate: the theme match rate, its info (animator 0) and rate (animator 1) animations.
        GameObject rate = Host.Make("TitleRate", ui.transform);
        Host.Make("Info", rate.transform).AddComponent<Animator>();
        Host.Make("Rate/Theme", rate.transform).AddComponent<Text>();
        rate.transform.Find("Rate").gameObject.AddComponent<Animator>();
        Title title = rate.AddComponent<Title>();
        title.tit = Host.Make("Value", rate.transform).AddComponent<Text>();
        Button enter = Host.Make("Enter", ui.transform).AddComponent<Button>();
        GameObject friendImage = Host.Make("FriendClothImage", ui.transform);
        friendImage.SetActive(false);

        // The body, drawn from the worn clothes; its parts are made by PartManage.
        body.AddComponent<RectTransform>();
        body.AddComponent<PinchZoom>().UMeffect = effect;
        PartManage manage = body.AddComponent<PartManage>();
        manage.interfaces = ui;
        manage.ui_Root = root;
        manage.title = title;
        manage.FriendClothImage = friendImage;
        manage.FriendSuit = Host.Make("FriendSuit", ui.transform);
        manage.FriendSuitBody = Host.Make("FriendSuitBody", manage.FriendSuit.transform);
        manage.friendpush = Host.Make("FriendPush", ui.transform);
        Host.Set(manage, "m_enter", enter);
        Host.Set(manage, "m_back", back);
        Host.Set(manage, "prompt", prompt);
        shareExit.onClick.AddListener(manage.OcClickShareExit);
        // Going to the party (the dressing room opened for one): is_can_enter_chapter.
        enter.onClick.AddListener(() => manage.onClick(enter));
        ui.AddComponent<Game.Sockets.NetToChapter>();

        // The first change of clothes of a new player (the tutorial's own scripts).
        canvas.AddComponent<FirstChangeCloth>();
        NewChangeCloth first = canvas.AddComponent<NewChangeCloth>();
        first.dress = level1.transform.Find("Dress").GetComponent<Button>();
        first.shoes = level1.transform.Find("Shoes").GetComponent<Button>();
        first.hair = level1.transform.Find("Hair").GetComponent<Button>();
        first.sockets = level1.transform.Find("Socks").GetComponent<Button>();
        first.iconDress = first.dress;
        first.iconShoes = first.shoes;
        first.back = icons.transform.Find("Back").gameObject;
        first.menumag = menus;
        first.menuCloth = menu.transform;
        first.saveExit = exit.transform.Find("Exit").GetComponent<Button>();
        first.exit = exit.transform.Find("ExitNoSave").GetComponent<Button>();
        first.Enter = enter;
        first.unusualEnter = enter;
        first.ui_Root = root;
        first.tielerate = title.GetComponent<Button>();
        canvas.SetActive(true);
    }

    /// <summary>
    /// The workshop: CreatChangeMgr adds the screen of CreatLogic's type (craft, recolour/restyle,
    /// enchant, take apart) to its object, whose children are 0 exit, 1 the action button, 2 the
    /// title, 3 the colour/style switch, 4 the cloth menu, 5 the cost; the screen's panels are made
    /// under "Instantiate".
    /// </summary>
    [Scene("GameEnchant")]
    static void GameEnchant()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        GameObject creat = Host.Make("Creat", canvas.transform);
        Host.Make("Exit", creat.transform).AddComponent<Button>();
        GameObject make = Host.Make("Make", creat.transform);
        make.AddComponent<Image>();
        make.AddComponent<Button>();
        Host.Make("Title", creat.transform).AddComponent<Image>();
        Host.Make("Switch/Image", creat.transform).AddComponent<Image>();
        creat.transform.Find("Switch").gameObject.AddComponent<Button>();

        // The cloth menu: 0 the button that opens it, 1 the menu (kind tabs, the icon grid of
        // twelve cells, the close button).
        GameObject menu = Host.Make("ClothMenu", creat.transform);
        GameObject open = Host.Make("Open", menu.transform);
        GameObject icons = Host.Make("Menu", menu.transform);
        GameObject tabs = Host.Make("Tabs", icons.transform);
        foreach (string kind in new[] { "Hair", "Dress", "Coat", "Shirt", "Trousers", "Socks", "Shoes", "Others" })
        {
            Host.Make(kind, tabs.transform).AddComponent<Button>();
        }
        Host.Set(tabs.AddComponent<ShowClothType>(), "mSelIconRect", Host.Make("Selected", icons.transform).GetComponent<RectTransform>());
        GameObject part = Host.Make("Part", icons.transform);
        Transform grid = Host.Make("Grid", part.transform).AddComponent<NpcManage>().transform;
        for (int i = 0; i < 12; i++)
        {
            IconCell(grid).name = "Cell" + i;
        }
        part.AddComponent<CreatClothPart>();
        CreatIconMgr iconMgr = menu.AddComponent<CreatIconMgr>();
        Host.Set(iconMgr, "mTitalImg", Host.Make("MenuTitle", menu.transform).AddComponent<Image>());
        open.AddComponent<Button>().onClick.AddListener(iconMgr.OpenSelMenu);
        Host.Make("Close", icons.transform).AddComponent<Button>().onClick.AddListener(iconMgr.CloseSelMenu);

        // The cost: 0 the balance, 1 the cost, 2 its icon, 3 the label, 4 the diamonds, 5 the buy
        // buttons.
        GameObject cost = Host.Make("Cost", creat.transform);
        Host.Make("Hold", cost.transform).AddComponent<Text>();
        Host.Make("Cost", cost.transform).AddComponent<Text>();
        Host.Make("Icon", cost.transform).AddComponent<Image>();
        Host.Make("Label", cost.transform).AddComponent<Text>();
        Host.Make("Diamond/Num", cost.transform).AddComponent<Text>();
        Host.Make("Buy", cost.transform);
        cost.AddComponent<Button>();
        cost.AddComponent<ShowCostMoney>();

        // Up to six materials of the recipe: name, held/needed and the icon that buys more.
        GameObject materials = Host.Make("Materials", creat.transform);
        for (int i = 0; i < 6; i++)
        {
            GameObject m = Host.Make("Materia" + i, materials.transform);
            Host.Make("Name", m.transform).AddComponent<Text>();
            Host.Make("Num", m.transform).AddComponent<Text>();
            Host.Make("Icon", m.transform).AddComponent<RawImage>().gameObject.AddComponent<Button>();
            Host.Set(m.AddComponent<ShowCostMateril>(), "nShowId", i);
        }

        // The chosen cloth: four layers, its name, and the partner's stand (child 5).
        GameObject show = Host.Make("ShowCloth", creat.transform);
        foreach (string layer in new[] { "Base", "Master", "Annex", "Annex2" })
        {
            GameObject l = Host.Make(layer, show.transform);
            l.AddComponent<Canvas>();
            l.AddComponent<Image>();
        }
        Host.Make("Name", show.transform).AddComponent<Text>();
        Host.Make("Stand/Image0", show.transform).AddComponent<Image>();
        Host.Make("Stand/Image1", show.transform).AddComponent<Image>();
        show.AddComponent<ShowClothBody>();

        GameObject fore = Host.Make("Fore", canvas.transform);
        CreatChangeMgr mgr = creat.AddComponent<CreatChangeMgr>();
        Host.Set(mgr, "mTransParent", Host.Make("Instantiate", canvas.transform).transform);
        Host.Set(mgr, "mGameFore", fore);
        canvas.SetActive(true);
        // the menu's CreatClothPart wakes with the scene (the blueprint reply fills it), then the menu is closed
        icons.SetActive(false);

        // the workshop's tutorial: the cloth menu, its first cloth, the menu's close, the action
        TeachEchantTask teach = new GameObject("GameEnchantTeachObject").AddComponent<TeachEchantTask>();
        teach.DMenum = teach.LBKenum = teach.ZWEenum = open.GetComponent<Button>();
        teach.DMpart = teach.LBKpart = teach.ZWEpart = grid.GetChild(0).Find("Frame").GetComponent<Button>();
        teach.showDown = icons.transform.Find("Close").GetComponent<Button>();
        teach.Done = make.GetComponent<Button>();
    }

    /// <summary>
    /// The contest hub: the player's entry on its model (SuitShowBoby), votes, pushes and crown
    /// coins (_MatchChangePair); the friends' and ranking list (_MatchChangeFreinds) and the contest
    /// shop (_MatchExchange) open over it.
    /// </summary>
    [Scene("GameMatch")]
    static void GameMatch()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        ContestModel("SuitShowBoby", canvas.transform);
        ContestModel("SuitShowBoby (1)", canvas.transform);
        GameObject wait = Host.Make("LoadWait", canvas.transform);
        Host.Make("Back", wait.transform);
        WaitAnim(Host.Make("Anim1", wait.transform));
        WaitAnim(Host.Make("Anim2", wait.transform));
        wait.SetActive(false);

        GameObject pair = Host.Make("_MatchChangePair", canvas.transform);
        foreach (string b in new[] { "ChangeClothes", "TheJudges", "SupportFriends", "Exit", "ResetChangeClothes", "PartBig", "_MatchRank", "ExchangeReward", "MatchCoinIcon" })
        {
            Host.Make(b, pair.transform).AddComponent<Button>();
        }
        pair.transform.Find("ResetChangeClothes").gameObject.AddComponent<Image>();
        pair.transform.Find("PartBig").gameObject.AddComponent<Image>();
        Host.Make("PartSmall", pair.transform).AddComponent<Button>().gameObject.SetActive(false);
        GameObject crystal = Host.Make("Crystal", pair.transform);
        crystal.AddComponent<Image>();
        for (int i = 0; i < 3; i++)
        {
            Host.Make("Crystal" + i, crystal.transform);
        }
        Host.Make("MatchChangeBg", pair.transform);
        Host.Make("MatchingShow/ChangePushTex1", pair.transform).AddComponent<Text>();
        Host.Make("MatchCoin/MatchCoinTex", pair.transform).AddComponent<Text>();
        Host.Make("FreeChange", pair.transform).AddComponent<Image>();
        Host.Make("BallotNumTex", pair.transform).AddComponent<Text>();
        Host.Make("Scrollbar", pair.transform).AddComponent<Image>();
        // Buying pushes (_MatchCrystal), opened by the crystals.
        GameObject buy = Host.Make("MatchCrystal", pair.transform);
        Button buyButton = Host.Make("MatchCrystalBuy", buy.transform).AddComponent<Button>();
        Button buyExit = Host.Make("MatchCrystalExit", buy.transform).AddComponent<Button>();
        _MatchCrystal crystals = buy.AddComponent<_MatchCrystal>();
        buyButton.onClick.AddListener(crystals.MatchCrystalBuy);
        buyExit.onClick.AddListener(crystals.Exit);
        buy.SetActive(false);
        crystal.AddComponent<Button>().onClick.AddListener(() => buy.SetActive(true));
        pair.AddComponent<_MatchChangePair>();

        // Friends' entries and the ranking: the player's own ticket, the rows, the chosen entry's
        // clothes, the vote.
        GameObject friends = Host.Make("_MatchChangeFreinds", canvas.transform);
        foreach (string b in new[] { "Exit", "ChangeMatchFreinds" })
        {
            Host.Make(b, friends.transform).AddComponent<Button>();
        }
        Host.Make("MatchClothCheck", friends.transform).AddComponent<Image>().gameObject.AddComponent<Button>();
        Host.Make("RankTicketSelect/Text", friends.transform).AddComponent<Text>();
        Host.Make("Vote/ChangePushImg", friends.transform).AddComponent<Image>();
        Host.Make("RankFreindsTitle", friends.transform).AddComponent<Image>();
        Host.Make("PartClothName", friends.transform).AddComponent<Text>();
        GameObject rows = Host.Make("FreindsListArray/FreindsList", friends.transform);
        GameObject self = Host.Make("_RankTicketSelf", friends.transform);
        self.AddComponent<Image>();
        self.AddComponent<Button>();
        foreach (string t in new[] { "Nick", "Votes", "Rank" })
        {
            Host.Make(t, self.transform).AddComponent<Text>();
        }
        Host.Make("ChangeMatchSelfNo", friends.transform).SetActive(false);
        LotteryCell(Host.Make("ClothList/Scroll/Grid", friends.transform).AddComponent<NpcManage>().transform);
        friends.AddComponent<_MatchChangeFreinds>().FreindsList = rows;
        friends.SetActive(false);

        // The contest shop: 0 the kinds, the goods, the exchange button (0 / 3) and the chosen
        // one's view (0 / 7); 1 / 1 the crown coins; 2 exit.
        GameObject shop = Host.Make("_MatchExchange", canvas.transform);
        GameObject panel = Host.Make("Panel", shop.transform);
        GameObject kinds = Host.Make("Kind_view", panel.transform);
        kinds.AddComponent<VerticalLayoutGroup>();
        foreach (string k in new[] { "Hair", "Dress", "Coat", "Shirt", "Trousers", "Socks", "Shoes", "Others", "Materials" })
        {
            Host.Make(k, kinds.transform).AddComponent<Button>();
        }
        LotteryCell(Host.Make("ClothScroll/Colth_View", panel.transform).AddComponent<NpcManage>().transform);
        Host.Make("MateriaScroll/Materia_View", panel.transform).AddComponent<NpcManage>();
        Host.Make("Exchange", panel.transform).AddComponent<Button>();
        Host.Make("Line1", panel.transform);
        Host.Make("Line2", panel.transform);
        Host.Make("Line3", panel.transform);
        Host.Make("ExchangeBody", panel.transform);
        GameObject coin = Host.Make("Coin", shop.transform);
        Host.Make("MatchCoinIcon", coin.transform).AddComponent<Button>();
        Host.Make("MatchCoinTex", coin.transform).AddComponent<Text>();
        Host.Make("Exit", shop.transform).AddComponent<Button>();
        shop.AddComponent<_MatchExchange>();
        shop.SetActive(false);
        canvas.SetActive(true);
    }

    /// <summary>
    /// Judging: two entries on their models, a vote for one of them, the tickets left.
    /// </summary>
    [Scene("GameVoted")]
    static void GameVoted()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        ContestModel("SuitShowBoby (1)", canvas.transform);
        ContestModel("SuitShowBoby (2)", canvas.transform);
        GameObject push = Host.Make("_MatchChangePush", canvas.transform);
        Host.Make("ChangeFriendsVoted", push.transform).AddComponent<Button>();
        Host.Make("ChangePush1/Image", push.transform).AddComponent<Image>();
        push.transform.Find("ChangePush1").gameObject.AddComponent<Button>();
        Host.Make("ChangePush2/Image", push.transform).AddComponent<Image>();
        push.transform.Find("ChangePush2").gameObject.AddComponent<Button>();
        Host.Make("Exit", push.transform).AddComponent<Button>();
        Host.Make("RankTicketSurplus", push.transform).AddComponent<Text>();
        WaitAnim(Host.Make("Wait1/Anim", push.transform));
        WaitAnim(Host.Make("Wait2/Anim", push.transform));
        for (int i = 1; i <= 2; i++)
        {
            GameObject select = Host.Make("RankTicketSelect" + i, push.transform);
            Host.Make("ChangePushRicket" + i, select.transform).AddComponent<Text>();
            Host.Make("Won", select.transform);
            Host.Make("PushRicketSelect" + i, push.transform).AddComponent<Image>();
            Host.Make("ChangePushTex" + i, push.transform).AddComponent<Text>();
        }
        push.AddComponent<_MatchChangePush>();
        canvas.SetActive(true);
    }

    /// <summary>
    /// A dressed model (DancePvp): 0 the body, 1 what shows while the clothes load.
    /// </summary>
    static void ContestModel(string name, Transform parent)
    {
        GameObject model = Host.Make(name, parent);
        GameObject body = Host.Make("Body", model.transform);
        GameObject part = Host.Make("Part", body.transform);
        part.AddComponent<Image>();
        body.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
        Host.Make("Loading", model.transform);
        model.AddComponent<DancePvp>();
    }

    static void WaitAnim(GameObject go)
    {
        go.AddComponent<LoadWaitAnim>().RectWait = go.AddComponent<Image>();
    }

    /// <summary>
    /// A cloth cell of the contest lists (LotteryIconItem): 0 icon, 1 frame, 2 choose button,
    /// 3 name, 4 the chosen mark, 5 worn mark, 6 stars, 7 star, 8 / 1 the price.
    /// </summary>
    static void LotteryCell(Transform grid)
    {
        GameObject cell = Host.Make("Cell", grid);
        Lottery.LotteryIconItem item = cell.AddComponent<Lottery.LotteryIconItem>();
        item.iconImage = Host.Make("Icon", cell.transform).AddComponent<Image>();
        item.iconFrame = Host.Make("Frame", cell.transform).AddComponent<Image>();
        Host.Make("Choose", cell.transform).AddComponent<Button>();
        item.nameText = Host.Make("Name", cell.transform).AddComponent<Text>();
        Host.Make("Chosen", cell.transform).SetActive(false);
        item.wearImage = Host.Make("Worn", cell.transform).AddComponent<Image>();
        item.rarityTran = Host.Make("Stars", cell.transform).transform;
        item.rarityGo = Host.Make("Star", cell.transform);
        item.rarityGo.SetActive(false);
        Host.Make("Price/Icon", cell.transform);
        Host.Make("Price/Num", cell.transform).AddComponent<Text>();
        item.selectNum = Host.Make("Select", cell.transform).AddComponent<Text>();
        item.CanUsingNum = Host.Make("Owned", cell.transform).AddComponent<Text>();
        cell.SetActive(false);
    }

    /// <summary>
    /// A menu of buttons in order, each with its "new" badge as child 0.
    /// </summary>
    static GameObject MenuButtons(string name, Transform parent, params string[] buttons)
    {
        GameObject level = Host.Make(name, parent);
        foreach (string b in buttons)
        {
            GameObject button = Host.Make(b, level.transform);
            Host.Make("New", button.transform).SetActive(false);
            button.AddComponent<Button>();
        }
        return level;
    }

    /// <summary>
    /// The icon cell an NpcManage copies (IconView): 0 icon, 1 frame (the button), 2 name, 3 worn
    /// mark, 4 stars, 5 star, 6 enchanted / new mark, 7 count.
    /// </summary>
    public static IconView IconCell(Transform grid)
    {
        GameObject cell = Host.Make("Cell", grid);
        IconView view = cell.AddComponent<IconView>();
        view.iconImage = Host.Make("Icon", cell.transform).AddComponent<Image>();
        view.iconFrame = Host.Make("Frame", cell.transform).AddComponent<Image>();
        view.iconFrame.gameObject.AddComponent<Button>();
        view.iconFrame.gameObject.AddComponent<IconOnPress>();
        view.nameText = Host.Make("Name", cell.transform).AddComponent<Text>();
        view.wearImage = Host.Make("Worn", cell.transform).AddComponent<Image>();
        view.rarityTran = Host.Make("Stars", cell.transform).transform;
        view.rarityGo = Host.Make("Star", cell.transform);
        view.rarityGo.SetActive(false);
        Host.Make("Mark", cell.transform).AddComponent<Image>().gameObject.SetActive(false);
        Host.Make("Count/Num", cell.transform).AddComponent<Text>();
        cell.transform.Find("Count").gameObject.SetActive(false);
        cell.SetActive(false);
        return view;
    }
}
