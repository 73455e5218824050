
/// <summary>
/// Four sign states numbered 0–3, with eNone at zero as the default.
/// </summary>
public enum eSignState
{
	eNone,
	eReceive,
	eRetroactive,
	eReceived,
}
