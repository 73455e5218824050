public interface ILanguage
{
	/// <summary>
	/// Get the specified la_Id.
	/// </summary>
	/// <param name="la_Id">La identifier.</param>
	string Get(string la_Id);
}
