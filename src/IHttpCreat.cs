
/// <summary>
/// Implementers send their HTTP create request through one parameterless call.
/// </summary>
public interface IHttpCreat
{
	void HttpCreatSend();
}
