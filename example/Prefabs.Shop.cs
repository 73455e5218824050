using Game.Manage;
using Game.Sockets;
using Game.UIView.Dances;
using Game.UIView.Shop;
using Lottery;
using Game.Award;
using Main.SuitSpace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs of the shops, the mall, the paid packs and the lottery.
/// </summary>
public static partial class Prefabs
{
    static Button Btn(string path, Transform parent)
    {
        return Host.Make(path, parent).AddComponent<Button>();
    }

    static Text Txt(string path, Transform parent)
    {
        return Host.Make(path, parent).AddComponent<Text>();
    }

    /// <summary>
    /// A button with its label under it (the label is what GetComponentsInChildren finds).
    /// </summary>
    static Button LabelBtn(string path, Transform parent)
    {
        Button b = Btn(path, parent);
        Txt("Text", b.transform);
        return b;
    }

    /// <summary>
    /// The shop hub: buttons 0-3 the shopkeepers Yann, Lisette, Jean, Zoe, then exit; child 4 the
    /// choice dialog (its back at 1/1, the talking NPC, three options Option1-3 under child 3);
    /// FirstOpenShop, the shopkeepers' tutorial.
    /// </summary>
    [Prefab("Prefab/MainMenu/Shop")]
    static void Shop(GameObject go)
    {
        foreach (string npc in new[] { "Yann", "Lisette", "Jean", "Zoe" })
        {
            Host.Make("Portrait", Btn(npc, go.transform).transform).AddComponent<Image>();
        }
        GameObject select = Host.Make("Select", go.transform);
        Host.Make("Mask", select.transform);
        GameObject dialog = Host.Make("Dialog", select.transform);
        Host.Make("Name", dialog.transform);
        Host.Make("Back", dialog.transform);
        PartyDialogPlayer player = dialog.AddComponent<PartyDialogPlayer>();
        Host.Set(player, "dialog_player", Host.Make("Stand", dialog.transform).AddComponent<Image>());
        Host.Set(player, "dialog_player_facial", Host.Make("Stand/Face", dialog.transform).AddComponent<Image>());
        Host.Set(player, "dialog_player_name", Txt("Name/Text", dialog.transform));
        GameObject talk = Host.Make("Talk", select.transform);
        TalkWord word = talk.AddComponent<TalkWord>();
        word.NpcWord = Txt("Word", talk.transform);
        word.WordNext = Host.Make("Next", talk.transform);
        word.Wordword = Btn("Page", talk.transform);
        GameObject options = Host.Make("Options", select.transform);
        for (int i = 1; i <= 3; i++)
        {
            LabelBtn("Option" + i, options.transform);
        }
        Btn("Exit", go.transform);
        go.AddComponent<PartyMainShop>();
        go.AddComponent<FirstOpenShop>();
    }

    [Prefab("Prefab/System/ShopSystem")]
    static void ShopSystem(GameObject go)
    {
        go.AddComponent<ShopManage>();
    }

    /// <summary>
    /// The goods panel: child 0 with the exit button first, the goods grid and at 4 the shop's text.
    /// (The talk screens' scripts ShopManage removes are not on it.)
    /// </summary>
    [Prefab("Prefab/Talk/Shop_Goods")]
    static void ShopGoods(GameObject go)
    {
        GameObject panel = Host.Make("Panel", go.transform);
        Btn("Exit", panel.transform);
        Host.Make("Title", panel.transform);
        Host.Make("Back", panel.transform);
        Host.Make("Goods", panel.transform).AddComponent<GridLayoutGroup>();
        Txt("Info", panel.transform);
    }

    /// <summary>
    /// The shop's top bar: 0 its name, 1 the paid refresh (price at 2), 2/1 the countdown, 4 the
    /// refresh info, 5 coins, 6 diamonds.
    /// </summary>
    [Prefab("Prefab/Shop/Shop_Time")]
    static void ShopTime(GameObject go)
    {
        Txt("Name", go.transform);
        Button refresh = Btn("Refresh", go.transform);
        Host.Make("Back", refresh.transform);
        Host.Make("Icon", refresh.transform);
        Txt("Price", refresh.transform);
        GameObject timer = Host.Make("Timer", go.transform);
        Host.Make("Icon", timer.transform);
        Txt("Time", timer.transform);
        Host.Make("Back", go.transform);
        Btn("Info", go.transform);
        LabelBtn("Coin", go.transform);
        LabelBtn("Diamond", go.transform);
    }

