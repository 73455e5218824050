using Game.UIView.Dances;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Entering the game: the first-name panel and the dialog panel the tutorial plays its trees in.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// 1 the name field, 2 a random name (rendername.csv), 3 confirm (CheckCannotUseWord).
    /// </summary>
    [Prefab("Prefab/PlayerInfo/FirstChangeUserName")]
    static void FirstChangeUserName(GameObject go)
    {
        Host.Make("Title", go.transform).AddComponent<Text>();
        InputField field = Host.Make("Name", go.transform).AddComponent<InputField>();
        GameObject random = Host.Make("Random", go.transform);
        RandomNameGet names = random.AddComponent<RandomNameGet>();
        names.namefield = field;
        random.AddComponent<Button>().onClick.AddListener(names.OnClickSetName);
        GameObject confirm = Host.Make("Confirm", go.transform);
        confirm.AddComponent<Button>().onClick.AddListener(confirm.AddComponent<CheckCannotUseWord>().CheckWord);
    }

    /// <summary>
    /// PartyTaskDialog: 0 back, 1 left and 2 right speaker, 3 fore, 4 the words (their next
    /// button), 5 options, 6 CG, 9 skip.
    /// </summary>
    [Prefab("Prefab/MainMenu/Dialogs_Task_Plane")]
    static void DialogsTaskPlane(GameObject go)
    {
        go.AddComponent<Canvas>();
        Image back = Host.Make("Back", go.transform).AddComponent<Image>();
        PartyDialogPlayer left = Speaker("Left", go.transform);
        PartyDialogPlayer right = Speaker("Right", go.transform);
        Image fore = Host.Make("Fore", go.transform).AddComponent<Image>();
        GameObject words = Host.Make("Words", go.transform);
        TalkWord word = words.AddComponent<TalkWord>();
        word.NpcWord = Host.Make("Text", words.transform).AddComponent<Text>();
        word.Wordword = words.AddComponent<Button>();
        word.WordNext = Host.Make("Next", words.transform);
        word.WordNext.AddComponent<Button>();
        TalkGenOptMgr option = Host.Make("Options", go.transform).AddComponent<TalkGenOptMgr>();
        Image cg = Host.Make("CG", go.transform).AddComponent<Image>();
        Host.Make("Blank7", go.transform);
        Host.Make("Blank8", go.transform);
        Host.Make("Skip", go.transform).AddComponent<Button>();
        PartyTaskDialog dialog = go.AddComponent<PartyTaskDialog>();
        Host.Set(dialog, "dialog_player_left", left);
        Host.Set(dialog, "dialog_player_right", right);
        Host.Set(dialog, "dialog_player_option", option);
        Host.Set(dialog, "dialog_player_word", word);
        Host.Set(dialog, "dialog_back_background", back);
        Host.Set(dialog, "dialog_fore_background", fore);
        Host.Set(dialog, "dialog_CG", cg);
    }

    static PartyDialogPlayer Speaker(string name, Transform parent)
    {
        GameObject go = Host.Make(name, parent);
        PartyDialogPlayer player = go.AddComponent<PartyDialogPlayer>();
        Host.Set(player, "dialog_player", Host.Make("Stand", go.transform).AddComponent<Image>());
        Host.Set(player, "dialog_player_facial", Host.Make("Facial", go.transform).AddComponent<Image>());
        Host.Set(player, "dialog_player_name", Host.Make("Name", go.transform).AddComponent<Text>());
        player.dialog_playerMain = Host.Make("Heroine", go.transform).AddComponent<Image>();
        return player;
    }

    /// <summary>
    /// A tutorial picture over the screen; its button 0 closes it (DestroyParent).
    /// </summary>
    [Prefab("Prefab/NewPlayerTeach/PrefabTeachImage")]
    static void PrefabTeachImage(GameObject go)
    {
        go.AddComponent<Image>();
        GameObject close = Host.Make("Close", go.transform);
        close.AddComponent<Button>();
        close.AddComponent<DestroyParent>();
    }

    /// <summary>
    /// A tutorial pointer: 0 the hand (HandAlpha), 1 the tip (its 0/0 text).
    /// </summary>
    [Prefab("Prefab/NewPlayerTeach/TeachBack")]
    static void TeachBack(GameObject go)
    {
        go.AddComponent<Image>();
        GameObject hand = Host.Make("Hand", go.transform);
        hand.AddComponent<Image>();
        hand.AddComponent<HandAlpha>();
        Host.Make("Finger", hand.transform);
        Host.Make("Tip/Panel/Text", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// The pointer of the first change of clothes: as TeachBack, and 2 a button over the place
    /// the hand shows.
    /// </summary>
    [Prefab("Prefab/NewPlayerTeach/TeachBackNew")]
    static void TeachBackNew(GameObject go)
    {
        TeachBack(go);
        Host.Make("Tap", go.transform).AddComponent<Button>();
    }
}
