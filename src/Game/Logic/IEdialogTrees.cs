/*
 * Tries to hand out a DialogTreeModle, returning whether one was produced.
 */
namespace Game.Logic
{
	public interface IEDialogTrees
    {
		bool GetTreesObject(out DialogTreeModle treesDialog);
    }
}
