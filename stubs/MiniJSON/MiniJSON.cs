// A small replacement of the MiniJSON library, written from the game's calls (MiniJsonExtensions.cs).
// jsonDecode turns JSON text into Hashtable (object), ArrayList (array), string, double (every number),
// bool or null, and gives null when the text is not JSON. jsonEncode writes dictionaries, lists,
// strings, numbers, bools and null as JSON text.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public static class MiniJSON
{
    public static object jsonDecode(string json)
    {
        if (json == null)
        {
            return null;
        }
        int pos = 0;
        try
        {
            object value = ReadValue(json, ref pos);
            SkipSpace(json, ref pos);
            return pos == json.Length ? value : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    public static string jsonEncode(object json)
    {
        StringBuilder sb = new StringBuilder();
        WriteValue(sb, json);
        return sb.ToString();
    }

    private static void SkipSpace(string s, ref int pos)
    {
        while (pos < s.Length && (char.IsWhiteSpace(s[pos]) || s[pos] == '\0'))
        {
            pos++;
        }
    }

    private static char Next(string s, ref int pos)
    {
        SkipSpace(s, ref pos);
        if (pos >= s.Length)
        {
            throw new FormatException();
        }
        return s[pos];
    }

    private static object ReadValue(string s, ref int pos)
    {
        char c = Next(s, ref pos);
        if (c == '{')
        {
            Hashtable table = new Hashtable();
            pos++;
            if (Next(s, ref pos) == '}')
            {
                pos++;
                return table;
            }
            while (true)
            {
                if (Next(s, ref pos) != '"')
                {
                    throw new FormatException();
                }
                string key = ReadString(s, ref pos);
                if (Next(s, ref pos) != ':')
                {
                    throw new FormatException();
                }
                pos++;
                table[key] = ReadValue(s, ref pos);
                c = Next(s, ref pos);
                pos++;
                if (c == '}')
                {
                    return table;
                }
                if (c != ',')
                {
                    throw new FormatException();
                }
            }
        }
        if (c == '[')
        {
            ArrayList list = new ArrayList();
            pos++;
            if (Next(s, ref pos) == ']')
            {
                pos++;
                return list;
            }
            while (true)
            {
                list.Add(ReadValue(s, ref pos));
                c = Next(s, ref pos);
                pos++;
                if (c == ']')
                {
                    return list;
                }
                if (c != ',')
                {
                    throw new FormatException();
                }
            }
        }
        if (c == '"')
        {
            return ReadString(s, ref pos);
        }
        if (string.CompareOrdinal(s, pos, "true", 0, 4) == 0)
        {
            pos += 4;
            return true;
        }
        if (string.CompareOrdinal(s, pos, "false", 0, 5) == 0)
        {
            pos += 5;
            return false;
        }
        if (string.CompareOrdinal(s, pos, "null", 0, 4) == 0)
        {
            pos += 4;
            return null;
        }
        int start = pos;
        while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0)
        {
            pos++;
        }
        double number;
        if (pos == start || !double.TryParse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            throw new FormatException();
        }
        return number;
    }

    private static string ReadString(string s, ref int pos)
    {
        StringBuilder sb = new StringBuilder();
        pos++;
        while (pos < s.Length)
        {
            char c = s[pos++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (pos >= s.Length)
            {
                break;
            }
            c = s[pos++];
            switch (c)
            {
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    int code;
                    if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                    {
                        throw new FormatException();
                    }
                    sb.Append((char)code);
                    pos += 4;
                    break;
                default:
                    // \" \\ \/
                    sb.Append(c);
                    break;
            }
        }
        throw new FormatException();
    }

    private static void WriteValue(StringBuilder sb, object value)
    {
        if (value == null)
        {
            sb.Append("null");
        }
        else if (value is string || value is char)
        {
            WriteString(sb, value.ToString());
        }
        else if (value is bool)
        {
            sb.Append((bool)value ? "true" : "false");
        }
        else if (value is IDictionary)
        {
            IDictionary dic = (IDictionary)value;
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dic)
            {
                if (!first)
                {
                    sb.Append(',');
                }
                first = false;
                WriteString(sb, entry.Key.ToString());
                sb.Append(':');
                WriteValue(sb, entry.Value);
            }
            sb.Append('}');
        }
        else if (value is IList)
        {
            sb.Append('[');
            bool first = true;
            foreach (object item in (IList)value)
            {
                if (!first)
                {
                    sb.Append(',');
                }
                first = false;
                WriteValue(sb, item);
            }
            sb.Append(']');
        }
        else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
            || value is long || value is ulong || value is float || value is double || value is decimal)
        {
            sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
        }
        else
        {
            WriteString(sb, value.ToString());
        }
    }

    // the same escaping as the SimpleJSON stand-in compiled beside it
    private static void WriteString(StringBuilder sb, string s)
    {
        SimpleJSON.JSONNode.WriteString(sb, s);
    }
}
