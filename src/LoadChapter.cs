/*
 * Fetches the player's accepted quest list from the server into the static TaskListSave store, and
 * builds the quest-book screens from it: one card per chapter and one per NPC, each showing how
 * many quests are done out of the total. A GetTaskList constructor posts the uid, and its callback
 * clears both TaskListSave collections and refills them from data.task_list. LoadChapter runs its
 * build in Awake, while LoadNpc.Load must be called from outside. Both read ReadTasks and
 * TaskListSave as they stand at that moment, so held quests only show if the callback has already
 * run. LoadNpc also removes entries from TaskListSave.tasklist as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Request body for the task list call; JsonUtility serializes the public uid field as the JSON key
/// "uid".
/// </summary>
public class UserGetTaskList
{
    public string uid;

}

public class GetTaskList
{
    /// <summary>
    /// Fires the request and returns at once; TaskListGetSmg handles the reply later.
    /// </summary>
    public GetTaskList(string uid)
    {
        new Game.Sockets.HttpPublishClient(JsonUtility.ToJson(new UserGetTaskList() { uid = uid }), "get_accepted_task_list", TaskListGetSmg, 1);

    }
    /// <summary>
    /// The bool is never read and only selects this overload. taskready is reset to "no" before
    /// sending, so anything polling it waits until the new reply has been stored.
    /// </summary>
    public GetTaskList(string uid, bool isteach)
    {
        TaskListSave.taskready = "no";
        new Game.Sockets.HttpPublishClient(JsonUtility.ToJson(new UserGetTaskList() { uid = uid }), "get_accepted_task_list", TaskListGetSmgTeach, 1);

    }
    /// <summary>
    /// On a nonzero error it returns early, leaving the old lists and taskready at "no". Otherwise
    /// it rebuilds both lists from data.task_list, which must be a JSON object keyed by quest id,
    /// because the cast to JSONClass requires it.
    /// </summary>
    void TaskListGetSmgTeach(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0) { return; }
        TaskListSave.tasklistDic.Clear();
        TaskListSave.tasklist.Clear();
        SimpleJSON.JSONNode jo = SimpleJSON.JSONNode.Parse(smg);
        SimpleJSON.JSONNode pcl = jo["data"];
        SimpleJSON.JSONClass vj = (SimpleJSON.JSONClass)pcl["task_list"];
        string[] keylist = vj.Keys();
        for (int i = 0; i < keylist.Length; i++)
        {
            // Status is fetched by position i rather than by key, so the i-th key is paired with
            // the i-th child. Dictionary.Add throws if a key repeats.
            TaskListSave.tasklistDic.Add(keylist[i], pcl["task_list"][i]["status"].AsInt);
            TaskListSave.tasklist.Add(keylist[i]);
        }
        // Set only after both collections are filled, so "ok" means the lists are complete.
        TaskListSave.taskready = "ok";
        try
        {
            // If the object is absent, Find returns null and the call throws. The empty catch
            // swallows that, along with any exception from CheckTeachinfoDic.
            GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().CheckTeachinfoDic();
        }
        catch { }

    }
    /// <summary>
    /// Same parsing as the teach callback, but it leaves taskready untouched and may add a teaching
    /// image instead of notifying TeachMainTask.
    /// </summary>
    void TaskListGetSmg(string smg, int error)
    {
        Debug.Log("当前任务信息 ：" + smg);
        if (error != 0) { return; }
        TaskListSave.tasklistDic.Clear();
        TaskListSave.tasklist.Clear();
        SimpleJSON.JSONNode jo = SimpleJSON.JSONNode.Parse(smg);
        SimpleJSON.JSONNode pcl = jo["data"];
        SimpleJSON.JSONClass vj = (SimpleJSON.JSONClass)pcl["task_list"];
        string[] keylist = vj.Keys();
        for (int i = 0; i < keylist.Length; i++)
        {
            TaskListSave.tasklistDic.Add(keylist[i], pcl["task_list"][i]["status"].AsInt);
            TaskListSave.tasklist.Add(keylist[i]);

        }
        // The else-if gives 2020007 precedence: when it is held, the other two ids are not
        // checked. Either image is added only in the GameCloth scene.
        if (TaskListSave.tasklistDic.ContainsKey("2020007"))
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameCloth")
            {
                // The overlay is parented to the grandparent of PartManage's transform at the
                // origin, and its sprite is then replaced.
                GameObject Pre_Tea = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", PartManage.Instance.transform.parent.parent, Vector3.zero);
                Pre_Tea.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_24");
            }
        }
        else if (TaskListSave.tasklistDic.ContainsKey("2020398") || TaskListSave.tasklistDic.ContainsKey("2020400"))
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameCloth")
            {
                GameObject Pre_Tea = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", PartManage.Instance.transform.parent.parent, Vector3.zero);
                Pre_Tea.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_26");
            }
        }

    }
}

/// <summary>
/// Static state shared across scenes. tasklist keeps the held quest ids in server order,
/// tasklistDic maps each id to its status, and taskready is a string flag set to "no" or "ok".
/// </summary>
public static class TaskListSave
{
    public static string taskready = "no";
    public static List<string> tasklist = new List<string>();
    public static Dictionary<string, int> tasklistDic = new Dictionary<string, int>();
}


//读取章节所有的信息
public class LoadChapter : MonoBehaviour
{
    /// <summary>
    /// Index c-1 holds the quests of chapter c, sorted by QuestBookSeq.
    /// </summary>
    List<List<TaskInfo>> chapterInfoList = new List<List<TaskInfo>>();
    /// <summary>
    /// Highest chapter number seen. It is only raised, never reset, inside Load.
    /// </summary>
    private int num = 0;
    private TaskDialog.TaskAccpet taskaccept;
    public string comparestr = "0";
    public string comparechapter = "0";
    /// <summary>
    /// Per chapter, the QuestBookSeq of the quest treated as current; 0 when none matched.
    /// </summary>
    public int[] seq;
    void Awake()
    {

        // Found by fixed child index 6; its TaskidSave, when set, decides which quest counts as
        // current.
        taskaccept = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetComponent<TaskDialog.TaskAccpet>();
        Load();
    }

    public List<List<TaskInfo>> ChapterInfoList
    {
        get { return chapterInfoList; }
    }

    void Load()
    {
        comparestr = "0";
        comparechapter = "0";
        // Chapters are numbered from 1. If quests exist only in chapters 1 and 3, num becomes 3
        // and chapter 2 still gets an empty list and a card. Convert.ToInt32 throws on a
        // non-numeric chapter string.
        foreach (TaskInfo info in Singleton<ReadTasks>.Instance.TaskChapterDic.Values)
        {

            if (num < Convert.ToInt32(info.QuestBookChapter))
            {
                num = Convert.ToInt32(info.QuestBookChapter);
            }
        }
        CreateTaskInfoList(num);
        foreach (TaskInfo info in Singleton<ReadTasks>.Instance.TaskChapterDic.Values)
        {
            // Each quest lands in the list of its chapter. A chapter value of 0 or below matches
            // no i and is dropped.
            for (int i = 1; i <= num; i++)
            {
                if (Convert.ToInt32(info.QuestBookChapter) == i)
                {
                    chapterInfoList[i - 1].Add(info);
                }
            }
        }
        for (int i = 0; i < num; i++)
        {
            // Sorting is numeric, so seq "10" comes after "9" rather than after "1".
            chapterInfoList[i] = chapterInfoList[i].OrderBy(u => System.Convert.ToInt32(u.QuestBookSeq)).ToList();
        }
        seq = new int[num];
        for (int i = 1; i <= num; i++)
        {
            // One card per chapter. Its scale and position are reset under this transform, and
            // every card shares the same click handler.
            GameObject loadchapter = UnityEngine.Object.Instantiate(Resources.Load("Prefab/TaskView/Chapter") as GameObject, transform);
            loadchapter.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            loadchapter.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            loadchapter.GetComponent<Button>().onClick.AddListener(OnClickLoadTextPrefab);
            loadchapter.GetComponent<SaveChapterNum>().chapternum = i;
            // The localized template 21133 is filled with ToLarge(i).
            loadchapter.transform.GetChild(0).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21133"), ToLarge(i));
            int fincount = 0;
            // Picks the first held quest id that has a chapter entry, plus that quest's chapter.
            // This does not depend on i, so every card finds the same item. If none matches, the
            // values from earlier remain, starting at "0".
            foreach (string item in TaskListSave.tasklist)
            {
                Debug.Log("item:" + item);
                if (Singleton<ReadTasks>.Instance.TaskChapterDic.ContainsKey(item))
                {
                    comparestr = item;
                    Debug.Log("comparestring:" + comparestr);
                    comparechapter = Singleton<ReadTasks>.Instance.TaskChapterDic[item].QuestBookChapter;
                    break;
                }
            }
            for (int j = 0; j < chapterInfoList[i - 1].Count; j++)
            {
                // When TaskidSave names a known quest, its chapter overrides comparechapter. Its
                // seq is recorded when that quest appears in this chapter; the catch skips the
                // quest if the lookup throws.
                if (!string.IsNullOrEmpty(taskaccept.TaskidSave) && Singleton<ReadTasks>.Instance.TaskChapterDic.ContainsKey(taskaccept.TaskidSave))
                {
                    try
                    {
                        comparechapter = Singleton<ReadTasks>.Instance.TaskChapterDic[taskaccept.TaskidSave].QuestBookChapter;
                    }
                    catch
                    {
                        continue;
                    }
                        if (Convert.ToInt32(taskaccept.TaskidSave) == Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookID))
                        {
                            seq[i - 1] = Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookSeq);
                        }
                        if (seq[i - 1] > Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookSeq))
                        {
                            fincount += 1;
                        }
                }
                else
                {
                    if (Convert.ToInt32(comparestr) == Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookID))
                    {
                        seq[i - 1] = Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookSeq);
                    }
                    if (seq[i - 1] > Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookID))
                    {
                        fincount += 1;
                    }
                }

            }
            Debug.Log("seq:" + seq[i - 1]);
            // Once seq is known, this adds every quest in the chapter that sorts before the
            // current one. For example, seq 4 with seqs 1 to 6 adds 3.
            for (int j = 0; j < chapterInfoList[i - 1].Count; j++)
            {
                {
                    if (seq[i - 1] > Convert.ToInt32(chapterInfoList[i - 1][j].QuestBookSeq))
                    {
                        fincount += 1;
                    }
                }
            }
            // Child 2 shows the done count and child 3 shows "/total".
            loadchapter.transform.GetChild(2).GetComponent<Text>().text = fincount.ToString();
            loadchapter.transform.GetChild(3).GetComponent<Text>().text = "/" + chapterInfoList[i - 1].Count.ToString();
            // Chapters before the current one show as fully done. With comparechapter "3",
            // chapters 1 and 2 show count out of count.
            if (i < Convert.ToInt32(comparechapter))
            {
                loadchapter.transform.GetChild(2).GetComponent<Text>().text = chapterInfoList[i - 1].Count.ToString();
            }
            // With no TaskidSave and no matching held quest, every chapter is shown as complete.
            if (string.IsNullOrEmpty(taskaccept.TaskidSave) && comparechapter == "0")
            {
                loadchapter.transform.GetChild(2).GetComponent<Text>().text = chapterInfoList[i - 1].Count.ToString();
            }
        }
    }

    /// <summary>
    /// The same handler serves every chapter card. It hides this list's parent, shows the
    /// grandparent's child 1 and hides its child 4.
    /// </summary>
    void OnClickLoadTextPrefab()
    {
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.GetChild(1).gameObject.SetActive(true);
        transform.parent.parent.GetChild(4).gameObject.SetActive(false);
    }

    /// <summary>
    /// Appends num empty lists to the existing ones rather than replacing them.
    /// </summary>
    void CreateTaskInfoList(int num)
    {
        for (int i = 0; i < num; i++)
        {
            List<TaskInfo> list = new List<TaskInfo>();
            chapterInfoList.Add(list);
        }
    }

    /// <summary>
    /// Maps 1 to 16 to localized strings; any other number yields an empty string.
    /// </summary>
    string ToLarge(int num)
    {
        string numstr = string.Empty;
        switch (num)
        {
            case 1:
                numstr = Singleton<Language>.Instance.Get("21135");break;
            case 2:
                numstr = Singleton<Language>.Instance.Get("21136"); break;
            case 3:
                numstr = Singleton<Language>.Instance.Get("21137"); break;
            case 4:
                numstr = Singleton<Language>.Instance.Get("21138"); break;
            case 5:
                numstr = Singleton<Language>.Instance.Get("21139"); break;
            case 6:
                numstr = Singleton<Language>.Instance.Get("21140"); break;
            case 7:
                numstr = Singleton<Language>.Instance.Get("21141"); break;
            case 8:
                numstr = Singleton<Language>.Instance.Get("21142"); break;
            case 9:
                numstr = Singleton<Language>.Instance.Get("21143"); break;
            case 10:
                numstr = Singleton<Language>.Instance.Get("21144"); break;
            case 11:
                numstr = Singleton<Language>.Instance.Get("21145"); break;
            case 12:
                numstr = Singleton<Language>.Instance.Get("21146"); break;
            case 13:
                numstr = Singleton<Language>.Instance.Get("21147"); break;
            case 14:
                numstr = Singleton<Language>.Instance.Get("21148"); break;
            case 15:
                numstr = Singleton<Language>.Instance.Get("21149"); break;
            case 16:
                numstr = Singleton<Language>.Instance.Get("21150"); break;

        }
        return numstr;
    }

}

//读取NPC的所有信息
public class LoadNpc : MonoBehaviour
{
    /// <summary>
    /// One list per distinct NPC, ordered by NPC id once Load has run.
    /// </summary>
    List<List<TaskInfo>> npcInfoList = new List<List<TaskInfo>>();
    private int npcnum;
    private int num = 0;
    public int npcmin = 0;
    public TaskDialog.TaskAccpet taskaccept;
    public GetNpcInfo getNpcInfo;
    public LoadNpcTask loadtask;
    /// <summary>
    /// Maps an NPC id string to its index in npcInfoList.
    /// </summary>
    public Dictionary<string, int> npciddic = new Dictionary<string, int>();
    /// <summary>
    /// When it holds "taskaccept" at the end of Load, loadtask.Enable is called.
    /// </summary>
    public string fin = "false";

    void Awake()
    {
        // Its completedTasks supplies the done count on each NPC card.
        getNpcInfo = new GetNpcInfo();
    }

    public List<List<TaskInfo>> NpcInfoList
    {
        get { return npcInfoList; }
    }

    void OnEnable()
    {

    }

    public void Load()
    {
        Debug.Log("LOAD");
        taskaccept = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetComponent<TaskDialog.TaskAccpet>();
        List<int> count = new List<int>();
        // count collects the distinct NPC ids in first-seen order, and num is their total.
        foreach (TaskInfo info in Singleton<ReadTasks>.Instance.TaskNpcDic.Values)
        {
            npcnum = Convert.ToInt32(info.QuestBookNpc);
            if (!count.Contains(npcnum))
            {
                num++;
                count.Add(npcnum);
            }
        }
        CreateTaskInfoList(num);
        num = 0;
        npcnum = 0;
        // Before sorting, list i belongs to count[i], so each quest is stored under its NPC.
        foreach (TaskInfo info in Singleton<ReadTasks>.Instance.TaskNpcDic.Values)
        {
            for (int i = 0; i < count.Count; i++)
            {
                if (Convert.ToInt32(info.QuestBookNpc) == count[i])
                {
                    npcInfoList[i].Add(info);
                    break;
                }
            }
        }
        // Every list has at least one quest, so u[0] exists. If TaskNpcDic is empty,
        // npcInfoList[0] throws on the next line.
        npcInfoList = npcInfoList.OrderBy(u => System.Convert.ToInt32(u[0].QuestBookNpc)).ToList();
        // After sorting, the first list holds the smallest NPC id.
        npcmin = Convert.ToInt32(npcInfoList[0][0].QuestBookNpc);
        for (int i = 0; i < npcInfoList.Count; i++)
        {
            // npciddic is never cleared, so entries from an earlier Load are kept.
            if (!npciddic.ContainsKey(npcInfoList[i][0].QuestBookNpc))
            {
                npciddic.Add(npcInfoList[i][0].QuestBookNpc, i);
            }
        }
        for (int i = 1; i <= count.Count; i++)
        {
            string tasknum = "0";
            GameObject loadnpc = UnityEngine.Object.Instantiate(Resources.Load("Prefab/TaskView/Npc") as GameObject, transform);
            loadnpc.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            loadnpc.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            loadnpc.GetComponent<Button>().onClick.AddListener(OnClickLoadTextPrefab);
            // The card stores its NPC id and, below, its claimed quest id (0 when none).
            loadnpc.GetComponent<SaveChapterNum>().npcnum = Convert.ToInt32(npcInfoList[i - 1][0].QuestBookNpc);
            loadnpc.transform.GetChild(0).GetComponent<Text>().text = npcInfoList[i - 1][0].QuestBookNpcName;
            // The NPC icon is loaded from an asset bundle by NPC id.
            loadnpc.transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(npcInfoList[i - 1][0].QuestBookNpc);//加载npc图标
            loadnpc.transform.GetChild(3).GetComponent<Text>().text = "/" + npcInfoList[i - 1].Count.ToString();
            // Takes the first held quest of this character and removes it from the shared list, so
            // each card claims a different held quest; "0" means none left.
            foreach (string item in TaskListSave.tasklist)
            {
                if (Singleton<ReadTasks>.Instance.TaskNpcDic.ContainsKey(item) && Singleton<ReadTasks>.Instance.TaskNpcDic[item].QuestBookNpc == npcInfoList[i - 1][0].QuestBookNpc)
                {
                    tasknum = item;
                    break;
                }
            }

            TaskListSave.tasklist.Remove(tasknum);
            loadnpc.GetComponent<SaveChapterNum>().npctasknum = Convert.ToInt32(tasknum);
            // This local shadows the field num and counts the NPC's quests whose ID is in
            // completedTasks.
            int num = 0;
            for (int j = 0; j < npcInfoList[i - 1].Count; j++)
            {
                if (getNpcInfo.completedTasks.Contains(Convert.ToInt32(npcInfoList[i - 1][j].QuestBookID)))
                {
                    num += 1;
                }
            }
            loadnpc.transform.GetChild(2).GetComponent<Text>().text = num.ToString();
        }
        if (fin == "taskaccept")
        {
            loadtask.Enable();
        }
    }
    void OnClickLoadTextPrefab()
    {
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.GetChild(3).gameObject.SetActive(true);
        transform.parent.parent.GetChild(4).gameObject.SetActive(false);
    }
    void CreateTaskInfoList(int num)
    {
        for (int i = 0; i < num; i++)
        {
            List<TaskInfo> list = new List<TaskInfo>();
            npcInfoList.Add(list);
        }
    }
}
