

/*
 * Holds one record per row of the streamed Lottery.csv table, keyed by its first-column id in a
 * static dictionary that ReadVersion fills once. Lookups by int or numeric string return the
 * record, its listId or its anime, with null or an empty string for an unknown id. ReadVersion
 * must run before any lookup, since the dictionary is null until then.
 */
using System.Collections.Generic;
using Game.Tool;

using System;
namespace Lottery
{
    public class LotteryVersion
    {
        public int LotteryID;
        public string type;
        public int monery;
        public int chargeNum;
        public int open;
        public int giveCoin;

        public int freeTime;
        public int chargeMax;
        public string listId;
        public string anime;

        static Dictionary<int, LotteryVersion> nDicLottory;

        public static LotteryVersion GetLotteryVersion(string _ID)
        {
            int ID = tryParse(_ID);
            return GetLotteryVersion(ID);
        }

        public static LotteryVersion GetLotteryVersion(int _id)
        {
            LotteryVersion _lottory_obj;

            if (nDicLottory.TryGetValue(_id, out _lottory_obj))
            {
                return _lottory_obj;
            }

            return null;
        }
        public static string GetLotteryGiftListId(string _ID)
        {
            int ID = tryParse(_ID);
            LotteryVersion _lottoryobj;
            if (nDicLottory.TryGetValue(ID, out _lottoryobj))
            {
                return _lottoryobj.listId;
            }
            return string.Empty;
        }
        public static string GetLotteryAnime(string _ID)
        {
            int ID = tryParse(_ID);
            LotteryVersion _lottoryobj;
            if (nDicLottory.TryGetValue(ID, out _lottoryobj))
            {
                return _lottoryobj.anime;
            }
            return string.Empty;
        }
        static int tryParse(string s)
        {
            // Returns 0 for text that is not an integer, so "abc" becomes id 0.
            int rev = 0;
            
            Int32.TryParse(s, out rev);
            return rev;
        }
        public static void ReadVersion()
        {
            // Later calls return at once, even if the first call found too little data and left
            // the dictionary empty.
            if (nDicLottory != null)
            {
                return;
            }
            nDicLottory = new Dictionary<int, LotteryVersion>();
            string[] loadDataArr = StreamTool.LoadStreamingText("Lottery.csv");

            // Needs more than two lines. Every non-empty line is then parsed, including any
            // header, which with a non-numeric id is stored under key 0; later rows whose id is
            // already present are skipped.
            if (loadDataArr != null && loadDataArr.Length > 2)
            {
                int loadDataNum = loadDataArr.Length;
                for (int i = 0; i < loadDataNum; i++)
                {
                    if (string.IsNullOrEmpty(loadDataArr[i]))
                    {
                        continue;
                    }
                    LotteryVersion tempSkill = new LotteryVersion();
                    string[] businessDataArr = loadDataArr[i].Split(',');

                    tempSkill.LotteryID = tryParse(businessDataArr[0]);
                    if (nDicLottory.ContainsKey(tempSkill.LotteryID))
                    {
                        continue;
                    }

                    // Columns 1, 2, 8 and 11 are not read, and a line with fewer than 14 fields
                    // throws here.
                    tempSkill.type = businessDataArr[3];
                    tempSkill.monery = tryParse(businessDataArr[4]);
                    tempSkill.chargeNum = tryParse(businessDataArr[5]);
                    tempSkill.open = tryParse(businessDataArr[6]);
                    tempSkill.giveCoin = tryParse(businessDataArr[7]);
                    tempSkill.open = tryParse(businessDataArr[6]);
                    tempSkill.freeTime = tryParse(businessDataArr[9]);
                    tempSkill.anime = businessDataArr[10];
                    tempSkill.chargeMax = tryParse(businessDataArr[12]);
                    // With exactly 14 fields the last one loses its final character; longer rows
                    // keep column 13 whole.
                    if (businessDataArr.Length == 14)
                    {
                        tempSkill.listId = businessDataArr[13].Remove(businessDataArr[13].Length - 1, 1);
                    }
                    else
                    {
                        tempSkill.listId = businessDataArr[13];
                    }

                    nDicLottory.Add(tempSkill.LotteryID, tempSkill);
                }
            }
        }

    }
}
