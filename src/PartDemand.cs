/*
 * Shows a demand text panel and turns on blur on a given object while it is open. Closing turns
 * the blur off, notifies PartManage and destroys the panel. Set_Demand must run before
 * OnClickDetroy, because Set_Demand is what stores the blur reference.
 */
using UnityEngine.UI;
using UnityEngine;
using Game.Tool;
using Manage;
using _SetFrame;
using View;
public class PartDemand : MonoBehaviour
{
    [SerializeField]
    Text m_demand;
    /// <summary>
    /// Read once when the component is created. Set_Demand puts it before the content, joined by a
    /// colon.
    /// </summary>
    string m_content = Singleton<Language>.Instance.Get("21398");
    RapidBlurEffect blur;
    public Image picTop;
    private void Awake()
    {
        picTop.material =
        AssetsBundleManage.Instance.LoadAbundleNpcMateStand("4000058", "_0");
        picTop.transform.parent.GetChild(1).GetComponent<Image>().material =
        AssetsBundleManage.Instance.LoadAbundleNpcMateStand("4000058", null);
    }
    /// <summary>
    ///删除 
    /// </summary>
    public void OnClickDetroy()
    {
        PartManage.Instance.Set_Onclick_Enter();
        blur.BlurIs = false;
        Destroy(base.gameObject);
    }

    /// <summary>
    /// 设置值
    /// </summary>
    public void Set_Demand(string content, GameObject game)
    {
        this.m_demand.text = m_content + ":" + content;
        blur = game.GetComponent<RapidBlurEffect>();
        blur.BlurIs = true;
    }
}
