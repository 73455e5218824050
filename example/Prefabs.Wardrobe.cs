using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prefabs of the dressing room, the suit collection, the workshop and the dress contest.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// One layer of a dressed body (PartManage, SuitShow): the BodyItem and, as child 0, its drawn
    /// part (BodyCloth on the Image).
    /// </summary>
    [Prefab("Prefab/Object")]
    static void BodyObject(GameObject go)
    {
        go.AddComponent<RectTransform>();
        GameObject part = Host.Make("Part", go.transform);
        part.AddComponent<RectTransform>();
        part.AddComponent<Image>();
        go.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
    }

    /// <summary>
    /// A dance partner layer: the partner's stand (child 0) and its second image (child 1).
    /// </summary>
    [Prefab("Prefab/NpcObject")]
    static void NpcObject(GameObject go)
    {
        BodyObject(go);
        Host.Make("Stand2", go.transform).AddComponent<Image>();
    }

    /// <summary>
    /// The loading screen after leaving the dressing room (PartyScreenLoad): five flowers and, at
    /// child 1 / 2, the tip.
    /// </summary>
    [Prefab("Prefab/Party/Screenshot")]
    static void Screenshot(GameObject go)
    {
        Host.Make("Back", go.transform);
        GameObject load = Host.Make("Load", go.transform);
        Host.Make("Bar", load.transform);
        Host.Make("Flower", load.transform);
        Host.Make("Tip", load.transform).AddComponent<Text>();
        PartyScreenLoad screen = go.AddComponent<PartyScreenLoad>();
        screen.ImgFlowerLoad = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            screen.ImgFlowerLoad[i] = Host.Make("Flower" + i, load.transform).AddComponent<Image>();
        }
    }

    /// <summary>
    /// Naming an outfit (save, or the contest entry).
    /// </summary>
    [Prefab("Prefab/Party/_SetNameView")]
    static void SetNameView(GameObject go)
    {
        Host.Make("Set_Title", go.transform).AddComponent<Text>();
        Host.Make("Set_Input", go.transform).AddComponent<InputField>();
        Host.Make("Set_Save", go.transform).AddComponent<Button>();
        Host.Make("Set_Exit", go.transform).AddComponent<Button>();
        go.AddComponent<_SetFrame._SetNameView>();
    }

    /// <summary>
    /// Deleting named outfits: a toggle per outfit in Set_Group.
    /// </summary>
    [Prefab("Prefab/Party/_SetRemoveView")]
    static void SetRemoveView(GameObject go)
    {
        Host.Make("Set_Title", go.transform).AddComponent<Text>();
        Host.Make("Set_Group", go.transform).AddComponent<GridLayoutGroup>();
        Host.Make("Set_Custom", go.transform).AddComponent<Button>();
        Host.Make("Set_Cancel", go.transform).AddComponent<Button>();
        go.AddComponent<_SetFrame._SetRemoveView>();
    }

    /// <summary>
    /// A toggle with its label (outfits to delete, suit types to show).
    /// </summary>
    [Prefab("Prefab/MainMenu/SuitTypeItem")]
    static void SuitTypeItem(GameObject go)
    {
        go.AddComponent<Toggle>();
        Host.Make("Label", go.transform).AddComponent<Text>();
    }
}
