// Part of the game server stand-in (not the real server): a CSV table of StreamingAssets, read as the
// client reads it: line 0 a description, line 1 the column names, data from line 2, cells split on ','.
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public class Table
    {
        public string[] Columns = new string[0];
        public List<string[]> Rows = new List<string[]>();
        readonly Dictionary<string, int> index = new Dictionary<string, int>();

        public Table(string path)
        {
            string[] lines = File.ReadAllText(path).Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (i == 1)
                {
                    Columns = line.Split(',');
                    for (int c = 0; c < Columns.Length; c++)
                    {
                        index.TryAdd(Columns[c], c);
                    }
                }
                else if (line.Length > 0)
                {
                    Rows.Add(line.Split(','));
                }
            }
        }

        /// <summary>index of a column name, -1 if none</summary>
        public int Column(string name)
        {
            return index.TryGetValue(name, out int c) ? c : -1;
        }

        /// <summary>a cell by column name, null if the row has no such column</summary>
        public string Cell(string[] row, string name)
        {
            int c = Column(name);
            return c >= 0 && c < row.Length ? row[c] : null;
        }

        /// <summary>the first row whose cell in the given column (default the first) is id, null if none</summary>
        public string[] Row(string id, int column = 0)
        {
            foreach (string[] row in Rows)
            {
                if (column < row.Length && row[column] == id)
                {
                    return row;
                }
            }
            return null;
        }
    }
}
