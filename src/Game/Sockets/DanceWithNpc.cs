/*
 * Serializable data holder that adds a music ID to the chapter, NPC and cloth-list data
 * RivalNpcMode takes.
 */
using System;
using System.Collections.Generic;

namespace Game.Sockets
{
    //PVP
    [Serializable]
    public class DanceWithNpc : RivalNpcMode
    {
        public int music_id;//音乐ID

        public DanceWithNpc(int id, string chapteid, string npcid, List<int> clothidlist) : base(chapteid, npcid, clothidlist)
        {
            music_id = id;
        }
    }
}
