// Part of the game server stand-in (not the real server): the dress contest: the player's
// contest wardrobe and entry, judging pairs of entries, friends' entries and the ranking by votes, pushes and
// the contest shop (AbundleShop/CompetitionStore.csv). Besides the players, the stand-in holds a few contest
// players of its own (Contestants), dressed from Cloth.csv; with no friend list on the stand-in, every other
// entry counts as a friend's.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Player
    {
        // 赛装: the contest wardrobe (cloth ids drawn for the contest) and the entry (null until an outfit is set)
        public List<int> competition_cloth = new List<int>();
        public ContestEntry competition;
        public int random_cloth_times = 0;
        public int buy_push_times = 0;
        public int money_competition = 0;
        // 推送: how often the entry is still shown to judges, 100 = full
        public int push_remains = 0;
        // tickets spent and friends voted for on competition_day
        public DateTime competition_day = DateTime.MinValue;
        public int ticket_used = 0;
        public HashSet<string> voted_friend = new HashSet<string>();
        // 轮换: which pair of entries the next get_competition_push shows
        public int push_count = 0;
    }

    public class ContestEntry
    {
        public string uid;
        public string nickname = "";
        public Dress dress;
        public int voted_normal;
        public int voted_friend;

        public int Voted
        {
            get { return voted_normal + voted_friend; }
        }
    }

    public partial class Commands
    {
        // parts the contest wardrobe draws one cloth of
        static readonly string[] contestParts = { "hair", "face", "dress", "coat", "socks", "shoes", "hairpin", "necklace", "earrings" };
        static readonly string[] contestantNames = { "Amelie", "Bianca", "Colette" };
        static readonly string[] contestantDress = { "Garden Party", "Midnight Blue", "Spring Morning" };
        List<ContestEntry> contestants;

        // {uid} → the player's contest state (SetCompetitionDressSmg.CompetitionDressSmg)
        public JsonNode get_player_competition(Request r)
        {
            Player p = r.Player;
            ContestDay(p);
            ContestWardrobe(p);
            List<ContestEntry> ranking = Ranking();
            int rank = p.competition == null ? 99999999 : ranking.IndexOf(p.competition) + 1;
            JsonObject data = new JsonObject
            {
                ["random_cloth_times"] = p.random_cloth_times,
                ["buy_push_times"] = p.buy_push_times,
                ["money_competition"] = p.money_competition,
                ["rank"] = rank,
                ["rank_percent"] = p.competition == null ? 0 : rank * 100 / ranking.Count,
                ["voted_normal"] = p.competition == null ? 0 : p.competition.voted_normal,
                ["voted_friend"] = p.competition == null ? 0 : p.competition.voted_friend,
                ["ticket"] = Num(server.Variable("competition_ticket_max")) - p.ticket_used,
                ["push_remains"] = p.push_remains,
                ["is_open"] = 1,
                ["is_open_long_time"] = 1,
                ["vote_friend_list"] = new JsonArray(),
                ["cloth_list"] = IdArray(p.competition_cloth)
            };
            if (p.competition != null)
            {
                data["dress"] = DressJson(p.competition.dress);
            }
            return data;
        }

        // {uid} → [clothId]: a new contest wardrobe for Variable competition_random_price diamonds (";"-list, by times)
        public JsonNode random_competition_cloth(Request r)
        {
            Player p = r.Player;
            string[] prices = (server.Variable("competition_random_price") ?? "0").Split(';');
            int price = Num(prices[Math.Min(p.random_cloth_times, prices.Length - 1)]);
            if (!p.Pay("diamond", price))
            {
                throw new ServerError(20002);
            }
            p.random_cloth_times++;
            p.competition_cloth = DrawContestClothes();
            return IdArray(p.competition_cloth);
        }

        // {uid} → [clothId] of the contest wardrobe (drawn free the first time)
        public JsonNode get_competition_cloth(Request r)
        {
            Player p = r.Player;
            ContestWardrobe(p);
            return IdArray(p.competition_cloth);
        }

        // {uid, name, cloth_id_list[]}: the entry, only clothes of the contest wardrobe or held by the player
        public JsonNode set_competition_dress(Request r)
        {
            Player p = r.Player;
            string name = r.Str("name");
            List<int> ids = Ints(r, "cloth_id_list");
            if (name.Length == 0 || ids.Count == 0)
            {
                throw new ServerError(Request.ErrParams);
            }
            foreach (int id in ids)
            {
                if (!p.competition_cloth.Contains(id) && p.ClothNum(id) <= 0)
                {
                    throw new ServerError(ErrNotMet);
                }
            }
            if (p.competition == null)
            {
                p.competition = new ContestEntry { uid = p.uid, nickname = p.nickname };
            }
            p.competition.dress = new Dress { name = name, cloth_list = ids };
            return null;
        }

        // {uid} → {id:{dress{name,cloth_list[]},nickname}} for two entries of others, a new pair each time
        public JsonNode get_competition_push(Request r)
        {
            Player p = r.Player;
            List<ContestEntry> others = Others(p);
            if (others.Count < 2)
            {
                throw new ServerError(90007);
            }
            JsonObject data = new JsonObject();
            for (int i = 0; i < 2; i++)
            {
                ContestEntry e = others[(p.push_count + i) % others.Count];
                data[e.uid] = new JsonObject { ["dress"] = DressJson(e.dress), ["nickname"] = e.nickname };
            }
            p.push_count++;
            return data;
        }

        // {uid, vote_id, not_vote_id} → vote_ticket, not_vote_ticket: a ticket of the day (Variable
        // competition_ticket_max) is spent on one entry; voting earns the player's entry pushes as the client shows
        public JsonNode vote_normal(Request r)
        {
            Player p = r.Player;
            ContestDay(p);
            ContestEntry vote = Entry(r.Str("vote_id"));
            ContestEntry notVote = Entry(r.Str("not_vote_id"));
            if (vote == null || notVote == null || vote == notVote || vote == p.competition || notVote == p.competition)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (p.ticket_used >= Num(server.Variable("competition_ticket_max")))
            {
                throw new ServerError(ErrNotMet);
            }
            p.ticket_used++;
            vote.voted_normal++;
            p.push_remains = Math.Min(100, p.push_remains + (vote.Voted > notVote.Voted ? 2 : 1));
            return new JsonObject { ["vote_ticket"] = vote.Voted, ["not_vote_ticket"] = notVote.Voted };
        }

        // {uid} → {id:{dress, nickname, rank, voted, is_voted, rank_percent}} of the friends' entries
        public JsonNode get_competition_friend_list(Request r)
        {
            Player p = r.Player;
            ContestDay(p);
            return EntryList(p, Others(p));
        }

        // {uid} → the ten entries with the most votes, as get_competition_friend_list
        public JsonNode get_competition_top(Request r)
        {
            Player p = r.Player;
            ContestDay(p);
            List<ContestEntry> ranking = Ranking();
            return EntryList(p, ranking.GetRange(0, Math.Min(10, ranking.Count)));
        }

        // {uid, vote_id}: one vote a day for each friend's entry
        public JsonNode vote_friend(Request r)
        {
            Player p = r.Player;
            ContestDay(p);
            ContestEntry e = Entry(r.Str("vote_id"));
            if (e == null || e == p.competition)
            {
                throw new ServerError(Request.ErrParams);
            }
            if (!p.voted_friend.Add(e.uid))
            {
                throw new ServerError(ErrClaimed);
            }
            e.voted_friend++;
            return null;
        }

        // {uid}: the pushes of the player's entry filled up for Variable competition_push_price diamonds
        public JsonNode buy_competition_push(Request r)
        {
            Player p = r.Player;
            int price = Num(server.Variable("competition_push_price"));
            if (p.competition == null || p.push_remains >= 100)
            {
                throw new ServerError(ErrNotMet);
            }
            if (!p.Pay("diamond", price))
            {
                throw new ServerError(20002);
            }
            p.push_remains = 100;
            p.buy_push_times++;
            return null;
        }

        // {uid, product_num}: a row of AbundleShop/CompetitionStore.csv bought with contest money
        public JsonNode buy_competition_store(Request r)
        {
            Player p = r.Player;
            Table t = server.Table("AbundleShop/CompetitionStore.csv");
            string[] row = t.Row(r.Int("product_num").ToString());
            if (row == null)
            {
                throw new ServerError(Request.ErrParams);
            }
            int price = Num(t.Cell(row, "store_list_price"));
            if (p.money_competition < price)
            {
                throw new ServerError(ErrNotMet);
            }
            int id = Num(t.Cell(row, "store_list_item_id"));
            int num = Num(t.Cell(row, "store_list_item_num"));
            switch (t.Cell(row, "store_list_type"))
            {
                case "cloth":
                    p.AddCloth(id, num);
                    break;
                case "material":
                    p.AddMaterial(id, num);
                    break;
                default:
                    throw new ServerError(Request.ErrParams);
            }
            p.money_competition -= price;
            return null;
        }

        /// <summary>a new day gives the tickets and friend votes back</summary>
        static void ContestDay(Player p)
        {
            if (p.competition_day != DateTime.Today)
            {
                p.competition_day = DateTime.Today;
                p.ticket_used = 0;
                p.voted_friend.Clear();
            }
        }

        void ContestWardrobe(Player p)
        {
            if (p.competition_cloth.Count == 0)
            {
                p.competition_cloth = DrawContestClothes();
            }
        }

        /// <summary>one cloth of each contest part, at random among the clothes of Cloth.csv that are not body defaults</summary>
        List<int> DrawContestClothes()
        {
            List<int> ids = new List<int>();
            foreach (string part in contestParts)
            {
                List<int> pick = ClothesOfPart(part);
                if (pick.Count > 0)
                {
                    ids.Add(pick[random.Next(pick.Count)]);
                }
            }
            return ids;
        }

        List<int> ClothesOfPart(string part)
        {
            Table clothes = server.Table("Cloth.csv");
            List<int> ids = new List<int>();
            foreach (string[] row in clothes.Rows)
            {
                if (clothes.Cell(row, "cloth_part") == part && clothes.Cell(row, "cloth_source") != "default")
                {
                    ids.Add(Num(row[0]));
                }
            }
            return ids;
        }

        /// <summary>the stand-in's own contest players, each dressed in the k-th cloth of every contest part</summary>
        List<ContestEntry> Contestants()
        {
            if (contestants == null)
            {
                contestants = new List<ContestEntry>();
                for (int k = 0; k < contestantNames.Length; k++)
                {
                    Dress d = new Dress { name = contestantDress[k] };
                    foreach (string part in contestParts)
                    {
                        List<int> ids = ClothesOfPart(part);
                        if (ids.Count > 0)
                        {
                            d.cloth_list.Add(ids[k % ids.Count]);
                        }
                    }
                    contestants.Add(new ContestEntry { uid = (900001 + k).ToString(), nickname = contestantNames[k], dress = d });
                }
            }
            return contestants;
        }

        /// <summary>every entry: the stand-in's contest players and the players who set an outfit</summary>
        List<ContestEntry> Entries()
        {
            List<ContestEntry> all = new List<ContestEntry>(Contestants());
            foreach (Player q in server.Players.Values)
            {
                if (q.competition != null)
                {
                    all.Add(q.competition);
                }
            }
            return all;
        }

        List<ContestEntry> Others(Player p)
        {
            List<ContestEntry> others = Entries();
            others.Remove(p.competition);
            return others;
        }

        ContestEntry Entry(string uid)
        {
            return Entries().Find(e => e.uid == uid);
        }

        /// <summary>entries by votes, most first (ties by uid)</summary>
        List<ContestEntry> Ranking()
        {
            List<ContestEntry> all = Entries();
            all.Sort((a, b) => a.Voted != b.Voted ? b.Voted.CompareTo(a.Voted) : string.CompareOrdinal(a.uid, b.uid));
            return all;
        }

        JsonObject EntryList(Player p, List<ContestEntry> list)
        {
            List<ContestEntry> ranking = Ranking();
            JsonObject data = new JsonObject();
            foreach (ContestEntry e in list)
            {
                int rank = ranking.IndexOf(e) + 1;
                data[e.uid] = new JsonObject
                {
                    ["dress"] = DressJson(e.dress),
                    ["nickname"] = e.nickname,
                    ["rank"] = rank,
                    ["voted"] = e.Voted,
                    ["is_voted"] = p.voted_friend.Contains(e.uid) ? 1 : 0,
                    ["rank_percent"] = rank * 100 / ranking.Count
                };
            }
            return data;
        }

        static JsonObject DressJson(Dress d)
        {
            return new JsonObject { ["name"] = d.name, ["cloth_list"] = IdArray(d.cloth_list) };
        }

        static JsonArray IdArray(List<int> ids)
        {
            JsonArray array = new JsonArray();
            foreach (int id in ids)
            {
                array.Add(id);
            }
            return array;
        }
    }
}
