using Game.Award;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: the cloth reward popup the NPC intel award and trade open, as the wardrobe branch
/// defines it; dropped when that is merged in.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// TaskClothReward: children 0-2 rarity effects, 3 the lottery mark, 4 the skip button; the
    /// shown items 1 rarity, 2 icon, 3 frame, 4 name, 5 stars, 6 three colour tags, 7 three natures.
    /// </summary>
    [Prefab("Prefab/Award/Loots_Cloth")]
    static void LootsCloth(GameObject go)
    {
        go.AddComponent<Button>();
        foreach (string name in new[] { "Eft1", "Eft2", "Eft3", "Lottery" })
        {
            Host.Make(name, go.transform).SetActive(false);
        }
        Host.Make("Jump", go.transform).AddComponent<Button>();
        GameObject[] items = new GameObject[8];
        items[0] = Host.Make("Back", go.transform);
        items[1] = Host.Make("Rarity", go.transform);
        items[1].AddComponent<Text>();
        items[2] = Host.Make("Icon", go.transform);
        items[2].AddComponent<Image>();
        items[3] = Host.Make("Frame", go.transform);
        items[3].AddComponent<Image>();
        items[4] = Host.Make("Name", go.transform);
        items[4].AddComponent<Text>();
        items[5] = Host.Make("Stars", go.transform);
        items[6] = Host.Make("Tags", go.transform);
        items[7] = Host.Make("Natures", go.transform);
        for (int i = 0; i < 3; i++)
        {
            Host.Make("Tag" + i + "/Text", items[6].transform).AddComponent<Text>();
            Host.Make("Nature" + i, items[7].transform).AddComponent<Text>();
        }
        GameObject isNew = Host.Make("New", go.transform);
        isNew.SetActive(false);
        TaskClothReward reward = go.AddComponent<TaskClothReward>();
        Host.Set(reward, "GameArray", items);
        reward.tClothTex = Host.Make("Count", go.transform).AddComponent<Text>();
        reward.gameNewCloth = isNew;
    }
}