    /// <summary>
    /// The shop's refresh info (ShopTimeRefresh opens it): 3 its text, 5 close.
    /// </summary>
    [Prefab("Prefab/Shop/UIWindownsShopInfoPrompt")]
    static void UIWindownsShopInfoPrompt(GameObject go)
    {
        Host.Make("Mask", go.transform);
        Host.Make("Back", go.transform);
        Host.Make("Title", go.transform);
        Txt("Text", go.transform).text = "The goods on offer change when the timer runs out. Refresh changes them at once for diamonds.";
        Host.Make("Frame", go.transform);
        Btn("Close", go.transform);
    }

    /// <summary>
    /// One goods cell: child 1 the button with the icon (its child the blueprint mark), price,
    /// name, currency, sold-out mark, count (6) and stars (7).
    /// </summary>
    [Prefab("Prefab/Shop/Shop_GoodsItem")]
    static void ShopGoodsItem(GameObject go)
    {
        Host.Make("Back", go.transform);
        Transform goods = Btn("Goods", go.transform).transform;
        Host.Make("Icon/Blueprint", goods).transform.parent.gameObject.AddComponent<Image>();
        Txt("Price", goods);
        Txt("Name", goods);
        Host.Make("Coin", goods).AddComponent<Image>();
        Host.Make("SoldOut", goods);
        Host.Make("Frame", goods);
        Txt("Num", goods);
        Host.Make("Stars", goods);
    }

    /// <summary>
    /// The shop's buy confirmation: child 1 holds buy and close.
    /// </summary>
    [Prefab("Prefab/Shop/Shop_Buy_Prompt")]
    static void ShopBuyPrompt(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject buttons = Host.Make("Buttons", go.transform);
        Btn("Buy", buttons.transform);
        Btn("Close", buttons.transform);
        go.AddComponent<ShopPrompt>();
    }

    static Image Img(string path, Transform parent)
    {
        return Host.Make(path, parent).AddComponent<Image>();
    }

    /// <summary>
    /// The window frame of the lottery (LotteryManage) and of the player info (PalyerMenuPlane).
    /// Images in order: back, frame, tab bar, three tabs, then the title (child 3); buttons: the three
    /// tabs (UguiButtonChange), then the exit (child 4).
    /// </summary>
    [Prefab("Prefab/MainMenu/FrameBackPlane")]
    static void FrameBackPlane(GameObject go)
    {
        Img("Back", go.transform);
        Img("Frame", go.transform);
        Image tabs = Img("Tabs", go.transform);
        for (int i = 0; i < 3; i++)
        {
            Button tab = LabelBtn("Tab" + i, tabs.transform);
            tab.gameObject.AddComponent<Image>();
        }
        tabs.gameObject.AddComponent<UguiButtonChange>();
        Img("Title", go.transform);
        Btn("Exit", go.transform);
    }

    /// <summary>
    /// The draw tab: 0/2 the hearts held (the first text), 1/0 where the pool cards go.
    /// </summary>
    [Prefab("Prefab/MainMenu/LotteryGoods")]
    static void LotteryGoods(GameObject go)
    {
        GameObject top = Host.Make("Top", go.transform);
        Host.Make("Icon", top.transform);
        Host.Make("Back", top.transform);
        Txt("Hearts", top.transform);
        Host.Make("List/Cards", go.transform);
    }

