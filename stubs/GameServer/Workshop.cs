// Part of the game server stand-in (not the real server): the clothing workshop: crafting from
// blueprints (Blueprint.csv), recolouring and restyling (TransformColor.csv / TransformStyle.csv), enchanting
// (EnchantPrice.csv) and taking clothes apart (TakeApart.csv). Each is refused when something is short; a
// craft (dress_make) and a recolour (transform_color) count for the tasks held.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 设计图: blueprint id (Blueprint.csv) → count held
        public Dictionary<int, int> blueprint = new Dictionary<int, int>();
    }

    public partial class Commands
    {
        // parts that have their own row in TakeApart.csv (RecoverMgr: kinds 1-23 but 10, and 27); the rest share the row "other"
        static readonly HashSet<string> ownTakeApartRow = new HashSet<string>
        {
            "hair", "face", "dress", "coat", "shirt", "trousers", "socks", "shoes", "hat", "hairpin", "earrings", "scarf",
            "necklace", "leftglove", "rightglove", "bothhand", "lefthold", "righthold", "bothhold", "belt", "glass", "bag", "perfume"
        };

        // {uid} → get_blueprint{clothId:{num}}: keyed by the cloth each blueprint makes, as the client lists them
        public JsonNode get_blueprint(Request r)
        {
            Table t = server.Table("Blueprint.csv");
            JsonObject list = new JsonObject();
            foreach (KeyValuePair<int, int> b in r.Player.blueprint)
            {
                string[] row = t.Row(b.Key.ToString());
                if (row != null && b.Value > 0)
                {
                    list[t.Cell(row, "cloth_id")] = new JsonObject { ["num"] = b.Value };
                }
            }
            return new JsonObject { ["get_blueprint"] = list };
        }

        // {uid, src_cloth:-1, target_cloth, type:"blueprint"} → (top) type 1: blueprint, materials and coins taken, cloth given
        public JsonNode dress_make(Request r)
        {
            Player p = r.Player;
            string target = r.Str("target_cloth");
            Table t = server.Table("Blueprint.csv");
            string[] row = r.Str("type") == "blueprint" ? t.Row(target, t.Column("cloth_id")) : null;
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            int blueprint = Num(row[0]);
            List<KeyValuePair<int, int>> items = Items(t, row, "blueprint_item");
            int coins = Num(t.Cell(row, "coin"));
            if (!p.blueprint.TryGetValue(blueprint, out int held) || held <= 0 || !p.CanPay(coins, items))
            {
                throw new ServerError(ErrNotMet);
            }
            p.blueprint[blueprint] = held - 1;
            p.Pay(coins, items);
            p.AddCloth(Num(target), 1);
            p.MoveTaskTargets(server, "dress_make", target, 1);
            r.Top["type"] = 1;
            return null;
        }

        // {uid, src_cloth, target_cloth}: a held cloth becomes another colour of its team (TransformColor.csv)
        public JsonNode transform_color(Request r)
        {
            JsonNode reply = Transform(r, "TransformColor.csv", "color_item", "color_team");
            r.Player.MoveTaskTargets(server, "transform_color", r.Str("target_cloth"), 1);
            return reply;
        }

        // {uid, src_cloth, target_cloth}: a held cloth becomes another style of its team (TransformStyle.csv)
        public JsonNode transform_style(Request r)
        {
            return Transform(r, "TransformStyle.csv", "transform_item", "transform_team");
        }

        /// <summary>the target row's coins and materials are taken, the source cloth taken and the target given</summary>
        JsonNode Transform(Request r, string file, string item, string team)
        {
            Player p = r.Player;
            int src = r.Int("src_cloth");
            int target = r.Int("target_cloth");
            Table t = server.Table(file);
            string[] from = t.Row(src.ToString());
            string[] to = t.Row(target.ToString());
            if (from == null || to == null || src == target || t.Cell(from, team) != t.Cell(to, team))
            {
                throw new ServerError(Request.ErrParams);
            }
            List<KeyValuePair<int, int>> items = Items(t, to, item);
            int coins = Num(t.Cell(to, "coin"));
            if (p.ClothNum(src) <= 0 || !p.CanPay(coins, items))
            {
                throw new ServerError(ErrNotMet);
            }
            p.Pay(coins, items);
            p.AddCloth(src, -1);
            p.AddCloth(target, 1);
            return null;
        }

        // {uid, cloth_id}: EnchantPrice.csv's price of the cloth's part in enchant money; the cloth marked enchanted
        public JsonNode cloth_enchant(Request r)
        {
            Player p = r.Player;
            int id = r.Int("cloth_id");
            string part = ClothPart(id);
            Table t = server.Table("EnchantPrice.csv");
            string[] row = part == null ? null : t.Row(part == "trousers2" ? "trousers" : part);
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            int price = Num(t.Cell(row, "enchant_price"));
            if (p.ClothNum(id) <= 0 || p.cloth[id].is_enchanted == 1 || p.money_enchant < price)
            {
                throw new ServerError(ErrNotMet);
            }
            p.money_enchant -= price;
            p.cloth[id].is_enchanted = 1;
            return null;
        }

        // {uid, cloth_id, num} → (top) {materialId:count}: num spare copies (one is always kept) for the part's coins
        public JsonNode take_apart(Request r)
        {
            Player p = r.Player;
            int id = r.Int("cloth_id");
            int num = r.Int("num");
            string[] row = TakeApartRow(id);
            if (row == null || num < 1)
            {
                throw new ServerError(Request.ErrParams);
            }
            Table t = server.Table("TakeApart.csv");
            int coins = Num(t.Cell(row, "take_apart_coin")) * num;
            if (p.ClothNum(id) <= num || p.coin < coins)
            {
                throw new ServerError(ErrNotMet);
            }
            p.coin -= coins;
            p.AddCloth(id, -num);
            foreach (KeyValuePair<int, int> m in TakeApartYield(row, num))
            {
                p.AddMaterial(m.Key, m.Value);
                r.Top[m.Key.ToString()] = m.Value;
            }
            return null;
        }

        // {uid} → (top) materials{materialId:count}: every spare copy, skipping clothes whose colour or style team
        // the player does not hold whole (the client's RecoverMgr.isClothHave)
        public JsonNode take_apart_all(Request r)
        {
            Player p = r.Player;
            Table t = server.Table("TakeApart.csv");
            List<KeyValuePair<int, int>> spares = new List<KeyValuePair<int, int>>();
            int coins = 0;
            foreach (KeyValuePair<int, OwnedCloth> c in p.cloth)
            {
                string[] row = TakeApartRow(c.Key);
                if (c.Value.num > 1 && row != null && TeamHeld(p, c.Key, "TransformColor.csv", "color_team") && TeamHeld(p, c.Key, "TransformStyle.csv", "transform_team"))
                {
                    spares.Add(new KeyValuePair<int, int>(c.Key, c.Value.num - 1));
                    coins += Num(t.Cell(row, "take_apart_coin")) * (c.Value.num - 1);
                }
            }
            if (spares.Count == 0 || p.coin < coins)
            {
                throw new ServerError(ErrNotMet);
            }
            p.coin -= coins;
            Dictionary<int, int> got = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> s in spares)
            {
                p.AddCloth(s.Key, -s.Value);
                foreach (KeyValuePair<int, int> m in TakeApartYield(TakeApartRow(s.Key), s.Value))
                {
                    got[m.Key] = (got.TryGetValue(m.Key, out int n) ? n : 0) + m.Value;
                }
            }
            JsonObject materials = new JsonObject();
            foreach (KeyValuePair<int, int> m in got)
            {
                p.AddMaterial(m.Key, m.Value);
                materials[m.Key.ToString()] = m.Value;
            }
            r.Top["materials"] = materials;
            return null;
        }

        /// <summary>the part name (Cloth.csv cloth_part) of a cloth, null for an unknown id</summary>
        string ClothPart(int id)
        {
            Table clothes = server.Table("Cloth.csv");
            string[] row = clothes.Row(id.ToString());
            return row == null ? null : clothes.Cell(row, "cloth_part");
        }

        /// <summary>the TakeApart.csv row of a cloth's part: trousers2 as trousers, parts without a row of their own the row "other"</summary>
        string[] TakeApartRow(int id)
        {
            string part = ClothPart(id);
            if (part == null)
            {
                return null;
            }
            if (part == "trousers2")
            {
                part = "trousers";
            }
            return server.Table("TakeApart.csv").Row(ownTakeApartRow.Contains(part) ? part : "other");
        }

        /// <summary>one of each material of take_apart_item and take_apart_rare_item (";"-lists) per copy</summary>
        List<KeyValuePair<int, int>> TakeApartYield(string[] row, int copies)
        {
            Table t = server.Table("TakeApart.csv");
            List<KeyValuePair<int, int>> yield = new List<KeyValuePair<int, int>>();
            foreach (string list in new[] { t.Cell(row, "take_apart_item"), t.Cell(row, "take_apart_rare_item") })
            {
                foreach (string id in list.Split(';'))
                {
                    if (Num(id) != 0)
                    {
                        yield.Add(new KeyValuePair<int, int>(Num(id), copies));
                    }
                }
            }
            return yield;
        }

        /// <summary>true unless the cloth is in a team of the file of which the player lacks a member</summary>
        bool TeamHeld(Player p, int id, string file, string team)
        {
            Table t = server.Table(file);
            string[] row = t.Row(id.ToString());
            if (row == null)
            {
                return true;
            }
            foreach (string[] other in t.Rows)
            {
                if (t.Cell(other, team) == t.Cell(row, team) && p.ClothNum(Num(other[0])) <= 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
