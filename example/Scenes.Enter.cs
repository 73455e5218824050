using Game.War;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Entering the game: the loading of the player ("GameStart"), the loading screen between scenes
/// ("GameOver") and the new player's intro and first name ("GameNewName").
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// NewGameStart on the start button (ForeCanvas child 0); its child 2/1 is the loading bar.
    /// </summary>
    [Scene("GameStart")]
    static void GameStart()
    {
        GameObject start = Host.Make("ForeCanvas/StartGame");
        start.AddComponent<Image>();
        start.AddComponent<Button>();
        Host.Make("Title", start.transform);
        Host.Make("Tip", start.transform);
        GameObject bar = Host.Make("Loading", start.transform);
        Host.Make("Back", bar.transform);
        Host.Make("Bar", bar.transform).AddComponent<Scrollbar>();
        start.AddComponent<NewGameStart>();
    }

    /// <summary>
    /// OverdoWhole fills five flowers; its parent's child 2 shows a tip; OverBackground shows the
    /// picture LoadingBackground names (0 default, 1 outing, 2 contest, 3 wardrobe).
    /// </summary>
    [Scene("GameOver")]
    static void GameOver()
    {
        GameObject canvas = Host.Make("Canvas");
        Host.Make("Background", canvas.transform).AddComponent<RawImage>();
        GameObject flowers = Host.Make("Flowers", canvas.transform);
        Host.Make("Tip", canvas.transform).AddComponent<Text>();
        Image[] images = new Image[5];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Host.Make("Flower" + i, flowers.transform).AddComponent<Image>();
        }
        Texture[] backs = new Texture[4];
        for (int i = 0; i < backs.Length; i++)
        {
            backs[i] = Resources.Load<Texture>("UI/Loading/back_" + i);
        }
        // inactive while the inspector value is set, so Awake finds it
        GameObject background = canvas.transform.GetChild(0).gameObject;
        background.SetActive(false);
        Host.Set(background.AddComponent<OverBackground>(), "backPath", backs);
        background.SetActive(true);
        flowers.AddComponent<OverdoWhole>().ImgFlowerLoad = images;
    }

    /// <summary>
    /// CheckSituation on the Canvas plays the part of the intro the situation names: Canvas 0 the
    /// background, 1 "MainText" (AlphaLess), 2 the intro pictures (UIWorldofwarWindows: 0, 1, 5
    /// pictures, 2-4 subtitles), 3 "Object_Talk_Plane" (PlayDialogTree: 0 left, 1 right speaker,
    /// 2 right, 3 left name, 4 the talk frame with its text 1 and next button 2).
    /// </summary>
    [Scene("GameNewName")]
    static void GameNewName()
    {
        GameObject canvas = new GameObject("Canvas");
        Host.Make("Background", canvas.transform).AddComponent<Image>();
        Host.Make("MainText", canvas.transform).AddComponent<Text>();

        GameObject war = Host.Make("Worldofwar", canvas.transform);
        war.SetActive(false);
        war.AddComponent<AudioSource>();
        Host.Make("Picture", war.transform).AddComponent<RawImage>();
        Host.Make("Cover", war.transform).AddComponent<RawImage>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject subtitle = Host.Make("Subtitle" + i, war.transform);
            subtitle.AddComponent<Image>();
            subtitle.AddComponent<WorldfwarScale>();
        }
        Host.Make("NextPicture", war.transform).AddComponent<RawImage>();
        war.transform.GetChild(1).gameObject.SetActive(false);
        UIWorldofwarWindows windows = war.AddComponent<UIWorldofwarWindows>();

        GameObject talk = Host.Make("Object_Talk_Plane", canvas.transform);
        talk.SetActive(false);
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject stand = Host.Make(side, talk.transform);
            stand.AddComponent<Image>();
            Host.Make("Face", stand.transform).AddComponent<Image>();
        }
        foreach (string side in new[] { "RightName", "LeftName" })
        {
            GameObject plate = Host.Make(side, talk.transform);
            Host.Make("Plate", plate.transform);
            Host.Make("Name", plate.transform).AddComponent<Text>();
        }
        GameObject frame = Host.Make("TalkFrame", talk.transform);
        Image back = Host.Make("Back", frame.transform).AddComponent<Image>();
        Host.Make("Word", frame.transform).AddComponent<Text>();
        Host.Make("Next", frame.transform).AddComponent<Button>();
        PlayDialogTree tree = talk.AddComponent<PlayDialogTree>();
        tree.talkFrame = frame;
        tree.backimage = back;
        Host.Set(tree, "worldofwarWindows", windows);

        canvas.AddComponent<CheckSituation>();
    }
}