    /// <summary>
    /// A pool card (LotteryLoveMasonry reads its parts by order). Buttons: ten draws, odds, prize
    /// list, free draw, one draw. Images: 2 the box, 6 the points bar, 7 the one-draw sign. Texts:
    /// ten-draw price, the two prompts, the points cap, the points, the countdown, two labels, the
    /// one-draw price. Child 3 is the countdown's sign; child 1/3 the free draw (the tutorial's
    /// pointer of the first card).
    /// </summary>
    [Prefab("Prefab/MainMenu/LoveMasonryLottery")]
    static void LoveMasonryLottery(GameObject go)
    {
        Button ten = Btn("Ten", go.transform);
        ten.gameObject.AddComponent<Image>();
        Txt("Price", ten.transform);
        GameObject draws = Host.Make("Draws", go.transform);
        Btn("Odds", draws.transform).gameObject.AddComponent<Image>();
        Image box = Img("Box", draws.transform);
        Txt("FreePrompt", box.transform);
        Host.Make("Effect", Txt("Prompt", box.transform).transform);
        Txt("Max", box.transform);
        Txt("Points", box.transform);
        Btn("Prizes", box.transform).gameObject.AddComponent<Image>();
        GameObject sign = Host.Make("TenSign", box.transform);
        sign.AddComponent<NonDrawingGraphic>();
        Img("Tip", sign.transform);
        Img("Label", sign.transform);
        Img("Bar/Fill", box.transform);
        Img("OneSign", box.transform);
        Txt("Time", draws.transform);
        Button free = Btn("Free", draws.transform);
        Host.Make("Effect", free.transform);
        Txt("Text", free.transform);
        Host.Make("Blank", go.transform);
        Txt("Timer/Label", go.transform);
        Button one = Btn("One", go.transform);
        one.gameObject.AddComponent<Image>();
        Img("Icon", one.transform);
        Txt("Price", one.transform);
    }

    /// <summary>
    /// The egg of a diamond draw: 1 the open egg (its animator), 2 the tap text, 3 the closed egg,
    /// 5 the tap button.
    /// </summary>
    [Prefab("Prefab/Shop/LotteryAnim")]
    static void LotteryAnim(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("OpenEgg/Egg", go.transform).AddComponent<Animator>();
        Txt("TapText", go.transform);
        Host.Make("Closed", go.transform);
        Host.Make("Light", go.transform);
        Btn("Tap", go.transform);
        go.AddComponent<LotteryEgg>();
    }

    /// <summary>
    /// The egg of a heart draw: a tap on it opens it (OnceLotteryEgg.OpenEgg, set in the inspector).
    /// </summary>
    [Prefab("Prefab/Shop/OnceLotteryAnim")]
    static void OnceLotteryAnim(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Closed", go.transform);
        Host.Make("Tap", go.transform);
        Host.Make("Open", go.transform).SetActive(false);
        Host.Make("Light", go.transform).SetActive(false);
        OnceLotteryEgg egg = go.AddComponent<OnceLotteryEgg>();
        go.AddComponent<Button>().onClick.AddListener(egg.OpenEgg);
    }

    /// <summary>
    /// The ten draws' clothes and materials: the close button, and at 1 where the icons go.
    /// </summary>
    [Prefab("Prefab/MainMenu/LotteryJumpTen")]
    static void LotteryJumpTen(GameObject go)
    {
        Btn("Close", go.transform);
        Img("Clothes", go.transform);
    }

    /// <summary>
    /// A cloth icon (IconView): icon, frame, name, button, stars; the shared icon prefabs take
    /// this shape.
    /// </summary>
    static T Icon<T>(GameObject go) where T : IconView
    {
        T view = go.AddComponent<T>();
        view.iconFrame = Img("Frame", go.transform);
        view.iconImage = Img("Icon", go.transform);
        view.iconbtn = Btn("Button", go.transform);
        view.nameText = Txt("Name", go.transform);
        view.wearImage = Img("Worn", go.transform);
        view.rarityTran = Host.Make("Stars", go.transform).transform;
        view.rarityGo = Host.Make("Star", go.transform);
        view.rarityGo.SetActive(false);
        return view;
    }

    [Prefab("Prefab/Award/LotteryClothShow")]
    static void LotteryClothShow(GameObject go)
    {
        Icon<IconView>(go);
    }

