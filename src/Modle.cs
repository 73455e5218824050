/// <summary>
/// 有两种情况，一种存静态的，一种存动态的
/// </summary>
public class Modle
{
	/// <summary>
	/// A protected constructor, so only subclasses can create instances.
	/// </summary>
	protected Modle ( ){

	}
}
