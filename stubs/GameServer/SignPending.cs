// Part of the game server stand-in (not the real server): TEMPORARY. What other areas' files define (the
// player's name, VIP level, clothes, rewards, quests, lottery points) and Sign.cs uses; dropped when their
// files are merged in.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public int points_music = 0;
        public HashSet<int> tasks_finished = new HashSet<int>();
        public Dictionary<int, int[]> tasks_accepted = new Dictionary<int, int[]>();

        public void Give(Server server, string type, int id, int num)
        {
            switch (type)
            {
                case "coin": coin += num; break;
                case "diamond": diamond += num; break;
                case "power": power += num; break;
                case "money_duel": money_duel += num; break;
                case "cloth":
                    if (cloth.TryGetValue(id, out OwnedCloth held)) held.num += num;
                    else cloth[id] = new OwnedCloth { num = num };
                    break;
                default: throw new InvalidOperationException("no such reward type " + type);
            }
        }

        public bool QuestFinished(int id)
        {
            return tasks_finished.Contains(id);
        }

        public int[] QuestProgress(int id)
        {
            return tasks_accepted.TryGetValue(id, out int[] p) ? p : null;
        }
    }
}
