using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Game.Tool
{
    /// <summary>
    /// 数据表读取: the tables ship under Application.streamingAssetsPath; a downloaded copy keeps the
    /// same relative path under Application.persistentDataPath (VersiomPathWWW), and the callers
    /// that ask for it try it first.
    /// </summary>
    public static class StreamTool
    {
        /// <summary>
        /// Folder of the config files (pbz.txt) under either root.
        /// </summary>
        public const string AbundleConfig = "/";

        /// <summary>
        /// The lines of a table, split on '\n' only, so a CRLF file keeps the '\r' at the end of
        /// each line that the readers strip. A missing file gives null.
        /// </summary>
        public static string[] LoadStreamingText(string name)
        {
            string path = Application.streamingAssetsPath + "/" + name;
            if (!File.Exists(path))
            {
                Debug.LogError(path + " 不存在");
                return null;
            }
            return File.ReadAllText(path).Split('\n');
        }

        /// <summary>
        /// Column name to column index of a header line; the '\r' ending the line is not part of
        /// the last name.
        /// </summary>
        public static Dictionary<string, int> GetDataName(string line)
        {
            Dictionary<string, int> dic = new Dictionary<string, int>();
            string[] names = line.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i].Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    dic[name] = i;
                }
            }
            return dic;
        }

        /// <summary>
        /// Path of the downloaded copy of a file: persistentDataPath + folder + name.
        /// </summary>
        public static string VersiomPathWWW(string name, string folder = AbundleConfig)
        {
            return Application.persistentDataPath + folder + name;
        }

        /// <summary>
        /// Root of the shipped files; callers add the folder and name.
        /// </summary>
        public static string StreamingPathWWW()
        {
            return Application.streamingAssetsPath;
        }

        /// <summary>
        /// Appends one line to a file, creating it when missing.
        /// </summary>
        public static void CreateFile(string path, string name, string line)
        {
            File.AppendAllText(path + "/" + name, line + "\n");
        }

        /// <summary>
        /// The non-empty lines of a file, or null when there is no such file.
        /// </summary>
        public static ArrayList LoadFile(string path, string name)
        {
            string file = path + "/" + name;
            if (!File.Exists(file))
            {
                return null;
            }
            ArrayList list = new ArrayList();
            foreach (string line in File.ReadAllLines(file))
            {
                if (!string.IsNullOrEmpty(line))
                {
                    list.Add(line);
                }
            }
            return list;
        }
    }
}
