using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The limited-time event screen, opened from the main menu's event drawer.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Canvas: 0 the event (MenuActiveUIForm), 1 where its suit model stands. The event: 0 its
    /// background; 1 its pictures and buttons (info, quest, arena, one draw, ten draws, previous
    /// and next suit in that order; 13/0/0 the recharge picture); 2 its texts in MenuActiveUIForm's
    /// order (11 also the button to the theme draw's prizes) and the share bar; 3 exit; 4 the
    /// quest's details; 5 the wait while the suit is put on. The theme draws go through its
    /// NetLottery.
    /// </summary>
    [Scene("GameActive")]
    static void GameActive()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<Canvas>();
        GameObject form = Host.Make("MenuActive", canvas.transform);
        Host.Make("SuitShow", canvas.transform);

        Host.Make("Background", form.transform).AddComponent<RawImage>();
        GameObject info = Host.Make("Info", form.transform);
        string[] pictures = { "Title1", "Title2", "Title3", "Quest", "Arena", "Entries", "Back", "One", "OneBack", "Ten", "TenBack", "Title4", "Title5", "Charge", "Suits", "Title6" };
        foreach (string name in pictures)
        {
            Host.Make(name, info.transform).AddComponent<Image>();
        }
        Host.Make("Info", info.transform.Find("Title3")).AddComponent<Button>();
        foreach (string name in new[] { "Quest", "Arena", "One", "Ten" })
        {
            info.transform.Find(name).gameObject.AddComponent<Button>();
        }
        Host.Make("Icon/Image", info.transform.Find("Charge")).AddComponent<Image>();
        Host.Make("Last", info.transform.Find("Suits")).AddComponent<Button>();
        Host.Make("Next", info.transform.Find("Suits")).AddComponent<Button>();

        GameObject texts = Host.Make("Texts", form.transform);
        string[] names = { "Time", "Text", "StoryLabel", "Quest", "EntriesLabel", "Entries", "Money", "OnePrice", "TenPrice", "Points", "PointsLabel", "Share", "Diamonds", "Clothes", "Suit", "SuitItems" };
        foreach (string name in names)
        {
            Host.Make(name, texts.transform).AddComponent<Text>();
        }
        texts.transform.Find("Share").gameObject.AddComponent<Button>();
        Host.Make("ShareBar", texts.transform).AddComponent<Scrollbar>();

        Host.Make("Exit", form.transform).AddComponent<Button>();
        Prefabs.SignTaskDetails(Host.Make("QuestDetails", form.transform)).gameObject.SetActive(false);
        GameObject wait = Host.Make("Wait", form.transform);
        GameObject anim = Host.Make("Anim", wait.transform);
        anim.AddComponent<LoadWaitAnim>().RectWait = anim.AddComponent<Image>();
        wait.SetActive(false);

        form.AddComponent<MenuActiveUIForm>();
        form.AddComponent<Game.Sockets.NetLottery>();
        canvas.SetActive(true);
    }
}
