using Game.Tool;
using UnityEngine;

/// <summary>
/// The friends screen ("GameFriend"), opened by the main menu's Friends.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Canvas: PartyMainBack, where the friend requests' prompts open, with the friends screen.
    /// </summary>
    [Scene("GameFriend")]
    static void GameFriend()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject back = Host.Make("PartyMainBack", canvas.transform);
        Object.Instantiate(Resources.Load<GameObject>("Prefab/" + StringField.Prefab_Friends), back.transform);
    }
}
