
namespace Game.Logic
{
    /// <summary>
    /// Base of an NPC's dialog kinds at a party (general, rival): the NPC they belong to.
    /// </summary>
    public class NpcDialog
    {
        protected string npcId;

        public NpcDialog(string id)
        {
            npcId = id;
        }
    }
}
