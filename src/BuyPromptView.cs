/*
 * Fills a purchase confirmation popup: Awake binds child Texts and Buttons by their order in the
 * hierarchy, then PromptContent writes the title, message, cost and localized button labels, plus
 * an optional count line.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 内购提示弹窗类
/// </summary>
public class BuyPromptView:MonoBehaviour
{
   public Text TitleName;     //标题
   private Text UpdataCxt;     //更新提示文本
   private Text BtnYesCxt;    //确定按钮文本
   private Text BtnNoCxt;     //暂定按钮文本
   private Text BtnPriceCxt;  //消耗按钮名称
   public Button BtnYes;       //确定按钮
   public Button BtnNo;        //取消按钮
    void Awake() {
        // Indices follow hierarchy order, so reordering the prefab's children changes which Text
        // becomes the title, message, price or a button label.
        Text[] text_cxt = base.gameObject.GetComponentsInChildren<Text>();
        TitleName = text_cxt[0];
        TitleName.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-160f, 120f,0);
        UpdataCxt = text_cxt[1];
        BtnPriceCxt = text_cxt[2];
        BtnYesCxt = text_cxt[3];
        BtnNoCxt = text_cxt[4];
        Button[] btns = base.gameObject.GetComponentsInChildren<Button>();
        BtnYes = btns[0];
        BtnNo = btns[1];
    }
    public void PromptContent(string str1, string str2, int cost,int count=-1)
    {
        TitleName.text = str1;
        UpdataCxt.text = str2;
        BtnPriceCxt.text = cost.ToString();
        BtnYesCxt.text =Singleton<Language>.Instance.Get("20027");
        BtnNoCxt.text = Singleton<Language>.Instance.Get("20028");
        // Only the default -1 skips the count line; any other value, including 0, shows it.
        if (count != -1)
        {
            var view = this.transform.GetChild(1);
            view.GetChild(6).gameObject.SetActive(true);
            view.GetChild(6).GetComponent<UnityEngine.UI.Text>().text = Singleton<Language>.Instance.Get("20256") + count;
        }
    }
}
