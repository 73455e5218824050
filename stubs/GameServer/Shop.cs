// Part of the game server stand-in (not the real server): the NPC shops, the diamond mall, real-money
// recharge and growth packs. Goods, prices and rewards come from the tables the client
// reads: AbundleShop/Store.csv and the goods table of each store, Mall.csv, BigBag.csv, RMB_shop.csv,
// GrowingBag.csv. A real-money order made by create_goods_id stays unpaid: only Player.PayOrder, which a
// test calls in place of the billing platform's notice, marks it paid.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        public int heart = 0;
        // 材料 (Materia.csv) / 抽奖券 (ticket.csv): id → count held
        public Dictionary<int, int> material = new Dictionary<int, int>();
        public Dictionary<int, int> tickets = new Dictionary<int, int>();
        // NPC shops: store id → goods on offer
        public Dictionary<int, Store> stores = new Dictionary<int, Store>();
        // mall / recharge rows bought: id → times
        public Dictionary<int, int> mallBought = new Dictionary<int, int>();
        public Dictionary<int, int> rechargeBought = new Dictionary<int, int>();
        // real-money orders: order id → order
        public Dictionary<string, Order> orders = new Dictionary<string, Order>();
        // growth packs bought: growing id → levels claimed
        public Dictionary<int, List<int>> growing = new Dictionary<int, List<int>>();

        public class Store
        {
            public DateTime next;                                               // next free refresh
            public Dictionary<int, bool> goods = new Dictionary<int, bool>();   // product id → sold out
        }

        public class Order
        {
            public int rmbId;
            public bool paid;
            public bool delivered;
        }

        /// <summary>the billing platform's notice that an order was paid (a test's own call)</summary>
        public bool PayOrder(string goodsId)
        {
            if (!orders.TryGetValue(goodsId, out Order order))
            {
                return false;
            }
            order.paid = true;
            return true;
        }

        public static int Count(Dictionary<int, int> dic, int id)
        {
            dic.TryGetValue(id, out int num);
            return num;
        }

        static void Add(Dictionary<int, int> dic, int id, int num)
        {
            dic[id] = Count(dic, id) + num;
        }

        /// <summary>gives a reward of a table (type, id, num); a big bag gives its BigBag.csv contents</summary>
        public void Give(Server server, string type, int id, int num)
        {
            switch (type)
            {
                case "coin": coin += num; break;
                case "diamond": diamond += num; break;
                case "heart": heart += num; break;
                case "power": power += num; break;
                case "cloth":
                    if (!cloth.TryGetValue(id, out OwnedCloth held))
                    {
                        // A cloth that is not yet held is added at count 0 and then raised by num.
                        cloth[id] = held = new OwnedCloth { num = 0 };
                    }
                    held.num += num;
                    break;
                case "material": Add(material, id, num); break;
                case "ticket": Add(tickets, id, num); break;
                case "blueprint": Add(blueprint, id, num); break;
                case "lottery_points_heart": points_heart += num; break;
                case "lottery_points_diamond": points_diamond += num; break;
                case "lottery_points_activity": points_music += num; break;
                case "bigbag":
                    Table bags = server.Table("BigBag.csv");
                    string[] bag = bags.Row(id.ToString()) ?? throw new InvalidOperationException("BigBag.csv has no " + id);
                    // A BigBag row has ten reward slots and an empty type skips a slot. Every
                    // slot's num is multiplied, so num 2 on a slot of 5 gives 10; a bigbag type
                    // inside a slot is opened recursively.
                    for (int i = 1; i <= 10; i++)
                    {
                        string t = bags.Cell(bag, "bigbag_type" + i);
                        if (!string.IsNullOrEmpty(t))
                        {
                            Give(server, t, int.Parse(bags.Cell(bag, "bigbag_id" + i)), int.Parse(bags.Cell(bag, "bigbag_num" + i)) * num);
                        }
                    }
                    break;
                default: throw new InvalidOperationException("no such reward type " + type);
            }
        }

        /// <summary>takes coins, diamonds (counted as spent) or hearts; false (nothing taken) when short</summary>
        public bool Pay(string currency, int price)
        {
            switch (currency)
            {
                case "coin":
                    if (coin < price) return false;
                    coin -= price;
                    return true;
                case "diamond":
                    if (diamond < price) return false;
                    diamond -= price;
                    diamond_spent += price;
                    return true;
                case "heart":
                    if (heart < price) return false;
                    heart -= price;
                    return true;
                default: throw new InvalidOperationException("no such currency " + currency);
            }
        }

        public int Balance(string currency)
        {
            // Any currency other than coin or diamond reads as the heart balance.
            return currency == "coin" ? coin : currency == "diamond" ? diamond : heart;
        }
    }

    public partial class Commands
    {
        public const int ErrNoDiamond = 20002;  // 钻石不足 (the client shows it for short diamonds)
        public const int ErrBuy = 80001;        // 购买信息错误: sold out, over the limit, not on sale
        public const int ErrNoOrder = 80010;    // 订单不存在
        public const int ErrVerified = 80011;   // 订单已经验证
        public const int ErrGrowNotBought = 66001, ErrGrowLevel = 66002, ErrGrowClaimed = 66003, ErrGrowNone = 66004, ErrGrowNoGift = 66005;

        static readonly Random random = new Random();
        int lastOrder = 0;

        static void Refuse(string currency)
        {
            throw new ServerError(currency == "diamond" ? ErrNoDiamond : ErrShort);
        }

        // ---- NPC shops ----

        /// <summary>the row of a store and its goods table</summary>
        (Table stores, string[] store, Table goods) Store(int storeId)
        {
            Table stores = server.Table("AbundleShop/Store.csv");
            string[] store = stores.Row(storeId.ToString()) ?? throw new ServerError(Request.ErrParams);
            return (stores, store, server.Table("AbundleShop/" + stores.Cell(store, "store_list") + ".csv"));
        }

        /// <summary>store_goods_num goods drawn from the store's table (0: the whole table is always on sale)</summary>
        Player.Store Goods(Player p, int storeId, bool refresh)
        {
            var (stores, store, goods) = Store(storeId);
            if (!p.stores.TryGetValue(storeId, out Player.Store s))
            {
                s = new Player.Store();
                p.stores[storeId] = s;
                refresh = true;
            }
            if (refresh || DateTime.Now >= s.next)
            {
                // With store_refresh_hours 6, the next free redraw is six hours from now.
                s.next = DateTime.Now.AddHours(int.Parse(stores.Cell(store, "store_refresh_hours")));
                s.goods.Clear();
                List<string[]> rows = new List<string[]>(goods.Rows);
                // Distinct rows are drawn at random, up to store_goods_num or the table size. With
                // 0 nothing is drawn, and buy_product then sells any row with no sold-out marks.
                for (int n = int.Parse(stores.Cell(store, "store_goods_num")); n > 0 && rows.Count > 0; n--)
                {
                    int i = random.Next(rows.Count);
                    s.goods[int.Parse(goods.Cell(rows[i], "store_list_id"))] = false;
                    rows.RemoveAt(i);
                }
            }
            return s;
        }

        static JsonObject ProductList(Player.Store s)
        {
            JsonObject list = new JsonObject();
            foreach (KeyValuePair<int, bool> g in s.goods)
            {
                list[g.Key.ToString()] = new JsonObject { ["is_sell_out"] = g.Value ? 1 : 0 };
            }
            return list;
        }

        /// <summary>a time span as the client reads it: "H:MM:SS"</summary>
        public static string Span(TimeSpan t)
        {
            if (t < TimeSpan.Zero)
            {
                t = TimeSpan.Zero;
            }
            // Hours are not wrapped at 24: 26 h 5 min 3 s gives "26:05:03", and a span already
            // past gives "0:00:00".
            return (int)t.TotalHours + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
        }

        // {uid, store_id}
        public JsonNode get_store_data(Request r)
        {
            int storeId = r.Int("store_id");
            var (stores, store, _) = Store(storeId);
            Player.Store s = Goods(r.Player, storeId, false);
            return new JsonObject
            {
                ["next_refresh_interval"] = Span(s.next - DateTime.Now),
                ["product_list"] = ProductList(s),
                ["refresh_price"] = stores.Cell(store, "store_refresh_price"),
                ["fix_percent"] = int.Parse(stores.Cell(store, "store_fix_percent"))
            };
        }

        // {uid, store_id}: new goods for the store's refresh price in diamonds
        public JsonNode paid_refresh(Request r)
        {
            int storeId = r.Int("store_id");
            var (stores, store, _) = Store(storeId);
            if (!r.Player.Pay("diamond", int.Parse(stores.Cell(store, "store_refresh_price"))))
            {
                Refuse("diamond");
            }
            Player.Store s = Goods(r.Player, storeId, true);
            return new JsonObject
            {
                ["product_list"] = ProductList(s),
                ["next_refresh_price"] = stores.Cell(store, "store_refresh_price"),
                ["fix_percent"] = int.Parse(stores.Cell(store, "store_fix_percent"))
            };
        }

        // {uid, store_id, product_id[, buy_num]}: the price of the goods row less the store's fix_percent;
        // with buy_num, that many single items at the row's price per item
        public JsonNode buy_product(Request r)
        {
            Player p = r.Player;
            int storeId = r.Int("store_id");
            int productId = r.Int("product_id");
            var (stores, store, goods) = Store(storeId);
            string[] row = goods.Row(productId.ToString(), goods.Column("store_list_id")) ?? throw new ServerError(Request.ErrParams);
            Player.Store s = Goods(p, storeId, false);
            bool limited = int.Parse(stores.Cell(store, "store_goods_num")) > 0;
            // In a limited store the product must have been drawn and not yet bought; each drawn
            // product sells once until the next redraw.
            if (limited && (!s.goods.TryGetValue(productId, out bool soldOut) || soldOut))
            {
                throw new ServerError(ErrBuy);
            }
            string currency = goods.Cell(row, "store_list_price_type");
            int price = int.Parse(goods.Cell(row, "store_list_price"));
            int num = int.Parse(goods.Cell(row, "store_list_item_num"));
            if (r.Body["buy_num"] != null)
            {
                int buyNum = r.Int("buy_num");
                if (buyNum < 1)
                {
                    throw new ServerError(Request.ErrParams);
                }
                // This uses integer division per item: a row priced 100 for 10 items gives 10
                // each, so buy_num 3 costs 30. The fix_percent discount is not applied on this
                // path.
                price = price / num * buyNum;
                num = buyNum;
            }
            else
            {
                // With fix_percent 20 a price of 150 becomes 150 * 80 / 100 = 120, and the
                // division truncates.
                price = price * (100 - int.Parse(stores.Cell(store, "store_fix_percent"))) / 100;
            }
            if (!p.Pay(currency, price))
            {
                Refuse(currency);
            }
            p.Give(server, goods.Cell(row, "store_list_type"), int.Parse(goods.Cell(row, "store_list_item_id")), num);
            if (limited)
            {
                s.goods[productId] = true;
            }
            return new JsonObject { ["result_num"] = p.Balance(currency) };
        }

        // ---- the diamond mall ----

        // {uid}: per mall row what the player bought, its bonus gifts left, discount and sale times
        public JsonNode get_mall_data(Request r)
        {
            Table mall = server.Table("Mall.csv");
            JsonObject dict = new JsonObject();
            foreach (string[] row in mall.Rows)
            {
                int id = int.Parse(mall.Cell(row, "mall_id"));
                int bought = Player.Count(r.Player.mallBought, id);
                dict[id.ToString()] = new JsonObject
                {
                    ["mall_item_num"] = bought,
                    ["gift_time"] = Math.Max(0, int.Parse(mall.Cell(row, "mall_gift_time")) - bought),
                    ["discount"] = int.Parse(mall.Cell(row, "mall_sale")),
                    ["mall_sale_open_time"] = mall.Cell(row, "mall_sale_open_time").Replace('_', '-'),
                    ["mall_sale_off_time"] = mall.Cell(row, "mall_sale_off_time").Replace('_', '-')
                };
            }
            return new JsonObject { ["mall_id_dict"] = dict };
        }

        // {uid, mall_id}: the big bag for its price in diamonds (mall_sale percent of it when set), within
        // mall_limit (-1 none); the first mall_gift_time purchases add the bonus gift
        public JsonNode buy_bigbag(Request r)
        {
            Player p = r.Player;
            Table mall = server.Table("Mall.csv");
            string[] row = mall.Row(r.Int("mall_id").ToString()) ?? throw new ServerError(Request.ErrParams);
            int id = int.Parse(mall.Cell(row, "mall_id"));
            int bought = Player.Count(p.mallBought, id);
            int limit = int.Parse(mall.Cell(row, "mall_limit"));
            if (mall.Cell(row, "mall_open") != "1" || (limit != -1 && bought >= limit))
            {
                throw new ServerError(ErrBuy);
            }
            int price = int.Parse(mall.Cell(row, "mall_price"));
            int sale = int.Parse(mall.Cell(row, "mall_sale"));
            if (sale != 0)
            {
                // mall_sale is the percent paid, not the percent taken off: a sale of 80 on 300
                // costs 240, with the float result truncated.
                price = (int)(sale / 100f * price);
            }
            if (!p.Pay("diamond", price))
            {
                Refuse("diamond");
            }
            p.Give(server, mall.Cell(row, "mall_type"), int.Parse(mall.Cell(row, "mall_item_id")), int.Parse(mall.Cell(row, "mall_item_num")));
            // With mall_gift_time 2, the first and second purchases add the bonus gift and later
            // ones do not.
            if (bought < int.Parse(mall.Cell(row, "mall_gift_time")))
            {
                p.Give(server, mall.Cell(row, "mall_gift_type"), int.Parse(mall.Cell(row, "mall_gift_id")), int.Parse(mall.Cell(row, "mall_gift_num")));
            }
            p.mallBought[id] = bought + 1;
            return null;
        }

        // ---- real money ----

        // {uid}: every RMB_shop row: purchases left (-1 no limit), bonus gifts left, open, discount, sale times
        public JsonNode enter_recharge(Request r)
        {
            Table rmb = server.Table("RMB_shop.csv");
            JsonObject data = new JsonObject();
            foreach (string[] row in rmb.Rows)
            {
                int id = int.Parse(rmb.Cell(row, "RMB_id"));
                int bought = Player.Count(r.Player.rechargeBought, id);
                int limit = int.Parse(rmb.Cell(row, "RMB_limit"));
                data[id.ToString()] = new JsonObject
                {
                    ["buy_limit"] = limit == -1 ? -1 : Math.Max(0, limit - bought),
                    ["is_open"] = int.Parse(rmb.Cell(row, "RMB_open")),
                    ["discount"] = int.Parse(rmb.Cell(row, "RMB_sale")),
                    ["mall_sale_open_time"] = rmb.Cell(row, "RMB_open_time"),
                    ["mall_sale_off_time"] = rmb.Cell(row, "RMB_close_time"),
                    ["gift_time"] = Math.Max(0, int.Parse(rmb.Cell(row, "RMB_gift_time")) - bought)
                };
            }
            return data;
        }

        // {uid, good_id = RMB id, devjson}: a new unpaid order
        public JsonNode create_goods_id(Request r)
        {
            Player p = r.Player;
            Table rmb = server.Table("RMB_shop.csv");
            string[] row = rmb.Row(r.Str("good_id")) ?? throw new ServerError(Request.ErrParams);
            int id = int.Parse(rmb.Cell(row, "RMB_id"));
            int limit = int.Parse(rmb.Cell(row, "RMB_limit"));
            // && binds before ||, so an order is refused when the row is closed and is not a
            // growth pack, or when its limit is reached. A closed growth-pack row can still be
            // ordered.
            if (rmb.Cell(row, "RMB_open") != "1" && rmb.Cell(row, "RMB_type") != "growing_bag"
                || limit != -1 && Player.Count(p.rechargeBought, id) >= limit)
            {
                throw new ServerError(ErrBuy);
            }
            string order = p.uid + "-" + (++lastOrder);
            p.orders[order] = new Player.Order { rmbId = id };
            return new JsonObject { ["goods_id"] = order };
        }

        // {uid, good_id = order id, devjson}: 0 while unpaid; once paid, the goods are given (once) and 1
        public JsonNode verify_good_id(Request r)
        {
            Player p = r.Player;
            if (!p.orders.TryGetValue(r.Str("good_id"), out Player.Order order))
            {
                throw new ServerError(ErrNoOrder);
            }
            if (!order.paid)
            {
                // An unpaid order is answered with 0 and left as it is, so the same id can be
                // verified again later.
                return JsonValue.Create(0);
            }
            if (order.delivered)
            {
                throw new ServerError(ErrVerified);
            }
            order.delivered = true;
            Table rmb = server.Table("RMB_shop.csv");
            string[] row = rmb.Row(order.rmbId.ToString());
            int bought = Player.Count(p.rechargeBought, order.rmbId);
            string type = rmb.Cell(row, "RMB_type");
            int itemId = int.Parse(rmb.Cell(row, "RMB_item_id"));
            if (type == "growing_bag")
            {
                // Buying a growth pack starts its list of claimed levels empty, even if the pack
                // was bought before.
                p.growing[itemId] = new List<int>();
            }
            else if (type == "month_card")
            {
                AddMonthCard(p, itemId.ToString());
            }
            else
            {
                p.Give(server, type, itemId, int.Parse(rmb.Cell(row, "RMB_item_num")));
            }
            string giftType = rmb.Cell(row, "RMB_gift_type");
            // A growth pack's gift comes with every purchase, while other rows give it only for
            // the first RMB_gift_time purchases.
            if (!string.IsNullOrEmpty(giftType) && (type == "growing_bag" || bought < int.Parse(rmb.Cell(row, "RMB_gift_time"))))
            {
                p.Give(server, giftType, int.Parse(rmb.Cell(row, "RMB_gift_id")), int.Parse(rmb.Cell(row, "RMB_gift_num")));
            }
            p.rechargeBought[order.rmbId] = bought + 1;
            return JsonValue.Create(1);
        }

        // ---- growth packs ----

        // {uid}: can_buy = RMB ids of the growth packs on offer; can_get{growing id: levels reached and
        // not claimed} for each pack bought
        public JsonNode get_growing_gift_info(Request r)
        {
            Player p = r.Player;
            Table rmb = server.Table("RMB_shop.csv");
            Table bags = server.Table("GrowingBag.csv");
            JsonArray canBuy = new JsonArray();
            foreach (string[] row in rmb.Rows)
            {
                if (rmb.Cell(row, "RMB_type") == "growing_bag")
                {
                    canBuy.Add(int.Parse(rmb.Cell(row, "RMB_id")));
                }
            }
            JsonObject canGet = new JsonObject();
            foreach (KeyValuePair<int, List<int>> bought in p.growing)
            {
                JsonArray levels = new JsonArray();
                string[] bag = bags.Row(bought.Key.ToString());
                for (int i = 1; i <= 9; i++)
                {
                    string lv = bags.Cell(bag, "growing_lv" + i);
                    // A level is listed when its slot has a gift type, the player has reached it
                    // and it has not been claimed.
                    if (!string.IsNullOrEmpty(bags.Cell(bag, "growing_gift_type" + i)) && int.Parse(lv) <= p.level && !bought.Value.Contains(int.Parse(lv)))
                    {
                        levels.Add(int.Parse(lv));
                    }
                }
                canGet[bought.Key.ToString()] = levels;
            }
            return new JsonObject { ["can_buy"] = canBuy, ["can_get"] = canGet };
        }

        // {uid, growing_bag_id, level}: the reward of that level of a bought pack, once, from that level on
        public JsonNode get_growing_gift(Request r)
        {
            Player p = r.Player;
            int bagId = r.Int("growing_bag_id");
            int level = r.Int("level");
            Table bags = server.Table("GrowingBag.csv");
            string[] bag = bags.Row(bagId.ToString()) ?? throw new ServerError(ErrGrowNone);
            if (!p.growing.TryGetValue(bagId, out List<int> claimed))
            {
                throw new ServerError(ErrGrowNotBought);
            }
            for (int i = 1; i <= 9; i++)
            {
                string type = bags.Cell(bag, "growing_gift_type" + i);
                // Slots are matched by comparing the level as text, so the first slot whose
                // growing_lv equals it is the one given.
                if (string.IsNullOrEmpty(type) || bags.Cell(bag, "growing_lv" + i) != level.ToString())
                {
                    continue;
                }
                if (p.level < level)
                {
                    throw new ServerError(ErrGrowLevel);
                }
                if (claimed.Contains(level))
                {
                    throw new ServerError(ErrGrowClaimed);
                }
                claimed.Add(level);
                p.Give(server, type, int.Parse(bags.Cell(bag, "growing_gift_id" + i)), int.Parse(bags.Cell(bag, "growing_gift_num" + i)));
                return null;
            }
            throw new ServerError(ErrGrowNoGift);
        }
    }
}
