/*
 * Loads DanceSection.csv into a static dictionary of sections keyed by id. Each row supplies an
 * id, a name, a level, a '#'-separated list of point ids and a matching '#'-separated list of pace
 * values. Every instance's Section property returns the same shared dictionary.
 */
using System.Collections.Generic;
using Game.Tool;

namespace RCSV
{
    public class ReadCsvPoint
    {
        public int section_id;
        public string section_name;
        public int section_lv;
        public int[] dance_point;
        public int[] dance_pase;

        //剧目排序表
        private static Dictionary<int, ReadCsvPoint> section;

        public Dictionary<int, ReadCsvPoint> Section
        {
            get
            {
                return section;
            }
        }

        public void ReadCsvP()
        {
            // Later calls return at once, so the first call's data is kept for all instances.
            if(section != null)
            {
                return;
            }

            section = new Dictionary<int, ReadCsvPoint>();

            string[] items = StreamTool.LoadStreamingText("DanceSection.csv");
            if (items != null && items.Length > 2)
            {
                for (int i = 2, cnt = items.Length; i < cnt; ++i)
                {
                    if (string.IsNullOrEmpty(items[i]))
                    {
                        continue;
                    }

                    ReadCsvPoint a = new ReadCsvPoint();
                    string[] data = items[i].Split(',');
                    //data[0]顺序  

                    int sectionId = tryParse(data[0]);
                    a.section_id = sectionId;
                    a.section_name = data[1];
                    a.section_lv = tryParse(data[2]);
                    // For example 3#1#5 gives {3, 1, 5}; an entry that fails to parse becomes 0.
                    a.dance_point = tryPaese(data[3].Split('#'));
                    a.dance_pase =  tryPaese(data[4].Split('#'));

                    // A repeated section id makes Dictionary.Add throw, and because section is
                    // already set, the partly filled table is never reloaded.
                    section.Add(sectionId, a);
                }
            }
        }

        private static int tryParse(string s)
        {
            int t = 0;
            int.TryParse(s, out t);
            return t;
        }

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
    }
}
