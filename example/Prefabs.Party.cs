using Game.Award;
using Game.ModleMate;
using Game.Sockets;
using Game.UIView.Dances;
using Invitation;
using Loot;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parties: the invitations' guest list, the special locations' panels and the party's own
/// panels and pieces.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// InvitationNpc: 0 the guide's picture (its child 0 the face), 1/0 where an NPC's details open.
    /// </summary>
    [Prefab("Prefab/Invitation/Npc_Infomation")]
    static void InvitationNpcInfo(GameObject go)
    {
        Host.Make("Guide/Face", go.transform).AddComponent<Image>();
        go.transform.GetChild(0).gameObject.AddComponent<Image>();
        Host.Make("Details/Mount", go.transform);
        go.AddComponent<InvitationNpc>();
    }

    /// <summary>
    /// TalkLookOption: the close button (its label; LookForSb_No_Btn, as the tutorial finds it), the
    /// prompt, the scroll bar and the grid in a ScrollRect where the guests' items go.
    /// </summary>
    [Prefab("Prefab/Talk/Talk_Find_Table")]
    static void TalkFindTable(GameObject go)
    {
        TalkLookOption look = go.AddComponent<TalkLookOption>();
        look.TLOnoBtn = Host.Make("LookForSb_No_Btn", go.transform).AddComponent<Button>();
        Host.Make("Text", look.TLOnoBtn.transform).AddComponent<Text>();
        look.TLETexPromt = Host.Make("Prompt", go.transform).AddComponent<Text>();
        look.TLOscrBar = Host.Make("ScrollBar", go.transform).AddComponent<Scrollbar>();
        GameObject view = Host.Make("View", go.transform);
        view.AddComponent<ScrollRect>();
        look.TLOgridRect = Host.Make("Grid", view.transform).AddComponent<RectTransform>();
    }

    /// <summary>
    /// TalkLookFor: a guest's portrait (its button), name and state mark.
    /// </summary>
    [Prefab("Prefab/Talk/Talk_Find_Item")]
    static void TalkFindItem(GameObject go)
    {
        TalkLookFor item = go.AddComponent<TalkLookFor>();
        item.TLFnpcTopImg = Host.Make("Head", go.transform).AddComponent<Image>();
        item.TLFnpcTopBtn = item.TLFnpcTopImg.gameObject.AddComponent<Button>();
        item.TLFnpcNameTex = Host.Make("Name", go.transform).AddComponent<Text>();
        item.TLFnpcStateObj = Host.Make("State", go.transform);
        item.TLFnpcStateObj.AddComponent<Image>();
    }

    /// <summary>
    /// The endless ball's note: 0/0 its text, 1 the close button.
    /// </summary>
    [Prefab("Prefab/InterviewParty")]
    static void InterviewParty(GameObject go)
    {
        Host.Make("Note/Text", go.transform).AddComponent<Text>();
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// InvitationAddrInfo: 1 the name, 3 the story, 4/1 what it offers, 5/5 the entries left and 5/6
    /// the power it costs, 6 enter (GameEnter, as the tutorial finds it), 7 close, 8 the picture.
    /// </summary>
    [Prefab("Prefab/Invitation/GmaeDanceAddr")]
    static void GameDanceAddr(GameObject go)
    {
        Host.Make("Back", go.transform).AddComponent<Image>();
        Host.Make("Name/Text", go.transform).AddComponent<Text>();
        Host.Make("Line", go.transform);
        Host.Make("Info/Text", go.transform).AddComponent<Text>();
        GameObject func = Host.Make("Func", go.transform);
        Host.Make("Title", func.transform);
        Host.Make("Text", func.transform).AddComponent<Text>();
        GameObject numbers = Host.Make("Numbers", go.transform);
        for (int i = 0; i < 5; i++)
        {
            Host.Make("Icon" + i, numbers.transform);
        }
        Host.Make("Entries", numbers.transform).AddComponent<Text>();
        Host.Make("Power", numbers.transform).AddComponent<Text>();
        Label(Host.Make("GameEnter", go.transform).AddComponent<Button>(), "Enter");
        Label(Host.Make("Close", go.transform).AddComponent<Button>(), "Close");
        Host.Make("Picture", go.transform).AddComponent<Image>();
        go.AddComponent<InvitationAddrInfo>();
    }

    /// <summary>
    /// A row of a location's parties: InvitationAddrJump (0 the text, 1 the task mark), a button.
    /// </summary>
    [Prefab("Prefab/Invitation/GameDanceJump")]
    static void GameDanceJump(GameObject go)
    {
        Host.Make("Text", go.transform).AddComponent<Text>();
        Host.Make("Task", go.transform);
        go.AddComponent<Button>();
        go.AddComponent<InvitationAddrJump>();
    }

    /// <summary>
    /// A choice of the party's dialog: TalkGenOption (its label) on a button.
    /// </summary>
    [Prefab("Prefab/Talk/Option")]
    static void TalkOptionItem(GameObject go)
    {
        go.AddComponent<Button>();
        go.AddComponent<TalkGenOption>().TGOgobj = Host.Make("Text", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// A flower flying to the popularity gauge.
    /// </summary>
    [Prefab("Prefab/Talk/Object_Flower_Add")]
    static void FlowerAdd(GameObject go)
    {
        go.AddComponent<Image>();
        go.AddComponent<TestAnim>();
    }

    /// <summary>
    /// The time-out / no-flower notice: a button over the picture (child 0).
    /// </summary>
    [Prefab("Prefab/Talk/EndDancePrompt")]
    static void EndDancePrompt(GameObject go)
    {
        Host.Make("Picture", go.transform).AddComponent<Image>();
        Label(go.AddComponent<Button>(), "The party is over");
    }

    /// <summary>
    /// Buying the rest of the party: TalkBuyTimer on the panel (its parent is the prompt taken
    /// away once bought): buy, and give up.
    /// </summary>
    [Prefab("Prefab/Talk/TalkBuyTimer")]
    static void TalkBuyTimerPrompt(GameObject go)
    {
        GameObject panel = Host.Make("Panel", go.transform);
        TalkBuyTimer buy = panel.AddComponent<TalkBuyTimer>();
        Host.Set(buy, "buy", Label(Host.Make("Buy", panel.transform).AddComponent<Button>(), "Keep dancing"));
        Host.Set(buy, "fail", Label(Host.Make("Leave", panel.transform).AddComponent<Button>(), "Leave the party"));
        buy.TBTcan = go;
    }

    /// <summary>
    /// The party's results (HttpDanceAccounts): 2 a task and its state, 3 three more, 6 the gains
    /// (0 level, 2 exp, 3 exp to the next level, 4 the bar, 6 coins, 8 hearts, 10 intel), 7 back
    /// to the hub (locked until the three answers are in).
    /// </summary>
    [Prefab("Prefab/Talk/DanceSettleAccounts")]
    static void DanceSettleAccounts(GameObject go)
    {
        Host.Make("Back", go.transform).AddComponent<Image>();
        Host.Make("Title", go.transform).AddComponent<Image>();
        GameObject task = Host.Make("Task", go.transform);
        Host.Make("Name", task.transform).AddComponent<Text>();
        Host.Make("State", task.transform).AddComponent<Text>();
        GameObject list = Host.Make("Tasks", go.transform);
        for (int i = 0; i < 3; i++)
        {
            Host.Make("Name" + i, list.transform).AddComponent<Text>();
            Host.Make("State" + i, list.transform).AddComponent<Text>();
        }
        Host.Make("Line4", go.transform);
        Host.Make("Line5", go.transform);
        GameObject gains = Host.Make("Gains", go.transform);
        string[] names = { "Level", "ExpIcon", "Exp", "Next", "Bar", "CoinIcon", "Coin", "HeartIcon", "Heart", "IntelIcon", "Intel" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject g = Host.Make(names[i], gains.transform);
            if (i == 4)
            {
                g.AddComponent<Scrollbar>();
            }
            else if (i % 2 == 0 || i == 3)
            {
                g.AddComponent<Text>();
            }
        }
        Label(Host.Make("Exit", go.transform).AddComponent<Button>(), "Back to town");
        go.AddComponent<HttpDanceAccounts>();
    }

    /// <summary>
    /// A target on the results: 0 its text, 1 how far.
    /// </summary>
    [Prefab("Prefab/Talk/TaskBigBack")]
    static void TaskBigBack(GameObject go)
    {
        Host.Make("Text", go.transform).AddComponent<Text>();
        Host.Make("State", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The party's targets (DanceTarget): 0 the party (3 its faction, 7 its theme), 1 close, 3 the
    /// hearts of all, 6-8 a target each (0 the text, 1 its hearts, 2 the bar, 4 reached).
    /// </summary>
    [Prefab("Prefab/Talk/TargetUIForm")]
    static void TargetUIForm(GameObject go)
    {
        GameObject info = Host.Make("Info", go.transform);
        for (int i = 0; i < 8; i++)
        {
            GameObject g = Host.Make("Info" + i, info.transform);
            if (i == 3 || i == 7)
            {
                g.AddComponent<Text>();
            }
        }
        Label(Host.Make("Close", go.transform).AddComponent<Button>(), "Close");
        Host.Make("Line", go.transform);
        Host.Make("Hearts", go.transform).AddComponent<Text>();
        Host.Make("Line4", go.transform);
        Host.Make("Line5", go.transform);
        for (int i = 0; i < 3; i++)
        {
            GameObject row = Host.Make("Target" + i, go.transform);
            Host.Make("Text", row.transform).AddComponent<Text>();
            Host.Make("Hearts", row.transform).AddComponent<Text>();
            Host.Make("Bar", row.transform).AddComponent<Scrollbar>();
            Host.Make("Back", row.transform);
            Host.Make("Done", row.transform);
        }
    }

    /// <summary>
    /// The dance shown (DancesView on Animation/Dances, which hides Animation when the dance ends or
    /// is skipped): three pictures and the skip button; then the dance game (Prefabs.Dance.cs).
    /// </summary>
    [Prefab("Prefab/Talk/Dance_Animation")]
    static void DanceAnimation(GameObject go)
    {
        GameObject view = Host.Make("Animation/Dances", go.transform);
        for (int i = 0; i < 3; i++)
        {
            Host.Make("Stop" + i + "/Image", view.transform).AddComponent<Image>();
        }
        Host.Set(view.AddComponent<DancesView>(), "animJump", Label(Host.Make("Skip", view.transform).AddComponent<Button>(), "Skip"));
        DanceGame(go.transform);
    }

    /// <summary>
    /// The maid party's chat option: 0 its label, a button.
    /// </summary>
    [Prefab("Prefab/Talk/DanceSpcailGril")]
    static void DanceSpcailGril(GameObject go)
    {
        Host.Make("Text", go.transform).AddComponent<Text>();
        go.AddComponent<Button>();
    }

    /// <summary>
    /// Intel found (LootsGen): its rarity frame, its kind (0 the text, 3 how many); a button to go on.
    /// </summary>
    [Prefab("Prefab/Award/Loots_Gen")]
    static void LootsGenPrefab(GameObject go)
    {
        LootsGen gen = go.AddComponent<LootsGen>();
        gen.su_rare = Host.Make("Rare", go.transform).AddComponent<Image>();
        GameObject kind = Host.Make("Kind", go.transform);
        gen.su_type = kind.AddComponent<Image>();
        gen.su_Inf = Host.Make("Text", kind.transform).AddComponent<Text>();
        Host.Make("Blank1", kind.transform);
        Host.Make("Blank2", kind.transform);
        Host.Make("Num", kind.transform).AddComponent<Text>();
        go.AddComponent<Button>();
    }

    /// <summary>
    /// Exp gained (ExpBar): the bar, Texts 0 the level, 1 exp to the next level, 2 exp gained, the
    /// confirm button (DestroyParent: it closes the panel).
    /// </summary>
    [Prefab("Prefab/Award/Loots_Exp")]
    static void LootsExp(GameObject go)
    {
        ExpBar bar = go.AddComponent<ExpBar>();
        Host.Set(bar, "exp_bar", Host.Make("Bar", go.transform).AddComponent<Image>());
        Host.Make("Level", go.transform).AddComponent<Text>();
        Host.Make("Next", go.transform).AddComponent<Text>();
        Host.Make("Exp", go.transform).AddComponent<Text>();
        bar.su_Confirm = Host.Make("Confirm", go.transform);
        bar.su_Confirm.AddComponent<Button>();
        bar.su_Confirm.AddComponent<DestroyParent>();
    }

    /// <summary>
    /// The dress code not met (PartDemand): the guide's face and stand, the demand, OK (back to
    /// the dressing room's enter button).
    /// </summary>
    [Prefab("Prefab/Party/Object_To_Dance")]
    static void ObjectToDance(GameObject go)
    {
        GameObject guide = Host.Make("Guide", go.transform);
        PartDemand demand = go.AddComponent<PartDemand>();
        demand.picTop = Host.Make("Face", guide.transform).AddComponent<Image>();
        Host.Make("Stand", guide.transform).AddComponent<Image>();
        Host.Set(demand, "m_demand", Host.Make("Demand", go.transform).AddComponent<Text>());
        Label(Host.Make("OK", go.transform).AddComponent<Button>(), "OK").onClick.AddListener(demand.OnClickDetroy);
    }

    /// <summary>
    /// The party resumed (CountionBody): PartyPlayerDont over 0 its camera and 1 the body (DancePvp,
    /// a model to dress) that goes on into the party.
    /// </summary>
    [Prefab("Prefab/Party/CountionBody")]
    static void CountionBody(GameObject go)
    {
        GameObject cam = Host.Make("GameCamera", go.transform);
        GameObject body = Host.Make("Body", go.transform);
        Model(body);
        body.AddComponent<DancePvp>();
        PartyPlayerDont dont = go.AddComponent<PartyPlayerDont>();
        Host.Set(dont, "mCamera", cam.AddComponent<Camera>());
        Host.Set(dont, "mPlayerGame", body.GetComponent<RectTransform>());
        go.AddComponent<CountionBody>();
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
