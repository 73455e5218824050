/*
 * Shows an NPC option menu for a dance, then runs its action.
 */
using Game.ModleMate;
using Game.Tool;

namespace Game.UIView.Dances
{
    internal interface IMuenNpcOption
    {
        void MuenNpcOptionShow(DanceNPC danceNpc, string danceName);
        void MuenNpcOptionAction(bool isSelfAction = false);
    }
}
