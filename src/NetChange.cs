using System.Collections.Generic;
using UnityEngine;
using Game.Sockets;

/// <summary>
/// 派对数值变化: sends a change of one counter (the command is its name, the body {uid, num})
/// and hands the new value from the reply, with the change sent, to the callback of that name.
/// </summary>
public class NetChange : MonoBehaviour
{
    /// <summary>
    /// num: the new value; change: the change that was sent
    /// </summary>
    public delegate void DataDelegate(int num, int change);

    private Dictionary<string, DataDelegate> dicCall = new Dictionary<string, DataDelegate>();

    /// <summary>
    /// A null call keeps the one given by an earlier send of the same name. Sends do not wait for
    /// each other, so a time change and a flower change can be under way together.
    /// </summary>
    public void Send(string name, int num, DataDelegate call)
    {
        if (call != null)
        {
            dicCall[name] = call;
        }
        ConsumeMode mode = new ConsumeMode(UserPlayer.Instance.uid, num);
        new HttpPublishClient(JsonUtility.ToJson(mode), name, (smg, error) => Receive(name, num, smg, error), 1);
    }

    private void Receive(string name, int num, string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent);
            return;
        }
        DataDelegate call;
        if (dicCall.TryGetValue(name, out call))
        {
            int value = SimpleJSON.JSONNode.Parse(smg)[HttpKeys.Key_data][HttpKeys.Key_num].AsInt;
            call(value, num);
        }
    }
}
