/*
 * Checks a name typed into the InputField at child index 1 of this object's parent, masks blocked
 * words with asterisks, and sends the name on only when masking changes nothing. CheckWord drives
 * the flow. It loads the word list through CannotUseWord, rejects empty or too wide input, runs
 * CheckNamePbz and writes the masked text back to the field. Each rejection shows a popup that is
 * destroyed after two seconds. CheckLength supplies the width rule and StarPbz builds the masks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CheckCannotUseWord : MonoBehaviour
{
    private GameObject mErrorPromt;

    /// <summary>
    /// 计算文本长度，因为中文和英文宽度和高度不一致，一个汉子等于两个英文字符。
    /// 暂时不明白为什么要两个宽度的英文输出中文字符的时候
    /// </summary>
    /// <param name="text">需要计算的字符</param>
    /// <returns></returns>
    public int CheckLength(string text)
    {
        // Sums display width: each char above 127 adds 2 and each ASCII char adds 1, so "ab中"
        // gives 4 and an empty string gives 0.
        int length = 0;
        for (int i = 0; i < text.Length; i++)
        {
            var b = text[i];
            if (b > 127)
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }
        return length;
    }

    public static readonly char starPbz = '*';
    /// <summary>
    /// Returns a run of starPbz of the given length, so a masked word keeps its length; a length of
    /// 0 gives an empty string.
    /// </summary>
    private static string StarPbz(int length)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            sb.Append(starPbz);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 这个方法会比较消耗性能
    /// </summary>
    /// <param name="name">需要检测的字符</param>
    public static string CheckNamePbz(string name)
    {
        // Scans the name once. Each char that is a key of CannotUseWord.mDicPbz brings a list of
        // words, and every occurrence of each word anywhere in the name is swapped for stars of
        // equal length, so the indices in the scan stay valid.
        System.Diagnostics.Stopwatch sw = new Stopwatch();
        sw.Start();
        Debug.Log("s.Length = " + name.Length);
        List<string> contentList;
        List<int> indexList = new List<int>();
        for (int j = name.Length, i = 0; i < j; i++)
        {
            // Chars already masked are skipped, so masked text is not looked up again.
            if (name[i] == starPbz) continue;
            if (CannotUseWord.mDicPbz.TryGetValue(name[i], out contentList))
            {
                for (int k = contentList.Count, m = 0; m < k; m++)
                {
                    // Replace covers the whole string, so a match before or after i is masked too,
                    // not only a match that starts at i.
                    name = name.Replace(contentList[m], StarPbz(contentList[m].Length));
                    if (name[i] == starPbz)
                    {
                        // After a match at i, jumps to the word's last char. For a 3-char word at
                        // index 2, i becomes 4 and the loop's i++ resumes at 5.
                        i = i + contentList[m].Length - 1;
                        break;
                    }
                }
            }
        }

        sw.Stop();
        Debug.Log(sw.Elapsed.TotalSeconds);
        return name;
    }

    public void CheckWord() // 检测方法
    {
        string s = transform.parent.GetChild(1).GetComponent<InputField>().text;
        System.Text.StringBuilder sb_One = new System.Text.StringBuilder(s);
        Debug.Log("旧的" + sb_One);
        // The word list is loaded on every check, before any filtering.
        CannotUseWord.LoadStreamingText("pbz.txt");
        if (transform.parent.GetChild(1).GetComponent<InputField>().text.Length == 0)
        {
            mErrorPromt = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent, Vector3.zero, 0);
            mErrorPromt.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            mErrorPromt.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21400");
            mErrorPromt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            Destroy(mErrorPromt.gameObject, 2f);
        }
        else if (CheckLength(transform.parent.GetChild(1).GetComponent<InputField>().text) > 14)
        {
            mErrorPromt = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent, Vector3.zero, 0);
            mErrorPromt.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            mErrorPromt.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21401");
            mErrorPromt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            Destroy(mErrorPromt.gameObject, 2f);
        }
        else
        {
            s = CheckNamePbz(s);
            transform.parent.GetChild(1).GetComponent<InputField>().text = s;
            // Masking changed the text, so the name is refused with key 20154, and the starred
            // version stays in the field.
            if (s != sb_One.ToString())
            {
                mErrorPromt = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/NetErrorInfomation", transform.parent.parent, Vector3.zero, 0);
                mErrorPromt.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                mErrorPromt.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20154");
                mErrorPromt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                Destroy(mErrorPromt.gameObject, 2f);
            }
            else
            {
                GameObject m_Object_Canvas = UnityEngine.GameObject.Find("Object_Talk_Plane");
                var changeNameBtn = m_Object_Canvas.transform.GetChild(4).GetChild(2).GetComponent<Button>();
                Debug.Log("新的" + sb_One);
                // The button is made non-interactable before the request object is built, so it
                // cannot be pressed again.
                GetComponent<Button>().interactable = false;
                SendNewName newName = new SendNewName(UserPlayer.Instance.uid, transform.parent.GetChild(1).GetComponent<InputField>().text);
            }
        }
    }
}
