namespace Game.NetMoudle.HttpTcp
{
    public static class InstallApk
    {
        /// <summary>
        /// Versions read "package.package.resources" (e.g. 2.0.112261). 0: the first two parts differ,
        /// another install package is needed; 1: only the resources differ; 2: the same version.
        /// </summary>
        public static int GetInstallID(string localVersion, string serverVersion)
        {
            string[] local = localVersion.Split('.');
            string[] server = serverVersion.Split('.');
            if (local[0] != server[0] || local[1] != server[1])
            {
                return 0;
            }
            if (local[2] != server[2])
            {
                return 1;
            }
            return 2;
        }
    }
}
