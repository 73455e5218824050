
/*
 * Serves the rival dialog tree from LovePools slot 6 once per round. The first GetTreesObject call
 * while isRival is false hands out the tree, sets isRival and drops the cached tree. IsRival reads
 * true whenever no tree is cached, even after isRival is reset.
 */
using Game.ModleMate;
using Game.Logic;

namespace Game.Logic
{
    public class NpcRivalDialog : NpcDialog,IEDialogTrees
    {
        private DialogTreeModle specialTrees;
        private bool isRival=false;

        public NpcRivalDialog(string id) : base(id)
        {
            specialTrees = Game.ModleMate.LovePools.initPools().OtherPools(6);
        }
        public bool IsRival
        {
            get
            {
                if (specialTrees == null)
                {
                    return true;
                }
                return isRival;
            }
            set
            {
                isRival = value;
            }
        }
        /// <summary>
        /// While isRival is true this returns false, and treesDialog is whatever is cached, which
        /// is null after a handout.
        /// </summary>
        public bool GetTreesObject(out DialogTreeModle treesDialog)
        {
            treesDialog = specialTrees;
            bool status = false;
            if (!isRival)
            {
                isRival = true;
                status = true;
                // After IsRival is set false again the cache is already null, so the tree is
                // fetched from the pool once more.
                if (specialTrees == null)
                {
                    treesDialog = Game.ModleMate.LovePools.initPools().OtherPools(6);
                }
                specialTrees = null;
            }
            return status;
        }
    }
}
