using System.Collections;
using System.Collections.Generic;

public static class MiniJSONsExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return MiniJSONs.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string, string> obj)
    {
        return MiniJSONs.jsonEncode(obj);
    }

    /// <summary>
    /// The "as" cast returns null when the JSON is valid but its root is not an array, so callers
    /// must check for null.
    /// </summary>
    public static ArrayList arrayListFromJson(this string json)
    {
        return MiniJSONs.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSONs.jsonDecode(json) as Hashtable;
    }
}
