using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the hub and the player's profile open: the month cards, the posters, the pages of the
/// player info window, its popups, the VIP view, the support gift and the feedback form.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The prompt of _PromptInfo (UIContent keys name its children): child 1 the text, child 2 the button.
    /// </summary>
    [Prefab("Prefab/ScenePath/_PromptInfoView")]
    static void PromptInfoView(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("_PromptInfo_Info", go.transform).AddComponent<Text>();
        Host.Make("_PromptInfo_Btn", go.transform).AddComponent<Button>();
        go.AddComponent<_PromptInfo>();
    }

    /// <summary>
    /// 1 close, 2 the cards (GridLayoutGroup; its first child the card copied for more), 3 the
    /// card's info (hidden; 1 its text). A card: 1 icon, 2 claim today (hidden), 3 info, 4 name,
    /// 5 time left, 6 buy (or the card's picture when alive).
    /// </summary>
    [Prefab("Prefab/MainMenu/MonthCardShow")]
    static void MonthCardShow(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>();
        GameObject grid = Host.Make("Scroll/Grid", go.transform);
        grid.AddComponent<GridLayoutGroup>();
        GameObject card = Host.Make("Card", grid.transform);
        Host.Make("Back", card.transform);
        Host.Make("Icon", card.transform).AddComponent<Image>();
        Host.Make("Claim", card.transform).AddComponent<Button>().gameObject.SetActive(false);
        Host.Make("Info", card.transform).AddComponent<Button>();
        Host.Make("Name", card.transform).AddComponent<Text>();
        Host.Make("Time", card.transform).AddComponent<Text>();
        GameObject buy = Host.Make("Buy", card.transform);
        buy.AddComponent<Image>();
        buy.AddComponent<Button>();
        GameObject info = Host.Make("CardInfo", go.transform);
        info.AddComponent<Button>();
        Host.Make("Back", info.transform);
        Host.Make("Text", info.transform).AddComponent<Text>();
        info.SetActive(false);
    }

    /// <summary>
    /// A poster: 0 the picture (a click goes where the poster leads), 1 close.
    /// </summary>
    [Prefab("Prefab/MainMenu/ActiveClothImage")]
    static void ActiveClothImage(GameObject go)
    {
        GameObject picture = Host.Make("Poster", go.transform);
        picture.AddComponent<Image>();
        picture.AddComponent<Button>();
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The player info page. 0: 1 the head (button; 0 its picture), 2 its tip, 3 the name, 4 change
    /// name, 6 the introduction, 7 the exp bar, 8 the level, 9 the id. Then 1 redeem a code, 2 the
    /// support gift, 3 feedback, 5 log out, 6 exp to the next level, 7 VIP (0 its button, 0 the level).
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PalyerInfoPlan")]
    static void PalyerInfoPlan(GameObject go)
    {
        GameObject info = Host.Make("Info", go.transform);
        Host.Make("Back", info.transform);
        GameObject head = Host.Make("Head", info.transform);
        head.AddComponent<Button>();
        Host.Make("Picture", head.transform).AddComponent<Image>();
        Host.Make("HeadTip", info.transform).AddComponent<Text>();
        Host.Make("Nick", info.transform).AddComponent<Text>();
        Host.Make("ChangeNick", info.transform).AddComponent<Button>();
        Host.Make("IntroTitle", info.transform);
        Host.Make("Intro", info.transform).AddComponent<InputField>();
        Host.Make("Exp", info.transform).AddComponent<Scrollbar>();
        Host.Make("Level", info.transform).AddComponent<Text>();
        Host.Make("Id", info.transform).AddComponent<Text>();
        Host.Make("Redeem", go.transform).AddComponent<Button>();
        Host.Make("Team", go.transform).AddComponent<Button>();
        GameObject feedback = Host.Make("Feedback", go.transform);
        FeedBackBtn open = feedback.AddComponent<FeedBackBtn>();
        feedback.AddComponent<Button>().onClick.AddListener(open.OnClickOpenFeedPanel);
        Host.Make("Frame", go.transform);
        Host.Make("Logout", go.transform).AddComponent<Button>();
        Host.Make("ExpTip", go.transform).AddComponent<Text>();
        Host.Make("Vip/Button/Level", go.transform).AddComponent<Text>();
        go.transform.Find("Vip/Button").gameObject.AddComponent<Button>();
    }

    /// <summary>
    /// The name (and code) popup: 1 the input (0 its placeholder), 2 the title, 3 confirm, 4 close,
    /// 5 the cost (3 its amount).
    /// </summary>
    [Prefab("Prefab/PlayerInfo/ChangeUserName")]
    static void ChangeUserName(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject input = Host.Make("Input", go.transform);
        input.AddComponent<InputField>();
        Host.Make("Placeholder", input.transform).AddComponent<Text>();
        Host.Make("Title", go.transform).AddComponent<Text>();
        Host.Make("Confirm", go.transform).AddComponent<Button>();
        Host.Make("Close", go.transform).AddComponent<Button>();
        GameObject cost = Host.Make("Cost", go.transform);
        Host.Make("Back", cost.transform);
        Host.Make("Icon", cost.transform).AddComponent<Image>();
        Host.Make("Label", cost.transform);
        Host.Make("Num", cost.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The head picker: 1 the list (ScrollRect, sideways; the heads go into its content, a
    /// GridLayoutGroup of one row), 2: 1 confirm, 2 cancel, each with its label.
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PlayerInfoTop")]
    static void PlayerInfoTop(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject scroll = Host.Make("Scroll", go.transform);
        ScrollRect list = scroll.AddComponent<ScrollRect>();
        list.vertical = false;
        GameObject grid = Host.Make("Grid", scroll.transform);
        list.content = (RectTransform)grid.transform;
        GridLayoutGroup cells = grid.AddComponent<GridLayoutGroup>();
        cells.cellSize = new Vector2(200, 200);
        cells.spacing = new Vector2(40, 0);
        cells.constraint = GridLayoutGroup.Constraint.FixedRowCount;
        cells.constraintCount = 1;
        GameObject buttons = Host.Make("Buttons", go.transform);
        Host.Make("Back", buttons.transform);
        foreach (string name in new[] { "Confirm", "Cancel" })
        {
            GameObject button = Host.Make(name, buttons.transform);
            button.AddComponent<Button>();
            Host.Make("Label", button.transform).AddComponent<Text>();
        }
    }

    /// <summary>
    /// The sprites of a sheet (Resources.LoadAll): the heads' sheet holds one for each head of
    /// Head.csv.
    /// </summary>
    public static IEnumerable<string> Sheet(string path)
    {
        return path == "UI/PalyerInfo/Head" ? Singleton<Game.ModleMate.PlayerHeadMgr>.Instance.KeyGet() : null;
    }

    [Prefab("Prefab/PlayerInfo/HeadItem")]
    static void HeadItem(GameObject go)
    {
        go.AddComponent<Image>();
    }

    /// <summary>
    /// The chosen head's words: 1 the text, 3 close.
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PlayerInfoTopInfo")]
    static void PlayerInfoTopInfo(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Text", go.transform).AddComponent<Text>();
        Host.Make("Frame", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The attributes page: the picture shown when there is nothing (the first Image), the list
    /// (VerticalLayoutGroup) the groups go into.
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PalyerNaturePlan")]
    static void PalyerNaturePlan(GameObject go)
    {
        Host.Make("Empty", go.transform).AddComponent<Image>();
        Host.Make("Scroll/List", go.transform).AddComponent<VerticalLayoutGroup>();
    }

    /// <summary>
    /// A group of bonuses: 0 its title; the rows follow.
    /// </summary>
    [Prefab("Prefab/PlayerInfo/NatureValueItem")]
    static void NatureValueItem(GameObject go)
    {
        Host.Make("Title", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// A bonus: 0 what it is for, 1 "+n%".
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PlayerNatureItem")]
    static void PlayerNatureItem(GameObject go)
    {
        Host.Make("Name", go.transform).AddComponent<Text>();
        Host.Make("Value", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The options page: 0: 0 music, 1 sound (1 each its slider, 400 wide), 2 the name buttons
    /// (Magda's, the player's: 1 her name), 3 the three text speeds.
    /// </summary>
    [Prefab("Prefab/PlayerInfo/PalyerOptionsPlane")]
    static void PalyerOptionsPlane(GameObject go)
    {
        GameObject options = Host.Make("Options", go.transform);
        foreach (string name in new[] { "Music", "Sound" })
        {
            GameObject row = Host.Make(name, options.transform);
            Txt("Label", row.transform).text = name;
            GameObject slider = Host.Make("Slider", row.transform);
            ((RectTransform)slider.transform).sizeDelta = new Vector2(400, 40);
            slider.AddComponent<Slider>();
        }
        GameObject names = Host.Make("Names", options.transform);
        foreach (string name in new[] { "Magda", "Player" })
        {
            Button button = Btn(name, names.transform);
            Host.Make("Back", button.transform);
            Txt("Name", button.transform).text = name;
        }
        GameObject speeds = Host.Make("Speeds", options.transform);
        foreach (string name in new[] { "Slow", "Normal", "Fast" })
        {
            Btn(name, speeds.transform);
        }
    }

    /// <summary>
    /// The team's pages (UIWindowTeam): 1 the page (a click turns it), 2 close, 3 the gift (last page).
    /// </summary>
    [Prefab("Prefab/PlayerInfo/UIWindowTeamLv2")]
    static void UIWindowTeamLv2(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject page = Host.Make("Page", go.transform);
        page.AddComponent<Image>();
        page.AddComponent<Button>();
        Host.Make("Close", go.transform).AddComponent<Button>();
        Host.Make("Gift", go.transform).AddComponent<Button>();
        go.AddComponent<UIWindowTeam>();
    }

    /// <summary>
    /// VIPManage's texts: 0 the player's level, 1 the level shown, 2 what it needs, 3 exp / needed,
    /// 4 its title, 5 its perks, 6 / 7 the previous / next level (on their arrow buttons); the bar
    /// (full width as made), close, go to the shop.
    /// </summary>
    [Prefab("Prefab/MainMenu/VIPInterview")]
    static void VIPInterview(GameObject go)
    {
        Text[] texts = new Text[8];
        string[] names = { "Level", "Shown", "Need", "Progress", "Title", "Perks", "Prev/Text", "Next/Text" };
        for (int i = 0; i < names.Length; i++)
        {
            texts[i] = Host.Make(names[i], go.transform).AddComponent<Text>();
        }
        go.transform.Find("Prev").gameObject.AddComponent<Button>();
        go.transform.Find("Next").gameObject.AddComponent<Button>();
        RectTransform bar = (RectTransform)Host.Make("Bar", go.transform).transform;
        bar.sizeDelta = new Vector2(600, 40);
        VIPManage vip = go.AddComponent<VIPManage>();
        Host.Set(vip, "textArray", texts);
        Host.Set(vip, "bar", bar);
        Host.Set(vip, "exit", Host.Make("Close", go.transform).AddComponent<Button>());
        Host.Set(vip, "goshop", Host.Make("Shop", go.transform).AddComponent<Button>());
    }

    /// <summary>
    /// The feedback form (FeedBackBtn): 0: 2 the input; send and close.
    /// </summary>
    [Prefab("Prefab/PlayerFeedBack/PlayerFeedBackPlane")]
    static void PlayerFeedBackPlane(GameObject go)
    {
        FeedBackBtn form = go.AddComponent<FeedBackBtn>();
        GameObject panel = Host.Make("Panel", go.transform);
        Host.Make("Title", panel.transform);
        Host.Make("Back", panel.transform);
        Host.Make("Input", panel.transform).AddComponent<InputField>();
        Host.Make("Send", go.transform).AddComponent<Button>().onClick.AddListener(form.OnClickSendFeed);
        Host.Make("Close", go.transform).AddComponent<Button>().onClick.AddListener(form.OnClickDestroy);
    }
}
