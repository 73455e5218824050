// Part of the game server stand-in (not the real server): NPC relations: favor and its
// levels (friendgift.csv lvN_exp), intel unlocks (NpcIntelUnlock.csv), the player's gens (FileCSV/GenList.txt)
// and NPC trades (NpcTrade.csv).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // gens (intel items) owned: gen id → count; a new player starts with a few
        public Dictionary<string, int> intelligence = new Dictionary<string, int> { ["4005001"] = 2, ["4005005"] = 2, ["4005008"] = 1 };
        // intel of an NPC unlocked (is_unlock_1..4) and its award taken, by npc id; the favor itself is
        // Player.npc (also sent by get_player_data)
        public Dictionary<int, int[]> npc_intel = new Dictionary<int, int[]>();
        public HashSet<int> npc_intel_award = new HashSet<int>();
        // the NPC trade on offer: its id, whether it is done, the day it was given
        public string trade_id;
        public bool trade_finish;
        public DateTime trade_day;

        public int[] NpcIntel(int id)
        {
            if (!npc_intel.TryGetValue(id, out int[] unlock))
            {
                unlock = new int[4];
                npc_intel[id] = unlock;
            }
            return unlock;
        }
    }

    public partial class Commands
    {
        public const int ErrShort = 90009;  // 需求不达标: too few gens or coins, intel not all unlocked, award taken

        /// <summary>
        /// Adds favor to an NPC: the first favor meets it (level 1), then every lvN_exp of friendgift.csv
        /// gathered raises the level, up to 10.
        /// </summary>
        public NpcFavor AddFavor(Player p, int npcId, int num)
        {
            if (!p.npc.TryGetValue(npcId, out NpcFavor f))
            {
                f = new NpcFavor();
                p.npc[npcId] = f;
            }
            Table t = server.Table("friendgift.csv");
            string[] row = t.Row(npcId.ToString());
            if (f.favor_level == 0)
            {
                f.favor_level = 1;
                f.level_up_exp = LevelExp(t, row, 2);
            }
            f.favor += num;
            f.current_exp += num;
            while (f.favor_level < 10 && f.current_exp >= f.level_up_exp)
            {
                f.current_exp -= f.level_up_exp;
                f.favor_level++;
                f.level_up_exp = LevelExp(t, row, f.favor_level + 1);
            }
            if (f.favor_level == 10)
            {
                f.current_exp = 0;
                f.level_up_exp = 0;
            }
            return f;
        }

        static int LevelExp(Table t, string[] row, int level)
        {
            if (row == null || level > 10 || !int.TryParse(t.Cell(row, "lv" + level + "_exp"), out int exp))
            {
                return 0;
            }
            return exp;
        }

        /// <summary>an NPC of Npc.csv by the request's npc_id, else 90005</summary>
        int NpcId(Request r)
        {
            if (!int.TryParse(r.Str("npc_id"), out int id) || server.Table("Npc.csv").Row(id.ToString()) == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            return id;
        }

        // {uid} → {npcId:{level_up_exp, current_exp, favor_level, favor, intel_unlock{is_unlock_1..4}}}, every NPC of Npc.csv
        public JsonNode get_npc_list(Request r)
        {
            Player p = r.Player;
            JsonObject data = new JsonObject();
            Table npcs = server.Table("Npc.csv");
            foreach (string[] row in npcs.Rows)
            {
                int id = int.Parse(npcs.Cell(row, "npc_id"));
                NpcFavor f = p.npc.TryGetValue(id, out NpcFavor met) ? met : new NpcFavor();
                int[] intel = p.NpcIntel(id);
                JsonObject unlock = new JsonObject();
                for (int i = 0; i < 4; i++)
                {
                    unlock["is_unlock_" + (i + 1)] = intel[i];
                }
                data[id.ToString()] = new JsonObject
                {
                    ["level_up_exp"] = f.level_up_exp,
                    ["current_exp"] = f.current_exp,
                    ["favor_level"] = f.favor_level,
                    ["favor"] = f.favor,
                    ["intel_unlock"] = unlock
                };
            }
            return data;
        }

        // {uid, npc_id, num} → {current_exp, level_up_exp, level, change_num}
        public JsonNode change_npc_favor(Request r)
        {
            Player p = r.Player;
            int id = NpcId(r);
            int num = r.Int("num");
            if (num < 0)
            {
                throw new ServerError(Request.ErrParams);
            }
            NpcFavor f = AddFavor(p, id, num);
            return new JsonObject { ["current_exp"] = f.current_exp, ["level_up_exp"] = f.level_up_exp, ["level"] = f.favor_level, ["change_num"] = num };
        }

        // {uid, npc_id, npc_intel_num 1-4}: an NPC met; takes the gens and coins of that intel's block of NpcIntelUnlock.csv
        public JsonNode buy_npc_intel(Request r)
        {
            Player p = r.Player;
            int id = NpcId(r);
            int n = r.Int("npc_intel_num");
            Table t = server.Table("NpcIntelUnlock.csv");
            string[] row = t.Row(id.ToString());
            if (row == null || n < 1 || n > 4)
            {
                throw new ServerError(Request.ErrParams);
            }
            int[] intel = p.NpcIntel(id);
            if (!p.npc.TryGetValue(id, out NpcFavor f) || f.favor_level == 0 || intel[n - 1] == 1)
            {
                throw new ServerError(ErrShort);
            }
            string k = "intel" + n + "_";
            List<(string type, int rarity, int num)> cost = new List<(string, int, int)>();
            for (int g = 1; g <= 2; g++)
            {
                string type = t.Cell(row, k + "gen" + g);
                if (!string.IsNullOrEmpty(type))
                {
                    cost.Add((type, int.Parse(t.Cell(row, k + "gen" + g + "_rate")), int.Parse(t.Cell(row, k + "gen" + g + "_num"))));
                }
            }
            TakeGens(p, cost, int.Parse(t.Cell(row, k + "coin")));
            intel[n - 1] = 1;
            return null;
        }

        // {uid, npc_id}: the award of the NPC's row once all four intel are unlocked, only once
        public JsonNode get_npc_intel_complete_award(Request r)
        {
            Player p = r.Player;
            int id = NpcId(r);
            Table t = server.Table("NpcIntelUnlock.csv");
            string[] row = t.Row(id.ToString());
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (p.NpcIntel(id).Sum() < 4 || !p.npc_intel_award.Add(id))
            {
                throw new ServerError(ErrShort);
            }
            if (t.Cell(row, "award_type") == "cloth")
            {
                GiveItem(p, t.Cell(row, "award_id"));
            }
            return null;
        }

        // {uid} → {intelligence_list:[genId...]}: one entry per unit owned (SendMessageGen and ChangeUIForm count repeats)
        public JsonNode get_intelligence_list(Request r)
        {
            JsonArray list = new JsonArray();
            foreach (KeyValuePair<string, int> g in r.Player.intelligence.OrderBy(g => g.Key))
            {
                for (int i = 0; i < g.Value; i++)
                {
                    list.Add(g.Key);
                }
            }
            return new JsonObject { ["intelligence_list"] = list };
        }

        // {uid (, is_noob)} → {trade_id, is_finish, trade_gift{npc_trade_loot1..3{loot_ref}}, refresh_time "h:m"}:
        // the tutorial trade for a noob, else one trade a day, the next row of NpcTrade.csv each day
        public JsonNode get_trade_info(Request r)
        {
            Player p = r.Player;
            Table t = server.Table("NpcTrade.csv");
            bool noob = r.Body["is_noob"] != null && r.Int("is_noob") == 1;
            List<string[]> rows = t.Rows.Where(row => (t.Cell(row, "npc_trade_noob") == "1") == noob).ToList();
            DateTime now = DateTime.Now;
            if (noob)
            {
                if (p.trade_id != t.Cell(rows[0], "npc_trade_id"))
                {
                    p.trade_id = t.Cell(rows[0], "npc_trade_id");
                    p.trade_finish = false;
                }
            }
            else if (p.trade_day != now.Date || rows.All(row => t.Cell(row, "npc_trade_id") != p.trade_id))
            {
                int next = (rows.FindIndex(row => t.Cell(row, "npc_trade_id") == p.trade_id) + 1) % rows.Count;
                p.trade_id = t.Cell(rows[next], "npc_trade_id");
                p.trade_finish = false;
                p.trade_day = now.Date;
            }
            TimeSpan left = now.Date.AddDays(1) - now;
            return new JsonObject
            {
                ["trade_id"] = p.trade_id,
                ["is_finish"] = p.trade_finish ? 1 : 0,
                ["trade_gift"] = Loots(t, t.Row(p.trade_id)),
                ["refresh_time"] = (int)left.TotalHours + ":" + left.Minutes
            };
        }

        // {uid, trade_id}: the trade on offer; takes its gens (type, rarity, num), gives its loots
        // → {npc_trade_loot1..3{loot_ref}}; the favor follows with change_npc_favor
        public JsonNode trade_exchange(Request r)
        {
            Player p = r.Player;
            Table t = server.Table("NpcTrade.csv");
            string id = r.Str("trade_id");
            if (id != p.trade_id || p.trade_finish)
            {
                throw new ServerError(ErrShort);
            }
            string[] row = t.Row(id);
            List<(string type, int rarity, int num)> cost = new List<(string, int, int)>();
            for (int k = 1; k <= 3; k++)
            {
                string type = t.Cell(row, "npc_trade_info_type" + k);
                if (!string.IsNullOrEmpty(type))
                {
                    cost.Add((type, int.Parse(t.Cell(row, "npc_trade_info_lv" + k)), int.Parse(t.Cell(row, "npc_trade_info_num" + k))));
                }
            }
            TakeGens(p, cost, 0);
            p.trade_finish = true;
            JsonObject loots = Loots(t, row);
            foreach (KeyValuePair<string, JsonNode> loot in loots)
            {
                GiveItem(p, (string)loot.Value["loot_ref"]);
            }
            return loots;
        }

        /// <summary>a cloth of Cloth.csv or a material of Materia.csv, one unit</summary>
        void GiveItem(Player p, string item)
        {
            int id = int.Parse(item);
            if (server.Table("Cloth.csv").Row(item) != null)
            {
                if (p.cloth.TryGetValue(id, out OwnedCloth held))
                {
                    held.num++;
                }
                else
                {
                    p.cloth[id] = new OwnedCloth();
                }
            }
            else if (server.Table("Materia.csv").Row(item) != null)
            {
                p.material[id] = p.material.GetValueOrDefault(id) + 1;
            }
        }

        static JsonObject Loots(Table t, string[] row)
        {
            JsonObject loots = new JsonObject();
            for (int k = 1; k <= 3; k++)
            {
                string loot = t.Cell(row, "npc_trade_loot" + k);
                if (!string.IsNullOrEmpty(loot))
                {
                    loots["npc_trade_loot" + k] = new JsonObject { ["loot_ref"] = loot };
                }
            }
            return loots;
        }

        /// <summary>
        /// Takes num gens of each (type, rarity) of GenList.txt and the coins, all or none; too few → 90009.
        /// </summary>
        void TakeGens(Player p, List<(string type, int rarity, int num)> cost, int coin)
        {
            Table gens = server.Table("FileCSV/GenList.txt");
            List<(List<string> ids, int num)> take = new List<(List<string>, int)>();
            foreach ((string type, int rarity, int num) c in cost)
            {
                List<string> ids = gens.Rows.Where(g => gens.Cell(g, "type") == c.type && gens.Cell(g, "rarity") == c.rarity.ToString())
                    .Select(g => gens.Cell(g, "id")).Where(id => p.intelligence.ContainsKey(id)).ToList();
                if (ids.Sum(id => p.intelligence[id]) < c.num)
                {
                    throw new ServerError(ErrShort);
                }
                take.Add((ids, c.num));
            }
            if (p.coin < coin)
            {
                throw new ServerError(ErrShort);
            }
            p.coin -= coin;
            foreach ((List<string> ids, int num) c in take)
            {
                int left = c.num;
                foreach (string id in c.ids)
                {
                    int n = Math.Min(left, p.intelligence[id]);
                    left -= n;
                    p.intelligence[id] -= n;
                    if (p.intelligence[id] == 0)
                    {
                        p.intelligence.Remove(id);
                    }
                }
            }
        }
    }
}
