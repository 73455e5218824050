using Game.Sockets;

[System.Serializable]
public class PayGood : SerializeMode
{

    /// <summary>
    /// 物品的ID
    /// </summary>
    public string good_id;
    /// <summary>
    /// 扩展信息json字符串
    /// </summary>
    public string devjson;

    /// <summary>
    /// 构造数据
    /// </summary>
    public PayGood(string _good_id, string _devjson)
    {
        good_id = _good_id;
        devjson = _devjson;
        // Set() from SerializeMode runs after both fields are assigned, so it sees the final
        // values.
        Set();
    }


}

/// <summary>
/// 用来序列化的对象，data对应的内容是由json字符串格式化而来的
/// </summary>
[System.Serializable]
public class PayGoodTest
{
    public string ver;///< 接口版本
    public string data;///< data对应的json字符串
    public string sign;///< 签名
    public PayGoodTest(string _data, string _sign)
    {
        data = _data;
        sign = _sign;
        // The interface version is fixed per request; data and sign are passed in as built by the
        // caller.
        ver = "1.0.5";
    }
}
