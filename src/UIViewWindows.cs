/*
 * Manages popup windows through three static structures: a registry keyed by an int, a stack of
 * open windows, and parent transforms per layer. ShowWindows first pops and hides every stacked
 * window at or above the requested layer. It then reuses the registered window for the key when
 * its object still exists, otherwise it instantiates one under the layer's parent and pushes it.
 * SetLayerLv must supply the four layer parents, and SetTip the tip parent, before windows are
 * shown without an explicit parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Tool;

public class UIViewWindows{
    /// <summary>
    /// Levels 1 to 4 select layerLv[level - 1], and WinTip selects the tips parent.
    /// </summary>
    public enum IWindowsLayer {
        WinLevel1 = 1,
        WinLevel2,
        WinLevel3,
        WinLevel4,
        WinTip
    }

    private static Dictionary<int, UIViewWindows> mDicWindows = new Dictionary<int, UIViewWindows>();
    private static Stack<UIViewWindows> mStack = new Stack<UIViewWindows>();


    //窗体大小层级关系
    private static Transform tips;
    private static List<Transform> layerLv = new List<Transform>();

    private int winLevel = 1;


    private GameObject windows;
    public GameObject Windows {
        get {
            return windows;
        }

        set {
            windows = value;
        }
    }
    /// <summary>
    /// Decides whether ActiveShow destroys the window object or only deactivates it.
    /// </summary>
    private bool isDestroy;


    public UIViewWindows(GameObject _game,int _winLevel,bool _isDestroy=false) {
        winLevel = _winLevel;

        windows = _game;

        isDestroy = _isDestroy;
    }

    public static bool isTip() {
        if (tips != null) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first tip parent stays until CrearLayerLv clears it.
    /// </summary>
    public static void SetTip(Transform _tips) {
        if (!isTip()) {
            tips = _tips;
        }
    }


    /// <summary>
    /// Tips are always cleared, but the layer list is cleared only once it holds four entries. A
    /// partial list is kept for later SetLayerLv calls.
    /// </summary>
    public static void CrearLayerLv()
    {
        tips = null;
        if (layerLv.Count >= 4) {
            layerLv.Clear();
        }
    }

    /// <summary>
    /// Fills only positions not yet set. For example, with two layers stored, a four-element array
    /// adds its elements 2 and 3.
    /// </summary>
    public static void SetLayerLv(Transform[] trans)
    {
        Debug.Log("层级 1 2 3 4");
        if (layerLv.Count >= 4)
        {
            return;
        }
        Debug.Log("层级 4 3 2 1");

        int lenth = trans == null ? 0 : trans.Length;
        for (int i = 0; i < lenth; i++) {
            if (layerLv.Count <= i) {
                layerLv.Add(trans[i]);
            }
        }
    }

    #region show窗体及层级关系处理
    /// <summary>
    /// 全局窗体统一管理
    /// </summary>
    /// <param name="path">资源路径</param>
    /// <param name="vPos">偏移量</param>
    /// <param name="parent">父节点</param>
    /// <param name="key">唯一标识</param>
    /// <returns></returns>
    public static GameObject ShowWindows(string path, Vector3 vPos,int key,IWindowsLayer winLayer, Transform parent = null, bool isDestroy=false,bool isGetPush=false)
    {
        if (mStack.Count > 0)
        {
            //判断栈顶界面，如果比当前界面高，则释放栈顶界面，并出栈！！！
            int count = mStack.Count;
            // Pops while the top window's level is at or above the new one. For example, levels 1,
            // 2, 3 (top) and a new level 2 pops 3 and 2 and keeps 1. The pop happens inside the
            // log call.
            for (int i = 0; i < count; i++) {
                UIViewWindows wind = mStack.Peek();
                if (wind.winLevel >= (int)winLayer)
                {
                    wind.ActiveShow();
                    Debug.Log(mStack.Pop().Windows);
                }

            }
        }

        bool isHttp = false;
        UIViewWindows uiviewWin;
        // A registered entry is reused as is when its window object still exists. A destroyed
        // object compares equal to null in Unity, so that case recreates it.
        if (mDicWindows.TryGetValue(key, out uiviewWin)) {
            mStack.Push(uiviewWin);
            if (uiviewWin.Windows != null) {
                isHttp = true;
            }
        }

        if (!isHttp) {
            if (parent == null)
            {
                parent = (int)winLayer != (int)IWindowsLayer.WinTip ? layerLv[(int)winLayer - 1] : tips;
            }
            //设置层级。
            GameObject go = HttpInitCreat.InitHttpInitCreat(path, parent, vPos);

            // An existing entry keeps its original level and isDestroy and only receives the new
            // object.
            if (uiviewWin == null) {
                uiviewWin = new UIViewWindows(go, (int)winLayer, isDestroy);
                mDicWindows.Add(key, uiviewWin);
            }
            else {
                uiviewWin.Windows = go;
            }

            mStack.Push(uiviewWin);
        }

        if (!isGetPush) {
            Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
        }
        // Moving the window to the last sibling draws it above the others under the same parent.
        uiviewWin.WindowShow();
        return uiviewWin.Windows;
    }


    /// <summary>
    /// Empties the stack without hiding any window, and the registry is kept.
    /// </summary>
    public static void CrearStacl() {
        mStack.Clear();
    }

    /// <summary>
    /// 显示窗体
    /// </summary>
    public void ActiveShow()
    {
        if (windows != null) {
            if (isDestroy)
            {
                Object.Destroy(windows);
            }
            else
            {
                windows.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// 处理窗体至于最后
    /// </summary>
    public void WindowShow()
    {
        if (windows != null) {
            windows.transform.SetAsLastSibling();
            windows.SetActive(true);
        }
    }
}
