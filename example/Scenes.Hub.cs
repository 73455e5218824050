using TaskDialog;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu hub ("GameMain"): its buttons, the top bar of the player, the task giver and the
/// tutorial that opens the buttons.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// ForeCanvas: child 0 the layer of posters and task views; PartyMainBack (BackMainManage) with
    /// MainMenu_Panle where panels open and Player_Infomation with the top bar (PlayerInfo);
    /// UI_MainMenu_View_Foreground (MoveMainMenu): 0 the menu (PartyMainDown), 1 the dialog body,
    /// 2-5 the menu effects, 6 the task giver (TaskAccpet: 0 the giver's portrait, shown when a task
    /// waits, its details hidden); NewPlayerTeachObject (TeachMainTask).
    /// </summary>
    [Scene("GameMain")]
    static void GameMain()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RapidBlurEffect>();

        GameObject fore = Host.Make("ForeCanvas");
        Host.Make("ForeLayer/TaskLayer", fore.transform);

        GameObject back = Host.Make("PartyMainBack", fore.transform);
        BackMainManage backManage = back.AddComponent<BackMainManage>();
        backManage.parentPlane = Host.Make("MainMenu_Panle", back.transform).transform;
        backManage.playerInfomation = Host.Make("Player_Infomation", back.transform).transform;
        Host.Set(backManage, "foreEffect", Host.Make("ForeEffect", back.transform));
        TopBar(Host.Make("PlayerInfo", backManage.playerInfomation));

        GameObject foreground = Host.Make("UI_MainMenu_View_Foreground", fore.transform);
        GameObject menu = Host.Make("MainMenu", foreground.transform);
        GameObject dialog = Host.Make("Dialog", foreground.transform);
        GameObject[] effects = new GameObject[4];
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = Host.Make("Effect" + i, foreground.transform);
        }
        GameObject task = Host.Make("TaskAccpet", foreground.transform);
        Prefabs.TaskGiver(task);
        Transform push = task.transform.Find("TaskPush");
        MoveMainMenu move = foreground.AddComponent<MoveMainMenu>();
        move.MoveAddChild(menu);
        move.MoveAddChild(task);

        MainMenu(menu);
        PartyMainDown main = menu.AddComponent<PartyMainDown>();
        main.effect = effects;
        GameObject body = Host.Make("BobyGame", dialog.transform);
        Host.Set(main, "bobyGame", body.GetComponent<RectTransform>());
        // the dressed player: a tap opens the dressing room
        body.AddComponent<Button>().onClick.AddListener(main.Load_Change_Scence);

        // inactive while the inspector values are set, so Awake finds them
        GameObject teachObject = new GameObject("NewPlayerTeachObject");
        teachObject.SetActive(false);
        TeachMainTask teach = teachObject.AddComponent<TeachMainTask>();
        teach.mainMenu = menu;
        teach.Mother = push.GetComponent<Button>();
        teach.Accept = task.transform.Find("Details/Accept").GetComponent<Button>();
        teach.Complete = task.transform.Find("Details/Complete").GetComponent<Button>();
        teach.TaskRedPoint = push.Find("RedPoint").gameObject;
        teachObject.SetActive(true);
    }

    /// <summary>
    /// The menu buttons in PartyMainDown's order, each with its label (child 0) and red dot (child 1):
    /// 0 activity, 1 friends, 2 mall, 3 materials, 4 mail, 5 tasks, 6 outing, 7 the event drawer
    /// (its parent shows the event's pictures), 8 intel, 9 shop, 10 offers, 11 check-in, 12 the NPC
    /// trade (ChangeUIForm: 0 the NPC, 2 the time left, its text unlabelled), 13 dance floor; 14 the
    /// month cards, 15 the growth pack (ShopGrowing) and the forum (MainMenu_12_Navercafe, found by
    /// name), with no label. The offers button holds _SpecialOffersView.
    /// </summary>
    static void MainMenu(GameObject menu)
    {
        string[] names = { "Activity", "Friend", "Mall", "Materia", "Mail", "Task", "Outing", "Event", "Gen", "Shop", "Offers", "Checkin", "Trade", "Match", "MonthCard", "Growing", "Navercafe" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject button = Host.Make("MainMenu_12_" + names[i], menu.transform);
            if (i == 12)
            {
                button.AddComponent<Button>();
                Host.Make("Npc", button.transform).AddComponent<Image>();
                Host.Make("RedPoint", button.transform).SetActive(false);
                Host.Make("Time", button.transform).AddComponent<Text>();
                button.AddComponent<ChangeUIForm>();
                continue;
            }
            if (i == 7)
            {
                button.AddComponent<Image>();
                Host.Make("Drawer", button.transform).AddComponent<Image>();
                button = Host.Make("Open", button.transform);
            }
            button.AddComponent<Button>();
            GameObject label = Host.Make("Label", button.transform);
            if (i < 14)
            {
                label.AddComponent<Text>();
            }
            Host.Make("RedPoint", button.transform).SetActive(false);
        }
        menu.transform.Find("MainMenu_12_Offers").gameObject.AddComponent<_OffersFrame._SpecialOffersView>();
        menu.transform.Find("MainMenu_12_Growing").gameObject.AddComponent<ShopGrowing>();
    }

    /// <summary>
    /// PlayerInfo's texts in order name, level, coins, diamonds, power (its parent's child 0 the
    /// bar), VIP (its parent hidden at VIP 0); buttons: the name plate, add coins, add diamonds,
    /// add power, the head (player info); child 5 the effect, child 6 the head picture. Its buttons
    /// click with sound 17 (SoundAdder; the tag is the sound's number).
    /// </summary>
    static void TopBar(GameObject bar)
    {
        GameObject name = Host.Make("Name", bar.transform);
        name.AddComponent<Text>();
        name.AddComponent<Button>();
        Host.Make("Level", bar.transform).AddComponent<Text>();
        foreach (string money in new[] { "Coin", "Diamond" })
        {
            GameObject counter = Host.Make(money, bar.transform);
            counter.AddComponent<Text>();
            Host.Make("Add", counter.transform).AddComponent<Button>();
        }
        GameObject power = Host.Make("Power", bar.transform);
        Host.Make("Fill", power.transform).AddComponent<Image>();
        Host.Make("Value", power.transform).AddComponent<Text>();
        Host.Make("Add", power.transform).AddComponent<Button>();
        Host.Make("Effect", bar.transform);
        GameObject head = Host.Make("Head", bar.transform);
        head.AddComponent<Image>();
        head.AddComponent<Button>();
        Host.Make("Vip/Value", bar.transform).AddComponent<Text>();
        bar.AddComponent<PlayerInfo>();
        foreach (Button button in bar.GetComponentsInChildren<Button>(true))
        {
            button.gameObject.tag = "17";
        }
        Host.Set(bar.AddComponent<SoundAdder>(), "trans", new[] { bar.transform });
    }
}
