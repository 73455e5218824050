/*
 * Keeps one shared string-keyed store per Modle subtype, reached through InitParty, which creates
 * it on first use. GetItemObject returns the stored item or null. For DialogTreeModle only, it
 * first asks DialogTreeModleMgr to read a missing key and then checks the store again.
 */
using System.Collections.Generic;

public class ModleJson<T> where T :Modle
{
    private Dictionary<string, T> item;
    protected ModleJson()
    {
		item = new Dictionary<string, T>();
    }

    public bool isItemObject(string value)
    {
        if (item.ContainsKey(value))
        {
            return true;
        }
        return false;
    }
    
    public T GetItemObject(string value)
    {
		T t = null;
        if (isItemObject(value))
        {
            t = item[value];
        }
		else if(typeof(T) == typeof(DialogTreeModle) && Singleton<DialogTreeModleMgr>.Instance.ReadJsonTree(value))
		{
			//如果是对话系统，缺数据加载数据
			if(isItemObject(value))
			{
				t = item[value];
			}
		}
        return t;
    }

    /// <summary>
    /// Static per closed generic type, so each T gets its own store.
    /// </summary>
    private static ModleJson<T> modleJson;

    public static ModleJson<T> InitParty()
    {
        if (modleJson == null)
            modleJson = new ModleJson<T>();
        return modleJson;
    }

    /// <summary>
    /// Returns false instead of throwing when the key already exists or is null, and leaves the
    /// stored item unchanged.
    /// </summary>
    public bool AddDialogTreeModleMgr(string value, T t)
    {
        try
        {
            item.Add(value, t);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public bool isTalkJson(string value ,T t)
    {
        if (item.ContainsKey(value))
        {
            return true;
        }
        // Stores t only when the key is absent; a present key is left as it was.
        item.Add(value, t);
        return false;
    }
}