    /// <summary>
    /// The odds of a pool: its close button and the grid of rows.
    /// </summary>
    [Prefab("Prefab/Shop/LotterySpeedShow")]
    static void LotterySpeedShow(GameObject go)
    {
        Btn("Close", go.transform);
        Host.Make("List", go.transform).AddComponent<GridLayoutGroup>();
    }

    [Prefab("Prefab/Shop/LotterySpeedItem")]
    static void LotterySpeedItem(GameObject go)
    {
        Txt("Prize", go.transform);
        Txt("Odds", go.transform);
    }

    /// <summary>
    /// The tickets tab: the grid of tickets (LotteryTicketShow) and its "none" prompt two levels up.
    /// </summary>
    [Prefab("Prefab/Shop/LottertTicketList")]
    static void LottertTicketList(GameObject go)
    {
        Host.Make("View/Grid", go.transform).AddComponent<GridLayoutGroup>();
        Host.Make("Prompt", go.transform);
    }

    /// <summary>
    /// A ticket: texts name, brief, count; 1 its picture; the use button.
    /// </summary>
    [Prefab("Prefab/Shop/TicketItem")]
    static void TicketItem(GameObject go)
    {
        Txt("Name", go.transform);
        Img("Picture", go.transform);
        Txt("Brief", go.transform);
        Txt("Num", go.transform);
        Btn("Use", go.transform);
    }

    /// <summary>
    /// A scroll list (NpcManage) whose first cell is the one copied: View/List/Cell.
    /// </summary>
    static GameObject ScrollList(string name, Transform parent)
    {
        GameObject scroll = Host.Make(name, parent);
        scroll.AddComponent<ScrollRect>();
        GameObject list = Host.Make("View/List", scroll.transform);
        list.AddComponent<NpcManage>();
        return Host.Make("Cell", list.transform);
    }

    /// <summary>
    /// A material cell (MateriaItem and its kin): raw images back and icon; texts count, name, held,
    /// given.
    /// </summary>
    static void MateriaCell(GameObject cell)
    {
        cell.AddComponent<RawImage>();
        Host.Make("Icon", cell.transform).AddComponent<RawImage>();
        Txt("Num", cell.transform);
        Txt("Name", cell.transform);
        Txt("Held", cell.transform);
        Txt("Given", cell.transform);
    }

    /// <summary>
    /// A cloth cell of a prize or exchange list (LotteryIconItem): the icon, its button at 2, the
    /// selection mark at 4, how many the list gives and how many are held.
    /// </summary>
    static LotteryIconItem ClothCell(GameObject cell)
    {
        LotteryIconItem item = Icon<LotteryIconItem>(cell);
        item.selectNum = Txt("Given", cell.transform);
        item.CanUsingNum = Txt("Held", cell.transform);
        return item;
    }

    /// <summary>
    /// A pool's prize list to exchange points for (LotteryGoodsLogic): 1 the kinds (nine buttons, the
    /// first with the selection mark), scroll lists 3 clothes and 4 materials, 5 close and 6 claim
    /// (its count at 6/1), 7 the cloth shown on the body, 8 a material's icon, 9-11 sort and filter.
    /// </summary>
    [Prefab("Prefab/Shop/MusicLotteryCloth")]
    static void MusicLotteryCloth(GameObject go)
    {
        go.AddComponent<Canvas>();
        GameObject back = Host.Make("Back", go.transform);
        back.AddComponent<Image>();
        back.AddComponent<Canvas>();
        GameObject kinds = Host.Make("KindScroll", go.transform);
        kinds.AddComponent<ScrollRect>();
        GameObject kindList = Host.Make("Kinds", kinds.transform);
        kindList.AddComponent<VerticalLayoutGroup>();
        foreach (string kind in new[] { "Hair", "Dress", "Coat", "Shirt", "Trousers", "Socks", "Shoes", "Others", "Materials" })
        {
            LabelBtn(kind, kindList.transform);
        }
        Host.Make("Mark", kindList.transform.GetChild(0));
        Host.Make("Top", go.transform);
        ClothCell(ScrollList("Clothes", go.transform));
        MateriaCell(ScrollList("Materials", go.transform));
        Button close = Btn("Close", go.transform);
        close.gameObject.AddComponent<Image>();
        close.gameObject.AddComponent<UGUIButton>();
        Button claim = Btn("Claim", go.transform);
        claim.gameObject.AddComponent<Image>();
        claim.gameObject.AddComponent<UGUIButton>();
        Host.Make("Back", claim.transform);
        Txt("Count", claim.transform);
        GameObject body = Host.Make("Body", go.transform);
        for (int i = 0; i < 4; i++)
        {
            Host.Make("Layer" + i, body.transform).AddComponent<Canvas>();
        }
        Txt("Name", body.transform);
        Host.Make("Stand", body.transform);
        body.AddComponent<ShowClothBody>();
        Host.Make("Icon", go.transform).AddComponent<RawImage>();
        Btn("Tag", go.transform);
        Btn("Rarity", go.transform);
        Btn("Filter", go.transform);
    }

