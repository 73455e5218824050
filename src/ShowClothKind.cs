using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 左侧按钮的点击展示
/// </summary>
public class ShowClothKind : MonoBehaviour
{

    int mClothId;
    /// <summary>
    /// 按钮点击
    /// </summary>
    Button mSelectBtn;

    /// <summary>
    /// 按钮点击展示ID
    /// </summary>
    public int Id;

    // Use this for initialization
    void Awake()
    {
        // This listener is removed in OnDestroy.
        mSelectBtn = GetComponent<Button>();
        Singleton<EventDispatch>.Instance.AddEvent<int>("CreatSelect", OnClickCall);
    }

    void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<int>("CreatSelect", OnClickCall);
    }



    /// <summary>
    /// 判断是否与上次选中的按钮一致
    /// </summary>
    /// <param name="id"></param>
    void OnClickCall(int id)
    {
        // Every button hears the broadcast; the sender keeps itself disabled and the rest
        // re-enable.
        if (Id == id)
            return;
        //选中条目解除选中状态
        mSelectBtn.interactable = true;
    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    public void OnClick()
    {
        //按钮选中
        mSelectBtn.interactable = false;
        Singleton<EventDispatch>.Instance.TriggerEvent("CreatSelect", Id);
    }

}
