// Part of the game server stand-in (not the real server): the daily sign-in and 7-day reward, the activity
// panel's rewards, the event centre, the limited-time event and the friend requests.
// Rewards come from the tables the client reads (Checkin7Days.csv, ActivePiontGift.csv,
// ActiveTable.csv, LevelGift.csv, DayGift.csv, TimetGift.csv, ActiveCenter.csv, PkEvent.csv, VIP.csv) and
// from Checkin.csv, the calendar rows only the server reads. A day is the server's calendar day.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 七日登录: days claimed (0-7) and the day of the last claim; the 30-day calendar comes after
        public int seven_days;
        public DateTime seven_day;
        // 签到: slots claimed this round (0-30), its first day, the day of the last check-in,
        // make-ups used this round and the day of the last one
        public int checkin_num;
        public DateTime checkin_start;
        public DateTime checkin_day;
        public int fill_check_times;
        public DateTime fill_check_day;
        // 登录: the days the player signed in
        public HashSet<DateTime> login_days = new HashSet<DateTime>();
        // 活跃度: milestone → the day it was claimed; timed gift id → the day it was claimed
        public Dictionary<int, DateTime> liveness_claimed = new Dictionary<int, DateTime>();
        public Dictionary<int, DateTime> timing_claimed = new Dictionary<int, DateTime>();
        // levels and login days whose gift was claimed
        public HashSet<int> level_gift_claimed = new HashSet<int>();
        public HashSet<int> login_gift_claimed = new HashSet<int>();
        // 活动中心: diamonds spent (every payment in diamonds, Player.Pay), money recharged
        public int diamond_spent;
        public float recharge_num;
        // 限时活动: the event's money (绿币); event id → today's arena entries bought and used
        public int money_duel;
        public Dictionary<int, EventBar> event_bar = new Dictionary<int, EventBar>();
        // 好友: uids asking to be friends (until accepted or refused), and friends
        public List<string> friend_requests = new List<string>();
        public HashSet<string> friends = new HashSet<string>();

        public class EventBar
        {
            public DateTime day;
            public int bought;
            public int used;
        }

        /// <summary>today's arena entries of an event</summary>
        public EventBar Bar(int eventId)
        {
            if (!event_bar.TryGetValue(eventId, out EventBar bar) || bar.day != DateTime.Today)
            {
                bar = new EventBar { day = DateTime.Today };
                event_bar[eventId] = bar;
            }
            return bar;
        }

        public bool CheckedInToday
        {
            get { return checkin_day == DateTime.Today || seven_day == DateTime.Today; }
        }

        /// <summary>a gift of the sign-in panel can be claimed today (get_push "checkin")</summary>
        public bool CanCheckin
        {
            get { return seven_days < 7 ? seven_day != DateTime.Today : checkin_day != DateTime.Today; }
        }

        /// <summary>slots of the round's past days that were not claimed</summary>
        public int MissedDays
        {
            get { return (DateTime.Today - checkin_start).Days - (checkin_num - (checkin_day == DateTime.Today ? 1 : 0)); }
        }

        /// <summary>a make-up is possible today (after today's check-in, once a day, a missed day left)</summary>
        public bool CanFill
        {
            get { return checkin_day == DateTime.Today && fill_check_day != DateTime.Today && checkin_num < 30 && MissedDays > 0; }
        }
    }

    public partial class Commands
    {
        public const int ErrTaken = 62001;       // 红点礼物已领取错误: claimed already
        public const int ErrNotReached = 90009;  // 需求不达标: not reached yet
        public const int ErrDiamonds = 20002;    // the client shows it for short diamonds

        /// <summary>a reward of a table: type, id (cloth, material...) and amount</summary>
        void SignGive(Player p, string type, string id, string num)
        {
            p.Give(server, type, string.IsNullOrEmpty(id) ? 0 : int.Parse(id), int.Parse(num));
        }

        // ---- 7-day reward and 30-day calendar ----

        // {uid} → the 7-day reward until its seven days are claimed, then the calendar of this round
        public JsonNode enter_checkin(Request r)
        {
            Player p = r.Player;
            if (p.seven_days < 7)
            {
                return new JsonObject
                {
                    ["login_seven_days"] = new JsonObject { ["is_can_checkin"] = p.seven_day != DateTime.Today ? 1 : 0, ["days_time"] = p.seven_days }
                };
            }
            if (p.checkin_num >= 30 || p.checkin_start == default(DateTime))
            {
                p.checkin_num = 0;
                p.fill_check_times = 0;
                p.checkin_start = DateTime.Today;
            }
            Table t = server.Table("Checkin.csv");
            JsonObject daily = new JsonObject();
            JsonObject special = new JsonObject();
            foreach (string[] row in t.Rows)
            {
                int day = int.Parse(t.Cell(row, "checkin_day"));
                JsonObject item = new JsonObject();
                foreach (string key in new[] { "checkin_gift_num", "checkin_giift_type", "checkin_gift_id", "checkin_vip", "checkin_vip_plus" })
                {
                    item[key] = key == "checkin_giift_type" ? (JsonNode)t.Cell(row, key) : int.Parse(t.Cell(row, key));
                }
                daily[day.ToString()] = item;
                if (day % 5 == 0)
                {
                    special["checkin_cloth_" + day / 5] = int.Parse(t.Cell(row, "checkin_gift_id"));
                }
            }
            return new JsonObject
            {
                ["is_can_checkin"] = p.checkin_day != DateTime.Today ? 1 : 0,
                ["fill_check_times"] = p.fill_check_times,
                ["is_fill_check"] = p.CanFill ? 1 : 0,
                ["checkin_num"] = p.checkin_num,
                ["daily_checkin"] = daily,
                ["special_checkin"] = special
            };
        }

        /// <summary>gives the calendar gift of a slot: the VIP bonus from checkin_vip on</summary>
        void GiveCheckin(Player p, int slot)
        {
            Table t = server.Table("Checkin.csv");
            string[] row = t.Row(slot.ToString()) ?? throw new ServerError(Request.ErrParams);
            int num = int.Parse(t.Cell(row, "checkin_gift_num"));
            if (p.vip_level >= int.Parse(t.Cell(row, "checkin_vip")))
            {
                num += int.Parse(t.Cell(row, "checkin_vip_plus"));
            }
            SignGive(p, t.Cell(row, "checkin_giift_type"), t.Cell(row, "checkin_gift_id"), num.ToString());
        }

        // {uid, checkin_num, login_time}: login_time = day of the 7-day reward (checkin_num 0), else
        // checkin_num = the next slot of the calendar; once a day
        public JsonNode checkin(Request r)
        {
            Player p = r.Player;
            int slot = r.Int("checkin_num");
            int day = r.Int("login_time");
            if (slot == 0 && day > 0)
            {
                if (p.seven_day == DateTime.Today)
                {
                    throw new ServerError(ErrTaken);
                }
                if (p.seven_days >= 7 || day != p.seven_days + 1)
                {
                    throw new ServerError(Request.ErrParams);
                }
                Table t = server.Table("Checkin7Days.csv");
                string[] row = t.Row(day.ToString());
                SignGive(p, t.Cell(row, "type"), t.Cell(row, "gift_id"), t.Cell(row, "num"));
                p.seven_days = day;
                p.seven_day = DateTime.Today;
                return new JsonObject { ["is_fill_check"] = 0 };
            }
            if (p.seven_days < 7 || p.checkin_start == default(DateTime))
            {
                throw new ServerError(ErrNotReached);
            }
            if (p.checkin_day == DateTime.Today)
            {
                throw new ServerError(ErrTaken);
            }
            if (slot != p.checkin_num + 1)
            {
                throw new ServerError(Request.ErrParams);
            }
            GiveCheckin(p, slot);
            p.checkin_num = slot;
            p.checkin_day = DateTime.Today;
            return new JsonObject { ["is_fill_check"] = p.CanFill ? 1 : 0 };
        }

        // {uid, checkin_num, login_time}: a missed day of the round claimed after today's check-in, once a
        // day, at most the VIP level's make-ups a round (VIP.csv column 17), for Variable checkin_add_price
        // diamonds
        public JsonNode fill_checkin(Request r)
        {
            Player p = r.Player;
            int slot = r.Int("checkin_num");
            if (slot != p.checkin_num + 1)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (p.seven_days < 7 || !p.CanFill || p.fill_check_times >= VipLimit(p, 17))
            {
                throw new ServerError(ErrNotReached);
            }
            int price = int.Parse(server.Variable("checkin_add_price"));
            if (!p.Pay("diamond", price))
            {
                throw new ServerError(ErrDiamonds);
            }
            GiveCheckin(p, slot);
            p.checkin_num = slot;
            p.fill_check_times++;
            p.fill_check_day = DateTime.Today;
            return new JsonObject { ["is_fill_check"] = 0 };
        }

        /// <summary>a column of the player's VIP level in VIP.csv (read by position, as UserVip does)</summary>
        int VipLimit(Player p, int column)
        {
            Table t = server.Table("VIP.csv");
            return int.Parse(t.Rows[p.vip_level][column]);
        }

        // ---- activity panel ----

        /// <summary>today's liveness: login (its ActiveTable row's points) plus points × times of each task</summary>
        JsonObject Liveness(Player p, out int points)
        {
            Table t = server.Table("ActiveTable.csv");
            JsonObject tasks = new JsonObject();
            points = 0;
            foreach (string[] row in t.Rows)
            {
                string key = t.Cell(row, "liveness_key");
                int done;
                switch (key)
                {
                    case "login_num": done = p.login_days.Contains(DateTime.Today) ? 1 : 0; break;
                    case "checkin": done = p.CheckedInToday ? 1 : 0; break;
                    case "timing_gift": done = Today(p.timing_claimed); break;
                    default: throw new InvalidOperationException("ActiveTable.csv: no count for " + key);
                }
                points += done * int.Parse(t.Cell(row, "liveness_value"));
                if (key != "login_num")
                {
                    tasks[key] = done;
                }
            }
            return tasks;
        }

        static int Today(Dictionary<int, DateTime> claimed)
        {
            int n = 0;
            foreach (DateTime day in claimed.Values)
            {
                if (day == DateTime.Today)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>ids (column 0) of a table up to a reached value, not in claimed</summary>
        JsonArray Reached(string table, int reached, HashSet<int> claimed)
        {
            JsonArray ids = new JsonArray();
            foreach (string[] row in server.Table(table).Rows)
            {
                int id = int.Parse(row[0]);
                if (id <= reached && !claimed.Contains(id))
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>the TimetGift.csv row whose window holds the time now, null outside them</summary>
        string[] TimingNow(Table t)
        {
            int now = (int)DateTime.Now.TimeOfDay.TotalMinutes;
            foreach (string[] row in t.Rows)
            {
                if (Minutes(t.Cell(row, "timing_start")) <= now && now < Minutes(t.Cell(row, "timing_end")))
                {
                    return row;
                }
            }
            return null;
        }

        static int Minutes(string hm)
        {
            string[] parts = hm.Split('_');
            return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
        }

        // {uid} → today's liveness tasks, points and chests claimed; level and login-day gifts reached and
        // not claimed; the timed gift of the window now, if not claimed
        public JsonNode get_liveness_info(Request r)
        {
            Player p = r.Player;
            JsonObject user = Liveness(p, out int points);
            JsonArray claimed = new JsonArray();
            foreach (KeyValuePair<int, DateTime> c in p.liveness_claimed)
            {
                if (c.Value == DateTime.Today)
                {
                    claimed.Add(c.Key);
                }
            }
            user["login_num"] = p.login_days.Count;
            user["liveness_num"] = points;
            user["liveness"] = claimed;
            JsonArray timing = new JsonArray();
            Table timed = server.Table("TimetGift.csv");
            string[] window = TimingNow(timed);
            if (window != null && !(p.timing_claimed.TryGetValue(int.Parse(window[0]), out DateTime day) && day == DateTime.Today))
            {
                timing.Add(int.Parse(window[0]));
            }
            return new JsonObject
            {
                ["user_liveness"] = user,
                ["level_is_reach"] = new JsonObject
                {
                    ["reach_level_list"] = Reached("LevelGift.csv", p.level, p.level_gift_claimed),
                    ["reach_login_num"] = Reached("DayGift.csv", p.login_days.Count, p.login_gift_claimed),
                    ["login_total"] = p.login_days.Count
                },
                ["timing_is_reach"] = timing
            };
        }

        // {uid, liveness_num}: the chest of that milestone, once a day, when today's points reach it
        public JsonNode get_liveness_gift(Request r)
        {
            Player p = r.Player;
            int milestone = r.Int("liveness_num");
            Table t = server.Table("ActivePiontGift.csv");
            string[] row = t.Row(milestone.ToString()) ?? throw new ServerError(Request.ErrParams);
            Liveness(p, out int points);
            if (points < milestone)
            {
                throw new ServerError(ErrNotReached);
            }
            if (p.liveness_claimed.TryGetValue(milestone, out DateTime day) && day == DateTime.Today)
            {
                throw new ServerError(ErrTaken);
            }
            p.liveness_claimed[milestone] = DateTime.Today;
            string type = t.Cell(row, "gift_type");
            if (type == "ticket")
            {
                SignGive(p, type, t.Cell(row, "gift_ticket"), "1");
            }
            else
            {
                SignGive(p, type, null, t.Cell(row, "gift_num"));
            }
            return null;
        }

        /// <summary>gives the up to five gifts of a LevelGift.csv / DayGift.csv row</summary>
        void GiveRow(Player p, Table t, string[] row)
        {
            for (int i = 1; i <= 5; i++)
            {
                string type = t.Cell(row, "gift_type" + i);
                if (!string.IsNullOrEmpty(type))
                {
                    SignGive(p, type, t.Cell(row, "gift_id" + i), t.Cell(row, "gift_num" + i));
                }
            }
        }

        /// <summary>a level or login-day gift: once, when reached</summary>
        JsonNode ClaimRow(Player p, string table, int id, int reached, HashSet<int> claimed)
        {
            Table t = server.Table(table);
            string[] row = t.Row(id.ToString()) ?? throw new ServerError(Request.ErrParams);
            if (id > reached)
            {
                throw new ServerError(ErrNotReached);
            }
            if (!claimed.Add(id))
            {
                throw new ServerError(ErrTaken);
            }
            GiveRow(p, t, row);
            return null;
        }

        // {uid, user_level}: the gift of a level the player has reached
        public JsonNode get_level_gift(Request r)
        {
            Player p = r.Player;
            return ClaimRow(p, "LevelGift.csv", r.Int("user_level"), p.level, p.level_gift_claimed);
        }

        // {uid, login_num}: the gift of a number of login days the player has reached
        public JsonNode get_login_gift(Request r)
        {
            Player p = r.Player;
            return ClaimRow(p, "DayGift.csv", r.Int("login_num"), p.login_days.Count, p.login_gift_claimed);
        }

        // {uid, reach_timing_id}: the timed gift of the window now, once a day
        public JsonNode get_timing_gift(Request r)
        {
            Player p = r.Player;
            int id = r.Int("reach_timing_id");
            Table t = server.Table("TimetGift.csv");
            string[] row = t.Row(id.ToString()) ?? throw new ServerError(Request.ErrParams);
            if (TimingNow(t) != row)
            {
                throw new ServerError(ErrNotReached);
            }
            if (p.timing_claimed.TryGetValue(id, out DateTime day) && day == DateTime.Today)
            {
                throw new ServerError(ErrTaken);
            }
            p.timing_claimed[id] = DateTime.Today;
            SignGive(p, t.Cell(row, "timing_type"), t.Cell(row, "timing_gift_id"), t.Cell(row, "timing_num"));
            return null;
        }

        // ---- event centre ----

        // {uid} → the events of ActiveCenter.csv open at the player's level, keyed by id: an announcement's
        // text, a quest event's next quest (0 when all are done) and quests done, the money recharged, the
        // diamonds spent
        public JsonNode active_center(Request r)
        {
            return ActiveCenter(r.Player);
        }

        JsonObject ActiveCenter(Player p)
        {
            Table t = server.Table("ActiveCenter.csv");
            JsonObject data = new JsonObject();
            foreach (string[] row in t.Rows)
            {
                if (int.Parse(t.Cell(row, "center_level_min")) > p.level)
                {
                    continue;
                }
                JsonObject item = new JsonObject();
                switch (t.Cell(row, "center_type"))
                {
                    case "center_ann":
                        item["text"] = t.Cell(row, "center_text").Replace('|', ',').Replace('&', '\n');
                        break;
                    case "center_quest":
                        int done = 0, next = 0;
                        foreach (string quest in t.Cell(row, "center_quest_list").Split(';'))
                        {
                            if (p.complete_tasks.ContainsKey(quest))
                            {
                                done++;
                            }
                            else if (next == 0)
                            {
                                next = int.Parse(quest);
                            }
                        }
                        item["next_quest"] = next;
                        item["quest_complete_count"] = done;
                        break;
                    case "center_recharge":
                        item["recharge_num"] = p.recharge_num;
                        break;
                    case "center_consumer":
                        item["diamond_consumer_num"] = p.diamond_spent;
                        break;
                }
                data[t.Cell(row, "center_id")] = item;
            }
            return data;
        }

        // ---- red dots of the main menu (get_push) ----

        // a gift of the sign-in panel can be claimed today
        partial void PushCheckin(Player p, ref int on)
        {
            on = p.CanCheckin ? 1 : 0;
        }

        // a liveness chest, a level gift or a login-day gift reached and not claimed
        partial void PushLiveness(Player p, ref int on)
        {
            Liveness(p, out int points);
            bool chest = false;
            foreach (string[] row in server.Table("ActivePiontGift.csv").Rows)
            {
                int milestone = int.Parse(row[0]);
                chest |= milestone <= points && !(p.liveness_claimed.TryGetValue(milestone, out DateTime day) && day == DateTime.Today);
            }
            on = chest || Reached("LevelGift.csv", p.level, p.level_gift_claimed).Count > 0 || Reached("DayGift.csv", p.login_days.Count, p.login_gift_claimed).Count > 0 ? 1 : 0;
        }

        // the timed gift of the window now is not claimed
        partial void PushTimingGift(Player p, ref int on)
        {
            string[] window = TimingNow(server.Table("TimetGift.csv"));
            on = window != null && !(p.timing_claimed.TryGetValue(int.Parse(window[0]), out DateTime day) && day == DateTime.Today) ? 1 : 0;
        }

        // a friend request waits
        partial void PushFriend(Player p, ref int on)
        {
            on = p.friend_requests.Count > 0 ? 1 : 0;
        }

        // an event of the event centre has a quest to take
        partial void PushActiveCenter(Player p, ref int on)
        {
            on = 0;
            foreach (KeyValuePair<string, JsonNode> e in ActiveCenter(p))
            {
                if (e.Value["next_quest"] != null && (int)e.Value["next_quest"] != 0)
                {
                    on = 1;
                }
            }
        }

        // the event centre has an announcement (until seen today)
        partial void PushActiveAnn(Player p, ref int on)
        {
            on = 0;
            foreach (KeyValuePair<string, JsonNode> e in ActiveCenter(p))
            {
                if (e.Value["text"] != null)
                {
                    on = 1;
                }
            }
        }

        // ---- limited-time event ----

        /// <summary>the PkEvent.csv row of a running event</summary>
        string[] PkEvent(Request r, out Table t)
        {
            t = server.Table("PkEvent.csv");
            string[] row = t.Row(r.Int("event_id").ToString()) ?? throw new ServerError(Request.ErrParams);
            DateTime now = DateTime.Now;
            if (now < DateTime.Parse(t.Cell(row, "event_begin"), CultureInfo.InvariantCulture) || now >= DateTime.Parse(t.Cell(row, "event_end"), CultureInfo.InvariantCulture))
            {
                throw new ServerError(ErrNotReached);
            }
            return row;
        }

        /// <summary>arena entries left today: event_bar_num and those bought, less those used</summary>
        static int BarLeft(Player p, Table t, string[] row)
        {
            Player.EventBar bar = p.Bar(int.Parse(t.Cell(row, "event_id")));
            return int.Parse(t.Cell(row, "event_bar_num")) + bar.bought - bar.used;
        }

        // {uid, event_id} → the event's daily quest (its progress once accepted), dates, draws and prices,
        // arena entries left, entries that can still be bought today (VIP.csv column 5), its money and the
        // theme draw's points
        public JsonNode get_player_event_data(Request r)
        {
            Player p = r.Player;
            string[] row = PkEvent(r, out Table t);
            string quest = t.Cell(row, "event_quest");
            JsonObject current = new JsonObject();
            if (p.tasks.TryGetValue(quest, out int[] progress))
            {
                current[quest] = new JsonObject
                {
                    ["quest_target_num1"] = progress[0], ["quest_target_num2"] = progress[1], ["quest_target_num3"] = progress[2]
                };
            }
            JsonObject ev = new JsonObject();
            foreach (string key in new[] { "event_begin", "event_end", "event_lottery_one", "event_lottery_one_price", "event_lottery_ten", "event_lottery_ten_price", "event_bar_num" })
            {
                ev[key] = t.Cell(row, key);
            }
            return new JsonObject
            {
                ["task"] = new JsonObject { ["current_task_info"] = current, ["next_task_id"] = int.Parse(quest), ["state"] = progress != null ? 1 : 0 },
                ["event"] = ev,
                ["player"] = new JsonObject { ["remain_event_bar_num"] = BarLeft(p, t, row) },
                ["reset_chance"] = VipLimit(p, 5) - p.Bar(int.Parse(t.Cell(row, "event_id"))).bought,
                ["money_duel"] = p.money_duel,
                ["points_music"] = p.points_music
            };
        }

        // {uid, event_id}: one more arena entry today for Variable go_bar_diamond diamonds, as many a day as
        // the VIP level allows (VIP.csv column 5) → the entries left
        public JsonNode buy_event_bar_num(Request r)
        {
            Player p = r.Player;
            string[] row = PkEvent(r, out Table t);
            Player.EventBar bar = p.Bar(int.Parse(t.Cell(row, "event_id")));
            if (bar.bought >= VipLimit(p, 5))
            {
                throw new ServerError(ErrNotReached);
            }
            int price = int.Parse(server.Variable("go_bar_diamond"));
            if (!p.Pay("diamond", price))
            {
                throw new ServerError(ErrDiamonds);
            }
            bar.bought++;
            return new JsonObject { ["event_bar_num"] = BarLeft(p, t, row) };
        }

        // ---- friend requests ----

        public const int ErrNoPlayer = 90007;    // 暂无数据: no such player or request

        Player Target(Request r)
        {
            return server.Players.TryGetValue(r.Str("target_user_id"), out Player target) ? target : throw new ServerError(ErrNoPlayer);
        }

        // {uid, target_user_id} → that player's uid, name and level
        public JsonNode search_player(Request r)
        {
            _ = r.Player;
            Player target = Target(r);
            return new JsonObject { ["uid"] = target.uid, ["nickname"] = target.nickname, ["level"] = target.level };
        }

        // {uid, target_user_id}: asks that player to be friends (kept in their requests) → their name
        public JsonNode send_friend_request(Request r)
        {
            Player p = r.Player;
            Player target = Target(r);
            if (!target.friends.Contains(p.uid) && !target.friend_requests.Contains(p.uid))
            {
                target.friend_requests.Add(p.uid);
            }
            return new JsonObject { ["nickname"] = target.nickname };
        }

        /// <summary>takes the request of target_user_id out of the player's requests</summary>
        Player TakeRequest(Request r, Player p)
        {
            string from = r.Str("target_user_id");
            if (!p.friend_requests.Remove(from))
            {
                throw new ServerError(ErrNoPlayer);
            }
            return server.Players[from];
        }

        // {uid, target_user_id}: accepts that player's request; both are friends
        public JsonNode process_friend_request(Request r)
        {
            Player p = r.Player;
            Player from = TakeRequest(r, p);
            p.friends.Add(from.uid);
            from.friends.Add(p.uid);
            return null;
        }

        // {uid, target_user_id}: refuses that player's request
        public JsonNode remove_friend_request(Request r)
        {
            Player p = r.Player;
            TakeRequest(r, p);
            return null;
        }
    }
}
