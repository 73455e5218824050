namespace Game.UserData
{
    /// <summary>
    /// 功能模块: index into MianMenu.mMainShow (1 = the module is open).
    /// </summary>
    public enum ModuleType
    {
        Shop = 9,
    }
}
