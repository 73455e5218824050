/*
 * Seven dance jump kinds fixed at 0–6, so stored numbers survive reordering.
 */
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;

namespace Game.UIView.Dances
{
    public enum EdanceJump
    {
        Jdirect = 0,
        Joption = 1,
        Jterm = 2,
        JFinish = 3,
        Jrival = 4,
        Jselect = 5,
        JFeature = 6,
    }
}
