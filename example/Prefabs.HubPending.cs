using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: shared prefabs the hub opens that other areas define (the window frame of the shop
/// branch, the reward popup of the wardrobe branch, the price prompt), as their files have them;
/// dropped when those are merged in.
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

    [Prefab("Prefab/Award/Loots_Materia")]
    static void HubPendingLootsMateria(GameObject go)
    {
        go.AddComponent<Button>();
        Host.Make("Name", go.transform).AddComponent<Text>();
        GameObject icons = Host.Make("Icons", go.transform);
        Host.Make("Title", icons.transform).AddComponent<Image>();
        Host.Make("Back", icons.transform);
        Host.Make("Icon", icons.transform).AddComponent<Image>();
        Host.Make("Jump", go.transform).AddComponent<Button>();
        Host.Make("Num", go.transform).AddComponent<Text>();
    }

    [Prefab("Prefab/Shop/Shop_Refresh_Prompt")]
    static void HubPendingShopRefreshPrompt(GameObject go)
    {
        GameObject head = Host.Make("Head", go.transform);
        Host.Make("Title", head.transform).AddComponent<Text>();
        Host.Make("Icon", head.transform).AddComponent<Image>();
        Host.Make("Content", head.transform).AddComponent<Text>();
        GameObject body = Host.Make("Body", go.transform);
        Host.Make("Back", body.transform);
        Host.Make("Icon", body.transform).AddComponent<Image>();
        Host.Make("Price", body.transform).AddComponent<Text>();
        foreach (string name in new[] { "Yes", "No" })
        {
            Host.Make(name + "/Text", body.transform).AddComponent<Text>();
            body.transform.Find(name).gameObject.AddComponent<Button>();
        }
        Host.Make("Line", body.transform);
        Host.Make("Count", body.transform).AddComponent<Text>().gameObject.SetActive(false);
    }
}
