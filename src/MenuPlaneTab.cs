
/// <summary>
/// Menu plane kinds and nature value directions, each with its none value at zero.
/// </summary>
public enum eMenuPlane
{
	eNone,
	ePlayInfo,
	ePlayNature
}

public enum eNatureValue
{
	eNatureNone,
	eNatureUp,
	eNatureDown
}
