/*
 * MonoBehave gives a child-lookup helper and two status strings to MialItem, a mail list entry.
 * Awake caches child references by fixed index and starts the entry collapsed. The check button
 * then switches it between collapsed and expanded. Data arrives through the two
 * IUpdateShow.UpdateShow overloads as field-name and value pairs, and the three-argument one adds
 * reward icons side by side. The receive button either raises ReceiveMail or opens a confirm panel
 * that sends a delete request, while the toggle adds this mail to, or removes it from,
 * MailBoxMgr.deleteString.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Game.ModleMate;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class MonoBehave : MonoBehaviour
{
    /// <summary>
    /// These are compared against string values from the server, as in the receiver_id case of
    /// UpdateShow.
    /// </summary>
    static protected string isFalse  = "-1";
    static protected string isTrue = "0";
    /// <summary>
    /// Starts at this transform, goes down to child index1 and then to its child index2, skipping a
    /// level when its index is -1, so Get&lt;LangageText&gt;(3, 0) reads the first child of the
    /// fourth child. GetChild throws when an index is out of range, and the result is null when the
    /// component is missing.
    /// </summary>
    protected T Get<T>(int index1 = -1, int index2 = -1) where T : Component
    {
        Transform tmp = transform;
        T component = null;
        if (index1 != -1 && tmp != null)
        {
            tmp = transform.GetChild(index1);
        }
        if (index2 != -1 && tmp != null)
        {
            tmp = tmp.GetChild(index2);
        }
        if (tmp != null)
        {
            component = tmp.GetComponent<T>();
        }
        return component;
    }
}
/// <summary>
/// 邮箱获取奖励的的item;
/// </summary>
public class MialItem : MonoBehave, IUpdateShow
{
    private Image mOpenClose;
    private GameObject mIsReceive;
    private GameObject mOtherInfo;
    private GameObject mMoneyBack;
    private LangageText mCheckTex;
    private LangageText mTiemrTex;
    private Button mCheckBtn;
    private Button mReceiveBtn;
    private Text mMailInfo;
    private Text mMailName;
    string mailid;

    /// <summary>
    /// Returns mBoxId, which the "id" field sets, not mailid.
    /// </summary>
    string IUpdateShow.GetId
    {
        get
        {
            return mBoxId;
        }
    }

    private string mBoxId = string.Empty;
    /// <summary>
    /// Local position for the next reward icon. Each MailAwardGoods call moves x right by 200, so
    /// the third icon lands at x = 415.
    /// </summary>
    private Vector3 Orgain = new Vector3(15, -648, 0);
    public Vector3 ORGAIM
    {
        get { return Orgain; }
        set { Orgain = value; }
    }
    /// <summary>
    /// A value of 1 sends the receive button to the ReceiveMail event. Any other value deletes the
    /// mail instead, relabels the button and shows child 2 on each reward icon.
    /// </summary>
    private int type = 1;
    public int TYPE
    {
        get { return type; }
        set { type = value; }
    }
    public string MAILID
    {
        get { return mailid; }
        set { mailid = value; }
    }

    void Awake()
    {
        mMoneyBack = transform.GetChild(8).gameObject;
        mMoneyBack.SetActive(false);
        mIsReceive = transform.GetChild(4).gameObject;
        mOtherInfo = transform.GetChild(7).gameObject;
        // After this reparent the later children move down one index, so GetChild(8) below and in
        // OnChangeToggleValue finds what was child 9.
        mMoneyBack.transform.SetParent(mOtherInfo.transform);
        mOpenClose = Get<Image>(0);
        mCheckTex = Get<LangageText>(3, 0);
        mMailName = Get<Text>(5);
        mTiemrTex = Get<LangageText>(6);
        mMailInfo = Get<Transform>(7, 0).GetChild(0).GetChild(0).GetComponent<Text>();
        mCheckBtn = Get<Button>(3);
        mReceiveBtn = Get<Button>(7, 2);
        transform.GetChild(8).GetComponent<Toggle>().onValueChanged.AddListener(OnChangeToggleValue);
        Debug.Log("Open");
        mCheckBtn.onClick.AddListener(OnClickCheckClose);
        mReceiveBtn.onClick.AddListener(OnClickReceive);
        // Begins collapsed. This call also removes the close listener added above and adds the
        // open one, so the button keeps one handler.
        OnClickCheckClose();
    }

    void OnDestroy()
    {
        mCheckBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The argument is ignored and the toggle's state is read directly. Checking adds mailid only
    /// once, and unchecking removes it.
    /// </summary>
    public void OnChangeToggleValue(bool ison)
    {
        if (transform.GetChild(8).GetComponent<Toggle>().isOn)
        {
            if (!MailBoxMgr.deleteString.Contains(mailid))
            {
                MailBoxMgr.deleteString.Add(mailid);
            }
        }
        else
        {
            if (MailBoxMgr.deleteString.Contains(mailid))
            {
                MailBoxMgr.deleteString.Remove(mailid);
            }
        }
    }

    public void SetText()
    {
        mReceiveBtn.transform.GetChild(0).GetComponent<LangageText>().text = Singleton<Language>.Instance.Get("30232");
    }

    /// <summary>
    /// Expanding sets the height to 1088, where collapsed is 144, swaps the background sprite and
    /// shows the details.
    /// </summary>
    void OnClickCheckOpen()
    {
        Debug.Log("Open");
        if (type != 1)
        {
            SetText();
        }
        mCheckTex.Content = "20002";
        mOpenClose.GetComponent<RectTransform>().sizeDelta = new Vector2(1010, 1088);
        gameObject.GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/Mailbox/MailBack_2");
        mOtherInfo.SetActive(true);
        // Swapping listeners makes each click alternate between opening and collapsing.
        mCheckBtn.onClick.RemoveListener(OnClickCheckOpen);
        mCheckBtn.onClick.AddListener(OnClickCheckClose);
    }


    void OnClickCheckClose()
    {
        Debug.Log("Close");
        mCheckTex.Content = "20001";
        mOpenClose.GetComponent<RectTransform>().sizeDelta = new Vector2(1010, 144);
        gameObject.GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite("UI/Mailbox/MailBack_1");
        mOtherInfo.SetActive(false);
        mCheckBtn.onClick.RemoveListener(OnClickCheckClose);
        mCheckBtn.onClick.AddListener(OnClickCheckOpen);
    }

    public void OnClickMgrClose()
    {
        OnClickCheckClose();
    }


    void OnClickReceive()
    {
        if (type == 1)
        {
            Singleton<EventDispatch>.Instance.TriggerEvent("ReceiveMail", mBoxId);
        }
        else
        {
            DeleteOneMail();
        }
    }
    /// <summary>
    /// 删除一封邮件；
    /// </summary>
    void DeleteOneMail()
    {
        // The confirm panel is child 6 of the ancestor three levels up, and its child 1 is the
        // confirm button.
        Transform temp = this.transform.parent.parent.parent.GetChild(6);
        temp.gameObject.SetActive(true     );
        Button btn = temp.GetChild(1).GetComponent<Button>();
        // Clearing first stops SendDeleteInfo handlers from earlier clicks, possibly made on other
        // items, from piling up on the shared button.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(SendDeleteInfo);
    }

    /// <summary>
    /// Sends a delete request for this one mail and hides the confirm panel at once, without
    /// waiting for the reply.
    /// </summary>
    void SendDeleteInfo()
    {
        List<string> _Mailid = new List<string>();
        _Mailid.Add(mailid);
        MailInfoSet mailInfoSet = new MailInfoSet();
        mailInfoSet.uid = UserPlayer.Instance.uid;
        mailInfoSet.mail_id = _Mailid;
        HttpPublishClient result = new HttpPublishClient(JsonUtility.ToJson(mailInfoSet), "delete_mail", FinishDelete, 1);
        Debug.Log("发送删除协议内容：" + JsonUtility.ToJson(mailInfoSet));
        this.transform.parent.parent.parent.GetChild(6).gameObject.SetActive(false);
    }

    /// <summary>
    /// A nonzero error does nothing. On success, ItemStart is called on the MailBoxMgr four levels
    /// up.
    /// </summary>
    void FinishDelete(string smg, int error)
    {
        if (error != 0)
        {
            return;
        }
        this.transform.parent.parent.parent.parent.GetComponent<MailBoxMgr>().ItemStart();
    }


    /// <summary>
    /// Creates the reward prefab under the details panel at Orgain, then moves Orgain along for the
    /// next icon.
    /// </summary>
    void MailAwardGoods(string id, string num)
    {
        
        GameObject goods = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MailBox/MailBoxAwardItem", mOtherInfo.transform, Orgain, 0);
        Orgain.x += 200;
        goods.transform.GetChild(0).GetComponent<Image>().sprite = Game.Tool.HttpInitCreat.LoadSprite(id);
        goods.GetComponentInChildren<Text>().text = "X" + num;
        if (type != 1)
        {
            goods.transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    void MailAwardGold(string icon, string num, string l_Zh)
    {
        // Prefixes the task icon folder to the currency icon name.
        MailAwardGoods("UI/UIPartyMain/UITask/" + icon, num);
    }

    /// <summary>
    /// The count argument is used only by "title", where child 4 shows only when count is nonzero.
    /// </summary>
    void IUpdateShow.UpdateShow(string type, string value, int count)
    {
        switch (type)
        {
            case "title":
                mMailName.text = value;
                transform.GetChild(4).gameObject.SetActive(count == 0 ? false : true);
                break;
            case "send_time":
                mTiemrTex.text = Singleton<Language>.Instance.Get("20007") + value;
                break;
            case "content":
                NoticeView(value); ;
                break;
            case "receiver_id":
                // The button stays enabled only when the value equals isFalse, and any other
                // string disables it.
                mReceiveBtn.interactable = value == MonoBehave.isFalse;
                break;
            case "ExtraNor":
                mReceiveBtn.GetComponentInChildren<LangageText>().Content = value;
                break;
            case "id":
                mBoxId = value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// value1 is the quantity shown as "X" plus the number. value2 is the item id for the types
    /// that look up an icon.
    /// </summary>
    void IUpdateShow.UpdateShow(string type, string value1, string value2)
    {
        string strTmp;
        int tmpID = 0;
        Debug.Log(type);
        switch (type)
        {
            case "coin":
                MailAwardGold("1_huobi_2", value1, "20009");
                break;
            case "diamond":
                MailAwardGold("1_huobi_3", value1, "20010");
                break;
            case "heart":
                MailAwardGold("1_huobi_6", value1, "20013");
                break;
            case "money_enchant":
                MailAwardGold("1_huobi_5", value1, "20011");
                break;
            case "power":
                MailAwardGold("1_huobi_1", value1, "20012");
                break;
            case "money_battle":
                MailAwardGold("1_huobi_4", value1, "20251");
                break;
            case "money_competition":
                //竞技货币
                MailAwardGold("1_huobi_7", value1, "21426");
                break;
            case "lottery_points_heart":
                //创意基金
                MailAwardGold("1_huobi_10", value1, "21423");
                break;
            case "lottery_points_diamond":
                //技术基金
                MailAwardGold("1_huobi_9", value1, "21424");
                break;
            case "lottery_points_activity":
                //活动基金
                MailAwardGold("1_huobi_8", value1, "21425");
                break;

            case "material":
                MailAwardGoods("UI/UIPartyMain/Materia/" + value2, value1);
                break;
            case "lottery":
                MailAwardGoods("UI/UIPartyMain/UITask/2_duihuanjuan_1", value1);
                break;
            case "cloth":
                MailAwardGoods("UI/Mailbox/4_youjianfuzhuang_1", value1);
                break;
            case "set":
                MailAwardGoods("UI/Mailbox/4_youjianfuzhuang_2", value1);
                break;
            case "info":
            case "intelligence":
                // A failed parse leaves tmpID at 0, and the lookup still runs with that.
                int.TryParse(value2, out tmpID);
                Game.ModleMate.GenStream.Instance.GetGenIcon(tmpID, out strTmp);
                MailAwardGoods(strTmp, value1);
                break;
            case "blueprint":
                int.TryParse(value2, out tmpID);
                ClothModle clothModle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(tmpID);
                if (clothModle != null)
                {
                    // Rarity above 3 uses icon _2 and anything else uses _1, so a rarity of 4
                    // gives 3_shejitu_2. No icon is added when no model is found.
                    MailAwardGoods("UI/UIPartyMain/Materia/3_shejitu_" + (clothModle.CCDrarity > 3 ? 2 : 1), value1);
                }
                break;
            case "ticket":
                int.TryParse(value2, out tmpID);
                Game.ModleMate.Ticket ticket = Game.ModleMate.Tickets.GetTicketToID(tmpID);
                if (ticket != null)
                {
                    MailAwardGoods("UI/UIPartyMain/Lottery/" + ticket.TextureId, value1);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds up glyph advances at size 35 in the mail text's font. RequestCharactersInTexture runs
    /// first so GetCharacterInfo has those glyphs.
    /// </summary>
    float GetWidthContent(string content)
    {
        int fontSize = 35;
        Font fonts = mMailInfo.font;
        fonts.RequestCharactersInTexture(content, fontSize, FontStyle.Normal);
        float width = 0;
        CharacterInfo info;
        for (int i = 0, length = content.Length; i < length; ++i)
        {
            fonts.GetCharacterInfo(content[i], out info, fontSize);
            width += info.advance;
        }
        return width;
    }

    /// <summary>
    /// Rebuilds the body text and estimates its height from a 945-pixel wrap width. Lines that
    /// contain 【 are headings wrapped in a size-40 tag and counted at 45 per row, with an extra 45
    /// blank row except on the first line. Other lines count 40 per row.
    /// </summary>
    void NoticeView(string smgs)
    {
        string[] temp = smgs.Split('\n');
        StringBuilder strTemp = new StringBuilder();
        int pading = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string tmp = temp[i];
            if (temp[i] == "\r")
            {
                continue;
            }
            if (tmp.Contains("【"))
            {
                pading += 45;
                /// 首行不换行
                if (i != 0)
                {
                    strTemp.Append("\n");
                    pading += 45;
                }

                float widthTmp = GetWidthContent(tmp);
                // Rounds the width up before dividing by the wrap width. A width of 1890.4 becomes
                // 1891, which gives 2 extra rows.
                if (widthTmp > (int)widthTmp)
                {
                    pading += ((int)widthTmp + 1) / 945 * 45;
                }
                else
                {
                    pading += (int)widthTmp / 945 * 45;
                }
                tmp = tmp.Replace("【", "<size=40>【");
                tmp = tmp.Replace("】", "】</size>");
            }
            else
            {
                pading += 40;
                float widthTmp = GetWidthContent(tmp);
                if (widthTmp > (int)widthTmp)
                {
                    pading += ((int)widthTmp + 1) / 945 * 40;
                }
                else
                {
                    pading += (int)widthTmp / 945 * 40;
                }
            }
            strTemp.Append(tmp + "\n");

        }
        // The order matters: & becomes a newline before @ becomes &, so @ shows as a literal &.
        // The two-character sequence \n also becomes a real newline.
        strTemp.Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace("^", ",");
        mMailInfo.text = strTemp.ToString();

        // A padding of 200, for example, gives 200 * 1.1 + 85 = 305.
        pading = (int)(pading * 1.1f + 85); ;
        mMailInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(945, pading);
    }
}
