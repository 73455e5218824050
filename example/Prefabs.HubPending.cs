using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: shared prefabs the hub opens that other areas define (the window frame of the shop
/// branch), as their files have them; dropped when those are merged in.
/// </summary>
public static partial class Prefabs
{
    [Prefab("Prefab/MainMenu/FrameBackPlane")]
    static void HubPendingFrameBackPlane(GameObject go)
    {
        Host.Make("Back", go.transform).AddComponent<Image>();
        Host.Make("Frame", go.transform).AddComponent<Image>();
        GameObject tabs = Host.Make("Tabs", go.transform);
        tabs.AddComponent<Image>();
        for (int i = 0; i < 3; i++)
        {
            GameObject tab = Host.Make("Tab" + i, tabs.transform);
            tab.AddComponent<Button>();
            tab.AddComponent<Image>();
            Host.Make("Text", tab.transform).AddComponent<Text>();
        }
        tabs.AddComponent<UguiButtonChange>();
        Host.Make("Title", go.transform).AddComponent<Image>();
        Host.Make("Exit", go.transform).AddComponent<Button>();
    }
}
