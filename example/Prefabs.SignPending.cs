using Game.Award;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TEMPORARY: shared prefabs other areas define (award popups, the price prompt, the special offers
/// window), as their files have them; dropped when those are merged in.
/// </summary>
public static partial class Prefabs
{
    static Text PendingTxt(string path, Transform parent) { return Host.Make(path, parent).AddComponent<Text>(); }

    static Button PendingLabelBtn(string path, Transform parent)
    {
        Button b = Host.Make(path, parent).AddComponent<Button>();
        PendingTxt("Text", b.transform);
        return b;
    }

    [Prefab("Prefab/Shop/Shop_Refresh_Prompt")]
    static void PendingShopRefreshPrompt(GameObject go)
    {
        GameObject head = Host.Make("Head", go.transform);
        PendingTxt("Title", head.transform);
        Host.Make("Icon", head.transform).AddComponent<Image>();
        PendingTxt("Content", head.transform);
        GameObject body = Host.Make("Body", go.transform);
        Host.Make("Back", body.transform);
        Host.Make("Icon", body.transform).AddComponent<Image>();
        PendingTxt("Price", body.transform);
        PendingLabelBtn("Yes", body.transform);
        PendingLabelBtn("No", body.transform);
        Host.Make("Line", body.transform);
        PendingTxt("Count", body.transform).gameObject.SetActive(false);
    }

    [Prefab("Prefab/Award/Loots_Materia")]
    static void PendingLootsMateria(GameObject go)
    {
        go.AddComponent<Button>();
        Host.Make("Back", go.transform);
        GameObject panel = Host.Make("Panel", go.transform);
        Host.Make("Title", panel.transform).AddComponent<Image>();
        PendingTxt("Name", panel.transform);
        Host.Make("Icon", panel.transform).AddComponent<Image>();
        PendingTxt("Num", panel.transform);
        Host.Make("Next", go.transform).AddComponent<Button>();
    }

    [Prefab("Prefab/Award/Loots_Cloth")]
    static void PendingLootsCloth(GameObject go)
    {
        go.AddComponent<Button>();
        for (int i = 1; i <= 3; i++)
        {
            Host.Make("Effect" + i, go.transform).SetActive(false);
        }
        Host.Make("Lottery", go.transform).SetActive(false);
        Host.Make("Next", go.transform).AddComponent<Button>();
        GameObject panel = Host.Make("Panel", go.transform);
        TaskClothReward reward = go.AddComponent<TaskClothReward>();
        GameObject colors = Host.Make("Colors", panel.transform);
        for (int i = 0; i < 3; i++)
        {
            PendingTxt("Color" + i + "/Text", colors.transform);
        }
        GameObject natures = Host.Make("Natures", panel.transform);
        for (int i = 0; i < 3; i++)
        {
            PendingTxt("Nature" + i, natures.transform);
        }
        Host.Set(reward, "GameArray", new GameObject[]
        {
            Host.Make("Back", panel.transform),
            PendingTxt("Rarity", panel.transform).gameObject,
            Host.Make("Icon", panel.transform).AddComponent<Image>().gameObject,
            Host.Make("Frame", panel.transform).AddComponent<Image>().gameObject,
            PendingTxt("Name", panel.transform).gameObject,
            Host.Make("Stars", panel.transform),
            colors,
            natures
        });
        reward.tClothTex = PendingTxt("Num", panel.transform);
        reward.rectChanceSize = (RectTransform)Host.Make("Chance", panel.transform).transform;
        reward.gameNewCloth = Host.Make("New", panel.transform);
    }

    [Prefab("Prefab/MainMenu/_SpecialOffersView")]
    static void PendingSpecialOffersView(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Offers/Scroll/_SpecialOffersContent", go.transform);
        Host.Make("Title", go.transform);
        Host.Make("MateriaExit", go.transform).AddComponent<Button>();
        Host.Make("Frame", go.transform);
        PendingLabelBtn("EventsTab", go.transform);
        PendingLabelBtn("OffersTab", go.transform);
        ActiveCenterPage(Host.Make("Events", go.transform), go);
    }

    [Prefab("Prefab/Object")]
    static void PendingBodyObject(GameObject go)
    {
        GameObject part = Host.Make("Part", go.transform);
        part.AddComponent<Image>();
        go.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
    }
}
