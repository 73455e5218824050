
/*
 * Keeps a first-in, first-out queue of extra dialog trees for an NPC. AddGenDialog appends a tree,
 * GetTreesObject hands out and removes the oldest, and RevomeDialog empties the queue.
 */
using System.Collections.Generic;
using Game.ModleMate;
using Game.Logic;

namespace Game.Logic
{
    public class NpcGenDialog : NpcDialog, IEDialogTrees
    {
        private List<DialogTreeModle> specialTrees;

        public NpcGenDialog(string id) : base(id)
        {
            specialTrees = new List<DialogTreeModle>();
        }
        public int GenDialogNum
        {
            get { return specialTrees.Count; }
        }
        public void RevomeDialog()
        {
            specialTrees.Clear();
        }
        public void AddGenDialog(DialogTreeModle trees)
        {
            specialTrees.Add(trees);
        }
        /// <summary>
        /// Returns false with a null tree when the queue is empty. Remove takes out the first equal
        /// entry, which is index 0, so a tree added twice is served twice.
        /// </summary>
        public bool GetTreesObject(out DialogTreeModle treesDialog)
        {
            treesDialog = null;
            bool status= false;
            if (specialTrees.Count > 0)
            {
                status = true;
                treesDialog = specialTrees[0];
                specialTrees.Remove(treesDialog);
            }
            return status;
        }


    }
}
