/*
 * Toggles whether the creation preview shows its transform effect. Each click flips a flag, slides
 * a marker between x = 118 and x = -118, and swaps the two labels between full and half alpha. It
 * then broadcasts "ChangeEffect" with the new flag, which ShowClothBody uses to show or hide its
 * second effect slot. An H_CreatIconSel event puts the shown state back without broadcasting
 * anything.
 */
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建魔物
///
/// </summary>
public class CreatEnchant : MonoBehaviour
{
    /// <summary>
    /// 空缺图片
    /// </summary>
    Text mFromeTex;
    /// <summary>
    /// 特效图片
    /// </summary>
    Text mBackTex;

    /// <summary>
    /// 转换UI
    /// </summary>
    RectTransform selfTrans;

    /// <summary>
    /// 空取颜色
    /// </summary>
    Color32 cFore = new Color32(253, 246, 234, 255);
    /// <summary>
    /// 透明颜色
    /// </summary>
    Color32 cBack = new Color32(253, 246, 234, 128);

    /// <summary>
    /// UI空间位置
    /// </summary>
    Vector3 vFore = new Vector3(118, 0, 0);

    /// <summary>
    /// 是否显示特效
    /// </summary>
    private bool isShowEft = true;
    // Use this for initialization
    void Awake()
    {
         // Child order is fixed: child 1 is the sliding marker, and children 2 and 3 are the two
         // labels. GetChild throws if any of them is missing.
         mFromeTex = transform.GetChild(2).GetComponent<Text>();
         mBackTex = transform.GetChild(3).GetComponent<Text>();
         selfTrans = transform.GetChild(1).GetComponent<RectTransform>();

        Singleton<EventDispatch>.Instance.AddEvent<IconModle>(HandlerID.H_CreatIconSel, ResetShowEft);

    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<IconModle>(HandlerID.H_CreatIconSel, ResetShowEft);
    }

    
    public void ResetShowEft(IconModle modle)
    {
        isShowEft = true;
        selfTrans.anchoredPosition3D = vFore;
        mBackTex.color = cFore;
        mFromeTex.color = cBack;
    }

    public void OnClick()
    {
        isShowEft = !isShowEft;
        selfTrans.anchoredPosition3D = isShowEft ? vFore : -1 * vFore;
        mBackTex.color = isShowEft ? cFore : cBack;
        mFromeTex.color = isShowEft ? cBack : cFore;
        Singleton<EventDispatch>.Instance.TriggerEvent("ChangeEffect", isShowEft);
    }

}
