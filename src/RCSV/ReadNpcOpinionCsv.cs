/*
 * Parses Mother_text.csv into a static table of NPC messages keyed by numeric NPC id. The second
 * line is a header whose column names are mapped to their positions. Data rows from the third line
 * on are then read by name through npc_id, all_name and text rather than by fixed index. Each call
 * replaces the whole table.
 */
using System.Collections.Generic;
using Game.Tool;
namespace RCSV
{
    public class ReadNpcOpinionCsv
    {
	    public int id;
        public string name;
        public string txt;

        private static Dictionary<int, ReadNpcOpinionCsv> opinion;
        public Dictionary<int, ReadNpcOpinionCsv> Opinion
        {
            get { return opinion; }
        }

        public void ReadCsvOp()
        {
            opinion = new Dictionary<int,ReadNpcOpinionCsv>();
            string[] records = StreamTool.LoadStreamingText("Mother_text.csv");
            string keysLine = records[1];
            string[] fields = keysLine.Split(',');
            int fieldsNum = fields.Length;

            Dictionary<string, int> dic_field = new Dictionary<string, int>();  //表头字段在容器的位置
            for (int i = 0; i < fieldsNum; i++)
            {
                string key = fields[i];

                if (!string.IsNullOrEmpty(key))
                {
                    // A repeated header name keeps its first position.
                    if (!dic_field.ContainsKey(key))
                    {
                        // The last character of the final header name is dropped before it is
                        // stored as a key.
                        if (i == (fieldsNum - 1))
                        {
                            key = key.Remove(key.Length - 1, 1);
                        }
                        dic_field.Add(key, i);
                    };
                }
            }

            int lineNum = records.Length;
            for (int i = 2; i < lineNum; i++)
            {
                string record = records[i];
                if (string.IsNullOrEmpty(record))
                {
                    continue;
                }
                fields =  record.Split(',');
                ReadNpcOpinionCsv npc = new ReadNpcOpinionCsv();
                // A non-numeric id parses to 0.
                int.TryParse(fields[dic_field["npc_id"]], out npc.id);
                npc.name = fields[dic_field["all_name"]];
                // "@" is removed and "^" becomes a comma, since a literal comma would have split
                // the field.
                npc.txt = fields[dic_field["text"]].Replace("@", string.Empty).Replace('^', ',');
                // When an id repeats, the first row is kept.
                if (opinion.ContainsKey(npc.id))
                {
                    continue;
                }
                opinion.Add(npc.id,npc);
            }
        }
    }
}
