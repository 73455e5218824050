/*
 * Posts one step value for a user with set_greenhand_info. When the error code is zero it requests
 * the full tutorial info again, so SaveTeachInfo reflects the change; on an error it only logs the
 * reply.
 */
using UnityEngine;
using SimpleJSON;
using Game.Sockets;

public class HttpTeachInfoSet
{
    public HttpTeachInfoSet(string uid,string step,int stepvalue)
    {    
        TeachSetInfo tsi = new TeachSetInfo();
        tsi.uid = uid;
        tsi.step = step;
        tsi.stepvalue = stepvalue;

        Debug.Log("设置新手引导消息：" + JsonUtility.ToJson(tsi));
        HttpPublishClient pubClient = new HttpPublishClient(JsonUtility.ToJson(tsi), "set_greenhand_info", TeachInfoSetSmg, 1);
    }
    void TeachInfoSetSmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {         
            return;
        }
        var jsonData = SimpleJSON.JSONNode.Parse(smg);
        new HttpTeachInfoGet(UserPlayer.Instance.uid);
    }
}
