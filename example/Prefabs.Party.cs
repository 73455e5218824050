using Game.UIView.Dances;
using Invitation;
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
    /// TalkLookOption: the close button (its label), the prompt, the scroll bar and the grid in a
    /// ScrollRect where the guests' items go.
    /// </summary>
    [Prefab("Prefab/Talk/Talk_Find_Table")]
    static void TalkFindTable(GameObject go)
    {
        TalkLookOption look = go.AddComponent<TalkLookOption>();
        look.TLOnoBtn = Host.Make("Close", go.transform).AddComponent<Button>();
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
    /// the power it costs, 6 enter, 7 close, 8 the picture.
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
        Label(Host.Make("Enter", go.transform).AddComponent<Button>(), "Enter");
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
    /// A button's label (child "Text"), as the art would show it.
    /// </summary>
    static Button Label(Button button, string text)
    {
        Host.Make("Text", button.transform).AddComponent<Text>().text = text;
        return button;
    }
}
