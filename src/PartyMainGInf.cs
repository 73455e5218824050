/*
 * Drives a material information panel whose text fields and buttons are found by child order, so
 * the prefab needs at least seven Text and two Button children. The two GenInfos overloads fill
 * the fields, the two public toggles disable the button of whichever view is active, and GenExit
 * resets both buttons, requests a refresh and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;

/// <summary>
/// \遭遇界面 
/// </summary>
public class PartyMainGInf : MonoBehaviour
{
    /// <summary>
    /// 所有需要对材料显示的名称，
    /// 0  显示材料名称
    /// 1  商品名称，这里忽略掉的
    /// 2  商品价格，这里可以忽略
    /// 3  显示逻辑关系
    /// 4  该种材料的比率
    /// 5  庄文字材料描述
    /// 6 背包材料数量
    /// </summary>
    private Text[] Geninfo;

    [SerializeField]
    private GameObject GenThis;
    private Button[] GenBtn;
    public Color32[] color;

    void Awake()
    {
        Geninfo = this.GetComponentsInChildren<Text>();
        GenBtn = this.GetComponentsInChildren<Button>();

        Geninfo[0].text = string.Empty;
        Geninfo[5].text = string.Empty;
    }

    /// <summary>
    /// 界面关闭
    /// </summary>
    public void GenExit()
    {
        // Both toggle buttons are re-enabled so the panel reopens with both usable.
        OnRataType();
        SingetonMono<Game.Sockets.NetRefresh>.Instance.MsgSendCheak();
        GenThis.gameObject.SetActive(false);
        Singleton<EventDispatch>.Instance.TriggerEvent("BlurBack", false, true);
    }

    /// <summary>
    /// 放置界面文字显示
    /// </summary>
    public void GenInfos(ref string pName, ref int prate, ref string pType, ref string pContent)
    {
        this.Geninfo[0].text = pName;
        Geninfo[3].text = pType;
        Geninfo[4].text = FontTool.MateRare(prate);
        // Only rarities 1 to 4 recolour the label, using color[prate - 1], so 3 uses color[2];
        // other values keep the previous colour.
        if (prate > 0 && prate < 5)
        {
            this.Geninfo[4].color = color[prate - 1];
        }
        // Order matters: & becomes a line break before @ becomes &, so "a|b&c@d" turns into "a,b",
        // a new line, then "c&d".
        Geninfo[5].text = (pContent.Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace('^',','));
    }

    /// <summary>
    /// 放置界面数量显示
    /// </summary>
    public void GenInfos(ref int pLength)
    {
        // Shows the localised label for key 21373 followed by the count.
        this.Geninfo[6].text = Singleton<Language>.Instance.Get("21373") + pLength;
    }

    /// <summary>
    /// 文字切换
    /// </summary>
    private void OnRataType()
    {
        GenBtn[0].interactable = true;
        GenBtn[1].interactable = true;
    }

    /// <summary>
    /// 所有材料的描述
    /// </summary>
    public void OnImageRata()
    {
        GenBtn[0].interactable = true;
        GenBtn[1].interactable = false;
    }

    /// <summary>
    /// 当前材料的描述
    /// </summary>
    public void OnImageType()
    {
        GenBtn[0].interactable = false;
        GenBtn[1].interactable = true;
    }
}
