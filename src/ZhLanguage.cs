/*
 * Loads translation and game-variable tables from CSV files in streaming assets. The ZhLanguage
 * constructor fills the static variable table from Variable.csv and then calls
 * UserPlayer.SetPower. Each subclass sets mLanguageZh and calls ReadLocalVersion's counterpart
 * ReadLanguage, which fills the per-instance text table from the La_zhCN.csv column named after
 * that enum value. Subclasses implement ILanguage.Get over that table and differ only in what a
 * missing ID returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Tool;

public class ZhLanguage
{
    // 语言选择参数
    protected eLanguage mLanguageZh;
    // 简体中文语句
    protected Dictionary<string, string> mDicZhLanguage;
    // 游戏变量
    protected static Dictionary<string, string> mDicZhVariable;
    // 构造函数
    protected ZhLanguage()
    {
        mDicZhLanguage = new Dictionary<string, string>();
        // mDicZhVariable is static, so every new language object replaces the shared variable
        // table with a freshly read one.
        mDicZhVariable = new Dictionary<string, string>();
        ReadVariable();
    }

    /// <summary>
    /// 游戏变量进行获取
    /// </summary>
    public static string GetVariable(string la_Id)
    {
        // 对游戏变量进行读取
        string value = string.Empty;
        // TryGetValue sets value to null when the ID is absent, so a missing ID returns null
        // rather than an empty string.
        mDicZhVariable.TryGetValue(la_Id, out value);
        return value;
    }
    #region 游戏变量

    // 读取游戏变量
    protected void ReadVariable()
    {
        Debug.Log("游戏变量表:La_zhVariable");
        string[] la_Data = StreamTool.LoadStreamingText("Variable.csv");
        if (la_Data == null || la_Data.Length <= 2)
            return;
        // 数据表的字段名
        Dictionary<string, int> la_HeadName = StreamTool.GetDataName(la_Data[1]);
        // 数据对象
        string la_KeyId = string.Empty;
        int la_Leng = la_Data.Length;

        string la_eId = "id";
        string la_eNum = "num";

        // Every non-empty line, header lines included, is split on commas. A duplicate id throws
        // from Add, and a missing id or num column throws from the header lookup.
        for (int i = 0; i < la_Leng; i++)
        {
            if (string.IsNullOrEmpty(la_Data[i]))
                continue;
            string[] la_day = la_Data[i].Split(',');
            la_KeyId = la_day[la_HeadName[la_eId]];
            if (!string.IsNullOrEmpty(la_KeyId))
            {
                mDicZhVariable.Add(la_KeyId, la_day[la_HeadName[la_eNum]]);
            }
        }

        // 游戏初始化体力变量
        UserPlayer.SetPower();
    }

    // 购买体力价格
    public static int PowerCost(int index)
    {
        try
        {
            string priceStr = GetVariable("power_recover_price");
            string[] prices = priceStr.Split(';');
            // Prices form a semicolon list indexed by purchase count, and an index past the end
            // uses the last price; for example, "10;20;50" gives 50 for index 5.
            if (prices.Length <= index)
            {
                return FontTool.tryParse(prices[prices.Length - 1]);
            }
            else
            {
                return FontTool.tryParse(prices[index]);
            }
        }
        catch (Exception e)
        {
            // Any exception, such as a missing variable (null string) or a negative index, yields
            // 100.
            return 100;
        }
    }



    /// <summary>
    /// 读取简体中文
    /// </summary>
    protected void ReadLanguage()
    {
        Debug.Log("语言配置文件:La_zhCN");
        string[] la_Data = StreamTool.LoadStreamingText("La_zhCN.csv");
        if (la_Data == null || la_Data.Length <= 2)
            return;
        // 数据表的字段名
        Dictionary<string, int> la_HeadName = StreamTool.GetDataName(la_Data[1]);
        // 数据对象
        string la_KeyId = string.Empty;
        int la_Leng = la_Data.Length;

        string la_eId = "ID";
        // The value column is chosen by the enum name; for example, eZhCh reads the column headed
        // eZhCh.
        string la_eValue = mLanguageZh.ToString();
        Debug.Log("strZh : " + la_eValue);

        for (int i = 0; i < la_Leng; i++)
        {
            if (string.IsNullOrEmpty(la_Data[i]))
                continue;
            string[] la_day = la_Data[i].Split(',');
            la_KeyId = la_day[la_HeadName[la_eId]];
            if (!string.IsNullOrEmpty(la_KeyId))
            {
                // Replacements run in order: '|' becomes a comma, '&' becomes a newline, then '@'
                // becomes '&', so a literal ampersand survives. The two-character sequence
                // backslash-n also becomes a newline, and '^' becomes a comma.
                mDicZhLanguage.Add(la_KeyId, la_day[la_HeadName[la_eValue]].Replace('|', ',').
                                             Replace('&', '\n').Replace('@', '&').
                                             Replace("\\n", "\n").Replace("^",","));
            }
        }
    }
    #endregion
}
public class ZhChLanguage : ZhLanguage, ILanguage
{
    public ZhChLanguage()
    {
        mLanguageZh = eLanguage.eZhCh;
        ReadLanguage();
    }
    string ILanguage.Get(string la_Id)
    {

        string value = string.Empty;
        // A missing ID returns null here.
        mDicZhLanguage.TryGetValue(la_Id, out value);
        return value;
    }
}
public class ZhEnLanguage : ZhLanguage, ILanguage
{
    public ZhEnLanguage()
    {
        mLanguageZh = eLanguage.eZhEn;
        ReadLanguage();
    }
    string ILanguage.Get(string la_Id)
    {
        string value = string.Empty;
        mDicZhLanguage.TryGetValue(la_Id, out value);
        if (string.IsNullOrEmpty(value))
        {
            // English returns a single space for a missing or empty entry, so the Text shows a
            // blank instead of null.
            value = " ";
        }
        return value;
    } 
}

public class ZhKrLanguage : ZhLanguage, ILanguage
{
    public ZhKrLanguage()
    {
        mLanguageZh = eLanguage.eZhKr;
        ReadLanguage();
    }
    string ILanguage.Get(string la_Id)
    {
        string value = string.Empty;
        // A missing ID returns null, as in the Chinese table.
        mDicZhLanguage.TryGetValue(la_Id, out value);
        return value;
    } 
}
