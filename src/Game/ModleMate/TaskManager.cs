/*
 * Reads Quest.csv from streaming text once, when the singleton is constructed, and builds a
 * TaskTable from each row keyed by its id. Callers then look tasks up by id string, or find which
 * task awards a given dance.
 */
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;
namespace Game.ModleMate
{
    public class TaskManager : Singleton<TaskManager>
    {
        private Dictionary<int, TaskTable> taskArray;
        public TaskManager()
        {
            taskArray = new Dictionary<int, TaskTable>();
            string[] taskStr = StreamTool.LoadStreamingText("Quest.csv");
            Debug.Log("读取任务配置...");
            if (null != taskStr)
            {
                int strLeft = taskStr.Length;
                // Starts at index 2, so the first two lines are skipped; blank lines are also
                // ignored.
                for (int i = 2; i < strLeft; i++)
                {
                    if (string.IsNullOrEmpty(taskStr[i]))
                    {
                        continue;
                    }
                    TaskTable task = new TaskTable(taskStr[i]);
                    // When two rows share an id, the first row wins and the later one is dropped.
                    if (!taskArray.ContainsKey(task.Id))
                    {
                        taskArray.Add(task.Id, task);
                    }
                }
            }
        }
        public TaskTable TaskInf(string taskId)
        {
            TaskTable task = null;
            int taskNum = 0;
            int.TryParse(taskId, out taskNum);
            // A non-numeric id or "0" returns null without a lookup, and so does an id missing
            // from the table.
            if (taskNum == 0)
            {
                return task;
            }
            if (taskArray.ContainsKey(taskNum))
            {
                task = taskArray[taskNum];
            }
            return task;
        }

        public string TaskSpecialDanceName(int danceId)
        {
            // Returns the name of a task that lists danceId in any of its three dance columns, or
            // an empty string if none does. Passing 0 matches any task whose dance columns are
            // blank or unparsable, since those slots hold 0.
            foreach (KeyValuePair<int, TaskTable> pair in taskArray)
            {
                if (pair.Value.isDanceGet(danceId))
                {
                    return pair.Value.Name;
                }
            }
            return string.Empty;
        }
    }
}
