using Game.ModleMate;

namespace Game.Logic
{
    /// <summary>
    /// 出场舞逻辑 ("GameDebut"): who the player dances with and which part of the debut is shown.
    /// </summary>
    public class DebutDanceLogic : Singleton<DebutDanceLogic>
    {
        /// <summary>
        /// 舞伴Npc的id: the NPC the party driver made the current one (null when there is none)
        /// </summary>
        public string NpcStand
        {
            get
            {
                DanceNPC npc = Singleton<DanceLogic>.Instance.mCurrDanceNpc;
                return npc == null ? null : npc.NPCId;
            }
        }

        /// <summary>
        /// 当前表演: "Dance" while the dance itself is shown
        /// </summary>
        public string NameType { get; set; }
    }
}
