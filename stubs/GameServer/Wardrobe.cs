// Part of the game server stand-in (not the real server): the dressing room and the suit collection:
// the worn outfit (Player.dress "0"), the named outfits ("1"-"20"), sharing, suit
// collection awards.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // the day sharing last paid: share_clothing_is_refresh (Enter.cs) comes back the next day
        public DateTime share_clothing_day = DateTime.MinValue;
        // suits whose collection award was taken
        public HashSet<int> suit_award = new HashSet<int>();
    }

    public partial class Commands
    {
        public const int ErrClaimed = 63005;  // 已经领取

        // {uid, cloth_id_list[]}: the outfit worn outside parties, only clothes the player holds
        public JsonNode change_dress(Request r)
        {
            Player p = r.Player;
            List<int> ids = Ints(r, "cloth_id_list");
            foreach (int id in ids)
            {
                if (p.ClothNum(id) <= 0)
                {
                    throw new ServerError(ErrNotMet);
                }
            }
            p.dress["0"] = new Dress { cloth_list = ids };
            return null;
        }

        // {uid, dress_num 1-20, name, icon, cloth_id_list[]}: held clothes (a worn suit is listed by its id too)
        public JsonNode save_dress(Request r)
        {
            Player p = r.Player;
            int num = r.Int("dress_num");
            string name = r.Str("name");
            List<int> ids = Ints(r, "cloth_id_list");
            if (num < 1 || num > 20 || name.Length == 0 || ids.Count == 0)
            {
                throw new ServerError(Request.ErrParams);
            }
            foreach (int id in ids)
            {
                if (p.ClothNum(id) <= 0 && server.Table("Set.csv").Row(id.ToString()) == null)
                {
                    throw new ServerError(ErrNotMet);
                }
            }
            p.dress[num.ToString()] = new Dress { name = name, icon = r.Str("icon"), cloth_list = ids };
            return null;
        }

        // {uid} → {dressNum:{name, icon, cloth_list{clothId:1}}} of the named outfits
        public JsonNode get_all_dress(Request r)
        {
            JsonObject data = new JsonObject();
            foreach (KeyValuePair<string, Dress> d in r.Player.dress)
            {
                if (d.Key == "0")
                {
                    continue;
                }
                JsonObject list = new JsonObject();
                foreach (int id in d.Value.cloth_list)
                {
                    list[id.ToString()] = 1;
                }
                data[d.Key] = new JsonObject { ["name"] = d.Value.name, ["icon"] = d.Value.icon, ["cloth_list"] = list };
            }
            return data;
        }

        // {uid, dress_num_list[]}: the named outfits are removed (the worn outfit 0 is not one of them)
        public JsonNode delete_dress(Request r)
        {
            Player p = r.Player;
            foreach (int num in Ints(r, "dress_num_list"))
            {
                if (num > 0)
                {
                    p.dress.Remove(num.ToString());
                }
            }
            return null;
        }

        // {uid} → success 1 with Variable share_clothing_diamond diamonds for the first share of the day, else 0
        public JsonNode share_clothing(Request r)
        {
            Player p = r.Player;
            if (p.share_clothing_day != DateTime.Today)
            {
                p.share_clothing_is_refresh = 1;
            }
            if (p.share_clothing_is_refresh == 0)
            {
                return new JsonObject { ["success"] = 0 };
            }
            p.share_clothing_is_refresh = 0;
            p.share_clothing_day = DateTime.Today;
            p.diamond += Num(server.Variable("share_clothing_diamond"));
            return new JsonObject { ["success"] = 1 };
        }

        // {uid} → suit{suitId:{is_collect_complete, is_get_suit_award}} for every suit of Set.csv
        public JsonNode get_suit_data(Request r)
        {
            Player p = r.Player;
            Table sets = server.Table("Set.csv");
            JsonObject suits = new JsonObject();
            foreach (string[] row in sets.Rows)
            {
                int id = Num(row[0]);
                suits[row[0]] = new JsonObject
                {
                    ["is_collect_complete"] = SuitComplete(p, sets, row) ? 1 : 0,
                    ["is_get_suit_award"] = p.suit_award.Contains(id) ? 1 : 0
                };
            }
            return new JsonObject { ["suit"] = suits };
        }

        // {uid, suit_id} → (top) item_id, award_type: the suit's skill (set_reward_num), once, for a complete suit
        public JsonNode get_suit_collection_award(Request r)
        {
            Player p = r.Player;
            int id = r.Int("suit_id");
            Table sets = server.Table("Set.csv");
            string[] row = sets.Row(id.ToString());
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (!SuitComplete(p, sets, row))
            {
                throw new ServerError(ErrNotMet);
            }
            if (!p.suit_award.Add(id))
            {
                throw new ServerError(ErrClaimed);
            }
            r.Top["item_id"] = Num(sets.Cell(row, "set_reward_num"));
            r.Top["award_type"] = "skill";
            return null;
        }

        /// <summary>every piece of the suit (part1..part14, blank or 0 = none) is held</summary>
        static bool SuitComplete(Player p, Table sets, string[] row)
        {
            for (int i = 1; i <= 14; i++)
            {
                int part = Num(sets.Cell(row, "part" + i));
                if (part != 0 && p.ClothNum(part) <= 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
