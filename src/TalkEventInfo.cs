/*
 * On Awake, fills the event info panel for the current dance with name, faction, title and nature
 * text, plus one star per difficulty level. The panel hides itself when its first button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;
using Invitation;
using Game.Logic;

public class TalkEventInfo : MonoBehaviour
{
    string TEIpath = "Prefab/Talk/EventInfo_Star";

    Text[] TEIinfo;
    Button [] TEIbtnInfo;
    Dance TEItalkItem;
    PartyInvitation TEIinvitation;
    GameObject TEIthis;

    public GameObject  TEIcanvas;
    public GameObject PTIexit_Img;
    public RectTransform TEIrectStar;
    public Button TEIbtnExit;

    void Awake()
    {
        //赋值
        gameObject.AddComponent<GraphicRaycaster>();
        // Texts and buttons are used by index in child order, so rearranging the prefab changes
        // which field gets which value.
        TEIinfo = GetComponentsInChildren<Text>();
        TEIbtnInfo = GetComponentsInChildren<Button>();
        TEIthis = gameObject;
        TEItalkItem = DanceLogic.Instance.CurrDance; //记录舞会NPC
        TEIinvitation = GameStartLogic.Instance.Invitation; //寻找邀约舞会

        //按钮监听
        TEIbtnInfo[0].onClick.AddListener(()=> {
            TEIsetActive();
        });

        //设置NPC详情
        TEIsetWholeInfo();
    }
    //设置详情
    void TEIsetWholeInfo()
    {
        TEIsetInfo();
        TEIsetInfoStar();
    }
    //详情传值
    void TEIsetInfo()
    {
        TEIinfo[0].text = TEItalkItem.Name; //名字
        TEIinfo[1].text = Game.Tool.FontTool.NpcFactionTool(TEItalkItem.Famliy); //家族
        TEIinfo[2].text = Game.Tool.FontTool.TagTool(TEItalkItem.Title); // title
        TEIinfo[3].text = TEIinvitation.PIPartyNature(TEItalkItem.Nature); //性格
    }
    //和数值星星设置
    void TEIsetInfoStar()
    {
        int nLevel = TEItalkItem.Level; //根据等级显示难度
        // Centres the star row: stars sit at i*60-120 and the container at 150-30*level. Level 3
        // puts the container at 60 and the stars at -120, -60 and 0, so they land at -60, 0 and
        // 60.
        int nCount = 150 - nLevel * 30;
        GameObject starGO = Resources.Load(TEIpath) as GameObject; //目标对象
        Transform trsInfo = TEIrectStar.transform; //父物体的变换信息
        trsInfo.GetComponent<RectTransform>().anchoredPosition = new Vector3(nCount,195,0); //当前位置
        for(int i = 0; i < nLevel; i++)
        {
            Transform trsChild = Instantiate(starGO).transform; //生成星星
            trsChild.SetParent(trsInfo); //设置父子关系
            trsChild.localScale = Vector3.one; //本地缩放

            trsChild.GetComponent<RectTransform>().anchoredPosition = new Vector3( i * 60 - 120, 0, 0 );


        }
        
    }
    //按钮图片设置非激活
    void TEIsetActive()
    {
        TEIthis.SetActive(false);
    }
    //获取按钮返还回去的按钮
    public Button TEIbtnBack()
    {
        return TEIbtnExit; //获取按钮
    }
}
