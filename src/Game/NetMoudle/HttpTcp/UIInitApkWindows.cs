using UnityEngine;

namespace Game.NetMoudle.HttpTcp
{
    /// <summary>
    /// A new install package is needed: its address (check_version install_url) is opened, so the
    /// system downloads and installs it.
    /// </summary>
    public class UIInitApkWindows : MonoBehaviour
    {
        public static string urlApk;

        void Start()
        {
            Application.OpenURL(urlApk);
        }
    }
}