    /// <summary>
    /// The prize list's filter (SearouUIPanle): 1 the name (its placeholder at 0/0, clear at 1), 2 the
    /// natures (title, then the ten by nature name), 3 the tags (title, 1/0 the 38 by language id in
    /// SearouUIPanle.GetIndex's order, 32 plant, each with its mark at 1), 4 clear, 5 OK, 6 close, 7 the
    /// saved notice.
    /// </summary>
    [Prefab("Prefab/Party/SearouUIPanle")]
    static void SearouUIPanle(GameObject go)
    {
        go.AddComponent<Canvas>();
        Host.Make("Back", go.transform);
        GameObject name = Host.Make("Name", go.transform);
        Txt("Placeholder", Host.Make("Input", name.transform).AddComponent<InputField>().transform);
        Btn("Clear", name.transform);
        GameObject natures = Host.Make("Natures", go.transform);
        Txt("Title", natures.transform);
        foreach (string nature in new[] { "sexy", "pure", "lively", "grace", "gorgeous", "simple", "mature", "lovely", "warm", "cool" })
        {
            LabelBtn(nature, natures.transform).gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Searou/1_sousuo_3");
        }
        GameObject tags = Host.Make("Tags", go.transform);
        Txt("Title", tags.transform);
        GameObject list = Host.Make("Scroll/List", tags.transform);
        foreach (string tag in new[] { "20160", "20161", "20162", "20163", "20164", "20165", "20166", "20167", "20168", "20169",
            "20184", "20191", "20194", "20195", "20201", "20202", "20203", "20204", "20205", "20206", "20207", "20208", "20209",
            "20210", "20212", "20213", "20214", "20215", "20247", "20250", "60013", "60015", "60014", "60208", "60209", "60210",
            "60211", "60212" })
        {
            Img("Mark", LabelBtn(tag, list.transform).transform);
        }
        LabelBtn("Clear", go.transform);
        LabelBtn("OK", go.transform);
        Btn("Close", go.transform);
        Host.Make("Saved", go.transform).SetActive(false);
        go.AddComponent<View.Party.SearouUIPanle>();
    }

    /// <summary>
    /// The selection frame of a material cell.
    /// </summary>
    [Prefab("Prefab/MainMenu/Gen_Select")]
    static void GenSelect(GameObject go)
    {
        go.AddComponent<Image>();
    }

    /// <summary>
    /// The mall tab (LotShopUIForm, and LotPayUIForm below it): 0/0 the scrolling content (its 0/0
    /// sized too, 2 the mall's items, 3 the recharge title, 4 the recharge items); 1 an item's text
    /// (a tap closes it); 2 a big bag's contents (GiftController, its close button Exit_Button).
    /// </summary>
    [Prefab("Prefab/Shop/GoolsUIForm")]
    static void GoolsUIForm(GameObject go)
    {
        GameObject content = Host.Make("Scroll/Content", go.transform);
        Host.Make("Back/Size", content.transform);
        Host.Make("Title", content.transform);
        Host.Make("Items", content.transform);
        Host.Make("RechargeTitle", content.transform);
        Host.Make("Recharge", content.transform);
        Button info = Btn("Info", go.transform);
        Host.Make("Back", info.transform);
        Txt("Text", info.transform);
        info.gameObject.SetActive(false);
        GameObject bag = Host.Make("Bag", go.transform);
        Host.Make("Back", bag.transform);
        Txt("Text", bag.transform);
        Host.Make("Frame/Scroll/View/Gifts", bag.transform).AddComponent<GiftController>();
        Btn("Frame/Exit_Button", bag.transform);
        bag.SetActive(false);
    }

