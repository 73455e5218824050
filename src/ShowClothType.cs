/*
 * Radio-style tab bar for part types. The button at array position n selects type n + 1, moves the
 * selection icon under itself and becomes disabled, while the previous button is re-enabled.
 * Setting ClothType broadcasts "ChangeClothType", which CreatIconMgr uses to refill the icon list.
 * A "ChangeScene" event resets the bar to type 1.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 显示创建预览的魔物
/// </summary>
public class ShowClothType : MonoBehaviour
{
    /// <summary>
    /// 选中icon
    /// </summary>
    [SerializeField()]
    RectTransform mSelIconRect;
    Vector3 mShowSelPos = new Vector3(0, -55, 0);

    Button[] arrClothTypeClick;

    private int nClothType = -1;

    public int ClothType
    {
        get { return nClothType; }
        private set
        {
            nClothType = value;
            Singleton<EventDispatch>.Instance.TriggerEvent("ChangeClothType", nClothType);
        }
    }


    // Use this for initialization
    void Start()
    {
        arrClothTypeClick = GetComponentsInChildren<Button>();

        int nLength = arrClothTypeClick.Length;
        for (int nIndex = 0; nIndex < nLength; nIndex++)
        {
            int index = nIndex + 1;
            arrClothTypeClick[nIndex].onClick.AddListener(() =>
            {
                OnClickClothType(index);
            });
        }

        // Start selects type 1 through the setter, so the first list is requested at once, and
        // disables button 0 to match.
        ClothType = 1;
        arrClothTypeClick[0].interactable = false;
        // Removed again in OnDestroy.
        Singleton<EventDispatch>.Instance.AddEvent<eCreatType>("ChangeScene", OnClickReset);
    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<eCreatType>("ChangeScene", OnClickReset);
        int nLength = arrClothTypeClick.Length;
        for (int nIndex = 0; nIndex < nLength; nIndex++)
        {
            arrClothTypeClick[nIndex].onClick.RemoveAllListeners();
        }
    }
    private void OnClickReset(eCreatType eType)
    {
        OnClickClothType(1);
    }

    private void OnClickClothType(int value)
    {
        Button mBtn = arrClothTypeClick[value - 1];
        mSelIconRect.transform.SetParent(mBtn.transform);
        // Choosing the current type again leaves its button disabled; otherwise the previous
        // type's button becomes clickable again.
        mBtn.interactable = false;

        //改变选择样式
        if (value != ClothType)
            arrClothTypeClick[ClothType - 1].interactable = true;

        mSelIconRect.anchoredPosition3D = mShowSelPos;
        ClothType = value;
    }
}
