using System;

namespace Game.Sockets
{
    /// <summary>
    /// The player's role as the platform SDK is told of it (create role, enter game).
    /// </summary>
    [Serializable]
    public class GameRoleInfo
    {
        public string roleId;
        public string roleName;
        public int roleLevel;
        public string createTime;   // 创角时间 (秒)
        public string loginTime;    // 上次登录时间
    }
}
