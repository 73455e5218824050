/*
 * Keeps a lazily built static map from menu kind to one shared plane instance; only ePlayInfo is
 * registered, so any other kind gets null.
 */
using System.Collections.Generic;

public class MenuPlaneBase
{
    protected string[] mContent;
    protected IPlayerInfo[] mIPlayerInfo;
    public virtual void RemoveAllOnClick() { }
}
public class MenuPlaneMgr
{
    private static Dictionary<eMenuPlane, IMenuPlane> mDicMenu;

    private static void Creat()
    {
        mDicMenu = new Dictionary<eMenuPlane, IMenuPlane>();
        mDicMenu.Add(eMenuPlane.ePlayInfo, new MenuPlanePlayerInfo());
    }

    public static IMenuPlane Get(eMenuPlane eMenu)
    {
        if (mDicMenu == null)
        {
            // The map is built once and its instances are reused on every later call.
            Creat();
        }
        IMenuPlane iPlane = null;
        mDicMenu.TryGetValue(eMenu, out iPlane);
        return iPlane;
    }
}
