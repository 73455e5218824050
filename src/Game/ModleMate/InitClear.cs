
/*
 * Drops the cached big-bag and mall dictionaries and calls SuitModleMgr.Crear to reset loaded
 * data.
 */
namespace Game.ModleMate{
    /// <summary>
    /// 初始化清理
    /// </summary>
    public class InitClear
    {
        public static void InitReset()
        {
            BigBagVersion.mDicBigBag = null;
            MallVersion.mDicMall = null;
            SuitModleMgr.Crear();
        }
    }
}
