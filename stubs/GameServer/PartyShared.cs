// Part of the game server stand-in (not the real server): player state the party commands use that
// other areas also declare (enter: chapter, Chapter, ChapterNpc; shop: heart; sign: money_duel; npc:
// intelligence). Written the same way here so the party builds alone; at merge keep the other areas'
// declarations and delete this file.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        // the party left unfinished, null when none (the party's own commands start and end it)
        public Chapter chapter;
        public int heart = 0;
        public int money_duel;
        public Dictionary<string, int> intelligence = new Dictionary<string, int>();
    }

    public class Chapter
    {
        public string chapter_id;
        // 舞会场景 main / begin / end
        public string status = "main";
        public List<int> cloth_list = new List<int>();
        public int party_time;
        public int party_flower;
        public int dance_heart;
        public Dictionary<int, ChapterNpc> npc = new Dictionary<int, ChapterNpc>();
    }

    public class ChapterNpc
    {
        public int feeling;
        public int fight_times;
        public int is_meet;
        public int feeling_level;
        public int feeling_level_used;
    }
}
