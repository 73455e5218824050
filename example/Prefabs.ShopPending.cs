using Game.Award;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: the reward popup of a cloth, which the wardrobe branch defines with the other reward
/// popups; dropped when that is merged in.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The reward popup of a cloth (TaskClothReward): a tap closes it; 0-2 rarity effects, 3 the
    /// lottery mark, 4 "next draw"; the parts it fills.
    /// </summary>
    [Prefab("Prefab/Award/Loots_Cloth")]
    static void LootsCloth(GameObject go)
    {
        go.AddComponent<Button>();
        for (int i = 1; i <= 3; i++)
        {
            Host.Make("Effect" + i, go.transform).SetActive(false);
        }
        Host.Make("Lottery", go.transform).SetActive(false);
        Btn("Next", go.transform);
        GameObject panel = Host.Make("Panel", go.transform);
        TaskClothReward reward = go.AddComponent<TaskClothReward>();
        GameObject colors = Host.Make("Colors", panel.transform);
        for (int i = 0; i < 3; i++)
        {
            Txt("Color" + i + "/Text", colors.transform);
        }
        GameObject natures = Host.Make("Natures", panel.transform);
        for (int i = 0; i < 3; i++)
        {
            Txt("Nature" + i, natures.transform);
        }
        Host.Set(reward, "GameArray", new GameObject[]
        {
            Host.Make("Back", panel.transform),
            Txt("Rarity", panel.transform).gameObject,
            Img("Icon", panel.transform).gameObject,
            Img("Frame", panel.transform).gameObject,
            Txt("Name", panel.transform).gameObject,
            Host.Make("Stars", panel.transform),
            colors,
            natures
        });
        reward.tClothTex = Txt("Num", panel.transform);
        reward.rectChanceSize = (RectTransform)Host.Make("Chance", panel.transform).transform;
        reward.gameNewCloth = Host.Make("New", panel.transform);
    }
}
