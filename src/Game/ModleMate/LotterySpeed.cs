/*
 * Loads lists of string pairs from streaming text files under AbundleLottery and caches each list
 * in a static dictionary keyed by file path. GetLotterySpeed creates the dictionary on first call
 * and returns a cached list when one exists. Otherwise it reads the file through LotterySpeedIO,
 * which adds the new list to the cache only when it has entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Tool;

namespace Game.ModleMate{
    public class LotterySpeed{
        
        /// <summary>
        /// Null until GetLotterySpeed first runs. LotterySpeedIO adds to it without a null check,
        /// so it must be reached through GetLotterySpeed.
        /// </summary>
        static Dictionary<string, List<string>> speed ;

        public LotterySpeed()
        {
        }

        static List<string> LotterySpeedIO(string filePath)
        {
            List<string> lotteryspeed=null;
            if (string.IsNullOrEmpty(filePath))
                return lotteryspeed;
            
            string[] strAffix = Game.Tool.StreamTool.LoadStreamingText("AbundleLottery/" + filePath);
            if (strAffix == null)
                return lotteryspeed;
            int length=strAffix.Length;
 
            lotteryspeed = new List<string>();
            // Starts at 1 to skip the header row. Each row adds its first two comma-separated
            // fields in order, so the list alternates between the two columns; e.g. row "a,b" adds
            // "a" then "b".
            for (int i=1;i<length;i++)
            {
                if (string.IsNullOrEmpty(strAffix[i]))
                    continue;
                string[] str = strAffix[i].Split(',');
                UnityEngine.Debug.Log(strAffix[i]);
                lotteryspeed.Add(str[0]);
                lotteryspeed.Add(str[1]);
            }
                // A missing file or an empty result is not cached, so the file is read again on
                // the next request.
                if (lotteryspeed.Count > 0)
                {
                    speed.Add(filePath, lotteryspeed);
                }
                else lotteryspeed = null;
            return lotteryspeed;
        }
        public static List<string> GetLotterySpeed(string key)
        {
            if (speed == null)
                speed = new Dictionary<string, List<string>>();
            List<string>  list=null;
            if (!speed.TryGetValue(key,out list))
            {
                list = LotterySpeedIO(key);
            }
            return list;
        }

    }
}
