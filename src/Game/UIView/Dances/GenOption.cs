/*
 * Left and right options are 0 and 1, while NoneGN uses -1.
 */
using Game.ModleMate;
using Game.Tool;

namespace Game.UIView.Dances
{
    public enum GenOption
    {
        LeftGN = 0,
        RightGN = 1,
        NoneGN = -1,
    }
}
