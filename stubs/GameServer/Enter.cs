// Part of the game server stand-in (not the real server): entering the game: the
// tutorial steps, the player's data, the unfinished party, the first name and the feedback box.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 新手引导 step1..step16, 0 = not done
        public int[] greenhand = new int[16];
        // empty until the first name is given (GameNewName)
        public string nickname = "";
        public int portrait = 1;
        public string self_introduction = "";
        public int money_enchant = 0;
        public int vip_level = 0;
        public int vip_exp = 0;
        // today's purchases of power and coin
        public int buy_power_times = 0;
        public int buy_coin_times = 0;
        public int share_clothing_is_refresh = 1;
        public int get_support_gift = 0;
        public DateTime create_time = DateTime.Now;
        // the sign-in before this one (get_player_data answers it, then records this one)
        public DateTime last_login = DateTime.Now;
        // clothes held: cloth id → count and enchantment; the first get_player_data gives the new
        // player's clothes
        public Dictionary<int, OwnedCloth> cloth = new Dictionary<int, OwnedCloth>();
        public bool newcomer = true;
        // outfits by number; "0" = the clothes worn now
        public Dictionary<string, Dress> dress = new Dictionary<string, Dress> { ["0"] = new Dress() };
        // favor of each NPC met: npc id → favor
        public Dictionary<int, NpcFavor> npc = new Dictionary<int, NpcFavor>();
        // the party left unfinished, null when none (the party's own commands start and end it)
        public Chapter chapter;
        public List<string> feedback = new List<string>();
    }

    public class OwnedCloth
    {
        public int num = 1;
        public int is_enchanted = 0;
    }

    public class Dress
    {
        public string name = "";
        public string icon = "";
        public List<int> cloth_list = new List<int>();
    }

    public class NpcFavor
    {
        public int favor_level;
        public int favor;
        public int current_exp;
        public int level_up_exp;
    }

    public class Chapter
    {
        public string chapter_id;
        // 舞会场景 main / begin / end
        public string status = "main";
        public List<int> cloth_list = new List<int>();
        public int party_time;
        public int party_flower;
        public int dance_heart;
        public Dictionary<int, ChapterNpc> npc = new Dictionary<int, ChapterNpc>();
    }

    public class ChapterNpc
    {
        public int feeling;
        public int fight_times;
        public int is_meet;
        public int feeling_level;
        public int feeling_level_used;
    }

    public partial class Commands
    {
        public const int ErrNoData = 90007;  // 暂无数据
        public const int ErrNotMet = 90009;  // 需求不达标

        // {uid} → all_finish (1 once no step is 0) and step1..step16 in order
        public JsonNode get_greenhand_info(Request r)
        {
            Player p = r.Player;
            JsonObject steps = new JsonObject();
            bool all = true;
            for (int i = 0; i < p.greenhand.Length; i++)
            {
                steps["step" + (i + 1)] = p.greenhand[i];
                all &= p.greenhand[i] != 0;
            }
            return new JsonObject { ["all_finish"] = all ? 1 : 0, ["greenhand_info"] = steps };
        }

        // {uid, step:"stepN", stepvalue}
        public JsonNode set_greenhand_info(Request r)
        {
            Player p = r.Player;
            string step = r.Str("step");
            if (!step.StartsWith("step") || !int.TryParse(step.Substring(4), out int n) || n < 1 || n > p.greenhand.Length)
            {
                throw new ServerError(Request.ErrParams);
            }
            p.greenhand[n - 1] = r.Int("stepvalue");
            return null;
        }

        // {uid} → everything HttpPlayInfo reads. A new player first gets the clothes Cloth.csv marks
        // "default" (the body and the first clothes) and wears them.
        public JsonNode get_player_data(Request r)
        {
            Player p = r.Player;
            if (p.newcomer)
            {
                p.newcomer = false;
                Table clothes = r.Server.Table("Cloth.csv");
                foreach (string[] row in clothes.Rows)
                {
                    if (clothes.Cell(row, "cloth_source") == "default" && int.TryParse(row[0], out int id))
                    {
                        p.cloth.TryAdd(id, new OwnedCloth());
                        p.dress["0"].cloth_list.Add(id);
                    }
                }
            }
            JsonObject cloth = new JsonObject();
            foreach (KeyValuePair<int, OwnedCloth> c in p.cloth)
            {
                cloth[c.Key.ToString()] = new JsonObject { ["num"] = c.Value.num, ["is_enchanted"] = c.Value.is_enchanted };
            }
            JsonObject npc = new JsonObject();
            foreach (KeyValuePair<int, NpcFavor> n in p.npc)
            {
                npc[n.Key.ToString()] = new JsonObject
                {
                    ["level_up_exp"] = n.Value.level_up_exp, ["current_exp"] = n.Value.current_exp,
                    ["favor_level"] = n.Value.favor_level, ["favor"] = n.Value.favor
                };
            }
            JsonObject dress = new JsonObject();
            foreach (KeyValuePair<string, Dress> d in p.dress)
            {
                JsonObject list = new JsonObject();
                foreach (int id in d.Value.cloth_list)
                {
                    list[id.ToString()] = id;
                }
                dress[d.Key] = new JsonObject { ["name"] = d.Value.name, ["icon"] = d.Value.icon, ["cloth_list"] = list };
            }
            JsonObject data = new JsonObject
            {
                ["cloth"] = cloth,
                ["npc"] = npc,
                ["get_support_gift"] = p.get_support_gift,
                ["coin"] = p.coin,
                ["diamond"] = p.diamond,
                ["level"] = p.level,
                ["exp"] = p.exp,
                ["power"] = p.power,
                ["money_enchant"] = p.money_enchant,
                ["power_max"] = p.power_max,
                ["portrait"] = p.portrait,
                ["nickname"] = p.nickname,
                ["refresh"] = new JsonObject
                {
                    ["share_clothing_is_refresh"] = p.share_clothing_is_refresh,
                    ["power_reset_chance"] = Math.Max(0, VipCount(r, p, 8) - p.buy_power_times),
                    ["buy_coin_times"] = p.buy_coin_times
                },
                ["vip"] = new JsonObject { ["level"] = p.vip_level, ["exp"] = p.vip_exp, ["last_refresh_time"] = DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss") },
                ["self_introduction"] = p.self_introduction,
                ["last_login"] = new JsonObject { ["time"] = p.last_login.ToString("yyyy-MM-dd HH:mm:ss") },
                ["create_time"] = p.create_time.ToString("yyyy-MM-dd HH:mm:ss"),
                ["dress"] = dress,
                ["poster_list"] = Posters(r, p)
            };
            p.last_login = DateTime.Now;
            return data;
        }

        // VIP.csv as UserVip reads it: data row = vip level, a cell by position (8 power, 7 coin
        // purchases a day); 0 without the table
        static int VipCount(Request r, Player p, int column)
        {
            Table vip;
            try
            {
                vip = r.Server.Table("VIP.csv");
            }
            catch (System.IO.IOException)
            {
                return 0;
            }
            if (p.vip_level >= vip.Rows.Count || column >= vip.Rows[p.vip_level].Length)
            {
                return 0;
            }
            int.TryParse(vip.Rows[p.vip_level][column], out int count);
            return count;
        }

        // the posters of ActiveCenter.csv (center_position "tabletop" on the hub, "mall" in the lottery) open
        // at the player's level
        static JsonArray Posters(Request r, Player p)
        {
            Table t = r.Server.Table("ActiveCenter.csv");
            JsonArray ids = new JsonArray();
            foreach (string[] row in t.Rows)
            {
                if (!string.IsNullOrEmpty(t.Cell(row, "center_position")) && int.Parse(t.Cell(row, "center_level_min")) <= p.level)
                {
                    ids.Add(int.Parse(row[0]));
                }
            }
            return ids;
        }

        // {uid} → the party left unfinished; 90007 when there is none (the client then starts afresh).
        // Its setting comes from Party.csv.
        public JsonNode continue_chapter(Request r)
        {
            Chapter c = r.Player.chapter;
            if (c == null)
            {
                throw new ServerError(ErrNoData);
            }
            Table parties = r.Server.Table("Party.csv");
            string[] row = parties.Row(c.chapter_id);
            if (row == null)
            {
                throw new ServerError(ErrNoData);
            }
            JsonArray clothes = new JsonArray();
            foreach (int id in c.cloth_list)
            {
                clothes.Add(id.ToString());
            }
            JsonObject npcs = new JsonObject();
            foreach (KeyValuePair<int, ChapterNpc> n in c.npc)
            {
                npcs[n.Key.ToString()] = new JsonObject
                {
                    ["feeling"] = n.Value.feeling, ["fight_times"] = n.Value.fight_times, ["is_meet"] = n.Value.is_meet,
                    ["feeling_level"] = n.Value.feeling_level, ["feeling_level_used"] = n.Value.feeling_level_used
                };
            }
            JsonObject info = new JsonObject
            {
                ["party_faction"] = parties.Cell(row, "party_faction"),
                ["party_difficulty"] = parties.Cell(row, "party_difficulty"),
                ["party_attribute"] = parties.Cell(row, "party_attribute"),
                ["party_background"] = parties.Cell(row, "party_background"),
                ["party_theme"] = parties.Cell(row, "party_theme"),
                ["level"] = parties.Cell(row, "party_level"),
                ["party_time"] = parties.Cell(row, "party_time"),
                ["party_power_cost"] = parties.Cell(row, "party_power_cost"),
                ["dance_heart"] = c.dance_heart
            };
            return new JsonObject
            {
                ["current_chapter"] = new JsonObject { ["chapter_id"] = c.chapter_id, ["status"] = c.status, ["cloth_list"] = clothes, ["chapter_info"] = info },
                ["party_time"] = c.party_time,
                ["party_flower"] = c.party_flower,
                ["chapter_npc"] = npcs
            };
        }

        // {uid}: the unfinished party is given up
        public JsonNode abandon_chapter(Request r)
        {
            Player p = r.Player;
            if (p.chapter == null)
            {
                throw new ServerError(ErrNoData);
            }
            p.chapter = null;
            return null;
        }

        // {uid, text} → text. The first name (GameNewName, SendNewName) is free; a player who has a
        // name renames in the profile (PlayerInfoPlane), which costs: Rename does that, and without
        // it the rename is refused.
        public JsonNode change_nickname(Request r)
        {
            Player p = r.Player;
            string text = r.Str("text").Trim();
            if (text.Length == 0)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (p.nickname.Length == 0)
            {
                p.nickname = text;
            }
            else
            {
                Rename(r, p, text);
                if (p.nickname != text)
                {
                    throw new ServerError(ErrNotMet);
                }
            }
            return new JsonObject { ["text"] = text };
        }

        // the profile's paid rename: takes the cost and sets p.nickname, or throws
        partial void Rename(Request r, Player p, string text);

        // {uid, content, error_id?}: kept for whoever reads the box
        public JsonNode send_feedback(Request r)
        {
            Player p = r.Player;
            string content = r.Str("content");
            if (content.Trim().Length == 0)
            {
                throw new ServerError(Request.ErrParams);
            }
            p.feedback.Add(r.Body["error_id"] == null ? content : r.Str("error_id") + ": " + content);
            return null;
        }
    }
}
