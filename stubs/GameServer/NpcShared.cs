// Part of the game server stand-in (not the real server): player state the NPC commands use that another
// area declares (wardrobe: materials). Written the same way here so the NPC area builds alone; at merge
// keep the other area's declaration and delete this file.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public Dictionary<int, int> material = new Dictionary<int, int>();
    }
}
