/*
 * Reads friendgift.csv once, in the singleton's constructor, into NpcFavorMode records keyed by
 * npc_id. Each record holds the true name and nine name/text pairs for levels 2 through 10.
 * Columns are found by the header names on the second line. Get_Favor_Dic then returns the record
 * for an id, or null when none was loaded.
 */
using System.Collections.Generic;
/// <summary>
/// 用于读取friendgift.csv 好感度礼物触发文字；
/// </summary>
public class NpcFavorModeMgr : Singleton<NpcFavorModeMgr>
{
    private Dictionary<string, NpcFavorMode> m_NpcFavorMode_Dic;
    public NpcFavorModeMgr()
    {
        m_NpcFavorMode_Dic = new Dictionary<string, NpcFavorMode>();
        NpcFavorModeMgrRead();
    }
    private void NpcFavorModeMgrRead()
    {
        string[] strAffix = Game.Tool.StreamTool.LoadStreamingText("friendgift.csv");
        string str = strAffix[1];
        string[] strName = str.Split(',');
        int length = strName.Length;
        Dictionary<string, int> strNameMap = new Dictionary<string, int>();
        for (int i = 0; i < length; i++)
        {
            string temp = strName[i];
            // Blank names and repeated names are skipped, so a repeated header keeps its first
            // position.
            if (!string.IsNullOrEmpty(temp) && !strNameMap.ContainsKey(temp))
            {
                // Only the last header name loses its final character before it is mapped.
                if (i == (length - 1))
                    temp = temp.Remove(temp.Length - 1, 1);
                strNameMap.Add(temp, i);
            }
        }
        int count = strAffix.Length;
        for (int i = 2; i < count; i++)
        {
            if (string.IsNullOrEmpty(strAffix[i]))
                continue;
            string[] strA = strAffix[i].Split(',');
            // Any failure in a row is swallowed and that row is dropped, while earlier rows stay
            // loaded. Failures include a missing column name, a row with too few fields, or an
            // npc_id already added.
            try
            {
                NpcFavorMode mode = new NpcFavorMode();
                mode.M_Id = strA[strNameMap["npc_id"]];
                mode.M_True_Name = strA[strNameMap["true_name"]];
                string name = strA[strNameMap["lv2_name"]];
                string check = strA[strNameMap["lv2_text"]];
                // The slot index is the level minus 2, so lv2 goes to slot 0 and lv10 goes to slot
                // 8.
                mode.Set_Favor(name, check, 0);
                name = strA[strNameMap["lv3_name"]];
                check = strA[strNameMap["lv3_text"]];
                mode.Set_Favor(name, check, 1);
                name = strA[strNameMap["lv4_name"]];
                check = strA[strNameMap["lv4_text"]];
                mode.Set_Favor(name, check, 2);
                name = strA[strNameMap["lv5_name"]];
                check = strA[strNameMap["lv5_text"]];
                mode.Set_Favor(name, check, 3);
                name = strA[strNameMap["lv6_name"]];
                check = strA[strNameMap["lv6_text"]];
                mode.Set_Favor(name, check, 4);
                name = strA[strNameMap["lv7_name"]];
                check = strA[strNameMap["lv7_text"]];
                mode.Set_Favor(name, check, 5);
                name = strA[strNameMap["lv8_name"]];
                check = strA[strNameMap["lv8_text"]];
                mode.Set_Favor(name, check, 6);
                name = strA[strNameMap["lv9_name"]];
                check = strA[strNameMap["lv9_text"]];
                mode.Set_Favor(name, check, 7);
                name = strA[strNameMap["lv10_name"]];
                check = strA[strNameMap["lv10_text"]];
                mode.Set_Favor(name, check, 8);
                m_NpcFavorMode_Dic.Add(mode.M_Id, mode);
            }
            catch (System.Exception)
            {
            }

        }
    }
    public NpcFavorMode Get_Favor_Dic(string m_id)
    {
        NpcFavorMode mode = null;
        m_NpcFavorMode_Dic.TryGetValue(m_id, out mode);
        return mode;
    }
}

public class NpcFavorMode
{
    public struct FavorStruct
    {
        public string m_Name;
        public string m_Check;
    }

    private string m_id;
    private string m_True_Name;
    /// <summary>
    /// Always nine slots after construction, but the setter can replace the array with one of any
    /// length.
    /// </summary>
    private FavorStruct[] m_Favor;
    public NpcFavorMode()
    {
        m_Favor = new FavorStruct[9];
    }
    public string M_Id
    {
        get
        {
            return m_id;
        }
        set
        {
            m_id = value;
        }
    }
    public string M_True_Name
    {
        get
        {
            return m_True_Name;
        }
        set
        {
            m_True_Name = value;
        }
    }
    public FavorStruct[] M_Favor
    {
        get
        {
            return m_Favor;
        }
        set
        {
            m_Favor = value;
        }
    }

    /// <summary>
    /// Indexes outside 0 to 8 are ignored. FavorStruct is a struct, so the pair is copied into the
    /// array slot.
    /// </summary>
    public void Set_Favor(string name, string check, int index)
    {
        if (index >= 0 && index < 9)
        {
            FavorStruct mode;
            mode.m_Name = name;
            mode.m_Check = check;
            m_Favor[index] = mode;
        }
    }
}
