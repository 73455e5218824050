using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a lookup from invitation task id to its tools column, read from the invitation task table
/// text (TaskInvi.csv) at Awake.
/// </summary>
public class InvitationTask : MonoBehaviour
{
    string[] content;
    public Dictionary<string, string> inviTaskDic = new Dictionary<string, string>();
    void Awake()
    {
        ReadInvitationCsv();
    }

    //读取邀请任务表
    public void ReadInvitationCsv()
    {
        content = QuestCsvSave.invitationcontent;
        string title = content[1];
        string[] titleArray = title.Split(',');
        int titleNum = titleArray.Length;
        // Maps header names to column indexes; blank names are skipped, and a repeated name keeps
        // its first index.
        Dictionary<string, int> titleDic = new Dictionary<string, int>();
        for (int i = 0; i < titleNum; i++)
        {
            string topIndex = titleArray[i];
            if (topIndex != string.Empty && topIndex != null && !titleDic.ContainsKey(topIndex))
            {
                if (i == titleNum - 1)
                {
                    topIndex = topIndex.Remove(topIndex.Length - 1, 1);
                }
                titleDic.Add(topIndex, i);
            }
        }
        foreach (string key in titleDic.Keys)
        {
            print(key);
        }

        int rltNum = content.Length;
        // Rows run from index 2 up to the one before the last line; like the last header field,
        // each row loses its final character before it is split.
        for (int i = 2; i < rltNum - 1; i++)
        {
            string item = content[i];
            if (i != rltNum - 1)
            {
                item = item.Remove(item.Length - 1, 1);
            }
            string[] itemItemArr = item.Split(',');
            // A missing column name or a repeated invi_id makes this throw.
            inviTaskDic.Add(itemItemArr[titleDic["invi_id"]], itemItemArr[titleDic["invi_tools"]]);
        }
    }
}
