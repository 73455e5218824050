/*
 * Loads a shop CSV from streaming assets into a dictionary of StoreBil keyed by store_list_id. The
 * base constructor loads nothing; a subclass sets Path and then calls StoreBilStreamIO from its
 * own constructor. The first row is skipped, the second names the columns, and data starts at the
 * third. Entries are then looked up by list id, or by goods id with a linear scan.
 */
using UnityEngine;
using Game.Tool;
using System.Collections.Generic;
using Game.ModleMate;

namespace Game.Modles.Shop
{
    /// <summary>
    /// 本地数据读取
    /// </summary>
    public class StoreBilStream
    {
        string path;

        /// <summary>
        /// Stays null until a load finds at least three rows, so both lookups need a successful
        /// load first.
        /// </summary>
        protected Dictionary<int, StoreBil> dicBil;

        public string Path
        {
            get
            {
                return path;
            }

            protected set
            {
                path = value;
            }
        }

        public StoreBilStream()
        {
        }
        //取出单个商店商品
        public StoreBil GetStoreBil(int id)
        {
            StoreBil mbil = null;
            if (dicBil.TryGetValue(id, out mbil))
            {

            }
            // Null when the id is not present.
            return mbil;
        }
        //按物品id取出单个商品
        public StoreBil GetStoreBilMaterial(int id)
        {
            StoreBil mbil = null;
            foreach (var kvp in dicBil)
            {
                // Returns the first match the dictionary enumeration reaches, or null when no
                // entry has that goods id.
                if (kvp.Value.GoodsId == id)
                {
                    return kvp.Value;
                }
            }
            return mbil;
        }

        protected virtual void StoreBilStreamIO()
        {
            string[] text = StreamTool.LoadStreamingText(path);
            if (text == null || text.Length <= 2)
            {
                return;
            }
            dicBil = new Dictionary<int, StoreBil>();

            // Maps column names to indices; if a name used below is missing from this row, the
            // indexer throws.
            Dictionary<string, int> dicName = StreamTool.GetDataName(text[1]);

            string[] item;
            StoreBil bl;
            int id = 0;
            int num = 0;
            int price = 0;
            int goodsId=0;
            for (int i = 2, j = text.Length; i < j; i++)
            {
                if (string.IsNullOrEmpty(text[i]))
                {
                    continue;
                }
                item = text[i].Split(',');
                // A field that fails to parse yields 0, and for a repeated id the first row is
                // kept and the later ones are skipped.
                int.TryParse(item[dicName["store_list_id"]], out id);
                if (dicBil.TryGetValue(id, out bl))
                {
                    continue;
                }
                int.TryParse(item[dicName["store_list_item_num"]], out num);
                int.TryParse(item[dicName["store_list_price"]], out price);
				Debug.Log(price);
                bl = new StoreBil(id, num, price);
                int.TryParse(item[dicName["store_list_item_id"]], out goodsId);
                bl.GoodsId = goodsId;
                bl.GoodsType = item[dicName["store_list_type"]];
                bl.CoinType = item[dicName["store_list_price_type"]];
                dicBil.Add(id, bl);
            }
        }
    }
    //一楼楼商店
    public class StoreBilYLLl : StoreBilStream
    {
        public StoreBilYLLl(string path)
        {
            // The path must be set before loading, since StoreBilStreamIO reads the field; for
            // example, "shop1" becomes "AbundleShop/shop1.csv".
            Path = "AbundleShop/" + path + ".csv";
            base.StoreBilStreamIO();
        }
    }
}
