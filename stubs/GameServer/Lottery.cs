// Part of the game server stand-in (not the real server): the lottery. Pools, prices,
// free-draw times, points and prize lists come from the tables the client reads: Lottery.csv (its
// lottery_list names the pool's AbundleLottery/gift_list_*.csv), ticket.csv; prizes are drawn at random
// by the list's gift_list_weight.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 抽奖积分
        public int points_heart = 0;
        public int points_diamond = 0;
        public int points_music = 0;
        // Lottery.csv id of a pool → when its next free draw comes (none yet: free now)
        public Dictionary<int, DateTime> freeDraw = new Dictionary<int, DateTime>();
    }

    public partial class Commands
    {
        public const int ErrNoTicket = 70003;   // 礼物道具不足

        // the pool types the client names, as the Lottery.csv rows they draw (NetLottery.ShowCoinBuy)
        static readonly Dictionary<string, int> pools = new Dictionary<string, int>
        {
            ["heart"] = 2060001, ["diamond"] = 2060002, ["diamond_ten_times"] = 2060003, ["heart_ten_times"] = 2060014,
            ["music_diamond"] = 2060012, ["music_diamond_ten_times"] = 2060013
        };

        string[] Pool(string poolType, out Table lottery)
        {
            lottery = server.Table("Lottery.csv");
            if (!pools.TryGetValue(poolType, out int id) && !int.TryParse(poolType, out id))
            {
                throw new ServerError(Request.ErrParams);
            }
            return lottery.Row(id.ToString()) ?? throw new ServerError(Request.ErrParams);
        }

        static ref int Points(Player p, string pool)
        {
            switch (pool)
            {
                case "heart": return ref p.points_heart;
                case "diamond": return ref p.points_diamond;
                default: return ref p.points_music;
            }
        }

        JsonObject LotteryPoints(Player p)
        {
            Table lottery = server.Table("Lottery.csv");
            return new JsonObject
            {
                ["points_heart"] = p.points_heart,
                ["points_diamond"] = p.points_diamond,
                ["points_music"] = p.points_music,
                ["exchange_price_heart"] = int.Parse(lottery.Cell(lottery.Row("2060001"), "lottery_charge_max")),
                ["exchange_price_diamond"] = int.Parse(lottery.Cell(lottery.Row("2060002"), "lottery_charge_max"))
            };
        }

        TimeSpan FreeIn(Player p, int poolId)
        {
            return p.freeDraw.TryGetValue(poolId, out DateTime at) && at > DateTime.Now ? at - DateTime.Now : TimeSpan.Zero;
        }

        // {uid}: points, exchange prices, time to the next free draw of the heart and diamond pools, hearts,
        // the posters open to the player (the mall keeps its posters that are among them)
        public JsonNode enter_lottery(Request r)
        {
            Player p = r.Player;
            r.Top["type"] = 1;
            return new JsonObject
            {
                ["lottery_point"] = LotteryPoints(p),
                ["next_free_chance_diamond"] = Span(FreeIn(p, 2060002)),
                ["next_free_chance_heart"] = Span(FreeIn(p, 2060001)),
                ["heart"] = p.heart,
                ["poster_list"] = Posters(r, p)
            };
        }

        /// <summary>draws lottery_times prizes from the pool's gift list and gives them</summary>
        JsonObject Draw(Player p, Table lottery, string[] pool)
        {
            Table list = server.Table("AbundleLottery/" + lottery.Cell(pool, "lottery_list") + ".csv");
            int total = 0;
            foreach (string[] row in list.Rows)
            {
                total += int.Parse(list.Cell(row, "gift_list_weight"));
            }
            JsonObject data = new JsonObject { ["is_enchanted"] = 0 };
            foreach (string key in new[] { "cloth", "intelligence", "material", "diamond", "coin" })
            {
                data[key] = new JsonArray();
            }
            for (int n = int.Parse(lottery.Cell(pool, "lottery_times")); n > 0; n--)
            {
                int pick = random.Next(total);
                foreach (string[] row in list.Rows)
                {
                    pick -= int.Parse(list.Cell(row, "gift_list_weight"));
                    if (pick < 0)
                    {
                        // one cloth or material a prize (the client counts one each; gift_list_item_num is
                        // what an exchange gives); coins and diamonds are sent as their amount
                        string type = list.Cell(row, "gift_list_item_type");
                        int id = int.Parse(list.Cell(row, "gift_list_item_id"));
                        int num = type == "coin" || type == "diamond" ? int.Parse(list.Cell(row, "gift_list_item_num")) : 1;
                        p.Give(server, type, id, num);
                        data[type].AsArray().Add(type == "coin" || type == "diamond" ? num : id);
                        break;
                    }
                }
            }
            return data;
        }

        // {uid, pool_type, is_free_chance}: a free draw when the pool's free time has come, else its price
        // (lottery_type currency); lottery_charge points added to the pool's points
        public JsonNode draw_lottery(Request r)
        {
            Player p = r.Player;
            string[] pool = Pool(r.Str("pool_type"), out Table lottery);
            int poolId = int.Parse(lottery.Cell(pool, "lottery_id"));
            if (r.Int("is_free_chance") == 1)
            {
                if (FreeIn(p, poolId) > TimeSpan.Zero || lottery.Cell(pool, "lottery_free_time") == "0")
                {
                    throw new ServerError(ErrShort);
                }
                p.freeDraw[poolId] = DateTime.Now.AddHours(int.Parse(lottery.Cell(pool, "lottery_free_time")));
            }
            else if (!p.Pay(lottery.Cell(pool, "lottery_type"), int.Parse(lottery.Cell(pool, "lottery_price"))))
            {
                Refuse(lottery.Cell(pool, "lottery_type"));
            }
            JsonObject data = Draw(p, lottery, pool);
            Points(p, lottery.Cell(pool, "lottery_points")) += int.Parse(lottery.Cell(pool, "lottery_charge"));
            p.coin += int.Parse(lottery.Cell(pool, "lottery_coin"));
            data["lottery_point"] = LotteryPoints(p);
            return data;
        }

        // {uid, ticket_id}: one ticket for a draw of the ticket's pool
        public JsonNode draw_ticket(Request r)
        {
            Player p = r.Player;
            Table tickets = server.Table("ticket.csv");
            int ticketId = r.Int("ticket_id");
            string[] ticket = tickets.Row(ticketId.ToString()) ?? throw new ServerError(Request.ErrParams);
            if (Player.Count(p.tickets, ticketId) < 1)
            {
                throw new ServerError(ErrNoTicket);
            }
            p.tickets[ticketId]--;
            Table lottery = server.Table("Lottery.csv");
            return Draw(p, lottery, lottery.Row(tickets.Cell(ticket, "ticket_lottery")));
        }

        // {uid}: ticket id → {num}
        public JsonNode get_lottery_ticket_data(Request r)
        {
            JsonObject data = new JsonObject();
            foreach (KeyValuePair<int, int> t in r.Player.tickets)
            {
                data[t.Key.ToString()] = new JsonObject { ["num"] = t.Value };
            }
            return data;
        }

        // {uid, pool_type}: the pool's gift list, cloth and material ids, with how many the player holds
        public JsonNode get_lottery_gift_list(Request r)
        {
            Player p = r.Player;
            string[] pool = Pool(r.Str("pool_type"), out Table lottery);
            Table list = server.Table("AbundleLottery/" + lottery.Cell(pool, "lottery_list") + ".csv");
            JsonObject cloth = new JsonObject();
            JsonObject material = new JsonObject();
            foreach (string[] row in list.Rows)
            {
                string type = list.Cell(row, "gift_list_item_type");
                int id = int.Parse(list.Cell(row, "gift_list_item_id"));
                if (type == "cloth")
                {
                    cloth[id.ToString()] = new JsonObject { ["num"] = p.cloth.TryGetValue(id, out OwnedCloth held) ? held.num : 0 };
                }
                else if (type == "material")
                {
                    material[id.ToString()] = new JsonObject { ["num"] = Player.Count(p.material, id) };
                }
            }
            r.Top["type"] = 1;
            return new JsonObject { ["cloth"] = cloth, ["material"] = material };
        }

        // {uid, pool_type, item_id}: lottery_charge_max points of the pool for one item of its gift list
        public JsonNode select_lottery_gift(Request r)
        {
            Player p = r.Player;
            string[] pool = Pool(r.Str("pool_type"), out Table lottery);
            Table list = server.Table("AbundleLottery/" + lottery.Cell(pool, "lottery_list") + ".csv");
            string[] row = list.Row(r.Int("item_id").ToString(), list.Column("gift_list_item_id")) ?? throw new ServerError(Request.ErrParams);
            ref int points = ref Points(p, lottery.Cell(pool, "lottery_points"));
            int price = int.Parse(lottery.Cell(pool, "lottery_charge_max"));
            if (points < price)
            {
                throw new ServerError(ErrShort);
            }
            points -= price;
            string type = list.Cell(row, "gift_list_item_type");
            p.Give(server, type, int.Parse(list.Cell(row, "gift_list_item_id")), type == "cloth" ? 1 : int.Parse(list.Cell(row, "gift_list_item_num")));
            return null;
        }

        // {uid}: material id → {num}
        public JsonNode get_material_list(Request r)
        {
            JsonObject material = new JsonObject();
            foreach (KeyValuePair<int, int> m in r.Player.material)
            {
                material[m.Key.ToString()] = new JsonObject { ["num"] = m.Value };
            }
            return new JsonObject { ["material"] = material };
        }
    }
}
