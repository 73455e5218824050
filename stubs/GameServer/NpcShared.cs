// Part of the game server stand-in (not the real server): player state the NPC commands use that other
// areas declare (enter: npc favor and clothes, sent by get_player_data; wardrobe: materials). Written the
// same way here so the NPC area builds alone; at merge keep the other areas' declarations and delete this file.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        // favor of each NPC met: npc id → favor
        public Dictionary<int, NpcFavor> npc = new Dictionary<int, NpcFavor>();
        public Dictionary<int, OwnedCloth> cloth = new Dictionary<int, OwnedCloth>();
        public Dictionary<int, int> material = new Dictionary<int, int>();
    }

    public class NpcFavor
    {
        public int favor_level;
        public int favor;
        public int current_exp;
        public int level_up_exp;
    }

    public class OwnedCloth
    {
        public int num = 1;
        public int is_enchanted = 0;
    }
}
