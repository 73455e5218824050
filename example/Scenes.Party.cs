using Game.Manage;
using Game.Sockets;
using Game.UIView.Dances;
using Game.UIView.Decut;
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
    /// ForeCanvas (where the low-power hint goes); Canvas (ParentTransform, where the NPC list
    /// opens), BackUI (MoveMainMenu, moved by the NPC details), Player_Background (the hub's top bar,
    /// PlayerInfo), Invitation (InvitationConent, HttpDanceParty): 0 back, 1 map, 2 the frame, 3 enter
    /// (shown once the list is in), 4 next, 5 last, 6 the page label, 7 the guests, 8 the "no
    /// invitations" prompt, 9 the card.
    /// </summary>
    [Scene("GameInvi")]
    static void GameInvi()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();
        Host.Make("ForeCanvas");
        GameObject canvas = Host.Make("Canvas");
        canvas.AddComponent<ParentTransform>();
        Host.Make("BackUI", canvas.transform).AddComponent<MoveMainMenu>();
        TopBar(Host.Make("Player_Background", canvas.transform));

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

        TeachInviTask teach = new GameObject("GameInviTeachObject").AddComponent<TeachInviTask>();
        teach.npcobj = npc.gameObject;
        teach.go = enter;
        teach.addr = map;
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
    /// Canvas: InvitationAddr (InvitationAddrMgr): the locations (InvitationAddrShow: 2 the entries
    /// left, 4 the task marker; their buttons open once the list is in) but child 2, the backdrop of
    /// the rows of a location's parties, then back to the invitations. ForeCanvas (the tutorial's
    /// pointer), GameAddrTeachObject (TeachAddrTask: the Maid Cafe, the tutorial's special stage).
    /// </summary>
    [Scene("GameAddr")]
    static void GameAddr()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();
        Host.Make("ForeCanvas");
        GameObject canvas = Host.Make("Canvas");
        GameObject addr = Host.Make("InvitationAddr", canvas.transform);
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

        new GameObject("GameAddrTeachObject").AddComponent<TeachAddrTask>().addrCaster = buttons[3];
    }

    /// <summary>
    /// The party. Dance_Party_Main (DanceManage and the party's net parts): 0 Npc_Stand
    /// (NpcStandDialog: 0 name, 1 the stand, 2 the face, 3 four hearts), 1 Player_Main_Windows
    /// (PlayerMainUI: stroll, listen, tasks, targets), 2 Npc_Main_Windows (NpcMainUI: shop,
    /// special, dance, favour, duel, secret, chat, leave), 3 the maid party's menu
    /// (DanceSpecialGirl), 4 Party_Top/Party (PartyManger: time, flowers, hearts won; EffectManager
    /// and the effect of flowers lost), 5
    /// Dance_Diclog (DanceDiclog: 2 right and 3 left speaker, 4 the words, 6 the choices), 6
    /// Object_Option (TalkOption: three topics and close), 7 Jump/Dance_Jump_Dialog, 8 Passerby,
    /// 9 Debut_DanceCanvas (DecutFlowerView: five natures of five flowers; DecutScoreView: 2 skip,
    /// 3 go on, 4 the flowers won), 10 Loots (NetLoots), 11 TalkWith (HttpTalkWithNpc), 12 the
    /// rival's stand (Scenes.Dance.cs).
    /// GameDanceTeachObject (TeachDanceTask: the tutorial's pointers; TeachDebutTask: the debut's
    /// picture).
    /// </summary>
    [Scene("GameDebut")]
    static void GameDebut()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();
        Host.Make("ForeCanvas");
        GameObject main = Host.Make("Dance_Party_Main");
        main.SetActive(false);

        GameObject stand = Host.Make("Npc_Stand", main.transform);
        NpcStandDialog standDialog = stand.AddComponent<NpcStandDialog>();
        standDialog.m_Mood_Name = Host.Make("Name", stand.transform).AddComponent<Text>();
        standDialog.mNpcStand = Host.Make("Stand", stand.transform).AddComponent<Image>();
        standDialog.mNpcFacial = Host.Make("Face", stand.transform).AddComponent<Image>();
        GameObject hearts = Host.Make("Hearts", stand.transform);
        Image[] heart = new Image[4];
        GameObject[] heartEffect = new GameObject[4];
        for (int i = 0; i < heart.Length; i++)
        {
            heart[i] = Host.Make("Heart" + i, hearts.transform).AddComponent<Image>();
            heartEffect[i] = Host.Make("Effect", heart[i].transform);
        }
        Host.Set(standDialog, "m_Mood", heart);
        Host.Set(standDialog, "m_Mood_Effect", heartEffect);
        Host.Set(standDialog, "m_Mood_Game", hearts);
        standDialog.Mood_Spr = new[] { Resources.Load<Sprite>("UI/Dance/heart_0"), Resources.Load<Sprite>("UI/Dance/heart_1") };
        stand.SetActive(false);

        GameObject player = Host.Make("Player_Main_Windows", main.transform);
        Button stroll = Label(Host.Make("Stroll", player.transform).AddComponent<Button>(), "Stroll");
        Label(Host.Make("Listen", player.transform).AddComponent<Button>(), "Listen around");
        Button tasks = Label(Host.Make("Tasks", player.transform).AddComponent<Button>(), "Tasks");
        Label(Host.Make("Targets", player.transform).AddComponent<Button>(), "Targets");
        player.AddComponent<PlayerMainUI>();
        player.SetActive(false);

        string[] options = { "Shop", "Special", "Dance", "Favor", "Duel", "Secret", "Chat", "Leave" };
        GameObject npc = NpcMenu("Npc_Main_Windows", main.transform, options);
        npc.AddComponent<NpcMainUI>();
        npc.SetActive(false);
        GameObject girl = NpcMenu("Npc_Girl_Windows", main.transform, options);
        girl.AddComponent<DanceSpecialGirl>();
        girl.SetActive(false);

        GameObject top = Host.Make("Party_Top/Party", main.transform);
        PartyManger party = top.AddComponent<PartyManger>();
        GameObject time = Host.Make("Time", top.transform);
        TalkTimer timer = time.AddComponent<TalkTimer>();
        Host.Set(timer, "m_timer", Host.Make("Ring", time.transform).AddComponent<Image>());
        Host.Set(timer, "m_timer_num", Host.Make("Number", time.transform).AddComponent<Text>());
        GameObject flowers = Host.Make("Flowers", top.transform);
        flowers.SetActive(false);
        TalkInfluence influence = flowers.AddComponent<TalkInfluence>();
        influence.Effect = Host.Make("Effect", flowers.transform);
        influence.Effect.SetActive(false);
        influence.TIAinm = flowers.AddComponent<Animator>();
        influence.number = Host.Make("Number", flowers.transform).AddComponent<Text>();
        influence.m_flower_bar = Host.Make("Bar", flowers.transform).AddComponent<Image>();
        flowers.SetActive(true);
        party.talkTimer = timer;
        party.talkInfluence = influence;
        party.love_text = Host.Make("Hearts", top.transform).AddComponent<Text>();
        // the effect played when flowers are lost (EffectManager finds its effects by tag)
        Host.Make("Effect_0", top.transform).tag = "effect";
        top.AddComponent<EffectManager>();

        GameObject diclog = Host.Make("Dance_Diclog", main.transform);
        Host.Make("Back", diclog.transform).AddComponent<Image>();
        Host.Make("Fore", diclog.transform).AddComponent<Image>();
        DanceStand("Right", diclog.transform);
        DanceStand("Left", diclog.transform);
        GameObject words = Host.Make("Words", diclog.transform);
        TalkWord word = words.AddComponent<TalkWord>();
        word.NpcWord = Host.Make("Text", words.transform).AddComponent<Text>();
        word.NpcWord.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
        word.Wordword = words.AddComponent<Button>();
        word.WordNext = Host.Make("Next", words.transform);
        word.WordNext.AddComponent<Button>();
        word.Active = Host.Make("Active", words.transform);
        Host.Make("Blank", diclog.transform);
        Host.Make("Choices", diclog.transform).AddComponent<TalkGenOptMgr>();
        diclog.AddComponent<DanceDiclog>();

        GameObject topics = Host.Make("Object_Option", main.transform);
        TalkOption option = topics.AddComponent<TalkOption>();
        Text[] topicTexts = new Text[3];
        for (int i = 0; i < topicTexts.Length; i++)
        {
            GameObject topic = Host.Make("Topic" + i, topics.transform);
            topic.AddComponent<Button>();
            topicTexts[i] = Host.Make("Text", topic.transform).AddComponent<Text>();
        }
        option.mExit = Label(Host.Make("Close", topics.transform).AddComponent<Button>(), "Close");
        Host.Set(option, "option", topicTexts);
        topics.SetActive(false);

        GameObject jump = Host.Make("Jump/Dance_Jump_Dialog", main.transform);
        DanceJumpDialog jumpDialog = jump.AddComponent<DanceJumpDialog>();
        Label(jump.AddComponent<Button>(), "Bring the punch").onClick.AddListener(jumpDialog.JumpDown);
        jump.SetActive(false);

        GameObject passer = Host.Make("Passerby", main.transform);
        passer.AddComponent<Image>();
        passer.AddComponent<TalkPasserby>();

        GameObject debut = Host.Make("Debut_DanceCanvas", main.transform);
        GameObject natures = Host.Make("Natures", debut.transform);
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Host.Make("Nature" + i, natures.transform);
            Host.Make("Frame", slot.transform).AddComponent<Image>();
            Host.Make("Text", slot.transform.GetChild(0)).AddComponent<Text>();
            for (int k = 1; k <= 5; k++)
            {
                Host.Make("Flower" + k, slot.transform).AddComponent<Image>();
                Host.Make("Effect", slot.transform.GetChild(k)).SetActive(false);
            }
        }
        natures.AddComponent<DecutFlowerView>();
        GameObject score = Host.Make("Score", debut.transform);
        Host.Make("Bar1", score.transform).AddComponent<Image>();
        Host.Make("Bar2", score.transform).AddComponent<Image>();
        Label(Host.Make("Skip", score.transform).AddComponent<Button>(), "Skip");
        GameObject goOn = Host.Make("Continue", score.transform);
        Label(goOn.AddComponent<Button>(), "Continue");
        goOn.SetActive(false);
        Host.Make("Total", score.transform).AddComponent<Text>();
        score.AddComponent<DecutScoreView>();

        Host.Make("Loots", main.transform).AddComponent<NetLoots>();
        Host.Make("TalkWith", main.transform).AddComponent<HttpTalkWithNpc>();
        DanceRival(main.transform);
        main.AddComponent<NetChangeShare>();
        main.AddComponent<NetSpecialDialog>();
        main.AddComponent<NetNpcLevel>();
        main.AddComponent<HttpNpcWalkMeet>();
        main.AddComponent<NetRivalNature>();
        main.AddComponent<NetSetFirstMeet>();
        main.AddComponent<DanceManage>();
        main.SetActive(true);

        GameObject teach = new GameObject("GameDanceTeachObject");
        teach.SetActive(false);
        TeachDanceTask task = teach.AddComponent<TeachDanceTask>();
        teach.AddComponent<TeachDebutTask>();
        task.xianguang = stroll.gameObject;
        task.xianliao = npc.transform.GetChild(6).gameObject;
        task.tasksakan = tasks.gameObject;
        task.rival = npc.transform.GetChild(4).gameObject;
        teach.SetActive(true);
    }

    /// <summary>
    /// An NPC menu (DanceMuenNpc): its buttons in order, each with its label.
    /// </summary>
    static GameObject NpcMenu(string name, Transform parent, string[] options)
    {
        GameObject menu = Host.Make(name, parent);
        foreach (string option in options)
        {
            Label(Host.Make(option, menu.transform).AddComponent<Button>(), option);
        }
        return menu;
    }

    /// <summary>
    /// A speaker of the party's dialog (DanceStandView): 0 the stand, 1 the name, 2 three hearts
    /// (each with its effect), the face.
    /// </summary>
    static void DanceStand(string name, Transform parent)
    {
        GameObject side = Host.Make(name, parent);
        DanceStandView view = side.AddComponent<DanceStandView>();
        view.stand = Host.Make("Stand", side.transform).AddComponent<Image>();
        Host.Make("Name", side.transform).AddComponent<Text>();
        GameObject hearts = Host.Make("Hearts", side.transform);
        Image[] heart = new Image[3];
        GameObject[] effect = new GameObject[3];
        for (int i = 0; i < heart.Length; i++)
        {
            heart[i] = Host.Make("Heart" + i, hearts.transform).AddComponent<Image>();
            effect[i] = Host.Make("Effect", heart[i].transform);
        }
        view.picImg = Host.Make("Face", side.transform).AddComponent<Image>();
        Host.Set(view, "loveShow", heart);
        Host.Set(view, "eftLove", effect);
        Host.Set(view, "changeLove", new[] { Resources.Load<Sprite>("UI/Dance/heart_0"), Resources.Load<Sprite>("UI/Dance/heart_1") });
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
