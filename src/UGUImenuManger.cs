/*
 * Switches between the body-part submenus of the dress-up screen and the icon view. MMid is the
 * open submenu, matched against each UGUImeun's selfID, and menuId is the item handed to the icon
 * view. Awake clears the current clothes and stores the instance in the static intance field.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic.Party;

/// <summary>
/// 管理上一次点击的对应UI
/// 管理第 各身体选项UI界面 的切换
/// 点击ICON 后--进入 3D渲染界面
/// 设置 ICON ID
/// </summary>
public class UGUImenuManger : MonoBehaviour
{
    public List<UGUImeun> MMmanger;
    public int MMid;
    public int menuId;
    public static UGUImenuManger intance;
    public GameObject icon;


    void Awake()
    {
        PartModleData.instance.ClearCurrClothes();
        intance = this;
    }
    /// <summary>
    /// 按钮根据 ID 切换进入相应菜单,从后往前
    /// </summary>
    public void NextMenu()
    {
        // Only IDs 100, 101 and 110 open a submenu here; any other MMid changes nothing.
        if (MMid == 100 || MMid == 101 || MMid == 110)
        {
            if (icon.activeSelf)
            {
                menuId = 0;
                gameObject.SetActive(true);
                icon.SetActive(false);
            }
            for (int i = 0; i < MMmanger.Count; i++)
            {
                if (MMmanger[i].selfID == MMid)
                {
                    MMmanger[i].gameObject.SetActive(true);
                    MMid = MMmanger[i].selfID;
                    break;
                }
            }
        }

    }


    /// <summary>
    /// ICON 点击事件
    /// </summary>
    public void IconMenu()
    {
        // Items 1 to 37 and above 101 open the icon view; 0 and 38 to 101 do nothing.
        if ((menuId > 0 && menuId <= 37) || menuId > 101)
        {
            icon.SetActive(true);
            gameObject.SetActive(false);
            icon.GetComponent<IconManger>().MenuId = menuId;
        }
    }
    /// <summary>
    /// 进入派对场景
    /// </summary>
    public void LoadLevel()
    {
        // Items 2, 12 and 104 call Narrow first, here and in LastMenu.
        if (menuId == 2 || menuId == 104 || menuId == 12)
        {
            IconManger.instance.Narrow();
        }
        StartCoroutine("Level");
    }


    System.Collections.IEnumerator Level()
    {
        // The scene load waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        GameStartLogic.Instance.LoadScence("GameDebut");
        GameStartLogic.Instance.loadOverDo();
    }
    /// <summary>
    /// 返回换装总菜单
    /// </summary>
    public void LastMenu()
    {
        if (menuId == 2 || menuId == 104 || menuId == 12)
        {
            IconManger.instance.Narrow();
        }
        for (int i = 0; i < MMmanger.Count; i++)
        {
            UGUImeun mMenu = MMmanger[i];
            if (mMenu.selfID == MMid)
            {
                // With a different last-click ID, an open icon view is closed first; otherwise the
                // submenu is hidden and the one named by LastClickID is opened through NextMenu.
                // With matching IDs NextMenu runs and the loop continues.
                if (mMenu.selfID != mMenu.LastClickID)
                {
                    if (icon.activeSelf)
                    {
                        menuId = 0;
                        gameObject.SetActive(true);
                        icon.SetActive(false);
                        return;
                    }
                    mMenu.gameObject.SetActive(false);
                    MMid = mMenu.LastClickID;
                    NextMenu();
                    return;
                }
                else
                {
                    NextMenu();
                }
            }
        }
    }
}
