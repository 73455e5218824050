/*
 * Loads a comma-separated word list, decrypts it and indexes each word by its first character in a
 * shared static dictionary. A second helper strips line feeds from text. Loading tries the
 * versioned path first and falls back to the streaming-assets config path if that request reports
 * an error. Both methods time their work with a Stopwatch and log the elapsed seconds.
 */
using Game.Sockets;
using Game.Tool;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CannotUseWord
{

    /// <summary>
    /// 字典 首字母
    /// </summary>
    public static Dictionary<char, List<string>> mDicPbz = new Dictionary<char, List<string>>();
    /// <summary>
    /// 缓存
    /// </summary>
    public static string[] LoadStreamingText(string pathStr)
    {
        // The .csv extension is removed before the path is built, so callers may pass the name
        // with or without it.
        pathStr = pathStr.Replace(".csv", string.Empty);
        Debug.Log(pathStr);
        string m_URLpath = StreamTool.VersiomPathWWW(pathStr);
        Debug.Log(m_URLpath);
        WWW www = new WWW(m_URLpath);
        // Spins until the request completes, so the method returns only after the text is
        // available.
        while (!www.isDone) { }
        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            m_URLpath = StreamTool.StreamingPathWWW() + StreamTool.AbundleConfig + pathStr;
            Debug.Log(m_URLpath);
            www = new WWW(m_URLpath);
            while (!www.isDone) { }
        }
        string dymm = UEncrypt.Decrypt(www.text);
        Debug.Log("该服务器执行解密");

        // An empty decrypt result is logged but processing continues; splitting it yields one
        // empty entry, which the loop skips.
        if (dymm == string.Empty)
        {
            Debug.LogError(pathStr + "出错");
        }

        Stopwatch sw = new Stopwatch();
        sw.Start();

        string[] downArray = dymm.Split(',');

        for (int i = 0, iCount = downArray.Length; i < iCount; i++)
        {
            if (!string.IsNullOrEmpty(downArray[i]))
            {
                char charF = downArray[i][0];

                List<string> listValues;
                // Words are grouped under their first character, and each call appends to whatever
                // lists the static dictionary already holds.
                if (!mDicPbz.TryGetValue(charF, out listValues))
                {
                    listValues = new List<string>();
                    listValues.Add(downArray[i]);
                    mDicPbz.Add(charF, listValues);
                }
                else
                {
                    listValues.Add(downArray[i]);
                }
         }

        }
        sw.Stop();

        Debug.Log(sw.Elapsed.TotalSeconds);

        // Returns the raw split array, including any empty entries the dictionary skipped.
        return downArray;
    }
    /// <summary>
    /// 替换换行
    /// </summary>
    public static string ReplaceChangeline(string text)
    {
        // The regex \n matches a line-feed character, so "a\nb" becomes "ab"; carriage returns are
        // left in place.
        string pattern = "\\n";
        Stopwatch sw = new Stopwatch();
        sw.Start();
        string strR = Regex.Replace(text, pattern, "");
        sw.Stop();
        Debug.Log(sw.Elapsed.TotalSeconds);
        return strR;
    }
}
