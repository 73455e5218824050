namespace Game.LoadRes
{
    /// <summary>
    /// 换装菜单 ID given to MenuManage.Set_Index. The head menus (face, hats, earrings) zoom the
    /// body in; LotteryGame opens the second menu level (MenuLevel2), Shop the third (the outfit
    /// sets, MenuLvSet), Gold the saved outfits of the icon grid, Cover the second icon panel.
    /// </summary>
    public enum IDMenu
    {
        Menu = 0,
        Free = 2,
        Bpm = 12,
        Song = 104,
        LotteryGame = 101,
        Shop = 300,
        Cover = 301,
        Gold = 302,
    }
}
