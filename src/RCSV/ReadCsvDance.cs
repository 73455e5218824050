/*
 * Loads DanceTable.csv into a static dictionary of dances keyed by id and groups the ids by
 * section count. ReadCsvD rebuilds the dictionary and the five static level lists on every call.
 * The instance's levelList refers to those same static lists. Each row becomes its own
 * ReadCsvDance holding an id, its section ids and a level equal to the section count.
 */
using System.Collections.Generic;
using Game.Tool;

namespace RCSV
{
    public class ReadCsvDance
    {
        public int dance_id;
        public int dance_lv;
        public int[] section;

        public static List<int> levels_1;
        public static List<int> levels_2;
        public static List<int> levels_3;
        public static List<int> levels_4;
        public static List<int> levels_5;

        public List<int>[] levelList;

        private static Dictionary<int, ReadCsvDance> dance;

        public Dictionary<int, ReadCsvDance> Dance
        {
            get
            {
                return dance;
            }
        }

        public void ReadCsvD()
        {
            levels_1 = new List<int>();
            levels_2 = new List<int>();
            levels_3 = new List<int>();
            levels_4 = new List<int>();
            levels_5 = new List<int>();

            levelList = new List<int>[] { levels_1, levels_2, levels_3, levels_4, levels_5 };
            dance = new Dictionary<int, ReadCsvDance>();
            
            string[] items = StreamTool.LoadStreamingText("DanceTable.csv");
            // The first two lines and any blank line are skipped.
            if (items != null && items.Length > 2)
            {
                for (int i = 2, cnt = items.Length; i < cnt; ++i)
                {
                    if (string.IsNullOrEmpty(items[i]))
                    {
                        continue;
                    }

                    ReadCsvDance a = new ReadCsvDance();
                    string[] data = items[i].Split(',');
                    //data[0]顺序  

                    int danceId = tryParse(data[0]);
                    a.dance_id = danceId;
                    // Drops the first character of field 2 before splitting on '#', so a field
                    // a3#5#7 yields sections {3,5,7}.
                    a.section = tryPaese(data[2].Substring(1, data[2].Length - 1).Split('#'));
                    a.dance_lv = a.section.Length;

                    // Rows must have one to five sections; more would index past levelList and
                    // throw.
                    levelList[a.section.Length - 1].Add(danceId);

                    // A repeated dance id makes Dictionary.Add throw.
                    dance.Add(danceId, a);
                }
            }
        }

        private static int tryParse(string s)
        {
            int t = 0;
            int.TryParse(s, out t);
            return t;
        }

        /// <summary>
        /// Entries that fail to parse become 0.
        /// </summary>
        private static int[] tryPaese(string[] s)
        {
            var a = new int[s.Length];

            int i = 0;
            foreach (var item in s)
            {
                int.TryParse(item, out a[i]);
                i++;
            }

            return a;
        }

        public List<int>[] LevelList
        {
            get { return levelList; }
        }

        public int[] Section
        {
            get { return section; }
        }
    }
}
