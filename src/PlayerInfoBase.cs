/*
 * Base for player-info sub-panels, holding a title, a prefab path and the panel object whose
 * buttons can be cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoBase
{
    protected string mTitle;
    protected string mPath;
    protected GameObject game;
    /// <summary>
    /// 移除界面上所有事件
    /// </summary>
    public virtual void RemoveAllPlaneOnClick()
    {
        
        // Nothing is cleared when no panel object exists; the search also covers inactive buttons.
        if(game==null){
            return;
        }
        Button[] btns = game.GetComponentsInChildren<Button>(true);
        int count = btns.Length;
        Debug.Log(count);

        for (int i = 0; i < count; i++)
        {
            btns[i].onClick.RemoveAllListeners();
        }
    }

    public static readonly string InfoPath = "Prefab/PlayerInfo/";
    protected int index;
}
