/*
 * Holds raw CSV line arrays in static fields and turns the task table into TaskInfo records.
 * ReadTasks parses everything in its constructor. It reads line index 1 of QuestCsvSave.content as
 * the header, then every line from index 2 up to, but not including, the last. The header gives a
 * column-name-to-index map. Each data row is split on commas and its fields are copied into a
 * TaskInfo. A record goes into the chapter dictionary when it has a chapter, or into the NPC
 * dictionary when it has an NPC instead. QuestCsvSave.content must therefore be filled before the
 * singleton is first created.
 */
using System.Collections.Generic;
using UnityEngine;
/**
 * 读取任务CSV配置表
 * 
 */
public static class QuestCsvSave
{
    /// <summary>
    /// Arrays of CSV lines. ReadTasks parses content, and ReadInvitationTaskCsv fills
    /// invitationcontent.
    /// </summary>
    public static string[] namecontent = null;
    public static string[] content = null;
    public static string[] invitationcontent = null;
    public static bool isPost;
    public static bool isShopPost;
}

public class ReadTasks : Singleton<ReadTasks>
{
    private string[] content;
    /// <summary>
    /// Tasks that have a chapter, keyed by QuestBookID.
    /// </summary>
    private Dictionary<string, TaskInfo> taskChapterDic = new Dictionary<string, TaskInfo>(); 
    /// <summary>
    /// Tasks with no chapter but an NPC, keyed by QuestBookID.
    /// </summary>
    private Dictionary<string, TaskInfo> taskNpcDic = new Dictionary<string, TaskInfo>();
    /// <summary>
    /// Set to true only after every row has parsed; an exception in any row leaves it false.
    /// </summary>
    public bool isfinish;
    private List<Dictionary<string, TaskInfo>> taskChapterList = new List<Dictionary<string, TaskInfo>>(); 


    /// <summary>
    /// Parsing runs here, so the singleton's first creation does all the work.
    /// </summary>
    public ReadTasks()
    {
        ReadTaskCsv();
    }
    public Dictionary<string,TaskInfo> TaskChapterDic
    {
        get { return taskChapterDic; }
    }
    public Dictionary<string, TaskInfo> TaskNpcDic
    {
        get { return taskNpcDic; }
    }

    public void ReadTaskCsv()
    {
        content = QuestCsvSave.content;
 
        //获取title
        string title = content[1];
        string[] titleContent = title.Split(',');

        int length = titleContent.Length;
        //因为title多出来一个“，”所以需移除
        

        Dictionary<string, int> propDic = new Dictionary<string, int>();

        for (int i = 0; i < length;i++ )
        {
            string key = titleContent[i];
            if (key != string.Empty && key != null && !propDic.ContainsKey(key))
            {
                // Only the last header entry loses its final character, and only if that entry is
                // non-empty. With a trailing comma the last entry is empty and skipped, so nothing
                // is stripped. The duplicate check runs on the unstripped name.
                if (i == length-1)
                {
                    key = key.Remove(key.Length - 1, 1);
                }
                // Maps each column name to its index; when a name repeats, the first occurrence
                // wins.
                propDic.Add(key,i);

            }
        }
        foreach (var item in propDic.Keys)
        {
            Debug.Log(item);
        }
        

        int length1 = content.Length;
        TaskInfo taskInfo = null;
        // Starts at the row after the header and stops before the last line, which is never read.
        for (int i = 2; i < length1-1; i++)
        {
            title = content[i];
            // Whitespace-only lines are skipped.
            if (title.Trim().Length == 0)
            {
                continue;
            }
            // Inside this loop i never reaches length1 - 1, so every row loses its final character
            // before splitting; "a,b,c," becomes "a,b,c" and splits into three fields.
            if (i != length1 - 1)
            {
                title = title.Remove(title.Length - 1, 1);
            }
            titleContent = title.Split(',');
            taskInfo = new TaskInfo();
            // Each lookup throws KeyNotFoundException if the header lacks that column. A row with
            // fewer fields than a column's index throws IndexOutOfRangeException.
            taskInfo.QuestBookID = titleContent[propDic["questbook_id"]];
            taskInfo.QuestBookName = titleContent[propDic["questbook_name"]];
            taskInfo.QuestBookChapter = titleContent[propDic["questbook_chapter"]];
            taskInfo.QuestBookNpcName = titleContent[propDic["questbook_npcname"]];
            // Falls back to the main_npc column when the header has no questbook_npc column.
            if (!propDic.ContainsKey("questbook_npc"))
            {
                taskInfo.QuestBookNpc = titleContent[propDic["main_npc"]];
            }
            else
            {
                taskInfo.QuestBookNpc = titleContent[propDic["questbook_npc"]];
            }

            taskInfo.QuestBookSeq = titleContent[propDic["questbook_sequence"]];
            taskInfo.QuestBookText = titleContent[propDic["questbook_text"]];
            taskInfo.QuestBookDt1 = titleContent[propDic["questbook_dt1"]];
            taskInfo.QuestBookDt2 = titleContent[propDic["questbook_dt2"]];
            taskInfo.QuestBookDt3 = titleContent[propDic["questbook_dt3"]];
            taskInfo.QuestBookDt4 = titleContent[propDic["questbook_dt4"]];
            taskInfo.QuestBookDt5 = titleContent[propDic["questbook_dt5"]];
            taskInfo.QuestBookDt6 = titleContent[propDic["questbook_dt6"]];
            taskInfo.QuestBookDt7 = titleContent[propDic["questbook_dt7"]];
            taskInfo.QuestBookDt8 = titleContent[propDic["questbook_dt8"]];
            taskInfo.QuestBookDt9 = titleContent[propDic["questbook_dt9"]];
            taskInfo.QuestBookDt10 = titleContent[propDic["questbook_dt10"]];
            taskInfo.QuestBookFavour = titleContent[propDic["mainnpc_realationship"]];
            // Chapter takes precedence over NPC, and rows with both empty go into neither
            // dictionary. Add throws on a repeated QuestBookID. Neither dictionary is cleared, so
            // a second ReadTaskCsv call on the same instance re-adds the same IDs and throws.
            if (taskInfo.QuestBookChapter != string.Empty)
            {
                taskChapterDic.Add(taskInfo.QuestBookID, taskInfo);
            }
            else if (taskInfo.QuestBookNpc != string.Empty)
            {
                taskNpcDic.Add(taskInfo.QuestBookID, taskInfo);            
            }

        }
        isfinish = true;

    }
   

}
public class TaskInfo
{
    // 任务ID
    private string questBookID;
    // 任务名
    private string questBookName;
    // 所属章节
    private string questBookChapter;
    // 任务发布NPCName
    private string questBookNpcName;
    // 任务发布NPC
    private string questBookNpc;
    // 任务执行顺序ID
    private string questBookSeq;
    // 任务内容
    private string questBookText;
    // 动图1
    private string questBookDt1;
    // 动图2
    private string questBookDt2;
    // 动图3
    private string questBookDt3;
    // 动图4
    private string questBookDt4;
    // 动图5
    private string questBookDt5;
    // 动图6
    private string questBookDt6;
    // 动图7
    private string questBookDt7;
    // 动图8
    private string questBookDt8;
    // 动图9
    private string questBookDt9;
    // 动图10
    private string questBookDt10;
    // 任务完成奖励增益
    private string questBookFavour;

