namespace Game.Task
{
    /// <summary>
    /// 主菜单窗口标识: the UIViewWindows keys of the main menu windows
    /// (10011 player info and 10012 prompts are written as numbers by their callers).
    /// </summary>
    public static class ViewWindows
    {
        public const int Windows_10001 = 10001;//签到
        public const int Windows_10002 = 10002;//七日签到
        public const int Windows_10003 = 10003;//商店
        public const int Windows_10004 = 10004;//星球
        public const int Windows_10005 = 10005;//任务
        public const int Windows_10006 = 10006;//材料
        public const int Windows_10007 = 10007;//商城
        public const int Windows_10008 = 10008;//邮件
        public const int Windows_10009 = 10009;//活动
    }
}
