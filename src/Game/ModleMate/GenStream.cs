using System.Collections.Generic;
using Game.Tool;

namespace Game.ModleMate
{
    /// <summary>
    /// 情报表: one line per gen, "id,type,rarity,name,content" (line 0 description, line 1 column
    /// names). Lines are handed out whole and looked up by their first cell.
    /// </summary>
    public class GenStream : Singleton<GenStream>
    {
        private const string GenIconPath = "UI/UIPartyMain/GenList/";
        private Dictionary<string, string> dicGen = new Dictionary<string, string>();

        /// <summary>
        /// 读取情报表, then lists its gens for the player (SendMessageGen)
        /// </summary>
        public void Path(ref string path)
        {
            dicGen.Clear();
            string[] lines = StreamTool.LoadStreamingText(path);
            if (lines == null)
            {
                return;
            }
            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }
                dicGen[line.Split(',')[0]] = line;
            }
            // 玩家情报表: one entry per gen of the table, counts filled by get_intelligence_list
            SendMessageGen.ResetGen();
        }

        /// <summary>
        /// 情报整行, null when the id is not in the table
        /// </summary>
        public string LineContent(ref string id)
        {
            string line;
            dicGen.TryGetValue(id, out line);
            return line;
        }

        /// <summary>
        /// 情报名字; icon gets the sprite path (rarity_type, or the fixed task icon for rarity 99)
        /// </summary>
        public string GetGenIcon(int id, out string icon)
        {
            icon = string.Empty;
            string key = id.ToString();
            string line = LineContent(ref key);
            if (line == null)
            {
                return string.Empty;
            }
            string[] cells = line.Split(',');
            if (cells[2] == "99")
            {
                icon = GenIconPath + "5_renwu_1";
            }
            else
            {
                icon = GenIconPath + cells[2] + "_" + cells[1];
            }
            return cells[3];
        }
    }
}
