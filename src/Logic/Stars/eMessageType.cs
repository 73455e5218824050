namespace Logic.Stars
{
    /// <summary>
    /// 工坊请求类型, passed with HttpCheck.SendMessage
    /// </summary>
    public enum eMessageType
    {
        Clothes = 1,
        ClothesEnchant = 2,
    }
}
