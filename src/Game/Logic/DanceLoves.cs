
/*
 * Bundles a DanceNPC, an NPC id string and a level, fixed at construction and exposed only through
 * read-only properties.
 */
using Game.ModleMate;

namespace Game.Logic
{
    public class DanceLoves
    {
        private DanceNPC danceNpc;
        private string npcId;
        private int levelLv;

        public DanceLoves(DanceNPC dancenpc, string npcID,int levelLV)
        {
            danceNpc = dancenpc;
            npcId = npcID;
            levelLv = levelLV;
        }
        public string NpcID
        {
            get{ return npcId; }
        }
        public int LevelLv
        {
            get { return levelLv; }
        }
        public DanceNPC DanceNpcs
        {
            get { return danceNpc; }
        }
    }
}
