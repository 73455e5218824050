/*
 * Loads music rows from Music.csv once into a static map keyed by music id, then answers two
 * queries: every entry whose Type equals a given tag, and a shuffled stack of consecutive
 * integers. GetCurrentMusicTag needs ReadConfigDanceMusic to have run first, because the map stays
 * null until then. Columns are found by header name, so their order in the file may change, but
 * every header the code asks for must exist.
 */
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;

namespace Game.ModleMate
{
    public class ConfigDanceMusic
    {
        static Dictionary<int, DanceMusicMeta> staSortPlayMusic = null;
        /// <summary>
        /// Set before any parsing, so a later call returns at once even if this one stopped
        /// partway.
        /// </summary>
        private static bool isFrist = false;
        public static void ReadConfigDanceMusic()
        {
            if (isFrist)
            {
                return;
            }
            staSortPlayMusic = new Dictionary<int, DanceMusicMeta>();
            isFrist = true;
            string[] items = StreamTool.LoadStreamingText("Music.csv");
            // Row 1 holds the headers and data starts at row 2. The last header loses its final
            // character, and a repeated header name makes Add throw.
            string[] cols = items[1].Split(',');
            Dictionary<string, int> dicIndex = new Dictionary<string, int>();
            int count = cols.Length;
            for (int i = 0; i < count; i++)
            {
                string title = cols[i];
                if (i == count - 1)
                {
                    title = title.Remove(title.Length - 1);
                }
                dicIndex.Add(title, i);
            }

            count = items.Length;
            for (int i = 2; i < count; i++)
            {
                if (string.IsNullOrEmpty(items[i]))
                {
                    continue;
                }
                string[] item = items[i].Split(',');
                int numTag = 0;
                // Rows whose music_id is not an integer are skipped. A repeated id makes the Add
                // below throw.
                bool resultT = int.TryParse(item[dicIndex["music_id"]], out numTag);
                if (!resultT)
                {
                    continue;
                }
                string name = item[dicIndex["music_name"]];
                string tag1 = item[dicIndex["music_attribute_1"]];
                string tag2 = item[dicIndex["music_attribute_2"]];
                int x = dicIndex["music_type"];
                string type = item[x];
                // The type value is trimmed like the last header, but only when music_type is the
                // final column.
                if (x == item.Length - 1)
                {
                    type = type.Remove(type.Length - 1);
                }
                DanceMusicMeta dmm = new DanceMusicMeta(numTag);
                dmm.Type = type;
                dmm.Name = name;
                dmm.Attribute_2 = tag2;
                dmm.Attribute_1 = tag1;
                staSortPlayMusic.Add(numTag, dmm);
            }
        }



        public static List<DanceMusicMeta> GetCurrentMusicTag(string tag)
        {
            // The keys are copied first. The result keeps the map's enumeration order and is empty
            // when no Type matches.
            List<int> keys = new List<int>(staSortPlayMusic.Keys);
            int count = keys.Count;
            List<DanceMusicMeta> temKeys = new List<DanceMusicMeta>();
            for (int i = 0; i < count; i++)
            {
                DanceMusicMeta dmm = staSortPlayMusic[keys[i]];
                if (dmm.Type == tag)
                {
                    temKeys.Add(dmm);
                }
            }
            return temKeys;
        }


        /// <summary>
        /// Returns a random order of every integer from mixIndex up to maxIndex minus one, or an
        /// empty stack when maxIndex is not above mixIndex.
        /// </summary>
        public static Stack<int> RangeIndex(int mixIndex, int maxIndex)
        {
            Stack<int> everysItems1 = new Stack<int>();
            List<int> InitSOrts = new List<int>();
            for (int i = mixIndex; i < maxIndex; i++)
            {
                InitSOrts.Add(i);
            }
            int count = InitSOrts.Count;
            int key = 0;
            for (int i = count - 1; i >= 0; i--)
            {
                // Unity's integer Random.Range excludes its upper bound, so key falls in 0..i over
                // the i+1 values left. For 0..3 it might push 1 from {0,1,2}, then 0 from {0,2},
                // then 2, and popping then gives 2, 0, 1.
                key = UnityEngine.Random.Range(0, i + 1);
                int temp = InitSOrts[key];
                everysItems1.Push(temp);
                InitSOrts.Remove(temp);
            }
            return everysItems1;
        }



    }
}
