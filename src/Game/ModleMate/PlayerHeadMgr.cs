/*
 * Loads player avatar entries from the head config table into a static dictionary keyed by icon
 * id, and answers lookups of an avatar's text and name. The table is read only once, on the first
 * construction of the manager, because the constructor skips the load while the shared dictionary
 * already exists. Each data row becomes a Head holding its key, its name and its text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.ModleMate;
using Game.Tool;
using SimpleJSON;


namespace Game.ModleMate
{
    /// <summary>
    /// One avatar row. The key is fixed at construction, and the name and text are filled in
    /// afterwards by the manager.
    /// </summary>
    public  class Head
    {
        string mKey;
        string contentHend;
        public string mName;
        public Head(string key)
        {
            mKey = key;

        }
        /// <summary>
        /// The setter ignores null or empty input and keeps the previous value, so the getter
        /// returns null until a non-empty text has been set once. Each '^' is turned into ','
        /// because the table itself is split on commas. For example, "a^b" is stored as "a,b".
        /// </summary>
        public string mContent
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                    contentHend = value.Replace('^', ',');
            }

            get
            {
                return contentHend;
            }
        }

        public string Key
        {
            get { return mKey; }
        }

    }
    public class PlayerHeadMgr :Singleton<PlayerHeadMgr>
    {
        /// <summary>
        /// This field is static, so all manager instances share it. Its null check in the
        /// constructor is what limits ReadFile to a single run.
        /// </summary>
        static Dictionary<string, Head> mDicHead;
        public PlayerHeadMgr()
        {
            if (mDicHead == null)
            {
                mDicHead = new Dictionary<string, Head>();
                ReadFile();
            }
        }

        private void ReadFile()
        {
            string[] tmpString = Game.Tool.StreamTool.LoadStreamingText(ConfigFile.fileHead);
            // The table's fourth line (index 3) is logged only when at least four lines exist, so
            // short files do not throw here.
            if (tmpString != null && tmpString.Length > 3)
                Debug.Log("<color=#af4562>玩家头像信息</color>"+ tmpString[3]);
            if (tmpString == null||tmpString.Length==0)
            {
                return;
            }
            char _t = ',';

            // Row 0 is the header, which is mapped from column name to column index. The header
            // must contain "icon" and "text" columns, otherwise the dictionary lookups below throw
            // KeyNotFoundException.
            Dictionary<string, int> dic = StreamTool.GetDataName(tmpString[0]);
            int arrayNum = tmpString.Length;
            for (int i = 1; i < arrayNum; i++)
            {
                if (string.IsNullOrEmpty(tmpString[i]))
                {
                    continue;
                }
               
                string[] arrayCsvString = tmpString[i].Split(_t);
                string id = arrayCsvString[dic["icon"]];
                Head temp = new Head(id);
                // When an icon id repeats, the first row wins and later rows are dropped without
                // any error.
                if (!mDicHead.ContainsKey(id))
                {
                    mDicHead.Add(id, temp);
                    temp.mContent = arrayCsvString[dic["text"]];
                    // The name is always taken from column 0, whatever that column's header says.
                    temp.mName = arrayCsvString[0];
                    Debug.Log("<color=#af4562>玩家头像信息</color>" + id+ "   "+temp.mContent + "   " + temp.mName);
                }
            }
        }

        /// <summary>
        /// On a miss this returns string.Empty rather than null, so callers can use the result
        /// without a null check.
        /// </summary>
        public string HeadContentGet(string key)
        {
            Debug.Log("<color=#af4562>玩家头像信息key</color>" + key);
            Head temp = null;
            mDicHead.TryGetValue(key, out temp);
            if (mDicHead.TryGetValue(key,out temp))
            {
                Debug.Log("<color=#af4562>玩家头像信息head.mContent</color>" + temp.mContent);
                return temp.mContent;
            }
            Debug.Log("<color=#af4562>玩家头像信息为null</color>" );
            return string.Empty;
        }
        public string HeadNameGet(string key)
        {
            Head temp = null;
            mDicHead.TryGetValue(key, out temp);
            if (temp!=null)
            {
                
                return temp.mName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a new list copied from the current keys, so changing it does not touch the
        /// dictionary. It returns null only when the dictionary was never created.
        /// </summary>
        public List<string> KeyGet()
        {
            List<string> list = null;
            if (mDicHead!=null)
            {
                 list = new List<string>(mDicHead.Keys);
            }
            return list;

        }
    }
}
