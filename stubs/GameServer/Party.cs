// Part of the game server stand-in (not the real server): parties: the
// invitations and special locations, entering a party, talking with its NPCs, its counters, its
// targets, its loot and leaving it. The party played is Player.chapter (continue_chapter and
// abandon_chapter of the enter area read it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // special locations: entries left (amount_dict) and entries that may still be bought
        // (reset_chance), by location; the bar's are the running event's arena entries (event_bar)
        public Dictionary<string, int> chapter_num = new Dictionary<string, int> { ["arena"] = 0, ["slum"] = 1, ["maid"] = 1, ["church"] = 0, ["tower"] = 1 };
        public Dictionary<string, int> chapter_buy = new Dictionary<string, int> { ["arena"] = 0, ["slum"] = 1, ["maid"] = 1, ["church"] = 0, ["tower"] = 1 };
        // in the party played: walks taken, dialogs of Party.csv's injections already given
        public int chapter_walks;
        public List<string> chapter_dialogs = new List<string>();
        // the party last left: the results ask its targets while leave_chapter may already have run
        public Chapter chapter_left;
    }

    public partial class Commands
    {
        public const int ErrPartyShort = 90009;   // 需求不达标: not enough diamonds, coins, duel money
        public const int ErrPartyTimes = 20005;   // 玩家操作次数信息错误: no entry or purchase left
        public const int ErrPartyNone = 90007;    // 暂无数据: no such party, not in a party

        static readonly string[] Venues = { "arena", "bar", "slum", "maid", "church", "tower" };
        static readonly string[] Natures = { "sexy", "pure", "lively", "grace", "gorgeous", "simple", "mature", "lovely", "warm", "cool" };
        // Party.csv party_injection_position: where a party dialog is given (has_special_dialog's type)
        static readonly string[] DialogPlaces = { "", "party_begin", "party_ear", "party_end", "npc_talk", "npc_happy" };

        // a party as the tables give it; a PartyHen.csv party takes its details from the Party.csv party
        // of its type it is modelled on
        class PartyInfo
        {
            public string id, type;
            public int level, time, power;
            public string theme, attribute, faction, background, difficulty;
            public List<string> npcs = new List<string>();
            public string[] template;
        }

        PartyInfo PartyGet(Player p, string id)
        {
            Table parties = server.Table("Party.csv");
            string[] row = parties.Row(id);
            PartyInfo info = new PartyInfo { id = id };
            if (row == null)
            {
                Table hen = server.Table("PartyHen.csv");
                string[] h = hen.Row(id);
                if (h == null)
                {
                    return null;
                }
                info.type = hen.Cell(h, "partyhen_type");
                row = PartyModel(p, info.type);
                if (row == null)
                {
                    return null;
                }
                int.TryParse(hen.Cell(h, "partyhen_power_cost"), out info.power);
            }
            else
            {
                info.type = parties.Cell(row, "party_type");
                int.TryParse(parties.Cell(row, "party_power_cost"), out info.power);
            }
            int.TryParse(parties.Cell(row, "party_level"), out info.level);
            int.TryParse(parties.Cell(row, "party_time"), out info.time);
            if (info.power == 0)
            {
                int.TryParse(server.Variable("party_power" + info.level), out info.power);
            }
            info.theme = parties.Cell(row, "party_theme");
            info.attribute = parties.Cell(row, "party_attribute");
            info.faction = parties.Cell(row, "party_faction");
            info.background = parties.Cell(row, "party_background");
            info.difficulty = parties.Cell(row, "party_difficulty");
            for (int k = 1; k <= 15; k++)
            {
                string npc = parties.Cell(row, "party_npc" + k);
                if (!string.IsNullOrEmpty(npc))
                {
                    info.npcs.Add(npc);
                }
            }
            info.template = row;
            return info;
        }

        // the Party.csv party of a type a random party is modelled on: the highest level the player
        // is open to, else the first of the type
        string[] PartyModel(Player p, string type)
        {
            Table parties = server.Table("Party.csv");
            string[] best = null;
            int bestLevel = -1;
            foreach (string[] row in parties.Rows)
            {
                if (parties.Cell(row, "party_type") != type)
                {
                    continue;
                }
                int.TryParse(parties.Cell(row, "party_level"), out int level);
                if (best == null || (level <= p.level + 1 && level > bestLevel))
                {
                    best = row;
                    bestLevel = level <= p.level + 1 ? level : -1;
                }
            }
            return best;
        }

        // a party is open to the player up to one star above the player's level
        bool PartyOpen(Player p, string[] row)
        {
            int.TryParse(server.Table("Party.csv").Cell(row, "party_level"), out int level);
            return level <= p.level + 1;
        }

        // the random parties of the given types (PartyHen.csv, those not ended) → their id list and details
        void PartyRandom(Player p, Func<string, bool> types, JsonArray ids, JsonObject details)
        {
            Table hen = server.Table("PartyHen.csv");
            foreach (string[] h in hen.Rows)
            {
                if (!types(hen.Cell(h, "partyhen_type")) || hen.Cell(h, "partyhen_unlimited") == "-2")
                {
                    continue;
                }
                PartyInfo info = PartyGet(p, h[0]);
                if (info == null)
                {
                    continue;
                }
                JsonArray npcs = new JsonArray();
                foreach (string npc in info.npcs)
                {
                    npcs.Add(npc);
                }
                ids.Add(info.id);
                details[info.id] = new JsonObject
                {
                    ["party_faction"] = info.faction, ["party_difficulty"] = info.difficulty, ["party_attribute"] = info.attribute,
                    ["party_background"] = info.background, ["party_theme"] = info.theme, ["level"] = info.level,
                    ["party_time"] = info.time, ["party_power_cost"] = info.power, ["npc_list"] = npcs,
                    ["current_time"] = DateTime.Now.ToString("yyyy-MM-dd")
                };
            }
        }

        // the first task held (the tasks' Player.tasks) that names the party among its parties
        // (Quest.csv quest_party1..3), null if none
        string PartyTask(Player p, string chapterId)
        {
            Table quests = server.Table("Quest.csv");
            foreach (string id in p.tasks.Keys)
            {
                string[] row = quests.Row(id);
                for (int k = 1; row != null && k <= 3; k++)
                {
                    if (quests.Cell(row, "quest_party" + k) == chapterId)
                    {
                        return id;
                    }
                }
            }
            return null;
        }

        // {uid} → normal_chapter{<party>: <task id held for it, or null>} for the normal parties open
        // to the player, and the random ones of type party
        public JsonNode get_chapter_list(Request r)
        {
            Player p = r.Player;
            Table parties = server.Table("Party.csv");
            JsonObject normal = new JsonObject();
            foreach (string[] row in parties.Rows)
            {
                if (parties.Cell(row, "party_type") == "party" && PartyOpen(p, row))
                {
                    normal[row[0]] = PartyTask(p, row[0]);
                }
            }
            JsonArray ids = new JsonArray();
            JsonObject details = new JsonObject();
            PartyRandom(p, type => type == "party", ids, details);
            return new JsonObject { ["normal_chapter"] = normal, ["random_chapter_id_list"] = ids, ["random_chapter"] = details };
        }

        // {uid} → the special locations' parties open to the player, their entries left (amount_dict)
        // and the entries still to buy (reset_chance)
        public JsonNode get_special_chapter_list(Request r)
        {
            Player p = r.Player;
            Table parties = server.Table("Party.csv");
            JsonArray normal = new JsonArray();
            foreach (string[] row in parties.Rows)
            {
                if (Array.IndexOf(Venues, parties.Cell(row, "party_type")) >= 0 && PartyOpen(p, row))
                {
                    normal.Add(row[0]);
                }
            }
            JsonArray ids = new JsonArray();
            JsonObject details = new JsonObject();
            PartyRandom(p, type => Array.IndexOf(Venues, type) >= 0, ids, details);
            JsonObject amount = new JsonObject(), reset = new JsonObject();
            foreach (string venue in Venues)
            {
                amount[venue] = PartyEntries(p, venue);
                reset[venue] = venue == "bar" ? PartyBarBuys(p) : p.chapter_buy[venue];
            }
            return new JsonObject
            {
                ["reset_chance"] = reset, ["normal_chapter"] = normal, ["random_chapter_id_list"] = ids,
                ["random_chapter"] = details, ["amount_dict"] = amount
            };
        }

        // the event running now (PkEvent.csv), null if none: the bar's entries are its arena entries
        string[] PartyEvent(out Table t)
        {
            t = server.Table("PkEvent.csv");
            DateTime now = DateTime.Now;
            foreach (string[] row in t.Rows)
            {
                if (DateTime.Parse(t.Cell(row, "event_begin"), CultureInfo.InvariantCulture) <= now && now < DateTime.Parse(t.Cell(row, "event_end"), CultureInfo.InvariantCulture))
                {
                    return row;
                }
            }
            return null;
        }

        // a special location's entries left: the bar's are the running event's (none without one)
        int PartyEntries(Player p, string venue)
        {
            if (venue != "bar")
            {
                return p.chapter_num[venue];
            }
            string[] row = PartyEvent(out Table t);
            return row == null ? 0 : BarLeft(p, t, row);
        }

        // the bar's entries still to buy today (buy_event_bar_num: as many as the VIP level allows)
        int PartyBarBuys(Player p)
        {
            string[] row = PartyEvent(out Table t);
            return row == null ? 0 : VipLimit(p, 5) - p.Bar(int.Parse(t.Cell(row, "event_id"))).bought;
        }

        // {uid, chapter_type} → chapter_num, the entries now left: one more entry to a special location
        // for Variable go_<location>_diamond diamonds (the bar's are the event's: buy_event_bar_num)
        public JsonNode buy_chapter_num(Request r)
        {
            Player p = r.Player;
            string venue = r.Str("chapter_type");
            if (Array.IndexOf(Venues, venue) < 0 || venue == "bar" || !int.TryParse(server.Variable("go_" + venue + "_diamond"), out int cost))
            {
                throw new ServerError(Request.ErrParams);
            }
            if (p.chapter_buy[venue] <= 0)
            {
                throw new ServerError(ErrPartyTimes);
            }
            if (!p.Pay("diamond", cost))
            {
                throw new ServerError(ErrPartyShort);
            }
            p.chapter_buy[venue]--;
            return new JsonObject { ["chapter_num"] = ++p.chapter_num[venue] };
        }

        static List<int> PartyClothes(Request r)
        {
            List<int> list = new List<int>();
            if (r.Body["cloth_id_list"] is JsonArray a)
            {
                foreach (JsonNode n in a)
                {
                    if (int.TryParse(n.ToString(), out int id))
                    {
                        list.Add(id);
                    }
                }
            }
            return list;
        }

        // the outfit's score in each nature (Cloth.csv sexy..cool, summed)
        Dictionary<string, int> PartyNatures(List<int> clothes)
        {
            Table t = server.Table("Cloth.csv");
            Dictionary<string, int> sum = new Dictionary<string, int>();
            foreach (string nature in Natures)
            {
                sum[nature] = 0;
            }
            foreach (int id in clothes)
            {
                string[] row = t.Row(id.ToString());
                foreach (string nature in Natures)
                {
                    if (row != null && int.TryParse(t.Cell(row, nature), out int score))
                    {
                        sum[nature] += score;
                    }
                }
            }
            return sum;
        }

        // {uid, chapter_id, cloth_id_list, current_time}: the power the party costs, then, from two stars
        // up, its theme among the tags worn (the dress code); on both the power is taken and the party
        // begins
        public JsonNode is_can_enter_chapter(Request r)
        {
            Player p = r.Player;
            PartyInfo info = PartyGet(p, r.Str("chapter_id"));
            if (info == null)
            {
                throw new ServerError(ErrPartyNone);
            }
            bool venue = Array.IndexOf(Venues, info.type) >= 0;
            if (venue && PartyEntries(p, info.type) <= 0)
            {
                throw new ServerError(ErrPartyTimes);
            }
            if (p.power < info.power)
            {
                return new JsonObject { ["is_power_enough"] = 0, ["is_match"] = 0, ["tag"] = "" };
            }
            List<int> clothes = PartyClothes(r);
            Table t = server.Table("Cloth.csv");
            bool match = string.IsNullOrEmpty(info.theme) || info.level < 2;
            foreach (int id in clothes)
            {
                string[] row = t.Row(id.ToString());
                for (int k = 1; row != null && k <= 3; k++)
                {
                    match |= t.Cell(row, "cloth_tag" + k) == info.theme;
                }
            }
            if (!match)
            {
                return new JsonObject { ["is_power_enough"] = 1, ["is_match"] = 0, ["tag"] = info.theme };
            }
            p.power -= info.power;
            if (info.type == "bar")
            {
                p.Bar(int.Parse(PartyEvent(out Table events)[0])).used++;
            }
            else if (venue)
            {
                p.chapter_num[info.type]--;
            }
            Chapter c = new Chapter { chapter_id = info.id, status = "begin", cloth_list = clothes, party_time = info.time };
            foreach (string npc in info.npcs)
            {
                c.npc[int.Parse(npc)] = new ChapterNpc();
            }
            p.chapter = c;
            p.chapter_left = null;
            p.chapter_walks = 0;
            p.chapter_dialogs.Clear();
            return new JsonObject { ["is_power_enough"] = 1, ["is_match"] = 1, ["tag"] = info.theme };
        }

        // the party played, which must be the one the request names (when it names one)
        Chapter PartyNow(Request r)
        {
            Chapter c = r.Player.chapter;
            if (c == null || (r.Body["chapter_id"] != null && r.Str("chapter_id") != c.chapter_id))
            {
                throw new ServerError(ErrPartyNone);
            }
            return c;
        }

        ChapterNpc PartyNpc(Chapter c, string npcId)
        {
            if (!int.TryParse(npcId, out int id) || !c.npc.TryGetValue(id, out ChapterNpc n))
            {
                throw new ServerError(Request.ErrParams);
            }
            return n;
        }

        // {uid, chapter_id, cloth_id_list} → is_meet and npc_id: a walk meets the party's NPCs not yet
        // met in the order Party.csv names them, then all of them in turn
        public JsonNode meet_npc_in_party_walk(Request r)
        {
            Chapter c = PartyNow(r);
            Player p = r.Player;
            if (c.npc.Count == 0)
            {
                return new JsonObject { ["is_meet"] = 0 };
            }
            List<int> ids = new List<int>(c.npc.Keys);
            int meet = ids.Find(id => c.npc[id].is_meet == 0);
            if (meet == 0)
            {
                meet = ids[p.chapter_walks % ids.Count];
            }
            p.chapter_walks++;
            c.npc[meet].is_meet = 1;
            return new JsonObject { ["is_meet"] = 1, ["npc_id"] = meet.ToString() };
        }

        // {uid, npc_id, cloth_id_list, chapter_id} → npc_id, feeling, feeling_level: the NPC of the party
        // the player talks with, met from now on
        public JsonNode talk_with_npc(Request r)
        {
            Chapter c = PartyNow(r);
            string npcId = r.Str("npc_id");
            ChapterNpc n = PartyNpc(c, npcId);
            n.is_meet = 1;
            return new JsonObject { ["npc_id"] = npcId, ["feeling"] = n.feeling, ["feeling_level"] = n.feeling_level };
        }

        // how an NPC likes an outfit, 1-3: one more for each of its two attributes (Npc.csv) among the
        // outfit's three strongest natures
        int PartyLike(string npcId, List<int> clothes)
        {
            Table npcs = server.Table("Npc.csv");
            string[] row = npcs.Row(npcId);
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            List<KeyValuePair<string, int>> natures = new List<KeyValuePair<string, int>>(PartyNatures(clothes));
            natures.Sort((a, b) => b.Value.CompareTo(a.Value));
            int level = 1;
            for (int i = 0; i < 3; i++)
            {
                if (natures[i].Value > 0 && (natures[i].Key == npcs.Cell(row, "npc_attribute1") || natures[i].Key == npcs.Cell(row, "npc_attribute2")))
                {
                    level++;
                }
            }
            return level;
        }

        // {uid, npc_id, cloth_id_list} → level, how the NPC likes the outfit
        public JsonNode npc_like_dress(Request r)
        {
            return new JsonObject { ["level"] = PartyLike(r.Str("npc_id"), PartyClothes(r)) };
        }

        // {uid, chapter_id, npc_id, cloth_id_list} → npc_feeling_level: a right answer raises the NPC's
        // feeling by how it likes the outfit; a level for every 2 feeling begun, up to 3 (the hearts)
        public JsonNode choice_dialog_type_correct(Request r)
        {
            Chapter c = PartyNow(r);
            string npcId = r.Str("npc_id");
            ChapterNpc n = PartyNpc(c, npcId);
            n.feeling += PartyLike(npcId, PartyClothes(r));
            n.feeling_level = Math.Min(3, (n.feeling + 1) / 2);
            return new JsonObject { ["npc_feeling_level"] = n.feeling_level };
        }


        // {uid, npc_id, chapter_id, type} → party_dialog_tree_id: the first dialog Party.csv injects at
        // that place (party_begin, party_ear, party_end, npc_talk, npc_happy) for that NPC or anyone,
        // each given once a party ("0": none); quest_dialog_tree_id and task_id: the task held for the
        // party and, talking with its NPC, the task's condition dialog
        public JsonNode has_special_dialog(Request r)
        {
            Chapter c = PartyNow(r);
            Player p = r.Player;
            string type = r.Str("type");
            string npcId = r.Str("npc_id");
            int place = Array.IndexOf(DialogPlaces, type);
            if (place < 1)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (type == "party_begin")
            {
                c.status = "main";
            }
            else if (type == "party_end")
            {
                c.status = "end";
            }
            string tree = "0";
            string[] row = PartyGet(p, c.chapter_id).template;
            Table parties = server.Table("Party.csv");
            for (int k = 1; k <= 5 && tree == "0"; k++)
            {
                string id = parties.Cell(row, "party_injection_target_id" + k);
                string who = parties.Cell(row, "party_injection_target_type" + k);
                if (parties.Cell(row, "party_injection_position" + k) == place.ToString() && !string.IsNullOrEmpty(id)
                    && (string.IsNullOrEmpty(who) || who == npcId) && !p.chapter_dialogs.Contains(id))
                {
                    tree = id;
                    p.chapter_dialogs.Add(id);
                }
            }
            // the task held for this party whose NPC this is: its condition dialog, when it has one
            string quest = "0", task = PartyTask(p, c.chapter_id) ?? "";
            Table quests = server.Table("Quest.csv");
            string[] q = quests.Row(task);
            if (type == "npc_talk" && q != null && quests.Cell(q, "quest_npc") == npcId && !string.IsNullOrEmpty(quests.Cell(q, "quest_condition_dt")))
            {
                quest = quests.Cell(q, "quest_condition_dt");
            }
            return new JsonObject { ["party_dialog_tree_id"] = tree, ["quest_dialog_tree_id"] = quest, ["task_id"] = task };
        }

        // {uid, npc_id} → is_first_meet: 1 the first time the player meets that NPC, who is met from
        // now on (the NPCs' favor: level 1)
        public JsonNode set_first_meet(Request r)
        {
            Player p = r.Player;
            if (!int.TryParse(r.Str("npc_id"), out int npcId) || server.Table("Npc.csv").Row(npcId.ToString()) == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            bool first = !p.npc.TryGetValue(npcId, out NpcFavor f) || f.favor_level == 0;
            if (first)
            {
                AddFavor(p, npcId, 0);
            }
            return new JsonObject { ["is_first_meet"] = first ? 1 : 0 };
        }

        // the counters NetChange sends, {uid, num} → num, the new value, and change, the change asked
        public JsonNode change_party_flower(Request r)
        {
            Chapter c = PartyNow(r);
            int num = r.Int("num");
            c.party_flower = Math.Max(0, c.party_flower + num);
            return new JsonObject { ["num"] = c.party_flower, ["change"] = num };
        }

        public JsonNode change_party_time(Request r)
        {
            Chapter c = PartyNow(r);
            int num = r.Int("num");
            c.party_time = Math.Max(0, c.party_time + num);
            return new JsonObject { ["num"] = c.party_time, ["change"] = num };
        }

        public JsonNode change_coin(Request r)
        {
            PartyNow(r);
            return Spend(ref r.Player.coin, r.Int("num"));
        }

        public JsonNode change_money_duel(Request r)
        {
            PartyNow(r);
            return Spend(ref r.Player.money_duel, r.Int("num"));
        }

        // a held amount moved by num (a cost when below 0), refused when it would go below 0
        static JsonNode Spend(ref int held, int num)
        {
            if (held + num < 0)
            {
                throw new ServerError(ErrPartyShort);
            }
            held += num;
            return new JsonObject { ["num"] = held, ["change"] = num };
        }

        // the party's targets (PartyTarget.csv partytarget_party): how far each is → target ids, and for
        // each id its value and id+"num" its goal; kinds: flower (flowers held), meet (NPCs met),
        // feeling (NPCs with a heart or more)
        JsonObject PartyTargets(Chapter c, out int hearts)
        {
            Table t = server.Table("PartyTarget.csv");
            JsonArray ids = new JsonArray();
            JsonObject data = new JsonObject { ["target_id_list"] = ids };
            hearts = 0;
            foreach (string[] row in t.Rows)
            {
                if (t.Cell(row, "partytarget_party") != c.chapter_id)
                {
                    continue;
                }
                int value = 0;
                foreach (ChapterNpc n in c.npc.Values)
                {
                    switch (t.Cell(row, "partytarget_type"))
                    {
                        case "meet": value += n.is_meet; break;
                        case "feeling": value += n.feeling_level > 0 ? 1 : 0; break;
                    }
                }
                if (t.Cell(row, "partytarget_type") == "flower")
                {
                    value = c.party_flower;
                }
                int.TryParse(t.Cell(row, "partytarget_num"), out int goal);
                ids.Add(int.Parse(row[0]));
                data[row[0]] = value;
                data[row[0] + "num"] = goal;
                if (value >= goal && int.TryParse(t.Cell(row, "partytarget_heart"), out int heart))
                {
                    hearts += heart;
                }
            }
            return data;
        }

        // {uid, chapter_id} → the party's targets and how far each is (also of the party just left)
        public JsonNode get_target_info(Request r)
        {
            Chapter left = r.Player.chapter_left;
            if (r.Player.chapter == null && left != null && r.Str("chapter_id") == left.chapter_id)
            {
                return PartyTargets(left, out int leftHearts);
            }
            return PartyTargets(PartyNow(r), out int hearts);
        }

        // exp added to the player, levelled by Exp.csv (total exp to reach each level) → the level's
        // progress: current_exp, level_up_exp (0 at the top level), level
        JsonObject PartyExp(Player p, int exp)
        {
            Table t = server.Table("Exp.csv");
            p.exp += exp;
            int top = t.Rows.Count;
            while (p.level < top && p.exp >= int.Parse(t.Row((p.level + 1).ToString())[1]))
            {
                p.level++;
            }
            int at = int.Parse(t.Row(p.level.ToString())[1]);
            int next = p.level < top ? int.Parse(t.Row((p.level + 1).ToString())[1]) : at;
            return new JsonObject { ["current_exp"] = p.exp - at, ["level_up_exp"] = next - at, ["level"] = p.level };
        }


        // {uid, chapter_id} → exp (10 a star of the party and 1 a flower held), heart (a heart for each
        // feeling level won and each dance heart) and chapter_close_target.get_heart_num (the hearts of
        // the targets reached), given; the player's level and exp after; the party closed and counted
        // for the tasks held
        public JsonNode leave_chapter(Request r)
        {
            Chapter c = PartyNow(r);
            Player p = r.Player;
            PartyTargets(c, out int targetHearts);
            int heart = c.dance_heart;
            foreach (ChapterNpc n in c.npc.Values)
            {
                heart += n.feeling_level;
            }
            int exp = 10 * PartyGet(p, c.chapter_id).level + c.party_flower;
            p.heart += heart + targetHearts;
            JsonObject reply = PartyExp(p, exp);
            reply["exp"] = exp;
            reply["heart"] = heart;
            reply["chapter_close_target"] = new JsonObject { ["get_heart_num"] = targetHearts };
            p.chapter = null;
            p.chapter_left = c;
            p.MoveTaskTargets(server, "party", c.chapter_id, 1);
            return reply;
        }

        // {uid, loot_group_id}: a loot group of LootGroup.csv given: data coin[] and diamond when any,
        // intelligence[] (gen ids, "|" apart in the table); exp, when any, at the top of the reply as
        // NetLoots reads it: {current_exp, level_up_exp, level}
        public JsonNode get_loots(Request r)
        {
            Player p = r.Player;
            Table t = server.Table("LootGroup.csv");
            string[] row = t.Row(r.Str("loot_group_id"));
            if (row == null)
            {
                throw new ServerError(ErrPartyNone);
            }
            JsonObject data = new JsonObject();
            int.TryParse(t.Cell(row, "loot_exp"), out int exp);
            int.TryParse(t.Cell(row, "loot_coin"), out int coin);
            int.TryParse(t.Cell(row, "loot_diamond"), out int diamond);
            if (exp > 0)
            {
                r.Top["exp"] = PartyExp(p, exp);
            }
            if (coin > 0)
            {
                p.coin += coin;
                data["coin"] = new JsonArray(coin);
            }
            if (diamond > 0)
            {
                p.diamond += diamond;
                data["diamond"] = diamond;
            }
            string gens = t.Cell(row, "loot_intelligence");
            if (!string.IsNullOrEmpty(gens))
            {
                JsonArray list = new JsonArray();
                foreach (string gen in gens.Split('|'))
                {
                    p.intelligence[gen] = p.intelligence.GetValueOrDefault(gen) + 1;
                    list.Add(int.Parse(gen));
                }
                data["intelligence"] = list;
            }
            return data;
        }
    }
}
