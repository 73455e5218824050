/// <summary>
/// Four direction values and three Status results, each implicitly numbered from zero.
/// </summary>
public enum Directions
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
}

public enum Status
{
	perfect,
	miss,
	lose,
}
