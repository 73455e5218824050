// Part of the game server stand-in (not the real server): TEMPORARY. The player's quests, as the tasks
// branch keeps them, which Sign.cs reads; dropped when that branch is merged in.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        // 已接任务: quest id → counts of quest_target_num1..3
        public Dictionary<string, int[]> tasks = new Dictionary<string, int[]>();
        // 已完成任务: quest id → the day it was handed in
        public Dictionary<string, DateTime> complete_tasks = new Dictionary<string, DateTime>();
    }
}
