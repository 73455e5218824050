using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string, string> obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    /// <summary>
    /// The "as" cast returns null when the JSON is valid but its root is not an array, so callers
    /// must check for null.
    /// </summary>
    public static ArrayList arrayListFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
