// Part of the game server stand-in (not the real server): what a player holds, as the wardrobe, workshop and
// contest take and give it: clothes (Player.cloth, Enter.cs), materials (Player.material, Shop.cs) and the
// coins and materials a recipe costs.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        public int ClothNum(int id)
        {
            return cloth.TryGetValue(id, out OwnedCloth held) ? held.num : 0;
        }

        /// <summary>adds (or with a negative n takes) clothes; a cloth held no more is dropped</summary>
        public void AddCloth(int id, int n)
        {
            if (!cloth.TryGetValue(id, out OwnedCloth held))
            {
                held = new OwnedCloth { num = 0 };
                cloth[id] = held;
            }
            held.num += n;
            if (held.num <= 0)
            {
                cloth.Remove(id);
            }
        }

        public int MaterialNum(int id)
        {
            return material.TryGetValue(id, out int n) ? n : 0;
        }

        public void AddMaterial(int id, int n)
        {
            material[id] = MaterialNum(id) + n;
            if (material[id] <= 0)
            {
                material.Remove(id);
            }
        }

        /// <summary>true when the coins and every material (id → count) are held</summary>
        public bool CanPay(int coins, List<KeyValuePair<int, int>> items)
        {
            foreach (KeyValuePair<int, int> item in items)
            {
                if (MaterialNum(item.Key) < item.Value)
                {
                    return false;
                }
            }
            return coin >= coins;
        }

        public void Pay(int coins, List<KeyValuePair<int, int>> items)
        {
            foreach (KeyValuePair<int, int> item in items)
            {
                AddMaterial(item.Key, -item.Value);
            }
            coin -= coins;
        }
    }

    public partial class Commands
    {
        /// <summary>the materials of a recipe row: columns prefix1..prefix6 with prefix1_num..prefix6_num (blank = none)</summary>
        static List<KeyValuePair<int, int>> Items(Table t, string[] row, string prefix)
        {
            List<KeyValuePair<int, int>> items = new List<KeyValuePair<int, int>>();
            for (int i = 1; i <= 6; i++)
            {
                if (int.TryParse(t.Cell(row, prefix + i), out int id) && id != 0 && int.TryParse(t.Cell(row, prefix + i + "_num"), out int num))
                {
                    items.Add(new KeyValuePair<int, int>(id, num));
                }
            }
            return items;
        }

        /// <summary>a body field that is a list of numbers; missing or not a list answers 90005</summary>
        static List<int> Ints(Request r, string key)
        {
            if (!(r.Body[key] is JsonArray array))
            {
                throw new ServerError(Request.ErrParams);
            }
            List<int> list = new List<int>();
            foreach (JsonNode n in array)
            {
                if (n == null || !int.TryParse(n.ToString(), out int v))
                {
                    throw new ServerError(Request.ErrParams);
                }
                list.Add(v);
            }
            return list;
        }

        static int Num(string cell)
        {
            return int.TryParse(cell, out int n) ? n : 0;
        }
    }
}