    /// <summary>
    /// A mall or recharge item: 4 its text button, 5 buy (the first two buttons); 2/11 the purchases
    /// left, 3/12 sale or time left, 7 its picture, 8 price, 9 the bonus gift, 10 name, 13 the
    /// discount mark.
    /// </summary>
    [Prefab("Prefab/Shop/LotShopItem")]
    static void LotShopItem(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Frame", go.transform);
        Host.Make("LimitBack", go.transform);
        Host.Make("SaleBack", go.transform);
        Btn("Info", go.transform);
        Btn("Buy", go.transform);
        Host.Make("Mark", go.transform);
        Img("Picture", go.transform);
        Txt("Price", go.transform);
        Txt("Gift/Text", go.transform);
        Txt("Name", go.transform);
        Txt("Limit", go.transform);
        Txt("Time", go.transform);
        Host.Make("Discount", go.transform);
    }

    /// <summary>
    /// One reward of a big bag (GiftInf): the cloth and blueprint icons; the others are found by name.
    /// </summary>
    [Prefab("Prefab/Shop/GiftContainer")]
    static void GiftContainer(GameObject go)
    {
        Icon<IconView>(Host.Make("Cloth/Icon", go.transform));
        Icon<IconView>(Host.Make("Blueprint/Icon", go.transform));
        foreach (string child in new[] { "Cloth", "Blueprint", "GiftItem", "Gen", "MonthCard" })
        {
            Host.Make(child, go.transform).SetActive(false);
        }
        go.AddComponent<GiftInf>();
    }

    /// <summary>
    /// The coins or diamonds of a draw (LootsIcon): a tap closes it.
    /// </summary>
    [Prefab("Prefab/Award/Loots_diamond_coin")]
    static void LootsDiamondCoin(GameObject go)
    {
        go.AddComponent<Button>();
        Host.Make("Anim", go.transform).AddComponent<Animator>();
        LootsIcon icon = go.AddComponent<LootsIcon>();
        icon.su_icon_img = Img("Icon", go.transform);
        icon.su_icon = Txt("Num", go.transform);
    }

    /// <summary>
    /// The suits and materials window (MateriaList): tabs suits/materials, the title, and at 4 the
    /// materials page (NetMateria) with its grid.
    /// </summary>
    [Prefab("Prefab/MainMenu/MateriaSuit")]
    static void MateriaSuit(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject tabs = Host.Make("Tabs", go.transform);
        LabelBtn("Suits", tabs.transform);
        LabelBtn("Materials", tabs.transform);
        tabs.AddComponent<UguiButtonChange>();
        Image title = Img("Title", go.transform);
        Button exit = Btn("Exit", go.transform);
        GameObject page = Host.Make("Materials", go.transform);
        page.AddComponent<NetMateria>();
        GridLayoutGroup grid = Host.Make("Scroll/Grid", page.transform).AddComponent<GridLayoutGroup>();
        page.SetActive(false);
        MateriaList list = go.AddComponent<MateriaList>();
        Host.Set(list, "mGirdLayoutGroud", grid);
        Host.Set(list, "mTilte", title);
        exit.onClick.AddListener(list.OnClickExit);
    }

    [Prefab("Prefab/MainMenu/MateriaItem")]
    static void MateriaItem(GameObject go)
    {
        MateriaCell(go);
    }