    public string QuestBookFavour
    {
        get { return questBookFavour; }
        set { questBookFavour = value; }
    }

    public string QuestBookID
    {
        get { return questBookID; }
        set { questBookID = value; }
    }
    public string QuestBookName
    {
        get { return questBookName; }
        set { questBookName = value; }
    }
    public string QuestBookChapter
    {
        get { return questBookChapter; }
        set { questBookChapter = value; }
    }
    public string QuestBookNpcName
    {
        get { return questBookNpcName; }
        set { questBookNpcName = value; }
    }
    public string QuestBookNpc
    {
        get { return questBookNpc; }
        set { questBookNpc = value; }
    }
    public string QuestBookSeq
    {
        get { return questBookSeq; }
        set { questBookSeq = value; }
    }
    public string QuestBookText
    {
        get { return questBookText; }
        set 
        {
            // Null or empty text is ignored and the earlier value stays. Commas cannot survive the
            // split on ',', so '^' is turned back into ','; "a^b" becomes "a,b".
            if (!string.IsNullOrEmpty(value))
            {
                questBookText = value.Replace('^', ',');
            }
        }
    }
    public string QuestBookDt1
    {
        get { return questBookDt1; }
        set { questBookDt1 = value; }
    }
    public string QuestBookDt2
    {
        get { return questBookDt2; }
        set { questBookDt2= value; }
    }
    public string QuestBookDt3
    {
        get { return questBookDt3; }
        set { questBookDt3 = value; }
    }
    public string QuestBookDt4
    {
        get { return questBookDt4; }
        set { questBookDt4 = value; }
    }
    public string QuestBookDt5
    {
        get { return questBookDt5; }
        set { questBookDt5 = value; }
    }
    public string QuestBookDt6
    {
        get { return questBookDt6; }
        set { questBookDt6 = value; }
    }
    public string QuestBookDt7
    {
        get { return questBookDt7; }
        set { questBookDt7 = value; }
    }
    public string QuestBookDt8
    {
        get { return questBookDt8; }
        set { questBookDt8 = value; }
    }
    public string QuestBookDt9
    {
        get { return questBookDt9; }
        set { questBookDt9 = value; }
    }
    public string QuestBookDt10
    {
        get { return questBookDt10; }
        set { questBookDt10 = value; }
    }
}
