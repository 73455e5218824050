
/// <summary>
/// Serializable record holding a session id, channel and device JSON, filled by its constructor.
/// </summary>
[System.Serializable]
public class NortevexSDK{

	public string session_id;
	public string channel;
	public string devjson;
	public NortevexSDK(string session, string _channel, string _devjson)
	{
		session_id = session;
		channel = _channel;
		devjson = _devjson;
	}
}
