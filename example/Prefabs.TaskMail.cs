using Game.ModleMate;
using Loot;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The task screens and the mailbox: the scripts their prefabs hold, the children the
/// scripts find by index, and the inspector values and calls they read.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The task list (hub button 5): 0 the tabs (the scheme tab hides itself), 1 the head whose child 4
    /// is the banner, 2 the list, 3 close (the tutorial points at it), 4 the count, 5 / 6 the empty
    /// accepted / random lists.
    /// </summary>
    [Prefab("Prefab/MainMenu/Task_Plane")]
    static void TaskPlane(GameObject go)
    {
        GameObject tabs = Host.Make("Tabs", go.transform);
        foreach (string tab in new[] { "Accepted", "Random", "UIScheme_Btn" })
        {
            Label(Host.Make(tab, tabs.transform).AddComponent<Button>().gameObject);
        }
        GameObject head = Host.Make("Head", go.transform);
        Blank(head.transform, 4);
        Host.Make("Banner", head.transform).AddComponent<Image>();
        TaskList list = Host.Make("Scroll/Content", go.transform).AddComponent<TaskList>();
        Host.Make("Close", go.transform).AddComponent<Button>().onClick.AddListener(() => list.OnclickExit(go));
        Text count = Host.Make("Count", go.transform).AddComponent<Text>();
        Host.Make("NoAccepted", go.transform);
        Host.Make("NoRandom", go.transform);
        list.taskTexNum = new[] { count };
        list.tranParent = head.transform;
        list.BrieflyGame = Resources.Load<GameObject>("Prefab/TaskView/TaskBriefly");
        list.DetailsGame = Resources.Load<GameObject>("Prefab/TaskView/TaskDetails");
        Host.Set(list, "changeButt", tabs.AddComponent<UguiButtonChange>());
        // closing the list resumes the tutorial
        go.AddComponent<TeachOnDisable>();
    }

    /// <summary>
    /// A task of the list, folded: 0 the title, 1 the state (Task_Check), 4 the card that opens it
    /// (the tutorial finds it as Task_Check's sibling 4); its images in order are the card, the mark
    /// and four reward icons.
    /// </summary>
    [Prefab("Prefab/TaskView/TaskBriefly")]
    static void TaskBriefly(GameObject go)
    {
        TaskBriefly brief = go.AddComponent<TaskBriefly>();
        brief.ust_brifTitle = Host.Make("Title", go.transform).AddComponent<Text>();
        brief.ust_brifState = Host.Make("Task_Check", go.transform).AddComponent<Text>();
        Blank(go.transform, 2);
        GameObject open = Host.Make("Open", go.transform);
        open.AddComponent<Image>();
        Host.Set(brief, "sub_brif", open.AddComponent<Button>());
        brief.taskImage = Host.Make("Mark", go.transform).AddComponent<Image>();
        Host.Make("Label", brief.taskImage.transform).AddComponent<Text>();
        for (int i = 0; i < 4; i++)
        {
            Host.Make("Reward" + i, go.transform).AddComponent<Image>();
        }
    }

    /// <summary>
    /// A task of the list, unfolded: texts, the abandon / review / finish (or accept: Task_Finish, as
    /// the tutorial finds it) / close buttons, three rewards.
    /// </summary>
    [Prefab("Prefab/TaskView/TaskDetails")]
    static void TaskDetails(GameObject go)
    {
        TaskDetails(go, true);
    }

    static TaskDetails TaskDetails(GameObject go, bool buttons)
    {
        TaskDetails d = go.AddComponent<TaskDetails>();
        d.taskTit = Host.Make("Title", go.transform).AddComponent<Text>();
        d.taskInf = Host.Make("Info", go.transform).AddComponent<Text>();
        d.taskPro = Host.Make("Prompt", go.transform).AddComponent<Text>();
        d.taskCdt = Host.Make("Condition", go.transform).AddComponent<Text>();
        Host.Make("Label", d.taskCdt.transform).AddComponent<Text>();
        d.taskExp = Host.Make("Exp", go.transform).AddComponent<Text>();
        d.taskImage = Host.Make("Mark", go.transform).AddComponent<Image>();
        Host.Make("Label", d.taskImage.transform).AddComponent<Text>();
        if (buttons)
        {
            d.taskFail = Label(Host.Make("Abandon", go.transform).AddComponent<Button>().gameObject).GetComponent<Button>();
            d.taskReview = Label(Host.Make("Review", go.transform).AddComponent<Button>().gameObject).GetComponent<Button>();
            d.taskFinish = Label(Host.Make("Task_Finish", go.transform).AddComponent<Button>().gameObject).GetComponent<Button>();
            d.taskClose = Host.Make("Close", go.transform).AddComponent<Button>();
        }
        d.reward = new TaskRewardUI[3];
        for (int i = 0; i < 3; i++)
        {
            d.reward[i] = RewardSlot(Host.Make("Reward" + i, go.transform));
        }
        return d;
    }

    static TaskRewardUI RewardSlot(GameObject go)
    {
        Host.Make("Icon", go.transform).AddComponent<Image>();
        Host.Make("Text", go.transform).AddComponent<Text>();
        go.SetActive(false);
        return go.AddComponent<TaskRewardUI>();
    }

    /// <summary>
    /// Children the code only counts past.
    /// </summary>
    static void Blank(Transform parent, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Make("Blank" + parent.childCount, parent);
        }
    }

    static GameObject Label(GameObject go)
    {
        Host.Make("Label", go.transform).AddComponent<Text>();
        return go;
    }

    /// <summary>
    /// A task handed in: name, exp, the coin slots, the button that goes on to the other rewards, and
    /// the exp bar (its texts: level, exp to the next level, ...).
    /// </summary>
    [Prefab("Prefab/Award/Task_Finish")]
    static void TaskFinish(GameObject go)
    {
        TaskOther other = go.AddComponent<TaskOther>();
        other.taskName = Host.Make("Name", go.transform).AddComponent<Text>();
        other.taskExp = Host.Make("Exp", go.transform).AddComponent<Text>();
        other.taskItem = new[] { RewardSlot(Host.Make("Coin0", go.transform)), RewardSlot(Host.Make("Coin1", go.transform)) };
        other.taskBtn = Host.Make("Next", go.transform).AddComponent<Button>();
        GameObject bar = Host.Make("ExpBar", go.transform);
        ExpBar exp = bar.AddComponent<ExpBar>();
        Host.Set(exp, "exp_bar", Host.Make("Fill", bar.transform).AddComponent<Image>());
        foreach (string t in new[] { "Level", "ToNext", "Add", "Mood" })
        {
            Host.Make(t, bar.transform).AddComponent<Text>();
        }
        Host.Set(other, "exp_bar", exp);
    }

    /// <summary>
    /// Level up: its texts (level, power before and after, bonus before and after) and the close button.
    /// </summary>
    [Prefab("Prefab/Award/Level_Up")]
    static void LevelUp(GameObject go)
    {
        LevelUp up = go.AddComponent<LevelUp>();
        foreach (string t in new[] { "Level", "PowerBefore", "PowerAfter", "BonusBefore", "BonusAfter" })
        {
            Host.Make(t, go.transform).AddComponent<Text>();
        }
        up.exit_level = Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The task giver of the hub: child 6 of UI_MainMenu_View_Foreground, found by index by the task
    /// screens. 0 the giver's portrait (its child 0; a click opens the task; its red dot), 1 the
    /// details of an offered task with Accept / Complete (the latter closes them), 2 the first-level
    /// hint, 3 / 4 the accept effects, 5 the button that opens the story book.
    /// The hub scene calls this for that child.
    /// </summary>
    public static void TaskGiver(GameObject go)
    {
        // built inactive, so the scripts wake with their inspector values
        bool active = go.activeSelf;
        go.SetActive(false);
        GameObject push = Host.Make("TaskPush", go.transform);
        Image npc = Host.Make("Npc", push.transform).AddComponent<Image>();
        Host.Make("RedPoint", push.transform);
        push.SetActive(false);
        GameObject details = Host.Make("Details", go.transform);
        TaskDetails task = TaskDetails(Host.Make("Task", details.transform), false);
        Button accept = Host.Make("Accept", details.transform).AddComponent<Button>();
        Button complete = Host.Make("Complete", details.transform).AddComponent<Button>();
        details.SetActive(false);
        GameObject first = Host.Make("FirstLevel", go.transform);
        first.SetActive(false);
        GameObject effect = Host.Make("AcceptEffect", go.transform);
        Animator anim = effect.AddComponent<Animator>();
        effect.SetActive(false);
        GameObject finish = Host.Make("FinishEffect", go.transform);
        finish.SetActive(false);
        TaskAccpetFrame frame = go.AddComponent<TaskAccpetFrame>();
        Host.Set(frame, "accpetEffectAnim", anim);
        frame.finishEffect = finish;
        go.AddComponent<TaskDialogTrees>();
        TaskAccpet accpet = go.AddComponent<TaskAccpet>();
        Host.Set(accpet, "taskPushImage", npc);
        Host.Set(accpet, "taskDeil", task);
        Host.Set(accpet, "taskFirstLeveL", first);
        push.AddComponent<Button>().onClick.AddListener(accpet.OnClickShowAllPush);
        accept.onClick.AddListener(() => accpet.OnclickAccpet(true));
        complete.onClick.AddListener(() => accpet.OnclickAccpet(false));
        GameObject book = Host.Make("TaskBook", go.transform);
        book.AddComponent<Button>().onClick.AddListener(book.AddComponent<LoadPrefab>().OnClickLoadPrefab);
        go.SetActive(active);
    }

    /// <summary>
    /// The offered tasks from level 2 (a click on the giver): 0 the story tasks (its first item is the
    /// pattern of all), 1 the friendship tasks, 3 close.
    /// </summary>
    [Prefab("Prefab/TaskView/AcceptThreadBranchLine")]
    static void AcceptThreadBranchLine(GameObject go)
    {
        GameObject story = Host.Make("Story", go.transform);
        story.AddComponent<GridLayoutGroup>();
        GameObject item = Host.Make("Item", story.transform);
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        Host.Make("Name", item.transform).AddComponent<Text>();
        Host.Make("Friends", go.transform).AddComponent<GridLayoutGroup>();
        Blank(go.transform, 1);
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// The story book (hub: the TaskBook button, or an offered story / friendship task): 0 the chapters,
    /// 1 a chapter's story, 2 the NPCs, 3 an NPC's story, 4 the tabs, 5 close.
    /// </summary>
    [Prefab("Prefab/TaskView/TaskViewBackGround")]
    static void TaskViewBackGround(GameObject go)
    {
        LoadChapter chapters = Host.Make("Chapters/List", go.transform).AddComponent<LoadChapter>();
        GameObject story = Host.Make("Story", go.transform);
        Host.Make("Scroll", story.transform).AddComponent<ScrollRect>();
        LoadStory stories = Host.Make("Scroll/Content", story.transform).AddComponent<LoadStory>();
        story.SetActive(false);
        LoadNpc npcs = Host.Make("Npcs/List", go.transform).AddComponent<LoadNpc>();
        GameObject npcStory = Host.Make("NpcStory", go.transform);
        LoadNpcTask npcTasks = Host.Make("Scroll/Content", npcStory.transform).AddComponent<LoadNpcTask>();
        npcStory.SetActive(false);
        Host.Make("Tabs", go.transform);
        Host.Make("Close", go.transform).AddComponent<Button>().gameObject.AddComponent<DestroyParent>();
        Blank(go.transform, 2);
        Host.Set(stories, "loadchapter", chapters);
        Host.Set(stories, "loadnpctask", npcTasks);
        Host.Set(npcTasks, "loadnpc", npcs);
        npcs.loadtask = npcTasks;
    }

    /// <summary>
    /// A chapter card: 0 its title, 2 / 3 the tasks done / of all; a click picks the chapter.
    /// </summary>
    [Prefab("Prefab/TaskView/Chapter")]
    static void Chapter(GameObject go)
    {
        Button b = go.AddComponent<Button>();
        SaveChapterNum num = go.AddComponent<SaveChapterNum>();
        b.onClick.AddListener(num.SetNum);
        Host.Make("Title", go.transform).AddComponent<Text>();
        Blank(go.transform, 1);
        Host.Make("Done", go.transform).AddComponent<Text>();
        Host.Make("All", go.transform).AddComponent<Text>();
    }

    /// <summary>
    /// An NPC card: 0 the name, 2 / 3 the tasks done / of all, 5 the portrait; a click picks the NPC.
    /// </summary>
    [Prefab("Prefab/TaskView/Npc")]
    static void Npc(GameObject go)
    {
        Button b = go.AddComponent<Button>();
        SaveChapterNum num = go.AddComponent<SaveChapterNum>();
        b.onClick.AddListener(num.SetNpcNum);
        Host.Make("Name", go.transform).AddComponent<Text>();
        Blank(go.transform, 1);
        Host.Make("Done", go.transform).AddComponent<Text>();
        Host.Make("All", go.transform).AddComponent<Text>();
        Blank(go.transform, 1);
        Host.Make("Portrait", go.transform).AddComponent<Image>();
    }

    /// <summary>
    /// A task of a story: 0 its number, 1 its text when done (a click replays its dialogs), 2 its
    /// name when not, 3 the current task (2 portrait, 5 name, 6 the button that opens it).
    /// </summary>
    [Prefab("Prefab/TaskView/Story")]
    static void Story(GameObject go)
    {
        Host.Make("Seq", go.transform).AddComponent<Text>();
        GameObject text = Host.Make("Text", go.transform);
        text.AddComponent<Text>();
        text.AddComponent<Button>();
        GameObject locked = Host.Make("Locked", go.transform);
        Blank(locked.transform, 1);
        Host.Make("Name", locked.transform).AddComponent<Text>();
        GameObject current = Host.Make("Current", go.transform);
        Blank(current.transform, 2);
        Host.Make("Portrait", current.transform).AddComponent<Image>();
        Blank(current.transform, 2);
        Host.Make("Name", current.transform).AddComponent<Text>();
        Host.Make("Open", current.transform).AddComponent<Button>();
        current.SetActive(false);
    }

    /// <summary>
    /// The dialogs of a task done (a click on its text): 0 the list of DTselect, 1 close.
    /// </summary>
    [Prefab("Prefab/TaskView/DTView")]
    static void DTView(GameObject go)
    {
        Host.Make("List", go.transform).AddComponent<GridLayoutGroup>();
        Host.Make("Close", go.transform).AddComponent<Button>();
    }

    /// <summary>
    /// A dialog of it: 0 / 0 its label, the button that replays it.
    /// </summary>
    [Prefab("Prefab/TaskView/DTselect")]
    static void DTselect(GameObject go)
    {
        GameObject dialog = Host.Make("Back/Dialog", go.transform);
        dialog.AddComponent<Text>();
        dialog.AddComponent<Button>();
    }

    /// <summary>
    /// The mailbox (hub button 4): 0 the panel (0 the list, 6 the confirm of a delete, 7 the button
    /// that deletes the ticked mails), 1 close.
    /// </summary>
    [Prefab("Prefab/MailBox/MailBoxPlane")]
    static void MailBoxPlane(GameObject go)
    {
        GameObject panel = Host.Make("Panel", go.transform);
        Host.Make("Scroll/Content", panel.transform);
        Blank(panel.transform, 5);
        GameObject confirm = Host.Make("Confirm", panel.transform);
        Host.Make("Text", confirm.transform).AddComponent<Text>();
        Host.Make("OK", confirm.transform).AddComponent<Button>();
        Host.Make("Cancel", confirm.transform).AddComponent<Button>().onClick.AddListener(confirm.AddComponent<ChangeUIExit>().OnClick);
        confirm.SetActive(false);
        Host.Make("Delete", panel.transform).AddComponent<Button>();
        Host.Make("Close", go.transform).AddComponent<Button>().gameObject.AddComponent<DestroyParent>();
        go.AddComponent<MailBoxMgr>();
    }

    /// <summary>
    /// A mail: 0 the frame, 3 View / Close, 4 the unclaimed mark, 5 the title, 6 the date, 7 the opened
    /// part (its text three levels down, 2 Claim or Delete), 8 the coin back, 9 the delete tick.
    /// </summary>
    [Prefab("Prefab/MailBox/MailItem")]
    static void MailItem(GameObject go)
    {
        go.AddComponent<Image>();
        Host.Make("Frame", go.transform).AddComponent<Image>();
        Blank(go.transform, 2);
        Host.Make("Check", go.transform).AddComponent<Button>();
        Host.Make("Check/Label", go.transform).AddComponent<LangageText>();
        Host.Make("Unclaimed", go.transform).AddComponent<Image>();
        Host.Make("Title", go.transform).AddComponent<Text>();
        Host.Make("Time", go.transform).AddComponent<LangageText>();
        GameObject detail = Host.Make("Detail", go.transform);
        Host.Make("Scroll/Viewport/Text", detail.transform).AddComponent<Text>();
        Blank(detail.transform, 1);
        Host.Make("Claim", detail.transform).AddComponent<Button>();
        Host.Make("Claim/Label", detail.transform).AddComponent<LangageText>();
        Host.Make("MoneyBack", go.transform);
        Host.Make("Tick", go.transform).AddComponent<Toggle>();
        go.AddComponent<MialItem>();
    }
}
