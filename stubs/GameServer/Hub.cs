// Part of the game server stand-in (not the real server): the main menu hub:
// red dots, month cards, the event entry and the support gift.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // month card id (MoonCard.csv) -> the day it ends (not included); a paid card adds moon_card_days
        public Dictionary<string, DateTime> card_end = new Dictionary<string, DateTime>();
        // the day the money bag (4060002) was last claimed
        public DateTime moneybag_day;
        // red dot field -> the day set_push marked it seen
        public Dictionary<string, DateTime> push_seen = new Dictionary<string, DateTime>();
    }

    public partial class Commands
    {
        public const string MoneyBag = "4060002";
        public const int ErrNoCard = 90009;         // 需求不达标: no such card alive
        public const int ErrClaimedToday = 62001;   // 红点礼物已领取错误

        // Each area computes its red dot from the player's state in its own file, e.g.
        //   partial void PushMail(Player p, ref int on) { on = p.mails.Exists(m => !m.read) ? 1 : 0; }
        // Without one the dot stays 0.
        partial void PushTask(Player p, ref int on);
        partial void PushMail(Player p, ref int on);
        partial void PushCheckin(Player p, ref int on);
        partial void PushLiveness(Player p, ref int on);
        partial void PushFriend(Player p, ref int on);
        partial void PushTimingGift(Player p, ref int on);
        partial void PushActiveCenter(Player p, ref int on);
        partial void PushActiveAnn(Player p, ref int on);

        // {uid} → 0/1 per dot; a dot the player has seen today (set_push) stays off until tomorrow
        public JsonNode get_push(Request r)
        {
            Player p = r.Player;
            int task = 0, mail = 0, checkin = 0, liveness = 0, friend = 0, timing = 0, center = 0, ann = 0;
            PushTask(p, ref task);
            PushMail(p, ref mail);
            PushCheckin(p, ref checkin);
            PushLiveness(p, ref liveness);
            PushFriend(p, ref friend);
            PushTimingGift(p, ref timing);
            PushActiveCenter(p, ref center);
            PushActiveAnn(p, ref ann);
            JsonObject data = new JsonObject
            {
                ["task"] = task, ["mail"] = mail, ["checkin"] = checkin, ["liveness"] = liveness, ["friend"] = friend,
                ["timing_gift"] = timing, ["active_center"] = center, ["active_ann"] = ann
            };
            foreach (KeyValuePair<string, DateTime> seen in p.push_seen)
            {
                if (seen.Value == DateTime.Today && data.ContainsKey(seen.Key))
                {
                    data[seen.Key] = 0;
                }
            }
            return data;
        }

        // {uid, push_field}: the player has seen that dot
        public JsonNode set_push(Request r)
        {
            r.Player.push_seen[r.Str("push_field")] = DateTime.Today;
            return null;
        }

        // {uid} → every card of MoonCard.csv: is_alive, today_can_use (the money bag, once a day), days_left
        public JsonNode get_user_card_info(Request r)
        {
            Player p = r.Player;
            JsonObject data = new JsonObject();
            foreach (string[] row in server.Table("MoonCard.csv").Rows)
            {
                string id = row[0];
                int days = DaysLeft(p, id);
                data[id] = new JsonObject
                {
                    ["is_alive"] = days > 0 ? 1 : 0,
                    ["today_can_use"] = id == MoneyBag && days > 0 && p.moneybag_day != DateTime.Today ? 1 : 0,
                    ["days_left"] = days
                };
            }
            return data;
        }

        // {uid}: the money bag card's daily diamonds and power (MoonCard.csv)
        public JsonNode use_mooncard_moneybag(Request r)
        {
            Player p = r.Player;
            if (DaysLeft(p, MoneyBag) <= 0)
            {
                throw new ServerError(ErrNoCard);
            }
            if (p.moneybag_day == DateTime.Today)
            {
                throw new ServerError(ErrClaimedToday);
            }
            Table t = server.Table("MoonCard.csv");
            string[] row = t.Row(MoneyBag);
            p.moneybag_day = DateTime.Today;
            p.diamond += int.Parse(t.Cell(row, "moon_card_diamond"));
            p.power += int.Parse(t.Cell(row, "moon_card_power"));
            return null;
        }

        /// <summary>a month card bought (the shop's delivery of RMB 4050011-4050014): moon_card_days more</summary>
        public void AddMonthCard(Player p, string card)
        {
            Table t = server.Table("MoonCard.csv");
            DateTime from = DaysLeft(p, card) > 0 ? p.card_end[card] : DateTime.Today;
            p.card_end[card] = from.AddDays(int.Parse(t.Cell(t.Row(card), "moon_card_days")));
        }

        static int DaysLeft(Player p, string card)
        {
            return p.card_end.TryGetValue(card, out DateTime end) && end > DateTime.Today ? (end - DateTime.Today).Days : 0;
        }

        // {uid} → the events of PkEvent.csv running now, keyed by event id
        public JsonNode get_event(Request r)
        {
            JsonObject data = new JsonObject();
            Table t = server.Table("PkEvent.csv");
            foreach (string[] row in t.Rows)
            {
                string begin = t.Cell(row, "event_begin"), end = t.Cell(row, "event_end");
                DateTime now = DateTime.Now;
                if (now >= DateTime.Parse(begin, CultureInfo.InvariantCulture) && now < DateTime.Parse(end, CultureInfo.InvariantCulture))
                {
                    data[t.Cell(row, "event_id")] = new JsonObject { ["event_begin"] = begin, ["event_end"] = end };
                }
            }
            return data;
        }

        // {uid}: once per player, the diamonds of Variable support_gift_diamond
        public JsonNode get_support_gift(Request r)
        {
            Player p = r.Player;
            if (p.get_support_gift == 1)
            {
                throw new ServerError(ErrClaimedToday);
            }
            p.get_support_gift = 1;
            p.diamond += int.Parse(server.Variable("support_gift_diamond"));
            return null;
        }
    }
}
