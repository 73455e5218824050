/*
 * Loads item definitions from a comma-separated config text into a lookup keyed by item id.
 * Materia holds one item: its id, price and icon are fixed at construction, while its name,
 * description and held count can be set. MateriaStream is a singleton that reads the file on first
 * use, guarded by readTag (0 before a successful load, 1 after). It serves the items either as a
 * whole list or one at a time by id.
 */
using System;
using System.Collections.Generic;
using Game.Tool;
using Game.Sockets;

namespace Game.ModleMate
{
	public class Materia :Metadata
	{
        string name;
        int icon;
        string infomation;
        int price;
        int holdNum;
		public Materia(int _id, int _price, int _icon)
            : base()
        {
            Id = _id;
			price = _price;
            icon = _icon;
		}
        public string MateriaName
        {
            set { name = value; }
            get { return name; }
        }
        public string MateriaInfo
        {
            set { infomation = value; }
            get { return infomation; }
        }
        public int Price
        {
            get { return price; }
        }
        public int Icon
        {
            get { return icon; }
        }
        public int HoldNum
        {
            set { holdNum = value; }
            get { return holdNum; }
        }
    }
    public class MateriaStream : Singleton<MateriaStream>
    {
        /// <summary>
        /// Keyed by item id and filled only by MateriaInfomationRead.
        /// </summary>
        Dictionary<int, Materia> dicMateria;
        int readTag;
        public int ReadTag
        {
            get { return readTag; }
        }
        /// <summary>
        /// Header names looked up in the file's column row to find each field's column index.
        /// </summary>
        string _id = "item_id";
        string _name = "item_name";
        string _icon = "item_icon";
        string _info = "item_text";
        string _price = "item_diamond";
        
        public MateriaStream()
		{
            dicMateria = new Dictionary<int, Materia>();
		}
        //获取一组道具
        public List<Materia> GetListMateria()
        {
            if(readTag == 0)
            {
                MateriaInfomationRead();
            }
            UnityEngine.Debug.Log(dicMateria.Count);
            // Returns a new list, so callers can change it without touching the cache. Its order
            // follows the dictionary and is not sorted by id.
            return new List<Materia>(dicMateria.Values);
        }
        //获取单个道具
        public Materia GetMateria(int id)
        {
            if(readTag == 0)
            {
                MateriaInfomationRead();
            }
            Materia materia = null;
            // TryGetValue leaves materia null for an unknown id.
            dicMateria.TryGetValue(id, out materia);
            return materia;
        }
        //道具读取
        public void MateriaInfomationRead()
        {
            if (readTag == 1)
            {
                return;
            }
            // A null or empty result returns without setting readTag, so the next call tries the
            // load again.
            string[] Lines = StreamTool.LoadStreamingText(ConfigFile.fileMateria);
            if (Lines == null || Lines.Length == 0)
            {
                return;
            }
            char splitChar = ',';
            // Row 1 holds the column names; row 0 is skipped and data starts at row 2.
            string[] strTag = Lines[1].Split(splitChar);
            //  参数标签
            Dictionary<string, int> dicTag = new Dictionary<string, int>();
            int tagCount = strTag.Length;
            for (int i = 0; i < tagCount; i++)
            {
                if (i == tagCount - 1)
                {
                    // The last column name has its final character removed before it is stored, so
                    // that it can match the plain name used as a key.
                    dicTag.Add(strTag[i].Remove(strTag[i].Length - 1 ), i);
                }
                else
                {
                    dicTag.Add(strTag[i], i);
                }
            }
            int lineCount = Lines.Length;
            int number = 0;
            string materia; 
            int icon;
            string value;
            int price = 0;
            for (int i = 2; i < lineCount; i++)
            {
                if (string.IsNullOrEmpty(Lines[i]))
                {
                    continue;
                }
                strTag = Lines[i].Split(splitChar);
                if (strTag == null || strTag.Length == 0)
                {
                    continue;
                }
                // A failed TryParse writes 0, so a bad id or icon becomes 0. The id, name, icon
                // and text columns must appear in the header row, or the dictionary lookup throws.
                int.TryParse(strTag[dicTag[_id]], out number);
                materia = strTag[dicTag[_name]];
                int.TryParse(strTag[dicTag[_icon]], out icon);
                value = strTag[dicTag[_info]];
                int index = dicTag[_price];
                // The price is parsed whenever its column is present in the row; otherwise it is 0.
                price = 0;
                if (index < strTag.Length)
                {
                    int.TryParse(strTag[index], out price);
                }
                Materia mateterial = new Materia(number, price, icon); ;
                mateterial.MateriaName = materia;
                mateterial.MateriaInfo = value;
                mateterial.HoldNum = 0;
                // Dictionary.Add throws on a repeated id, which ends the load before readTag is
                // set.
                dicMateria.Add(number, mateterial);
            }
            readTag = 1;
        }
	}
}
