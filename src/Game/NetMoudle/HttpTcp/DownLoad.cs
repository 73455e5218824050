namespace Game.NetMoudle.HttpTcp
{
    /// <summary>
    /// The resource download: where the files come from and how it ended.
    /// </summary>
    public static class DownLoad
    {
        public static string mDownPath;     // "<download_url>Android/"

        public enum eDown
        {
            Finish,
        }
    }
}
