using System;
using UnityEngine;

namespace Game.NetMoudle.HttpTcp
{
    /// <summary>
    /// The resource download window: RecDownLoad compares the local resource list with the one at
    /// DownLoad.mDownPath, downloads the changed files with its progress bar, then enevtDown tells
    /// the end.
    /// </summary>
    public class UIDownWindows : MonoBehaviour
    {
        public event Action<DownLoad.eDown> enevtDown;

        public void WaitDownStart()
        {
            RecDownLoad.mRecPath = DownLoad.mDownPath;
            RecDownLoad down = gameObject.AddComponent<RecDownLoad>();
            down.RecLoadStart(() => down.LoadRecFile(DownFinish));
        }

        private void DownFinish()
        {
            if (enevtDown != null)
            {
                enevtDown(DownLoad.eDown.Finish);
            }
        }
    }
}
