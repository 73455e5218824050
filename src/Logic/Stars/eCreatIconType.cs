namespace Logic.Stars
{
    /// <summary>
    /// 工坊图标类型 (cloth kind ids): Weapon2 (trousers2) is priced as Weapon (trousers).
    /// </summary>
    public enum eCreatIconType
    {
        Weapon = 6,
        Weapon2 = 31,
    }
}
