
/*
 * NPC state values and rival kinds, each numbered from zero.
 */
namespace Game
{
	namespace Logic
	{
		public enum NpcState
		{
			NoneNS,
			StarNS,
			TaskNS,
		}

		public enum TypeRival
		{
			RivalNone = 0,
			RivalNpc,
			RivalPvp,
		}
	}
}
