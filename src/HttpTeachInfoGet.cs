/*
 * Fetches a user's tutorial progress with get_greenhand_info and loads it into the shared
 * SaveTeachInfo state. Both constructors set teachready to no and post the uid as JSON. The
 * callback rebuilds TeachInfoDic from data.all_finish plus the first sixteen greenhand_info
 * entries, sets teachready to ok, then runs and clears the one-shot teachInfoAction. The
 * two-argument constructor's callback also requests the task list afterwards. TeachUID and
 * TeachSetInfo are the request bodies serialized by JsonUtility.
 */
using UnityEngine;
using SimpleJSON;
using Game.Sockets;


public class TeachUID
{
    public string uid;
}

public class TeachSetInfo
{
    public string uid;
    public string step;
    public int stepvalue;
}

public class HttpTeachInfoGet
{
    /// <summary>
    /// 获取新手引导信息
    /// </summary>
    public HttpTeachInfoGet(string uid,bool isteach)
    {
        SaveTeachInfo.teachready = "no";
        TeachUID tu = new TeachUID();
        tu.uid = uid;
        HttpPublishClient pubClient = new HttpPublishClient(JsonUtility.ToJson(tu), "get_greenhand_info", TeachInfoGetSmgTeach, 1);
    }
    /// <summary>
    /// 获取新手引导信息
    /// </summary>
    public HttpTeachInfoGet(string uid)
    {
        SaveTeachInfo.teachready = "no";
        TeachUID tu = new TeachUID();
        tu.uid = uid;
        HttpPublishClient pubClient = new HttpPublishClient(JsonUtility.ToJson(tu), "get_greenhand_info", TeachInfoGetSmg, 1);
    }
    void TeachInfoGetSmgTeach(string smg, int error)
    {
        Debug.Log("新手引导信息"+smg);
        // On an error the old dictionary is kept and teachready stays no, so teachInfoAction is
        // not run.
        if (error != 0)
        {
          
            return;
        }
        if (SaveTeachInfo.TeachInfoDic != null)
            SaveTeachInfo.TeachInfoDic.Clear();
        var jsonData = SimpleJSON.JSONNode.Parse(smg);
        var data = jsonData["data"]; 
        SaveTeachInfo.TeachInfoDic.Add("all_finish", data["all_finish"].AsInt);
        JSONClass greenhand_info = (JSONClass)data["greenhand_info"];
        string[] teachlist = greenhand_info.Keys();

        // Keys and values are paired by position, so the i-th key gets the i-th value, and the
        // response must carry at least sixteen entries.
        for (int i = 0; i < 16; i++)
        {
            SaveTeachInfo.TeachInfoDic.Add(teachlist[i], greenhand_info[i].AsInt);
        }
        SaveTeachInfo.teachready = "ok";
        if (SaveTeachInfo.teachInfoAction != null)
        {
            SaveTeachInfo.teachInfoAction();
            SaveTeachInfo.teachInfoAction = null;
        }
        new GetTaskList(UserPlayer.Instance.uid,true);
    }
    void TeachInfoGetSmg(string smg, int error)
    {
        Debug.Log("新手引导信息" + smg);
        if (error != 0)
        {
           
            return;
        }
        if (SaveTeachInfo.TeachInfoDic != null)
            SaveTeachInfo.TeachInfoDic.Clear();
        var jsonData = SimpleJSON.JSONNode.Parse(smg);
        var data = jsonData["data"];
        SaveTeachInfo.TeachInfoDic.Add("all_finish", data["all_finish"].AsInt);
        JSONClass greenhand_info = (JSONClass)data["greenhand_info"];
        string[] teachlist = greenhand_info.Keys();

        for (int i = 0; i < 16; i++)
        {
            SaveTeachInfo.TeachInfoDic.Add(teachlist[i], greenhand_info[i].AsInt);
        }
        SaveTeachInfo.teachready = "ok";
        if (SaveTeachInfo.teachInfoAction != null)
        {
            SaveTeachInfo.teachInfoAction();
            SaveTeachInfo.teachInfoAction = null;
        }
    }
}
