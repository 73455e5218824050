using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Tool;
using Game.ModleMate;
namespace Game.Modles.Shop
{
    public class StoreStream
    {
        public StoreStream()
        {
            StoreStreamIO();
        }
        /// <summary>
        /// One shop row. Id and Name come from MetaName, and the table name is fixed at
        /// construction.
        /// </summary>
        public class Store : MetaName
        {
            public Store(int id, string table)
            {
                this.Id = id;
                tableName = table;
            }
            int npcId;
            string tableName;
            string content;
            public int NpcId
            {
                set { npcId = value; }
                get { return npcId; }
            }
            public string TableName
            {
                get { return tableName; }
            }
            public string Content
            {
                get { return content; }
                set { content = value; }
            }
        }
        /// <summary>
        /// This counts array slots, not loaded stores. It includes slots left null by empty lines,
        /// since the array is sized as line count minus 2.
        /// </summary>
        public int Count
        {
            get { return storeArray.Length; }
        }

        Store[] storeArray;

        static string fileName = "AbundleShop/Store.csv";
        /// <summary>
        /// Runs a linear scan that skips null slots and returns the first store whose Id matches.
        /// When it returns false, store is null.
        /// </summary>
        public bool StoreTryGet(int value, out Store store)
        {
            store = null;
            for (int i = storeArray.Length, j = 0; j < i; j++)
            {
                Store tmpStore = storeArray[j];
                if (tmpStore != null && tmpStore.Id == value)
                {
                    store = tmpStore;
                    return true;
                }
            }
            return false;
        }
        
        void StoreStreamIO()
        {
            Debug.Log("<color=#00acbf>StoreStream</color>");
            string[] tmpString = StreamTool.LoadStreamingText(fileName);
            // If fewer than three lines are loaded, the method returns before storeArray is
            // assigned.
            if (tmpString == null||tmpString.Length<=2)
            {
                return;
            }
            Dictionary<string, int> dic = StreamTool.GetDataName(tmpString[1]);
            this.storeArray = null;
            int count = tmpString.Length;
            // Each slot i-2 matches file line i, so an empty line leaves its slot null instead of
            // shifting the later stores down.
            this.storeArray = new Store[count-2];
            for (int i = 2; i < count; i++)
            {
                if (string.IsNullOrEmpty(tmpString[i]))
                {
                    continue;
                }
                string[] arrayCsv = tmpString[i].Split(',');
                int id = 0;
                // An unparseable store_id or store_npc becomes 0, and the row is still stored.
                int.TryParse(arrayCsv[dic["store_id"]],out id);

                string table =arrayCsv[dic["store_list"]];
                int tmpNpcID = 0;
                int.TryParse(arrayCsv[dic["store_npc"]],out tmpNpcID);

                Store data = new Store(id,table);
                data.NpcId = tmpNpcID;
                data.Name = arrayCsv[dic["store_name"]];
                int textkey = dic["store_text"];
                string tmpcontent = arrayCsv[textkey];

                // The content field is shortened by one character only when the store_text column
                // index equals the number of fields in the row.
                if(textkey == arrayCsv.Length)
                {
                    tmpcontent = tmpcontent.Remove(tmpcontent.Length-1,1);
                }
                data.Content =tmpcontent ;
                this.storeArray[i-2] = data;
            }
		}
    }
}
