
/*
 * Value struct holding an array of TradeVersion.TeadeGen entries and a coin amount.
 */
namespace RCSV
{
	public struct UnlockCond
	{
		public TradeVersion.TeadeGen[] teadeGens;
		public int coin;
	}
}
