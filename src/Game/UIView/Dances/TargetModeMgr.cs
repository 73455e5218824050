/*
 * Loads the dance goal table from the "PartyTarget.csv" streaming file into a static dictionary
 * keyed by goal id. Each row gives a TargetMode with text, a reward string and a required count.
 * ReadTarget loads the table once, FindTarget looks goals up, and RemoveTarget clears the table so
 * that the next ReadTarget reloads it.
 */
using System.Collections.Generic;
using Game.Tool;

namespace Game.UIView.Dances
{
    /// <summary>
    /// 舞会通关目标
    /// </summary>
    public class TargetMode
    {
        /// <summary>
        /// 目标id
        /// </summary>
        public string Id;
        /// <summary>
        /// 通关提示语
        /// </summary>
        public string content;
        /// <summary>
        /// 通关奖励
        /// </summary>
        public string rewardNum;
        /// <summary>
        /// 通关累计
        /// </summary>
        public int finishNum;
        /// <summary>
        /// Header names used to find each column by name in the second line of the file.
        /// </summary>
        public const string targetId = "partytarget_id";
        public const string targetCo = "partytarget_text";
        public const string targetHe = "partytarget_heart";
        public const string targetNu = "partytarget_num";
    }

    /// <summary>
    /// 舞会通关目标管理
    /// </summary>
    public class TargetModeMgr
    {
        /// <summary>
        /// 初始化通关列表
        /// </summary>
        private static Dictionary<string, TargetMode> mDicTarget;
        /// <summary>
        /// 读取通关表
        /// </summary>
        public static void ReadTarget()
        {
            // After the first call the dictionary exists even when the file is empty or too short,
            // so later calls do not try to load again.
            if (null != mDicTarget) return;
            mDicTarget = new Dictionary<string, TargetMode>();
            string[] strText = StreamTool.LoadStreamingText(fileName);
            int nLen = 0;
            if (null != strText) nLen = strText.Length;
            if (nLen < 2) return;
            Dictionary<string, int> dataName = StreamTool.GetDataName(strText[1]);
            for (int i = 2; i < nLen; i++)
            { 
                if(string.IsNullOrEmpty(strText[i]))
                {
                    continue;
                }
                string[] str = strText[i].Split(',');
                TargetMode tm = new TargetMode();
                tm.Id = str[dataName[TargetMode.targetId]];
                tm.content = str[dataName[TargetMode.targetCo]];
                tm.rewardNum = str[dataName[TargetMode.targetHe]];
                int nNum = 0;
				int index = dataName[TargetMode.targetNu];
				string strItem = str[index];
				// When the count is in the last column, its final character is dropped before
				// parsing. A count that does not parse becomes 0.
				if(index == str.Length - 1)
				{
					strItem = strItem.Remove(strItem.Length-1,1);
				}
                int.TryParse(strItem, out nNum);
                tm.finishNum = nNum;
                // Ids must be unique, because Dictionary.Add throws on a duplicate.
                mDicTarget.Add(tm.Id, tm);
			}
        }
        /// <summary>
        /// 根据id查找目标
        /// </summary>
        /// <param name="targetId"></param>
        /// <returns></returns>
        public static TargetMode FindTarget(string targetId)
        {
            TargetMode tm = null;
            if (null != mDicTarget)
            {
                // Returns null when the table is not loaded or the id is unknown.
                mDicTarget.TryGetValue(targetId, out tm);
            }
            return tm;
        }
        /// <summary>
        /// 清空资源
        /// </summary>
        public static void RemoveTarget()
        {
            if(null!=mDicTarget)
            {
                mDicTarget.Clear();
                mDicTarget = null;
            }
        }
        private static string fileName = "PartyTarget.csv";
    }
}
