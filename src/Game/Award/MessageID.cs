namespace Game.Award
{
    /// <summary>
    /// 换色 / 换款 请求类型, passed with HttpCheck.SendMessage
    /// </summary>
    public enum MessageID
    {
        ChangeColor = 1,
        ChangeStyle = 2,
    }
}
