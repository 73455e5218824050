/*
 * Brings locally stored files in line with a server listing of file names and MD5 hashes.
 * RecLoadStart runs ReadLocalVersion, which loads the local listing into oldRecDic and then
 * compares it with the server listing. Matching entries are dropped from oldRecDic, and every
 * other server entry is queued in downRecDic with its size added to downloadTotalSize. LoadRecFile
 * must come afterwards: it downloads the queue behind a progress bar, stores the server listing
 * only if every file saved, and deletes the files whose names remain in oldRecDic. Both coroutines
 * end by calling the shared mAction callback.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;

public class RecDownLoad : MonoBehaviour
{
    public static string mRecPath = "http://download.example/";

    Action mAction;

    /// <summary>
    /// Both sizes are in kilobytes, as GetDownloadSize reads them; the current size grows by bytes
    /// / 1024 for each saved file.
    /// </summary>
    public float downloadTotalSize; // 总共的下载大小
    public float downloadcurrSize; // 当前的下载大小

    string fileLoad = string.Empty;
    // 首次启动读取到的 字典 [key:文件名 value:MD5] 将不存在的重新下载写入
    Dictionary<string, string> oldRecDic;
    /// <summary>
    /// Server file names whose hash differs from the local one or is absent locally;
    /// ReadLocalVersion fills it and ReadServerVersion downloads it in order.
    /// </summary>
    List<string> downRecDic;

    // 字典缓存问题，防止长期无用数据残留，将 起始文件和 缓存文件对比，不同则删除
    List<string> listDel = new List<string>();
    /// <summary>
    /// Folder holding version.txt; set in Awake, so both coroutines depend on Awake having run.
    /// </summary>
    string mVecsionPath;
    /// <summary>
    /// 检查网络状态
    /// </summary>
    public static int NetWorkState()
    {
        // Returns 1 on mobile data, 2 on a local network, and 0 when unreachable.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            return 1;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            return 2;
        return 0;
    }

    /// <summary>
    /// 设置本地数据版本路径
    /// </summary>
    void Awake()
    {
        mVecsionPath = Application.persistentDataPath;
        oldRecDic = new Dictionary<string, string>();
        downRecDic = new List<string>();
    }

    #region 本地版本读取
    /// <summary>
    /// 加载本地的Version文件
    /// </summary>
    /// <returns></returns>
    IEnumerator ReadLocalVersion()
    {
        // Cleared at the start so that a failed server request leaves nothing to save as the new
        // listing.
        fileLoad = string.Empty;
        yield return new WaitForFixedUpdate();

        #region 本地文件读取加载

        FileInfo fi = new FileInfo(mVecsionPath + "/version.txt");
        string part;
        // Without a previously saved listing, the listing bundled under Resources at
        // Config/version is the starting point.
        if (!fi.Exists)
        {
            part = Resources.Load<TextAsset>("Config/version").text;
        }
        else
        {
            StreamReader sw = fi.OpenText();
            part = sw.ReadToEnd();
            sw.Close();
            sw.Dispose();
        }
        Debug.Log(part);
        if (!string.IsNullOrEmpty(part))
        {
            string[] vecsion = part.Split('\n');
            int length = vecsion.Length;
            // 先读取当前的数据字典 上一次运行读取到的文件
            for (int i = 1; i < length - 1; i++)
            {
                // The first line and the piece after the last newline are skipped; each remaining
                // line is name,md5,... A duplicate name or a line without a comma throws, which
                // ends the coroutine before mAction runs.
                string[] info = vecsion[i].Split(',');
                oldRecDic.Add(info[0], info[1]);
            }
        }
        #endregion

        #region 服务器文件读取
        // 比对服务器获得需要更新的文件
        WWW www_version = new WWW(mRecPath + "version.txt");
        Debug.Log(mRecPath + "version.txt");
        yield return www_version;
        if (www_version.error != null)
        {
            Debug.Log(www_version.error);
        }
        else
        {
            fileLoad = www_version.text; // string对象读取到的版本信息
            Debug.Log(www_version.text);
            if (!string.IsNullOrEmpty(fileLoad))
            {
                // 处理远端版本信息处理
                string[] fileInfo = fileLoad.Split('\n');
                int length = fileInfo.Length;
                for (int i = 1; i < length - 1; i++)
                {
                    string[] info = fileInfo[i].Split(',');
                    string oldMd5;
                    if (oldRecDic.TryGetValue(info[0], out oldMd5) && info[1] == oldMd5) // 名称一致 转到说明 MD5也相等 老文件和服务端文件相等
                    {
                        // Removing an unchanged entry leaves in oldRecDic only local names that
                        // are missing from the server or whose hash differs; ReadServerVersion
                        // deletes all of these.
                        oldRecDic.Remove(info[0]);
                    }
                    else
                    {
                        downRecDic.Add(info[0]);
                        float size = 0;
                        // Drops the final character of the third field before parsing, so "12.5"
                        // followed by one extra character adds 12.5; an unparsable field adds 0.
                        float.TryParse(info[2].Remove(info[2].Length - 1, 1), out size);
                        downloadTotalSize += size;
                    }
                }
            }
            Debug.Log(1);
        }
        www_version.Dispose();

        #endregion

        // Runs whether or not the server request failed.
        if (mAction != null)
            mAction();
    }
    #endregion

    #region 文件下载
    public void LoadRecFile(Action action)
    {
        mAction = action;
        // Uses downRecDic and fileLoad as ReadLocalVersion left them, so RecLoadStart must have
        // completed first.
        StartCoroutine(ReadServerVersion());
    }
    GameObject downPrompt;
    IEnumerator ReadServerVersion()
    {
        downPrompt = HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/DownLoadUIForm", transform, Vector3.zero, 0);

        // Depends on the prefab layout: child 1 holds the Scrollbar, and Text components 1 and 2
        // show the current and total size.
        Scrollbar barTran = downPrompt.transform.GetChild(1).GetComponent<Scrollbar>();
        int length = downRecDic.Count;
        bool allSaved = true;

        Text[] text = downPrompt.GetComponentsInChildren<Text>();
        text[2].text = "/ " + GetDownloadSize((float)downloadTotalSize) + " )";
        // Files are fetched one at a time, each after the previous download finishes.
        for (int i = 0; i < length; i++)
        {
            // 将服务端文件保存到本地
            WWW download = new WWW(mRecPath + downRecDic[i]);
            yield return download;

            // A failed request or failed write skips the progress update and marks the run
            // incomplete, but the loop moves on to the next file.
            if (download.error == null && SaveAssets(Application.persistentDataPath, downRecDic[i], download.bytes))
            {
                downloadcurrSize += (float)download.bytes.Length / 1024;
                text[1].text = "( " + GetDownloadSize((float)downloadcurrSize);
                // Example: 512 KB saved of 2048 KB total sets the bar to 0.25.
                barTran.size = (float)downloadcurrSize / (float)downloadTotalSize;
            }
            else
            {
                allSaved = false;
            }
            download.Dispose();
        }

        // 把服务端的文件存储到本地
        // 保存版本资源
        if (allSaved)
            VersionSvaeMD5(fileLoad);
        // 删除无用文件
        foreach (KeyValuePair<string, string> a in oldRecDic)
        {
            // 删除本地残留文件
            ResDelData(Application.persistentDataPath, a.Key);
        }

        Destroy(downPrompt);
        if (mAction != null)
            mAction();
    }
    /// <summary>
    /// Input is taken as kilobytes: 500 gives "500.00 KB", 2048 gives "2.00 MB", and 1048576 gives
    /// "1.00 GB".
    /// </summary>
    public string GetDownloadSize(float value)
    {
        if (value < 1024)
        {
            return value.ToString("F2") + " KB";
        }
        else if (value < 1024 * 1024)
        {
            return (value / 1024).ToString("F2") + " MB";
        }
        return (value / 1024 / 1024).ToString("F2") + " GB";
    }
    private void ResDelData(string path, string name)
    {
        // Names that resolve outside path are only logged and never deleted.
        if (!IsInsideFolder(path, name))
        {
            Debug.Log(path + "/" + name);
            return;
        }
        // For a nested name such as "a/b/c.png", "a/b" is appended to path and "c.png" becomes the
        // file name.
        string[] nameValue = name.Split('/');
        if (nameValue.Length > 1)
        {
            name = name.Replace('/' + nameValue[nameValue.Length - 1], string.Empty);
            path += "/" + name;
        }
        Debug.Log(path);
        // A missing directory is created before the file check, as in SaveAssets.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        FileInfo t = new FileInfo(path + "/" + nameValue[nameValue.Length - 1]);
        if (t.Exists)
        {
            t.Delete();
        }
    }

    /// <summary>
    /// Writes bytes to path/name and replaces any existing file. Returns false when the name
    /// resolves outside path or the write throws, and ReadServerVersion then marks the run
    /// incomplete.
    /// </summary>
    public static bool SaveAssets(string path, string name, byte[] bytes)
    {
        if (!IsInsideFolder(path, name))
        {
            Debug.Log(path + "保存出错！");
            return false;
        }
        string[] nameValue = name.Split('/');
        if (nameValue.Length > 1)
        {
            name = name.Replace('/' + nameValue[nameValue.Length - 1], string.Empty);
            path += "/" + name;
        }
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        FileInfo t = new FileInfo(path + "/" + nameValue[nameValue.Length - 1]);
        if (t.Exists)
        {
            t.Delete();
        }
        Stream sw;
        try
        {
            sw = t.Create();
            sw.Write(bytes, 0, bytes.Length);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            Debug.Log(path + "保存出错！");
            return false;
        }
        return true;
    }

    // 判断文件名拼接后是否仍位于目录内
    private static bool IsInsideFolder(string basePath, string name)
    {
        try
        {
            // The root gets exactly one trailing separator, so a sibling folder sharing the
            // prefix, such as base2 next to base, fails the StartsWith test.
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // An absolute name makes Combine ignore root, so it fails the check as well.
            string full = Path.GetFullPath(Path.Combine(root, name));
            return full.StartsWith(root, StringComparison.Ordinal);
        }
        catch
        {
            // Invalid path characters and other path errors count as outside.
            return false;
        }
    }
    #endregion
    // 保存MD5版本文件

    // 加载并存储
    private void VersionSvaeMD5(string content)
    {
        // Overwrites the local listing with the server text unchanged, so the next
        // ReadLocalVersion compares against it; null content leaves an empty file.
        FileInfo t = new FileInfo(mVecsionPath + "/version.txt");
        if (t.Exists)
        {
            t.Delete();
        }
        StreamWriter sw;

        sw = t.CreateText();
        StringBuilder sb = new StringBuilder();
        if (content != null)
        {
            sw.Write(content);
        }
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// 从本地获取最新数据包版本
    /// </summary>
    public void RecLoadStart(Action action)
    {
        // Shares mAction with LoadRecFile, and whichever is called later replaces the callback.
        mAction = action;
        StartCoroutine(ReadLocalVersion());
    }
}
