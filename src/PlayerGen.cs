/*
 * Holds references to one entry's rarity frame, icon, count text and button, and exposes them
 * through read-only getters so other code can fill them in and wire them up. The listeners on the
 * button are cleared when the object is destroyed.
 */
using Game.UIView;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGen : MonoBehaviour
{
    private Image pgRare;
    [SerializeField]
    private Image pgIcon;
    [SerializeField]
    private Button pgBtn;
    [SerializeField]
    private Text pgNum;
    private int num;

    public int Num
    {
        get
        {
            return num;
        }
        set
        {
            num = value;
        }
    }

    /// <summary>
    /// 稀有度边框
    /// </summary>
    /// <value>The wp rare.</value>
    public Image pgRares
    {
        get
        {
            // The rarity frame is looked up on first read and cached. If this GameObject has no
            // Image, the field stays null and the lookup runs again on every read.
            if (pgRare == null)
            {
                pgRare = GetComponent<Image>();
            }
            return pgRare;
        }
    }

    /// <summary>
    /// 元石数量
    /// </summary>
    /// <value>The wp nums.</value>
    public Text pgNums
    {
        get
        {
            return pgNum;
        }
    }

    /// <summary>
    /// 世界图标
    /// </summary>
    /// <value>The wp icons.</value>
    public Image pgIcons
    {
        get
        {
            return pgIcon ;
        }
    }

    /// <summary>
    /// 按鈕
    /// </summary>
    /// <value>The wp btn.</value>
    public Button pgBtns
    {
        get
        {
            return pgBtn;
        }
    }

    void OnDestroy()
    {
        if (pgBtn != null)
        {
            pgBtn.onClick.RemoveAllListeners();
        }
    }

}
