using System.Collections.Generic;
using System;
public static class SaveTeachInfo 
{
    /// <summary>
    /// <是否完成教学任务>
    /// <发送任务数量>
    /// <查看副本数量>
    /// <查看战后数量>
    /// <查看武器数量>
    /// <查看盒子数量>
    /// <打开好友任务数量>
    /// <收获任务数量>
    /// <追问选项任务数量>
    /// <任务完成，获得报酬状态>
    /// <查看接受任务数量>
    /// <发送礼物数量>
    /// <接受后，完成数量>
    /// <副本战斗结束之后继续触发数量>
    /// <女装装备提示>
    /// <战斗帮助提示(被作弊取代）>
    /// 
    /// </summary>
    public static Action teachInfoAction;
    /// <summary>
    /// "no" while a fetch is pending and "ok" once the dictionary has been filled.
    /// </summary>
    public static string teachready = "no";
    /// <summary>
    /// Holds "all_finish" plus the 16 step keys returned by the server; indexing a missing key
    /// throws.
    /// </summary>
    public static Dictionary<string, int> TeachInfoDic = new Dictionary<string, int>();
}
