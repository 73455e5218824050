/*
 * Serializable feedback message: stores text, fixed error id "1002", then calls inherited Set.
 */
using Game.Sockets;
using System;

namespace Game.Sdk
{
[Serializable]
public class SendFeedBack : SerializeMode
{
	public string content;
	public string error_id;
	public SendFeedBack(string smg)
	{
		this.content = smg;
		this.error_id = "1002";
		this.Set();
	}
}
}
