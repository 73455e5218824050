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
    /// The yes/no prompt of refreshes and purchases: 0 the title, its icon and (2) the question;
    /// 1 the coin icon (1), the price (2), yes (3), no (4) and the count left (6). BuyPromptView reads
    /// the texts in this order: title, question, price, yes, no.
    /// </summary>
    [Prefab("Prefab/Shop/Shop_Refresh_Prompt")]
    static void ShopRefreshPrompt(GameObject go)
    {
        GameObject head = Host.Make("Head", go.transform);
        Host.Make("Title", head.transform).AddComponent<Text>();
        Host.Make("Icon", head.transform).AddComponent<Image>();
        Host.Make("RefreshPrompt_ConstValue_Font2", head.transform).AddComponent<Text>();
        GameObject body = Host.Make("Body", go.transform);
        Host.Make("Back", body.transform);
        Host.Make("Icon", body.transform).AddComponent<Image>();
        Host.Make("RefreshPrompt_ChangeValue_CoinNum", body.transform).AddComponent<Text>();
        foreach (string name in new[] { "RefreshPrompt_ChangeValue_Buy", "RefreshPrompt_ChangeValue_Exit" })
        {
            Host.Make(name + "/Text", body.transform).AddComponent<Text>();
            body.transform.Find(name).gameObject.AddComponent<Button>();
        }
        Host.Make("Line", body.transform);
        Host.Make("Count", body.transform).AddComponent<Text>().gameObject.SetActive(false);
    }
}
