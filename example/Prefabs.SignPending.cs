using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: the layer of a dressed body, as the wardrobe branch has it (the event screen's suit
/// model draws with it); dropped when that branch is merged in.
/// </summary>
public static partial class Prefabs
{
    [Prefab("Prefab/Object")]
    static void PendingBodyObject(GameObject go)
    {
        GameObject part = Host.Make("Part", go.transform);
        part.AddComponent<Image>();
        go.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
    }
}
