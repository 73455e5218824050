// Part of the game server stand-in (not the real server): player state the party commands use that
// other areas also declare (shop: heart; sign: money_duel; npc: intelligence). Written the same way
// here so the party builds alone; at merge keep the other areas' declarations and delete this file.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public int heart = 0;
        public int money_duel;
        public Dictionary<string, int> intelligence = new Dictionary<string, int>();
    }
}
