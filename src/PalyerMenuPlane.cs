/*
 * Drives the player menu window. MenuPlane picks the plane, blurs the background, fills the tabs
 * and opens the first sub-panel with its title image. Each tab click swaps the sub-panel and
 * title, and exit removes the blur and destroys the window. Awake must run before MenuPlane, since
 * it finds the title image and tab component.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class PalyerMenuPlane : MonoBehaviour
{
    private eMenuPlane eCurrPlane;
    private IMenuPlane mICurrMenuPlane;
    private Image mTitle;//标题
    private Button mExit;//退出
    private UguiButtonChange eventChange;
    void Awake()
    {
        // Child order matters: child 3 must be the title image and child 4 the exit button.
        mExit = transform.GetChild(4).GetComponent<Button>();
        mTitle = transform.GetChild(3).GetComponent<Image>();
        mExit.onClick.AddListener(ExitPlane);
        eventChange = GetComponentInChildren<UguiButtonChange>();
        eventChange.OnclickEvent += ChangeMenuPlane;

    }

    void OnDestroy()
    {
        // Null when MenuPlane was never called or picked no plane; otherwise the shared plane's
        // panel button listeners are cleared.
        if (mICurrMenuPlane != null)
        {
            ((MenuPlaneBase)mICurrMenuPlane).RemoveAllOnClick();
        }
        eventChange.OnclickEvent -= ChangeMenuPlane;
        mExit.onClick.RemoveListener(ExitPlane);
    }

    /// <summary>
    /// 退出菜单
    /// </summary>
    void ExitPlane()
    {
        Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
        Destroy(gameObject);
    }
    /// <summary>
    /// 初始化1级菜单
    /// </summary>
    public void MenuPlane(eMenuPlane ePlane)
    {
        eCurrPlane = ePlane;
        Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", true, false);
        Singleton<Language>.GetInstance();
        InitMenuPlane();
    }

    #region 觉醒菜单

    private void InitMenuPlane()
    {
        switch (eCurrPlane)
        {
            case eMenuPlane.ePlayInfo://玩家信息
                mICurrMenuPlane = MenuPlaneMgr.Get(eCurrPlane);
                break;
        }
        if (mICurrMenuPlane == null)
        {
            return;
        }
        mICurrMenuPlane.ResetPlane(transform);
        // Index 0 opens the first sub-panel, and its TitleName selects the sprite from the packed
        // Playinfo resources.
        string titleName = mICurrMenuPlane.IPlayerInfoGet(transform, 0).TitleName;
        mTitle.sprite = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Playinfo"), titleName);
        mTitle.SetNativeSize();
    }
    #endregion
    /// <summary>
    /// 2,3级菜单
    /// </summary>
    private void ChangeMenuPlane()
    {
        string titleName = mICurrMenuPlane.IPlayerInfoGet(transform, eventChange.IndexCurr).TitleName;
        Debug.Log(titleName);
        mTitle.sprite = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Playinfo"), titleName);
        mTitle.SetNativeSize();
    }
}