    /// <summary>
    /// A cloth's details (PanleInfoView): texts name, brief, a label, natures 1 and 2, nature 3 in its
    /// group; where the stars go; the tags; where it comes from.
    /// </summary>
    [Prefab("Prefab/Party/PartyClothInfomation")]
    static void PartyClothInfomation(GameObject go)
    {
        Txt("Name", go.transform);
        Txt("Brief", go.transform);
        Txt("NatureLabel", go.transform);
        Txt("Nature1", go.transform);
        Txt("Nature2", go.transform);
        GameObject nature = Host.Make("Nature3", go.transform);
        Txt("Text", nature.transform);
        GameObject star = Host.Make("Stars/First", go.transform);
        GameObject tags = Host.Make("Tags", go.transform);
        Text from = Txt("From/Text", go.transform);
        from.transform.parent.gameObject.SetActive(false);
        PanleInfoView view = go.AddComponent<PanleInfoView>();
        Host.Set(view, "starPos", star);
        Host.Set(view, "Nature", nature);
        Host.Set(view, "tag", tags);
        view.TextGetCloth = from;
    }

    /// <summary>
    /// The special offers window (_SpecialOffersView opens it from its main-menu button): 1 the offers
    /// page (1/0/0 where the offers go, _SpecialOffersContent), 5 and 6 the events and offers tabs, 7 the
    /// events page and 8 its quest details (the event centre, Prefabs.Sign.cs), MateriaExit.
    /// </summary>
    [Prefab("Prefab/MainMenu/_SpecialOffersView")]
    static void SpecialOffersView(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Offers/Scroll/_SpecialOffersContent", go.transform);
        Host.Make("Title", go.transform);
        Btn("MateriaExit", go.transform);
        Host.Make("Frame", go.transform);
        LabelBtn("EventsTab", go.transform);
        LabelBtn("OffersTab", go.transform);
        ActiveCenterPage(Host.Make("Events", go.transform), go);
    }

    [Prefab("Prefab/MainMenu/_SpecialOffersItem")]
    static void SpecialOffersItem(GameObject go)
    {
        Img("_SpecialOffersTur", go.transform);
        Txt("_SpecialOffersOne", go.transform);
        Txt("_SpecialOffersTime", go.transform);
        Btn("_SpecialOffersOneBtn", go.transform).gameObject.AddComponent<Image>();
    }

    [Prefab("Prefab/MainMenu/_SpecialOffersBannerView")]
    static void SpecialOffersBannerView(GameObject go)
    {
        Img("_SpecialOffersBannerTur", go.transform);
        Txt("_SpecialOffersBannerTimer", go.transform);
        Btn("_SpecialOffersBannerCheck", go.transform);
        Btn("_SpecialOffersBannerExit", go.transform);
    }

    /// <summary>
    /// A growth pack (ShopGrowing): 0 its sale time, 1 its nine rewards (each 0/1 icon, 0/2 claim
    /// button, 0/3 text), 3 buy, 4 and 5 the packs before and after, 7 close; the button sprites by
    /// state (SpritePackerAtla).
    /// </summary>
    [Prefab("Prefab/MainMenu/ShopGrowingPlan")]
    static void ShopGrowingPlan(GameObject go)
    {
        Txt("Time/Text", go.transform);
        GameObject rewards = Host.Make("Rewards", go.transform);
        for (int i = 0; i < 9; i++)
        {
            GameObject reward = Host.Make("Reward" + i + "/Slot", rewards.transform);
            Host.Make("Back", reward.transform);
            Img("Icon", reward.transform);
            Button claim = LabelBtn("Claim", reward.transform);
            claim.gameObject.AddComponent<Image>();
            Txt("Text", reward.transform);
        }
        Host.Make("Title", go.transform);
        Btn("Buy", go.transform).gameObject.AddComponent<Image>();
        LabelBtn("Last", go.transform);
        LabelBtn("Next", go.transform);
        Host.Make("Frame", go.transform);
        Btn("Close", go.transform);
        go.AddComponent<SpritePackerAtla>().Packer = new[]
        {
            Resources.Load<Sprite>("UI/UIPartyMain/Growing/button_0"),
            Resources.Load<Sprite>("UI/UIPartyMain/Growing/button_1"),
            Resources.Load<Sprite>("UI/UIPartyMain/Growing/button_2")
        };
    }

