

/*
 * Holds the before-dance and after-dance dialog trees, which are loaded from LovePools slots 8 and
 * 9 when IsDances is set true. Turning IsDances off clears only the before-dance tree.
 */
namespace Game.Logic
{
    public class NpcDancesDialog
    {
        private DialogTreeModle danceForeDialog;
        private DialogTreeModle danceBackDialog;
        private bool isDances = false;

        public bool IsDances
        {
            get { return isDances; }
            set
            {
                isDances = value;
                if (isDances)
                {
                    danceForeDialog = Game.ModleMate.LovePools.initPools().OtherPools(8);

                    danceBackDialog = Game.ModleMate.LovePools.initPools().OtherPools(9);
                }
                else
                {
                    danceForeDialog = null;
                }
            }
        }
        public DialogTreeModle GetTreesObject(bool isDanceFore)
        {
            DialogTreeModle dancePool = null;

            if (isDanceFore)
            {
                dancePool = danceForeDialog;
            }
            else
            {
                // Because clearing the flag drops only the fore tree, the back tree is still
                // returned here. A later fore request gets null until IsDances is set true again.
                IsDances = false;
                dancePool = danceBackDialog;
            }
            return dancePool;
        }
       
    }
}
