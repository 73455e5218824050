using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: shared prefabs the hub opens that other areas define (the reward popup of the wardrobe
/// branch), as their files have them; dropped when those are merged in.
/// </summary>
public static partial class Prefabs
{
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
}
