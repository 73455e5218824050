
/*
 * Keeps one static DanceLoves reference shared by all callers; it is null until DanceNpcLoves is
 * assigned.
 */
using Game.ModleMate;

namespace Game.Logic
{
    public class NpcLoves
    {
        private static DanceLoves danceNpcLoves;

        public NpcLoves()
        {}
        public static DanceLoves DanceNpcLoves
        {
            get { return danceNpcLoves; }
            set { danceNpcLoves = value; }
        }
    }
}
