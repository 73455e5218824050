/*
 * Serves the player-info menu: three tab labels and three sub-panels (player info, free
 * attributes, options). Only one sub-panel is shown at a time, because switching hides the
 * previous panel before loading and showing the chosen one.
 */
using Game.Tool;
using UnityEngine;

public class MenuPlanePlayerInfo : MenuPlaneBase, IMenuPlane
{
    private IPlayerInfo mCurrPlayerInfo;
    public MenuPlanePlayerInfo()
    {
        mContent = new string[3];
        // Passed to the tab buttons by ResetPlane, in the same order as the panels in
        // mIPlayerInfo.
        mContent[0] = "20019";
        mContent[1] = "20020";
        mContent[2] = "20021";
        mIPlayerInfo = new IPlayerInfo[3];
        mIPlayerInfo[0] = new PlayerInfoPlane();//玩家信息
        mIPlayerInfo[1] = new PlayerNaturePlane();//玩家自由属性
        mIPlayerInfo[2] = new PlayerOptionsPlane();//游戏选项
       
    }

    public override void RemoveAllOnClick()
    {
        int count = mIPlayerInfo.Length;
        ((PlayerInfoPlane)mIPlayerInfo[0]).RemoveAllPlaneOnClick();
        ((PlayerInfoBase)mIPlayerInfo[1]).RemoveAllPlaneOnClick();
        ((PlayerInfoBase)mIPlayerInfo[2]).RemoveAllPlaneOnClick();
    }

    void IMenuPlane.ResetPlane(Transform parent)
    {
        parent.GetComponentInChildren<UguiButtonChange>().ButtonContent(mContent);
    }

    IPlayerInfo IMenuPlane.IPlayerInfoGet(Transform parent, int index)
    {
        // An index past the three panels returns null and leaves the current panel shown.
        if ((mIPlayerInfo.Length) <= index)
        {
            return null;
        }
        // Null only before the first selection.
        if (mCurrPlayerInfo != null)
        {
            mCurrPlayerInfo.SetActive(false);
        }
        mCurrPlayerInfo = mIPlayerInfo[index];
        mCurrPlayerInfo.PlayerInfoGet(parent);
        mCurrPlayerInfo.SetActive(true);
        return mCurrPlayerInfo;
    }
}
