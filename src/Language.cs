/*
 * Routes text lookups by ID to one ILanguage table, chosen by assigning a language name to LaZH.
 * Language.Instance.Get forwards to that table. LangZhCh writes the result into its own Text
 * component on Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

public class Language : Singleton<Language>
{
    /// <summary>
    /// Static and shared by every Language instance, so LanguageInit replacing the singleton keeps
    /// the chosen language.
    /// </summary>
    private static ILanguage mILanguage; // 语言选择
    private static string Lazh;
    public static string LaZH 
    { 
        set 
        {
            Lazh = value;
            Debug.Log("当前所使用的语言是 ：" + Lazh);
            switch (Lazh)
            {
                case "Chinese":
                    mILanguage = new ZhChLanguage();
                    break;
                case "English":
                    mILanguage = new ZhEnLanguage();
                    break;
                case "Korean":
                    mILanguage = new ZhKrLanguage();
                    break;
                // Any other name, including null, falls back to the English table.
                default:
                    mILanguage = new ZhEnLanguage();
                    break;
            }
        } 
    }

    /// <summary>
    /// 语言初始化
    /// </summary>
    public static void LanguageInit()
    {
        // Writes the protected singleton field directly, so Instance returns this fresh object
        // from now on.
        Singleton<Language>.m_Instance = null;
        Singleton<Language>.m_Instance = new Language();
    }

    /// <summary>
    /// 语言获取
    /// </summary>
    public string Get(string la_Id)
    {
        // Returns an empty string when the lookup throws, for instance while LaZH was never
        // assigned and mILanguage is still null.
        try
        {
            return  mILanguage.Get(la_Id);
        }
        catch
        {
            return string.Empty;
        }
    }

    private static string La_zh = "eZhCh";
}

/// <summary>
/// 语言挂载物体
/// </summary>
public class LangZhCh : MonoBehaviour
{
    // 语句
    public String mLanguageId;
    /// <summary>
    /// Reads once in Awake, so LaZH has to be assigned before this object activates.
    /// </summary>
    private void Awake()
    {
        // 获取组件
        Text text = gameObject.GetComponent<Text>();
        // 设值
        text.text = Language.Instance.Get(mLanguageId);
    }
}
