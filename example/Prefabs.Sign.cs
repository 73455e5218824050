using _OffersFrame;
using Game.ModleMate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sign-in and activity panels opened from the main menu: the 30-day calendar, the 7-day
/// reward, the activity panel and its task rows, and the event centre's page and notice.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The 30-day calendar (SignUIForm): 1/0 six rows of five days (SignReceiveState is added to
    /// each day by the form; the fifth, "SignItem5", shows the row's cloth), 3 the make-ups left,
    /// 4 close; the state sprites by eSignState, then coin, diamond and power (4-6).
    /// </summary>
    [Prefab("Prefab/MainMenu/SignUIForm")]
    static void SignUIForm(GameObject go)
    {
        SignUIForm form = go.AddComponent<SignUIForm>();
        form.signSprite = new Sprite[7];
        for (int i = 0; i < form.signSprite.Length; i++)
        {
            form.signSprite[i] = Resources.Load<Sprite>("UI/UIPartyMain/Sign/sign_" + i);
        }
        Host.Make("Title", go.transform);
        GameObject grid = Host.Make("Days/Grid", go.transform);
        for (int row = 1; row <= 6; row++)
        {
            GameObject line = Host.Make("Row" + row, grid.transform);
            for (int day = 1; day <= 5; day++)
            {
                SignDay(Host.Make("SignItem" + day, line.transform), day == 5);
            }
        }
        Host.Make("Back", go.transform);
        Host.Make("FillCount/Text", go.transform).AddComponent<Text>();
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// A day of the calendar (SignReceiveState): 0 the cloth icon (its child 6 the claimed shade),
    /// 1 the reward (0 back, 1 icon, 3 name), 2 the amount, 3 the state mark.
    /// </summary>
    static void SignDay(GameObject day, bool cloth)
    {
        GameObject icon = Host.Make("Icon", day.transform);
        if (cloth)
        {
            SignIconView(icon);
        }
        GameObject reward = Host.Make("Reward", day.transform);
        Host.Make("Back", reward.transform).AddComponent<RawImage>();
        Host.Make("Icon", reward.transform).AddComponent<Image>();
        Host.Make("Frame", reward.transform);
        Host.Make("Name", reward.transform).AddComponent<Text>();
        Host.Make("Num/Text", day.transform).AddComponent<Text>();
        Host.Make("State", day.transform).AddComponent<Image>();
    }

    /// <summary>
    /// A cloth icon (IconView): 0 icon, 1 frame, 2 name, 3 worn mark, 4 stars, 5 star, 6 the
    /// claimed shade (hidden).
    /// </summary>
    static IconView SignIconView(GameObject go)
    {
        IconView view = go.AddComponent<IconView>();
        view.iconImage = Host.Make("Icon", go.transform).AddComponent<Image>();
        view.iconFrame = Host.Make("Frame", go.transform).AddComponent<Image>();
        view.nameText = Host.Make("Name", go.transform).AddComponent<Text>();
        view.wearImage = Host.Make("Worn", go.transform).AddComponent<Image>();
        view.rarityTran = Host.Make("Stars", go.transform).transform;
        view.rarityGo = Host.Make("Star", go.transform);
        view.rarityGo.SetActive(false);
        Host.Make("Got", go.transform).SetActive(false);
        return view;
    }

    /// <summary>
    /// The 7-day reward (SevenUIForm): seven days, each 0 its cloth (IconView; 6 the claimed
    /// shade), 1 the day, 2 the claim mark (hidden; the form makes it the claim button); close;
    /// the claim mark's sprites before and after.
    /// </summary>
    [Prefab("Prefab/MainMenu/WeekSignUIForm")]
    static void WeekSignUIForm(GameObject go)
    {
        SevenUIForm form = go.AddComponent<SevenUIForm>();
        go.AddComponent<SpritePackerAtla>().Packer = new[] { Resources.Load<Sprite>("UI/UIPartyMain/Sign/seven_get"), Resources.Load<Sprite>("UI/UIPartyMain/Sign/seven_got") };
        for (int i = 1; i <= 7; i++)
        {
            GameObject day = Host.Make("Day" + i, go.transform);
            SignIconView(Host.Make("Icon", day.transform));
            Host.Make("Day", day.transform);
            Host.Make("Get", day.transform).AddComponent<Image>().gameObject.SetActive(false);
        }
        Host.Make("Close", go.transform).AddComponent<Button>().onClick.AddListener(form.ExitOnClick);
    }

    /// <summary>
    /// The activity panel (ActiveUIForm): 1 the liveness bar (1 the bar, 2 its value, 3 the five
    /// chests, each 0 its picture with 0 "can claim" and 1 "claimed"), 3 close, 4/0 the task rows,
    /// 6 the level / login-day gift (2 its title, 3 its state, 4 red dot), 7 the timed power
    /// (3 title, 4 state, 5 time, 6 red dot); the button sprites off / on and the ticket chest.
    /// </summary>
    [Prefab("Prefab/TaskView/ActiveUIForm")]
    static void ActiveUIForm(GameObject go)
    {
        go.AddComponent<SpritePackerAtla>().Packer = new[] { Resources.Load<Sprite>("UI/UIPartyMain/Active/btn_0"), Resources.Load<Sprite>("UI/UIPartyMain/Active/btn_1"), Resources.Load<Sprite>("UI/UIPartyMain/Active/1_huoyuedu_9") };
        Host.Make("Title", go.transform);
        GameObject liveness = Host.Make("Liveness", go.transform);
        Host.Make("Back", liveness.transform);
        Host.Make("Bar", liveness.transform).AddComponent<Scrollbar>();
        Host.Make("Value", liveness.transform).AddComponent<Text>();
        foreach (int points in new[] { 10, 30, 50, 70, 100 })
        {
            GameObject chest = Host.Make("Chests/Chest" + points, liveness.transform);
            chest.AddComponent<Button>();
            GameObject box = Host.Make("Box", chest.transform);
            box.AddComponent<Image>();
            Host.Make("Can", box.transform).SetActive(false);
            Host.Make("Got", box.transform).SetActive(false);
        }
        Host.Make("Back", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>();
        Host.Make("Tasks/Content", go.transform);
        Host.Make("Gifts", go.transform);
        GameObject level = Host.Make("LevelGift", go.transform);
        level.AddComponent<Image>();
        level.AddComponent<Button>();
        Host.Make("Icon", level.transform);
        Host.Make("Frame", level.transform);
        Host.Make("Title", level.transform).AddComponent<Text>();
        Host.Make("State", level.transform).AddComponent<Text>();
        Host.Make("RedPoint", level.transform).SetActive(false);
        GameObject power = Host.Make("PowerGift", go.transform);
        power.AddComponent<Image>();
        power.AddComponent<Button>();
        Host.Make("Icon", power.transform);
        Host.Make("Frame", power.transform);
        Host.Make("Back", power.transform);
        Host.Make("Title", power.transform).AddComponent<Text>();
        Host.Make("State", power.transform).AddComponent<Text>();
        Host.Make("Time", power.transform).AddComponent<Text>();
        Host.Make("RedPoint", power.transform).SetActive(false);
        go.AddComponent<ActiveUIForm>();
    }

    /// <summary>
    /// A liveness task row of the activity panel: 0 the task, 2 its points, 4 the done mark.
    /// </summary>
    [Prefab("Prefab/TaskView/EvenyTaskItem")]
    static void EvenyTaskItem(GameObject go)
    {
        Host.Make("Task", go.transform).AddComponent<Text>();
        Host.Make("Icon", go.transform);
        Host.Make("Points", go.transform).AddComponent<Text>();
        Host.Make("Back", go.transform);
        Host.Make("Done", go.transform).SetActive(false);
    }

    /// <summary>
    /// The event centre's notice (ActiveCenterShow): 2 the title, 3 the text (in a grid cell),
    /// 4 close.
    /// </summary>
    [Prefab("Prefab/System/ActiveCenterCheck")]
    static void ActiveCenterCheck(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Frame", go.transform);
        Host.Make("Title/Text", go.transform).AddComponent<Text>();
        GameObject text = Host.Make("Scroll/Content/Text", go.transform);
        text.AddComponent<Text>();
        text.transform.parent.gameObject.AddComponent<GridLayoutGroup>();
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The events page of the special offers window (its child 7, shown by its events tab): the
    /// rows (ActiveCenterShow; the first row is the one copied for more: its picture, 0 text,
    /// 1 quest, 2 poster and 3 notice buttons, 4 red dot); the window's child 8 the quest details.
    /// </summary>
    public static void ActiveCenterPage(GameObject events, GameObject window)
    {
        GameObject rows = Host.Make("Content", events.transform);
        GameObject row = Host.Make("Row", rows.transform);
        row.AddComponent<Image>();
        Host.Make("Text", row.transform).AddComponent<Text>();
        Host.Make("Quest", row.transform).AddComponent<Button>();
        Host.Make("Poster", row.transform).AddComponent<Button>();
        Host.Make("Notice", row.transform).AddComponent<Button>();
        Host.Make("RedPoint", row.transform);
        rows.AddComponent<ActiveCenterShow>();
        SignTaskDetails(Host.Make("QuestInfo", window.transform)).gameObject.SetActive(false);
    }

    /// <summary>
    /// A quest's details (TaskDetails): 0 name, 1 story, 2 conditions, 3 exp, 4 hint, 5 three
    /// rewards, 6 accept ("finish"), 7 cancel ("review"), 8 give up, 9 close, 10 picture.
    /// </summary>
    public static TaskDetails SignTaskDetails(GameObject go)
    {
        TaskDetails details = go.AddComponent<TaskDetails>();
        details.taskTit = Host.Make("Name", go.transform).AddComponent<Text>();
        details.taskInf = Host.Make("Story", go.transform).AddComponent<Text>();
        details.taskCdt = Host.Make("Conditions", go.transform).AddComponent<Text>();
        details.taskExp = Host.Make("Exp", go.transform).AddComponent<Text>();
        details.taskPro = Host.Make("Hint", go.transform).AddComponent<Text>();
        details.reward = new TaskRewardUI[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject reward = Host.Make("Rewards/Reward" + i, go.transform);
            Host.Make("Icon", reward.transform).AddComponent<Image>();
            Host.Make("Text", reward.transform).AddComponent<Text>();
            details.reward[i] = reward.AddComponent<TaskRewardUI>();
        }
        details.taskFinish = SignLabelButton(Host.Make("Accept", go.transform));
        details.taskReview = SignLabelButton(Host.Make("Cancel", go.transform));
        details.taskFail = SignLabelButton(Host.Make("GiveUp", go.transform));
        details.taskClose = Host.Make("Close", go.transform).AddComponent<Button>();
        details.taskImage = Host.Make("Picture", go.transform).AddComponent<Image>();
        return details;
    }

    static Button SignLabelButton(GameObject go)
    {
        Host.Make("Text", go.transform).AddComponent<Text>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// The model the event screen puts its suits on (DancePvp): 0 the body (BodyItem; its child 0
    /// the drawn part), 1 the wait shown while dressing.
    /// </summary>
    [Prefab("Prefab/Friend/SuitShowBoby")]
    static void SuitShowBoby(GameObject go)
    {
        GameObject body = Host.Make("Body", go.transform);
        GameObject part = Host.Make("Part", body.transform);
        part.AddComponent<Image>();
        body.AddComponent<BodyItem>().pv = part.AddComponent<BodyCloth>();
        Host.Make("Loading", go.transform);
        go.AddComponent<DancePvp>();
    }

    /// <summary>
    /// The event's description (MenuActiveUIForm): 1 close, 4/0/0/0 the text.
    /// </summary>
    [Prefab("Prefab/Shop/LotteryActiveShow")]
    static void LotteryActiveShow(GameObject go)
    {
        Host.Make("Back", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>();
        Host.Make("Title", go.transform);
        Host.Make("Frame", go.transform);
        Host.Make("Scroll/View/Content/Text", go.transform).AddComponent<Text>();
    }
}
