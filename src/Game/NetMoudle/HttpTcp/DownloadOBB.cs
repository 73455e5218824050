using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Game.NetMoudle.HttpTcp
{
    /// <summary>
    /// Looks for the expansion file (OBB) before the login scene goes on. It is not fetched here:
    /// a missing file is logged with the address it would come from, and the start goes on.
    /// </summary>
    public class DownloadOBB : MonoBehaviour
    {
        private string mObbUrl;
        private string mObbPath;

        public void Initialize(string url)
        {
            mObbUrl = url;
            mObbPath = Application.persistentDataPath + "/main.obb";
        }

        public IEnumerator CheckObb(Action callBack)
        {
            yield return null;
            if (File.Exists(mObbPath))
            {
                Debug.Log("OBB: " + mObbPath);
            }
            else
            {
                Debug.Log("OBB not found: " + mObbPath + " (" + mObbUrl + ")");
            }
            callBack();
        }
    }
}
