// Part of the game server stand-in (not the real server): tasks, read from Quest.csv.
// A task held by the player keeps the counts of its three targets; it can be handed in once every target
// with a goal (quest_target_num) is reached. Random tasks come back the day after they are handed in.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 已接任务: quest id → counts of quest_target_num1..3
        public Dictionary<string, int[]> tasks = new Dictionary<string, int[]>();
        // 已完成任务: quest id → the day it was handed in
        public Dictionary<string, DateTime> complete_tasks = new Dictionary<string, DateTime>();

        // the hub's red dot: a held task whose targets are all reached
        public bool FinishableTask(Server s)
        {
            foreach (string id in tasks.Keys)
            {
                if (Commands.TaskDone(s, this, id))
                {
                    return true;
                }
            }
            return false;
        }

        // Another area's job moves the targets of that type (and id; a target id 0 takes any) of the
        // tasks held, e.g. a party finished: MoveTaskTargets(server, "party", chapter_id, 1).
        public void MoveTaskTargets(Server s, string type, string id, int num)
        {
            Table quests = s.Table("Quest.csv");
            foreach (KeyValuePair<string, int[]> t in tasks)
            {
                string[] row = quests.Row(t.Key);
                for (int i = 0; i < 3; i++)
                {
                    string target = quests.Cell(row, "quest_target_id" + (i + 1));
                    if (quests.Cell(row, "quest_target_type" + (i + 1)) == type && (target == id || target == "0"))
                    {
                        t.Value[i] = Math.Min(t.Value[i] + num, Commands.TaskGoal(quests, row, i));
                    }
                }
            }
        }
    }

    public partial class Commands
    {
        public const int ErrTaskNone = 90008;      // 任务不存在
        public const int ErrTaskNeed = 90009;      // 需求不达标 (level or previous task)
        public const int ErrTaskHeld = 90010;      // 存在进行中的任务
        public const int ErrTaskNotHeld = 90011;   // 不存在进行中的任务
        public const int ErrTaskUnfinished = 90012;// 任务未完成
        public const int ErrTaskFinished = 90013;  // 任务已完成

        // {uid (+chapter_id)} → task_list{id:{status (1 = all targets reached), quest_target_num1..3, is_push}}
        public JsonNode get_accepted_task_list(Request r)
        {
            Player p = r.Player;
            JsonObject list = new JsonObject();
            foreach (string id in p.tasks.Keys)
            {
                string[] row = Quests.Row(id);
                int[] now = TaskNow(server, p, id);
                list[id] = new JsonObject
                {
                    ["status"] = TaskDone(server, p, id) ? 1 : 0,
                    ["quest_target_num1"] = now[0],
                    ["quest_target_num2"] = now[1],
                    ["quest_target_num3"] = now[2],
                    // a task an NPC gives (story, friendship) is pushed: its first party is the "Go now" jump
                    ["is_push"] = string.IsNullOrEmpty(Quests.Cell(row, "quest_push_npc")) ? 0 : 1
                };
            }
            return new JsonObject { ["task_list"] = list };
        }

        // {uid} → random_quest[]: random tasks of the player's level not held and not handed in today
        public JsonNode get_random_task_list(Request r)
        {
            Player p = r.Player;
            JsonArray ids = new JsonArray();
            foreach (string[] row in Quests.Rows)
            {
                if (Quests.Cell(row, "quest_type") == "random" && TaskLevel(row) <= p.level && !p.tasks.ContainsKey(row[0]) && !HandedIn(p, row))
                {
                    ids.Add(row[0]);
                }
            }
            return new JsonObject { ["random_quest"] = ids };
        }

        // {uid} → random_quest[]: the random tasks the player can plan for, above its level
        public JsonNode get_can_scheme_task(Request r)
        {
            Player p = r.Player;
            JsonArray ids = new JsonArray();
            foreach (string[] row in Quests.Rows)
            {
                if (Quests.Cell(row, "quest_type") == "random" && TaskLevel(row) > p.level)
                {
                    ids.Add(row[0]);
                }
            }
            return new JsonObject { ["random_quest"] = ids };
        }

        // {uid} → task_item{task_id (the first story task offered, if any), story_task_list[{task_id,
        // is_reach_level}], friendship_npc_id[task ids]}: the story and friendship tasks whose previous
        // task is handed in
        public JsonNode get_can_accept_task(Request r)
        {
            Player p = r.Player;
            JsonArray story = new JsonArray();
            JsonArray friendship = new JsonArray();
            string first = null;
            foreach (string[] row in Quests.Rows)
            {
                string type = Quests.Cell(row, "quest_type");
                // while the tutorial runs (step9 0) only its tasks (greenhand) are offered, as story tasks;
                // the others once it is over
                if ((type == "greenhand") != (p.greenhand[8] == 0))
                {
                    continue;
                }
                type = type == "greenhand" ? "story" : type;
                if (type != "story" && type != "friendship" || p.tasks.ContainsKey(row[0]) || HandedIn(p, row) || !PreDone(p, row))
                {
                    continue;
                }
                if (type == "story")
                {
                    story.Add(new JsonObject { ["task_id"] = row[0], ["is_reach_level"] = TaskLevel(row) <= p.level ? 1 : 0 });
                    first = first ?? row[0];
                }
                else if (TaskLevel(row) <= p.level)
                {
                    friendship.Add(row[0]);
                }
            }
            JsonObject item = new JsonObject { ["story_task_list"] = story, ["friendship_npc_id"] = friendship };
            if (first != null)
            {
                item["task_id"] = first;
            }
            return new JsonObject { ["task_item"] = item };
        }

        // {uid, task_id, task_type} → task_id, quest_gift (the gifts given on accepting: Quest.csv has none)
        // One task of each quest_type may be in progress at a time.
        public JsonNode accept_task(Request r)
        {
            Player p = r.Player;
            string id = r.Str("task_id");
            string[] row = Quests.Row(id);
            if (row == null)
            {
                throw new ServerError(ErrTaskNone);
            }
            if (HandedIn(p, row))
            {
                throw new ServerError(ErrTaskFinished);
            }
            foreach (string held in p.tasks.Keys)
            {
                if (Quests.Cell(Quests.Row(held), "quest_type") == Quests.Cell(row, "quest_type"))
                {
                    throw new ServerError(ErrTaskHeld);
                }
            }
            if (TaskLevel(row) > p.level || !PreDone(p, row))
            {
                throw new ServerError(ErrTaskNeed);
            }
            p.tasks[id] = new int[3];
            return new JsonObject { ["task_id"] = id, ["quest_gift"] = new JsonObject() };
        }

        // {uid, task_id, task_type} → award_list[{type, param, num}], exp_item{level, current_exp, level_up_exp, exp},
        // npc_favor{npc:{level, current_exp, level_up_exp, exp}} of the favor given
        // Only a task whose targets are reached; its gifts and quest_exp are given, the level follows Exp.csv.
        public JsonNode submit_task(Request r)
        {
            Player p = r.Player;
            string id = r.Str("task_id");
            if (!p.tasks.ContainsKey(id))
            {
                throw new ServerError(ErrTaskNone);
            }
            if (!TaskDone(server, p, id))
            {
                throw new ServerError(ErrTaskUnfinished);
            }
            string[] row = Quests.Row(id);
            List<string[]> gifts = new List<string[]>();
            for (int i = 1; i <= 3; i++)
            {
                if (!string.IsNullOrEmpty(Quests.Cell(row, "quest_gift_type" + i)))
                {
                    gifts.Add(new[] { Quests.Cell(row, "quest_gift_type" + i), Quests.Cell(row, "quest_gift_id" + i), Quests.Cell(row, "quest_gift_num" + i) });
                }
            }
            TaskAward(p, gifts);
            p.tasks.Remove(id);
            p.complete_tasks[id] = DateTime.Today;
            JsonArray awards = new JsonArray();
            JsonObject favors = new JsonObject();
            foreach (string[] g in gifts)
            {
                awards.Add(new JsonObject { ["type"] = g[0], ["param"] = string.IsNullOrEmpty(g[1]) ? "0" : g[1], ["num"] = int.Parse(g[2]) });
                if (g[0] == "npc_favor")
                {
                    NpcFavor f = p.npc[int.Parse(g[1])];
                    favors[g[1]] = new JsonObject { ["level"] = f.favor_level, ["current_exp"] = f.current_exp, ["level_up_exp"] = f.level_up_exp, ["exp"] = f.favor };
                }
            }
            int.TryParse(Quests.Cell(row, "quest_exp"), out int exp);
            return new JsonObject { ["award_list"] = awards, ["exp_item"] = TaskExp(p, exp), ["npc_favor"] = favors };
        }

        // {uid, task_id, task_type}: the task is given up
        public JsonNode delete_task(Request r)
        {
            if (!r.Player.tasks.Remove(r.Str("task_id")))
            {
                throw new ServerError(ErrTaskNone);
            }
            return null;
        }

        // {uid, num, counter_id}: a dialog moves the "counter" targets of the held task counter_id by num
        public JsonNode task_counter(Request r)
        {
            Player p = r.Player;
            string id = r.Str("counter_id");
            if (!p.tasks.TryGetValue(id, out int[] counts))
            {
                throw new ServerError(ErrTaskNotHeld);
            }
            int num = r.Int("num");
            string[] row = Quests.Row(id);
            for (int i = 0; i < 3; i++)
            {
                if (Quests.Cell(row, "quest_target_type" + (i + 1)) == "counter")
                {
                    counts[i] = Math.Min(counts[i] + num, TaskGoal(row, i));
                }
            }
            return null;
        }

        // {uid} → task_list{id:{}} of the tasks handed in
        public JsonNode get_complete_task_list(Request r)
        {
            JsonObject list = new JsonObject();
            foreach (string id in r.Player.complete_tasks.Keys)
            {
                list[id] = new JsonObject();
            }
            return new JsonObject { ["task_list"] = list };
        }

        // the hub's red dot of the tasks
        partial void PushTask(Player p, ref int on)
        {
            on = p.FinishableTask(server) ? 1 : 0;
        }

        Table Quests
        {
            get { return server.Table("Quest.csv"); }
        }

        /// <summary>every target with a goal is reached</summary>
        public static bool TaskDone(Server s, Player p, string id)
        {
            Table quests = s.Table("Quest.csv");
            int[] now = TaskNow(s, p, id);
            for (int i = 0; i < 3; i++)
            {
                if (now[i] < TaskGoal(quests, quests.Row(id), i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// the counts of a held task's targets now: the clothes worn (cloth: that cloth; cloth_tag: clothes
        /// of that tag), NPC favor levels (npc_favor), materials held (material) and clothes enchanted
        /// (cloth_enchant) are read from the player, the others (party, counter, and the workshop's
        /// transform_color and dress_make) are the counts kept with the task
        /// </summary>
        static int[] TaskNow(Server s, Player p, string id)
        {
            Table quests = s.Table("Quest.csv");
            Table clothes = s.Table("Cloth.csv");
            string[] row = quests.Row(id);
            int[] now = (int[])p.tasks[id].Clone();
            List<int> worn = p.dress["0"].cloth_list;
            for (int i = 0; i < 3; i++)
            {
                string target = quests.Cell(row, "quest_target_id" + (i + 1));
                switch (quests.Cell(row, "quest_target_type" + (i + 1)))
                {
                    case "cloth":
                        now[i] = worn.Contains(int.Parse(target)) ? 1 : 0;
                        break;
                    case "cloth_tag":
                        string tag = quests.Cell(row, "quest_target_param" + (i + 1));
                        now[i] = 0;
                        foreach (int c in worn)
                        {
                            string[] cloth = clothes.Row(c.ToString());
                            if (cloth != null && (clothes.Cell(cloth, "cloth_tag1") == tag || clothes.Cell(cloth, "cloth_tag2") == tag || clothes.Cell(cloth, "cloth_tag3") == tag))
                            {
                                now[i]++;
                            }
                        }
                        break;
                    case "npc_favor":
                        now[i] = p.npc.TryGetValue(int.Parse(target), out NpcFavor favor) ? favor.favor_level : 0;
                        break;
                    case "material":
                        now[i] = p.material.GetValueOrDefault(int.Parse(target));
                        break;
                    case "cloth_enchant":
                        now[i] = 0;
                        foreach (OwnedCloth c in p.cloth.Values)
                        {
                            now[i] += c.is_enchanted;
                        }
                        break;
                }
            }
            return now;
        }

        int TaskGoal(string[] row, int i)
        {
            return TaskGoal(Quests, row, i);
        }

        public static int TaskGoal(Table quests, string[] row, int i)
        {
            int.TryParse(quests.Cell(row, "quest_target_num" + (i + 1)), out int goal);
            return goal;
        }

        int TaskLevel(string[] row)
        {
            int.TryParse(Quests.Cell(row, "quest_level"), out int level);
            return level;
        }

        // story and friendship tasks are done once; a random one again the next day
        bool HandedIn(Player p, string[] row)
        {
            return p.complete_tasks.TryGetValue(row[0], out DateTime day) && (Quests.Cell(row, "quest_type") != "random" || day == DateTime.Today);
        }

        bool PreDone(Player p, string[] row)
        {
            string pre = Quests.Cell(row, "quest_pre");
            return string.IsNullOrEmpty(pre) || p.complete_tasks.ContainsKey(pre);
        }

        // the gifts {type, id, num} of a task or a mail, all or (a type with no state here) none
        void TaskAward(Player p, List<string[]> gifts)
        {
            foreach (string[] g in gifts)
            {
                if (Array.IndexOf(new[] { "coin", "diamond", "heart", "power", "money_enchant", "cloth", "material", "intelligence", "npc_favor", "money_duel", "money_competition", "blueprint" }, g[0]) < 0)
                {
                    throw new ServerError(Server.ErrUnknown);
                }
            }
            foreach (string[] g in gifts)
            {
                TaskAward(p, g[0], g[1], int.Parse(g[2]));
            }
        }

        void TaskAward(Player p, string type, string id, int num)
        {
            switch (type)
            {
                case "coin": p.coin += num; break;
                case "diamond": p.diamond += num; break;
                case "heart": p.heart += num; break;
                case "power": p.power += num; break;
                case "money_enchant": p.money_enchant += num; break;
                // the items, as a shop's reward gives them
                case "cloth":
                case "material":
                case "blueprint":
                    p.Give(server, type, int.Parse(id), num);
                    break;
                case "intelligence": p.intelligence[id] = p.intelligence.GetValueOrDefault(id) + num; break;
                case "npc_favor": AddFavor(p, int.Parse(id), num); break;
                case "money_duel": p.money_duel += num; break;
                case "money_competition": p.money_competition += num; break;
            }
        }

        // exp added, the level raised while the total passes the next level of Exp.csv
        JsonObject TaskExp(Player p, int add)
        {
            Table t = server.Table("Exp.csv");
            p.exp += add;
            while (t.Row((p.level + 1).ToString()) != null && p.exp >= int.Parse(t.Cell(t.Row((p.level + 1).ToString()), "exp")))
            {
                p.level++;
            }
            int at = int.Parse(t.Cell(t.Row(p.level.ToString()), "exp"));
            string[] next = t.Row((p.level + 1).ToString());
            return new JsonObject
            {
                ["level"] = p.level,
                ["current_exp"] = p.exp - at,
                ["level_up_exp"] = next == null ? 0 : int.Parse(t.Cell(next, "exp")) - at,
                ["exp"] = add
            };
        }
    }
}
