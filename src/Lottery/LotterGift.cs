/*
 * Loads gift lists from CSV files, one Gift per file named by its path, where each Gift maps item
 * ids to counts. The constructor preloads three lists. Getindex finds a list by its short name and
 * loads it on a miss, and GetNum reads an item's count from the list at that index. Indices are
 * positions in giftList and stay valid because lists are only ever appended.
 */
namespace Lottery
{
    using System;
    using System.Collections.Generic;

    public class LotterGift
    {
        private List<Gift> giftList = new List<Gift>();

        public LotterGift()
        {
            this.GetGiftData("AbundleLottery/gift_list_001.csv");
            this.GetGiftData("AbundleLottery/gift_list_002.csv");
            this.GetGiftData("AbundleLottery/gift_list_003.csv");
        }

        private void GetGiftData(string path)
        {
            string[] args = Game.Tool.StreamTool.LoadStreamingText(path);
            string[] strArray2 = args[1].Split(new char[] { ',' });
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            int length = strArray2.Length;
            for (int i = 0; i < strArray2.Length; i++)
            {
                string key = strArray2[i];
                if (!string.IsNullOrEmpty(key))
                {
                    if (i == (length - 1))
                    {
                        // The last header cell drops its final character so the stored name
                        // excludes the line's end character. Empty header cells are skipped but
                        // still use up a position.
                        key = key.Remove(key.Length - 1, 1);
                    }
                    // A header name that appears twice makes Add throw.
                    dictionary.Add(key, i);
                }
            }
            Gift item = new Gift();
            item.giftName = path;
            length = args.Length;
            for (int j = 2; j < length; j++)
            {
                if (!string.IsNullOrEmpty(args[j]))
                {
                    string[] strArray3 = args[j].Split(new char[] { ',' });
                    int idValue = 0;
                    // A cell that fails to parse leaves 0. A header without this column name
                    // throws KeyNotFoundException.
                    int.TryParse(strArray3[dictionary["gift_list_item_id"]], out idValue);
                    int num7 = 0;
                    string str2 = strArray3[dictionary["gift_list_item_num"]];
                    // Drops the cell's last character before parsing, the same trim given to the
                    // last header cell.
                    int.TryParse(str2.Remove(str2.Length - 1, 1), out num7);
                    item.AddGift(idValue, num7);
                }
            }
            this.giftList.Add(item);
        }

        /// <summary>
        /// An index below 0 returns 0 without touching giftList.
        /// </summary>
        public int GetNum(int index, int id)
        {
            int num = 0;
            if (index > -1)
            {
                num = this.giftList[index].GetNum(id);
            }
            return num;
        }

        public int Getindex(string path)
        {
            int num = -1;
            string giftName = "AbundleLottery/" + path + ".csv";
            for (int i = 0; i < this.giftList.Count; i++)
            {
                if (this.giftList[i].giftName == giftName)
                {
                    num = i;
                    break;
                }
            }
            // On a miss the file is loaded and appended, so its index is the new last position.
            if (num == -1)
            {
                this.GetGiftData(giftName);
                num = this.giftList.Count - 1;
            }
            return num;
        }

        public class Gift
        {
            public string giftName;
            private Dictionary<int, int> dicGift = new Dictionary<int, int>();

            /// <summary>
            /// The first count for an id wins; later rows with the same id are ignored.
            /// </summary>
            public void AddGift(int _id, int _num)
            {
                if (!this.dicGift.ContainsKey(_id))
                {
                    this.dicGift.Add(_id, _num);
                }
            }

            /// <summary>
            /// TryGetValue writes 0 into num on a miss, so an id not in the list returns 0.
            /// </summary>
            public int GetNum(int idValue)
            {
                int num = 1;
                this.dicGift.TryGetValue(idValue, out num);
                return num;
            }
        }
    }
}
