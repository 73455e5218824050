// Part of the game server stand-in (not the real server): dancing at a party: the duel
// with an NPC, the PvP rival matched, the dance mini-game's result kept with the party.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Commands
    {
        // flowers of a nature score: one a 200, up to 5
        static int DanceFlowers(int score)
        {
            return Math.Min(5, score / 200);
        }

        // {uid, chapter_id, npc_id, cloth_id_list} → score[] and npc_score[] ([nature, score] in the NPC's
        // two attributes of Npc.csv: the outfit's sum against the NPC's own), flower[] and npc_flower[],
        // is_win (more flowers than the NPC), feeling_changed_npc: a win raises the NPC's feeling, a loss
        // lowers it; one duel an NPC a party
        public JsonNode fight_with_npc(Request r)
        {
            Chapter c = PartyNow(r);
            string npcId = r.Str("npc_id");
            ChapterNpc n = PartyNpc(c, npcId);
            if (n.fight_times > 0)
            {
                throw new ServerError(ErrPartyTimes);
            }
            Table npcs = server.Table("Npc.csv");
            string[] row = npcs.Row(npcId);
            Dictionary<string, int> natures = PartyNatures(PartyClothes(r));
            JsonArray score = new JsonArray(), npcScore = new JsonArray(), flower = new JsonArray(), npcFlower = new JsonArray();
            int mine = 0, its = 0;
            foreach (string nature in new[] { npcs.Cell(row, "npc_attribute1"), npcs.Cell(row, "npc_attribute2") })
            {
                int.TryParse(npcs.Cell(row, nature), out int npcValue);
                score.Add(new JsonArray(nature, natures[nature]));
                npcScore.Add(new JsonArray(nature, npcValue));
                flower.Add(DanceFlowers(natures[nature]));
                npcFlower.Add(DanceFlowers(npcValue));
                mine += DanceFlowers(natures[nature]);
                its += DanceFlowers(npcValue);
            }
            bool win = mine > its;
            n.fight_times++;
            n.feeling = Math.Max(0, n.feeling + (win ? 1 : -1));
            n.feeling_level = Math.Min(3, (n.feeling + 1) / 2);
            return new JsonObject
            {
                ["score"] = score, ["npc_score"] = npcScore, ["flower"] = flower, ["npc_flower"] = npcFlower,
                ["is_win"] = win ? 1 : 0,
                ["feeling_changed_npc"] = new JsonObject { [npcId] = new JsonObject { ["feeling_level"] = n.feeling_level } }
            };
        }

        // {uid, chapter_id} → the rival of a PvP dance: the first other player (by uid) who wears an
        // outfit; enemy_user_id, enemy_pvp_info{name, nickname}, enemy_cloth_id_list
        public JsonNode match_enemy(Request r)
        {
            PartyNow(r);
            List<string> uids = new List<string>(server.Players.Keys);
            uids.Sort(string.CompareOrdinal);
            foreach (string uid in uids)
            {
                Player other = server.Players[uid];
                if (uid == r.Player.uid || other.dress["0"].cloth_list.Count == 0)
                {
                    continue;
                }
                JsonArray clothes = new JsonArray();
                foreach (int id in other.dress["0"].cloth_list)
                {
                    clothes.Add(id);
                }
                return new JsonObject
                {
                    ["enemy_user_id"] = uid,
                    ["enemy_pvp_info"] = new JsonObject { ["name"] = uid, ["nickname"] = other.nickname },
                    ["enemy_cloth_id_list"] = clothes
                };
            }
            throw new ServerError(ErrNoData);
        }

        // {uid, npc_id, npc_level, time, results_list[1 hit / 0 missed]}: the dance mini-game with a guest
        // of the party played; each section hit is a heart of the party (given when it is left)
        public JsonNode dance_little_game(Request r)
        {
            Chapter c = PartyNow(r);
            PartyNpc(c, r.Str("npc_id"));
            List<int> results = Ints(r, "results_list");
            int hits = results.FindAll(x => x == 1).Count;
            c.dance_heart += hits;
            return new JsonObject { ["dance_heart"] = c.dance_heart };
        }
    }
}
