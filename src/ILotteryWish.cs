
/// <summary>
/// Cost and creation kinds, plus contracts to add to and read an int wish value.
/// </summary>
public enum eCostType
{
	CostGold,
	CostIngot,

	CostRecover,
}

public enum eCreatType
{
	CreatNone,
	CreatPart,
	CreatColor,
	CreatBlue,
	CreatEft,
	CreatRecover,
}

public interface ILotteryWishAdd
{
	void OnWishAdd(int wish);
}

public interface ILotteryWishVal
{
	int OnWishVal();
}
