using Game.Award;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward popups of Game.Award that several parts of the game open (AwardMgr: currencies and
/// materials, clothes). The scripts that drive them are added by the code.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// MateriaReward: the name (first Text), child 1 the title (0) and icon (2), child 2 the
    /// lottery jump button, then the count (second Text).
    /// </summary>
    [Prefab("Prefab/Award/Loots_Materia")]
    static void LootsMateria(GameObject go)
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

    /// <summary>
    /// The yes/no prompt of refreshes and purchases: 0 / 2 the question; 1 / 0-2 the price
    /// (1 its coin icon, 2 the amount), 1 / 3 yes, 1 / 4 no.
    /// </summary>
    [Prefab("Prefab/Shop/Shop_Refresh_Prompt")]
    static void ShopRefreshPrompt(GameObject go)
    {
        GameObject text = Host.Make("Text", go.transform);
        Host.Make("Title", text.transform);
        Host.Make("Line", text.transform);
        Host.Make("RefreshPrompt_ConstValue_Font2", text.transform).AddComponent<Text>();
        GameObject change = Host.Make("Change", go.transform);
        Host.Make("Price", change.transform);
        Host.Make("CoinIcon", change.transform).AddComponent<Image>();
        Host.Make("RefreshPrompt_ChangeValue_CoinNum", change.transform).AddComponent<Text>();
        Host.Make("RefreshPrompt_ChangeValue_Buy/Text", change.transform).AddComponent<Text>();
        change.transform.Find("RefreshPrompt_ChangeValue_Buy").gameObject.AddComponent<Button>();
        Host.Make("RefreshPrompt_ChangeValue_Exit", change.transform).AddComponent<Button>();
    }

    /// <summary>
    /// A message with its close button (_PromptInfo): 1 the text, 2 the button.
    /// </summary>
    [Prefab("Prefab/ScenePath/_PromptInfoView")]
    static void PromptInfoView(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("_PromptInfo_Info", go.transform).AddComponent<Text>();
        Host.Make("_PromptInfo_Btn", go.transform).AddComponent<Button>();
        go.AddComponent<_PromptInfo>();
    }
}
