using System;
using Game.Sockets;
using Game.ModleMate;
using SimpleJSON;
using Game.Tool;
using Game.Award;

/// <summary>
/// 返还所需数据模型
/// </summary>
[Serializable]//序列化返还所需参数
public class RecoverMode : SerializeMode
{
    /// <summary>
    /// 服装id
    /// </summary>
    public int cloth_id;
    /// <summary>
    /// 返还数量
    /// </summary>
    public int num;

    /// <summary>
    /// Set() fills the shared request fields before the cloth id and return count are stored.
    /// </summary>
    public RecoverMode(int clothId,int _num)
    {
        Set();
        cloth_id = clothId;
        num = _num;
    }
}