    /// <summary>
    /// Yann's exchange (StoreExchange): 0/7 the cloth's body (ShowStoreClothBody), 1/1 the contest coins,
    /// Kind_view's nine kinds (clothes 0-7, materials 8), the cloth and material lists, the coin and
    /// diamond counts on their buy buttons, the exchange and exit buttons, a material's icon.
    /// </summary>
    [Prefab("Prefab/System/StoreExchange")]
    static void StoreExchange(GameObject go)
    {
        GameObject panel = Host.Make("Panel", go.transform);
        for (int i = 0; i < 7; i++)
        {
            Host.Make("Part" + i, panel.transform);
        }
        GameObject body = Host.Make("Body", panel.transform);
        for (int i = 0; i < 4; i++)
        {
            Host.Make("Layer" + i, body.transform).AddComponent<Canvas>();
        }
        Txt("Name", body.transform);
        Host.Make("Stand", body.transform);
        body.AddComponent<ShowStoreClothBody>();
        GameObject match = Host.Make("Match", go.transform);
        Host.Make("Icon", match.transform);
        Txt("Num", match.transform);
        GameObject kinds = Host.Make("Kind_view", go.transform);
        kinds.AddComponent<VerticalLayoutGroup>();
        foreach (string kind in new[] { "Hair", "Dress", "Coat", "Shirt", "Trousers", "Socks", "Shoes", "Others", "Materials" })
        {
            LabelBtn(kind, kinds.transform);
        }
        GameObject lists = Host.Make("MusicLotteryCloth", go.transform);
        Img("Image", lists.transform);
        GameObject cell = Host.Make("ExchangeClothIcon/Colth_View/Cell", lists.transform);
        cell.transform.parent.gameObject.AddComponent<NpcManage>();
        LotteryIconItem item = cell.AddComponent<LotteryIconItem>();
        item.iconFrame = Img("Frame", cell.transform);
        item.iconImage = Img("Icon", cell.transform);
        item.iconbtn = Btn("Button", cell.transform);
        item.nameText = Txt("Name", cell.transform);
        Host.Make("Selected", cell.transform).SetActive(false);
        item.rarityTran = Host.Make("Stars", cell.transform).transform;
        item.rarityGo = Host.Make("Star", cell.transform);
        item.rarityGo.SetActive(false);
        item.selectNum = Txt("Given", cell.transform);
        GameObject price = Host.Make("MatchCoin (1)", cell.transform);
        Img("MatchCoinIcon", price.transform);
        Txt("MatchCoinTex", price.transform);
        item.CanUsingNum = Txt("Held", cell.transform);
        GameObject materia = Host.Make("ExchangeMateriaList/Materia_View/Cell", lists.transform);
        materia.transform.parent.gameObject.AddComponent<NpcManage>();
        MateriaCell(materia);
        Img("MatchCoin/MatchCoinIcon", materia.transform);
        Txt("MatchCoin/MatchCoinTex", materia.transform);
        Btn("ExchangeCloth", lists.transform);
        StoreExchange exchange = go.AddComponent<StoreExchange>();
        exchange.coinTex = Txt("Coin/Text", go.transform);
        exchange.coinTex.transform.parent.gameObject.AddComponent<Button>();
        exchange.matTex = Txt("Diamond/Text", go.transform);
        exchange.matTex.transform.parent.gameObject.AddComponent<Button>();
        Btn("ExchangeExit", go.transform);
        Host.Make("RawImage", go.transform).AddComponent<RawImage>();
    }

    /// <summary>
    /// The exchange's buy confirmation (StorePrompt): child 1 holds buy and close.
    /// </summary>
    [Prefab("Prefab/Shop/Store_Buy_Prompt")]
    static void StoreBuyPrompt(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject buttons = Host.Make("Buttons", go.transform);
        Btn("Buy", buttons.transform);
        Btn("Close", buttons.transform);
        go.AddComponent<StorePrompt>();
    }
}
