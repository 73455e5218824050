// Part of the game server stand-in (not the real server): the player profile and currencies:
// name, introduction, portrait, gift codes, skill summary, buying coins and power.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // the day today's purchases of coins and power (buy_coin_times, buy_power_times) count for
        public DateTime buy_day;
    }

    public partial class Commands
    {
        public const int ErrDiamond = 20002;    // 钻石不足 (the client's own "not enough diamonds")
        public const int ErrTimes = 20005;      // 玩家操作次数信息错误
        public const int ErrGiftCode = 70004;   // 发送礼物参数错误

        // change_nickname's rename of a player who has a name: Variable name_change diamonds
        partial void Rename(Request r, Player p, string text)
        {
            int cost = int.Parse(server.Variable("name_change"));
            if (!p.Pay("diamond", cost))
            {
                throw new ServerError(ErrDiamond);
            }
            p.nickname = text;
        }

        // {uid, text}
        public JsonNode change_self_introduction(Request r)
        {
            Player p = r.Player;
            p.self_introduction = r.Str("text");
            return new JsonObject { ["text"] = p.self_introduction };
        }

        // {uid, portrait_id}: a head of Head.csv ("head_<id>")
        public JsonNode change_portrait(Request r)
        {
            Player p = r.Player;
            int id = r.Int("portrait_id");
            // Head.csv names its columns in line 0 (PlayerHeadMgr): icon is column 1
            if (!Array.Exists(File.ReadAllLines(Path.Combine(server.StreamingAssetsPath, "Head.csv")), l => Array.IndexOf(l.Split(','), "head_" + id) == 1))
            {
                throw new ServerError(Request.ErrParams);
            }
            p.portrait = id;
            return null;
        }

        // {uid, key_id}: a gift code is a key; the stand-in holds none, so every code is refused
        public JsonNode use_activation_code(Request r)
        {
            r.Str("key_id");
            throw new ServerError(ErrGiftCode);
        }

        // {uid} → the skills of the suits worn whole (Set.csv set_reward_num → Skill.csv), summed by what
        // skill_nature names: a nature, a party action, a faction, a location or a cloth part ("all": all)
        public JsonNode get_skill_summary_info(Request r)
        {
            Player p = r.Player;
            string[] natures = { "sexy", "pure", "mature", "lovely", "gorgeous", "simple", "grace", "lively", "cool", "warm" };
            string[] actions = { "dance", "begin", "fight" };
            string[] locations = { "party", "slum", "tower", "bar", "maid", "church", "arena" };
            JsonObject all = new JsonObject(), attribute = new JsonObject(), action = new JsonObject(),
                faction = new JsonObject(), location = new JsonObject(), part = new JsonObject();
            Table sets = server.Table("Set.csv"), skills = server.Table("Skill.csv");
            List<int> worn = p.dress["0"].cloth_list;
            foreach (string[] set in sets.Rows)
            {
                bool whole = true;
                for (int i = 1; i <= 14; i++)
                {
                    string cloth = sets.Cell(set, "part" + i);
                    whole &= string.IsNullOrEmpty(cloth) || cloth == "0" || worn.Contains(int.Parse(cloth));
                }
                string[] skill = whole ? skills.Row(sets.Cell(set, "set_reward_num")) : null;
                if (skill == null)
                {
                    continue;
                }
                string nature = skills.Cell(skill, "skill_nature");
                JsonObject group = nature == "all" ? all : Array.IndexOf(natures, nature) >= 0 ? attribute
                    : Array.IndexOf(actions, nature) >= 0 ? action : Array.IndexOf(locations, nature) >= 0 ? location
                    : int.TryParse(nature, out _) ? faction : part;
                group[nature] = (group[nature] == null ? 0 : (int)group[nature]) + int.Parse(skills.Cell(skill, "skill_value"));
            }
            return new JsonObject
            {
                ["all"] = all, ["attribute_skill"] = attribute, ["party_action"] = action,
                ["faction"] = faction, ["location"] = location, ["cloth_part"] = part
            };
        }

        // {uid} → the currencies, level and VIP
        public JsonNode refresh_player_data(Request r)
        {
            Player p = r.Player;
            return new JsonObject
            {
                ["coin"] = p.coin, ["diamond"] = p.diamond, ["power"] = p.power, ["power_max"] = p.power_max,
                ["level"] = p.level, ["heart"] = p.heart, ["money_enchant"] = p.money_enchant,
                ["vip"] = new JsonObject { ["level"] = p.vip_level, ["exp"] = p.vip_exp }
            };
        }

        // {uid}: Variable buy_coin_num coins for the buy_coin_price of today's n-th purchase, VIP.csv coin_buys a day
        public JsonNode buy_coin(Request r)
        {
            Player p = r.Player;
            int total = VipRow(p, "coin_buys");
            Buy(p, ref p.buy_coin_times, total, "buy_coin_price");
            p.coin += int.Parse(server.Variable("buy_coin_num"));
            return new JsonObject { ["coin"] = p.coin, ["remain_chance"] = total - p.buy_coin_times };
        }

        // {uid}: Variable power_recover_num power for the power_recover_price of today's n-th purchase, VIP.csv power_buys a day
        public JsonNode buy_power(Request r)
        {
            Player p = r.Player;
            int total = VipRow(p, "power_buys");
            Buy(p, ref p.buy_power_times, total, "power_recover_price");
            p.power += int.Parse(server.Variable("power_recover_num"));
            return new JsonObject { ["reset_chance"] = total - p.buy_power_times, ["power"] = p.power };
        }

        // takes the price (a ";" list by purchase, the last for any later one) and counts the purchase
        void Buy(Player p, ref int times, int total, string prices)
        {
            if (times >= total)
            {
                throw new ServerError(ErrTimes);
            }
            string[] list = server.Variable(prices).Split(';');
            int price = int.Parse(list[Math.Min(times, list.Length - 1)]);
            if (!p.Pay("diamond", price))
            {
                throw new ServerError(ErrDiamond);
            }
            times++;
        }

        /// <summary>a column of the player's VIP.csv row (daily allowances); today's purchases start at 0 each day</summary>
        public int VipRow(Player p, string column)
        {
            if (p.buy_day != DateTime.Today)
            {
                p.buy_day = DateTime.Today;
                p.buy_coin_times = 0;
                p.buy_power_times = 0;
            }
            Table t = server.Table("VIP.csv");
            return int.Parse(t.Cell(t.Row(p.vip_level.ToString()), column));
        }
    }
}
