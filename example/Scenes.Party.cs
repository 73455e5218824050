using Game.Sockets;
using Invitation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parties: the invitations ("GameInvi"), the special locations ("GameAddr") and the party itself
/// ("GameDebut").
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Canvas (ParentTransform, where the NPC list opens), BackUI (MoveMainMenu, moved by the NPC
    /// details), Invitation (InvitationConent, HttpDanceParty): 0 back, 1 map, 2 the frame, 3 enter
    /// (shown once the list is in), 4 next, 5 last, 6 the page label, 7 the guests, 8 the "no
    /// invitations" prompt, 9 the card.
    /// </summary>
    [Scene("GameInvi")]
    static void GameInvi()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();
        GameObject canvas = Host.Make("Canvas");
        canvas.AddComponent<ParentTransform>();
        Host.Make("BackUI", canvas.transform).AddComponent<MoveMainMenu>();

        // inactive while the inspector values are set, so Awake finds them
        GameObject invi = Host.Make("Invitation", canvas.transform);
        invi.SetActive(false);
        Button home = Label(Host.Make("Back", invi.transform).AddComponent<Button>(), "Back");
        Button map = Label(Host.Make("Map", invi.transform).AddComponent<Button>(), "Special stages");
        Host.Make("Frame", invi.transform);
        GameObject enter = Host.Make("Enter", invi.transform);
        Button go = Label(enter.AddComponent<Button>(), "Go");
        enter.SetActive(false);
        Button next = Label(Host.Make("Next", invi.transform).AddComponent<Button>(), ">");
        Button last = Label(Host.Make("Last", invi.transform).AddComponent<Button>(), "<");
        Text page = Host.Make("Page", invi.transform).AddComponent<Text>();
        page.gameObject.SetActive(false);
        Button npc = Label(Host.Make("Guests", invi.transform).AddComponent<Button>(), "Guests");
        GameObject none = Host.Make("NoParty", invi.transform);
        Button close = Label(Host.Make("Close", none.transform).AddComponent<Button>(), "OK");
        close.onClick.AddListener(none.AddComponent<InvitationPromt>().OnClickPromtExit);
        none.SetActive(false);
        GameObject card = InvitationCard(invi.transform);
        card.SetActive(false);

        InvitationConent content = invi.AddComponent<InvitationConent>();
        Host.Set(content, "ICselectL", card.GetComponent<InvitationSelect>());
        Host.Set(content, "btnNext", next);
        Host.Set(content, "btnLast", last);
        Host.Set(content, "ICinitialSpr", Resources.Load<Sprite>("UI/UIInvitation/invitation_1"));
        Host.Set(content, "mNpcDance", npc);
        Host.Set(content, "ICtex", page);
        content.enterButton = enter;
        content.dancePromtNum = none;
        home.onClick.AddListener(content.InvitationMain);
        map.onClick.AddListener(content.OnClickSel);
        go.onClick.AddListener(content.ISonClick);
        invi.AddComponent<HttpDanceParty>();
        invi.SetActive(true);
    }

    /// <summary>
    /// The card InvitationSelect fills, by the order of its Texts (0 name, 2 invitation) and Images
    /// (0 the card, 1 faction, 2 the endless-ball badge, 3 theme, 6 a random phrase, 8 a random
    /// picture, 9 the level, 10-11 the power digits), child 8 the five stars, 11 the task note (its
    /// Text), 14 InvitationTask (Texts 0 name and 1 invitation over the card).
    /// </summary>
    static GameObject InvitationCard(Transform parent)
    {
        GameObject card = Host.Make("Card", parent);
        card.AddComponent<Image>();
        Host.Make("Name", card.transform).AddComponent<Text>();
        Host.Make("Faction", card.transform).AddComponent<Image>();
        GameObject badge = Host.Make("Endless", card.transform);
        badge.AddComponent<Image>();
        badge.AddComponent<Button>();
        Host.Make("Theme", card.transform).AddComponent<Image>();
        Host.Make("Host", card.transform).AddComponent<Text>();
        Host.Make("Invitation", card.transform).AddComponent<Text>();
        Host.Make("Fold", card.transform).AddComponent<Image>();
        Host.Make("Ribbon", card.transform).AddComponent<Image>();
        GameObject stars = Host.Make("Stars", card.transform);
        for (int i = 0; i < 5; i++)
        {
            Host.Make("Star" + i, stars.transform);
        }
        Host.Make("Phrase", card.transform).AddComponent<Image>();
        Host.Make("Seal", card.transform).AddComponent<Image>();
        Host.Make("TaskNote/Text", card.transform).AddComponent<Text>();
        Host.Make("Picture", card.transform).AddComponent<Image>();
        Host.Make("Level", card.transform).AddComponent<Image>();
        GameObject task = Host.Make("Task", card.transform);
        Host.Make("Name", task.transform).AddComponent<Text>();
        Host.Make("Invitation", task.transform).AddComponent<Text>();
        task.AddComponent<InvitationTask>();
        Host.Make("Power1", card.transform).AddComponent<Image>();
        Host.Make("Power2", card.transform).AddComponent<Image>();
        InvitationSelect select = card.AddComponent<InvitationSelect>();
        select.mDanceInfomation = badge.GetComponent<Button>();
        return card;
    }

    /// <summary>
    /// Canvas: Addr (InvitationAddrMgr): the locations (InvitationAddrShow: 2 the entries left, 4
    /// the task marker; their buttons open once the list is in) but child 2, the backdrop of the rows
    /// of a location's parties, then back to the invitations.
    /// </summary>
    [Scene("GameAddr")]
    static void GameAddr()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();
        GameObject canvas = Host.Make("Canvas");
        GameObject addr = Host.Make("Addr", canvas.transform);
        addr.SetActive(false);
        eSpecialDance[] places = { eSpecialDance.eArena, eSpecialDance.eBar, eSpecialDance.eSlum, eSpecialDance.eMaid, eSpecialDance.eChurch, eSpecialDance.eTower };
        Button[] buttons = new Button[places.Length];
        for (int i = 0; i < places.Length; i++)
        {
            if (i == 2)
            {
                Host.Make("Rows", addr.transform).SetActive(false);
            }
            GameObject place = Host.Make(places[i].ToString().Substring(1), addr.transform);
            place.SetActive(false);
            Host.Make("Icon", place.transform).AddComponent<Image>();
            Host.Make("Name", place.transform).AddComponent<Text>().text = places[i].ToString().Substring(1);
            Host.Make("Count", place.transform).AddComponent<Text>();
            Host.Make("Frame", place.transform);
            Host.Make("Task", place.transform);
            buttons[i] = place.AddComponent<Button>();
            buttons[i].interactable = false;
            Host.Set(place.AddComponent<InvitationAddrShow>(), "eSpecial", places[i]);
            place.SetActive(true);
        }
        InvitationAddrMgr mgr = addr.AddComponent<InvitationAddrMgr>();
        Host.Set(mgr, "btngroup", buttons);
        Label(Host.Make("Back", addr.transform).AddComponent<Button>(), "Back").onClick.AddListener(mgr.OnClickExit);
        addr.SetActive(true);
    }

    /// <summary>
    /// A button's label (child "Text"), as the art would show it.
    /// </summary>
    static Button Label(Button button, string text)
    {
        Host.Make("Text", button.transform).AddComponent<Text>().text = text;
        return button;
    }
}
