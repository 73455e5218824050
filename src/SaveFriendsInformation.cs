using System.Collections.Generic;
using Game.ModleMate;

/// <summary>
/// 好友衣柜: the friend whose wardrobe is borrowed for a party. frienduid 0 means none (the
/// dressing room resets it on open), borrowtime 0 means no borrow in force.
/// </summary>
public static class SaveFriendsInformation
{
    public static int frienduid;
    public static int borrowtime;
    /// <summary>
    /// 好友的服装, keyed by cloth id
    /// </summary>
    public static Dictionary<int, ClothModle> ClothModleDic = new Dictionary<int, ClothModle>();
}
