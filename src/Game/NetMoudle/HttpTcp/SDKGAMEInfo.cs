namespace Game.NetMoudle.HttpTcp
{
    /// <summary>
    /// The role's times from get_player_data, for what the game tells the SDK (GameRoleInfo).
    /// </summary>
    public static class SDKGAMEInfo
    {
        public static string registerTime;  // 创角时间, 1970 年起的秒数
        public static string loginTime;     // 上次登录时间
    }
}
