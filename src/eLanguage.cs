/// <summary>
/// Three language values, implicitly numbered 0 through 2 in declaration order.
/// </summary>
public enum eLanguage
{
	eZhCh,
	eZhEn,
	eZhKr,
}
