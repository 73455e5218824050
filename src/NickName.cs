/*
 * Small serializable payloads that each call the base Set() before filling their single field: a
 * nickname text, a portrait id, or a key id.
 */
using Game.Sockets;

[System.Serializable]
public class NickName : SerializeMode
{
    public string text;
    public NickName(string tex)
    {
        Set();
        text = tex;
    }
}
[System.Serializable]
public class HeadName : SerializeMode
{
    public int portrait_id;
    public HeadName(int id)
    {
        Set();
        portrait_id = id;
    }

}
[System.Serializable]
public class codeMode : SerializeMode
{
    public string key_id;
    public codeMode(string id)
    {
        Set();
        key_id = id;
    }
}
