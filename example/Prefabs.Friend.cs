using Game.Script.Entity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friends screen of the scene "GameFriend".
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// 好友界面 (FriendsUIForm): 0 back, 1 the other player's ID, 2/0 search, add (HttpFriendsAdder),
    /// accept, refuse, and 4 the tip shown when a request is sent (its 0 the text).
    /// </summary>
    [Prefab("Prefab/Friend/MainMenu_Friends")]
    static void MainMenu_Friends(GameObject go)
    {
        FriendsUIForm form = go.AddComponent<FriendsUIForm>();
        Host.Make("Back", go.transform).AddComponent<Button>().onClick.AddListener(form.BackToMain);
        form.friendsID = Host.Make("ID", go.transform).AddComponent<InputField>();
        GameObject buttons = Host.Make("Panel/Buttons", go.transform);
        Host.Make("Search", buttons.transform).AddComponent<Button>().onClick.AddListener(form.OnClickSerach);
        GameObject add = Host.Make("btn_Add", buttons.transform);
        HttpFriendsAdder adder = add.AddComponent<HttpFriendsAdder>();
        adder.friendsID = form.friendsID;
        add.AddComponent<Button>().onClick.AddListener(adder.OnClickAdd);
        Host.Make("Accept", buttons.transform).AddComponent<Button>().onClick.AddListener(form.OnClickAccept);
        Host.Make("Refuse", buttons.transform).AddComponent<Button>().onClick.AddListener(form.OnClickRefuse);
        adder.AddFriendsSuccessTip = Host.Make("Tip", buttons.transform);
        Host.Make("Text", adder.AddFriendsSuccessTip.transform).AddComponent<Text>();
        adder.AddFriendsSuccessTip.SetActive(false);
    }
}
