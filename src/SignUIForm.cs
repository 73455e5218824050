/*
 * Drives the daily check-in panel. SignRecieiveStateGet reads the server's check-in data into
 * static fields and builds a 6×5 grid of SignReceiveState cells. A cell click raises the
 * "ReceiveSgin" event, which either posts a normal check-in or, once today is done, asks for
 * confirmation before posting a paid make-up check-in. Checkin handles both replies: it advances
 * the static counters, shows the reward and marks the next cell. When the count reaches 30 it
 * fetches the data again through enter_checkin, which feeds back into SignRecieiveStateGet.
 * Because the state is static, it stays the same across every instance of the panel and survives
 * the panel being closed and reopened.
 */
using Game.Award;
using Game.Sockets;
using Game.Tool;
using Game.UserData;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// checkin_num is the slot being claimed, which callers pass as count + 1. login_time is never
/// assigned here, so it serializes as 0.
/// </summary>
[System.Serializable]
public class CheckinMode : SerializeMode
{
    public int checkin_num;
    public int login_time;
    public CheckinMode(int cheCount = 0)
    {
        Set();
        checkin_num = cheCount;
    }
}

public class SignUIForm : MonoBehaviour
{

    public Sprite[] signSprite;//0:[领取],1:[已领取],2:[领取详细页后置][正在领取].3[补签]4[详细界面_已领]
    /// <summary>
    /// Filled only by the first Awake that finds it null, so the sprite arrays of later instances
    /// are never copied in.
    /// </summary>
    private static Sprite[] staESign = null;
    /// <summary>
    /// A positive, in-range index picks that sprite directly, for example index 3 returns
    /// staESign[3]. Otherwise the state's enum value is used as the index, and null comes back when
    /// neither fits.
    /// </summary>
    public static Sprite SignTypeSprite(eSignState esign, int index = 0)
    {
        Sprite rsign = null;
        if (index > 0 && staESign.Length > index)
        {
            rsign = staESign[index];
        }
        else if (staESign != null && staESign.Length > (int)esign)
        {
            rsign = staESign[(int)esign];
        }
        return rsign;
    }

    private static int count;//已经签到的仓位
    private static bool isTadaySign = false;//今日是否签到
    private static int buCount;//可补签到次数
    private static bool isbuSign = false;//今日是否补签到
    private static int vipLevel;

    /// <summary>
    /// num, type and mGoodId hold today's reward, set by SignRecieiveStateGet. The fields ending in
    /// 1 hold the make-up reward taken from the clicked cell.
    /// </summary>
    private int num;
    private string type;
    private int mGoodId;
    private int num1;
    private string type1;
    private int mGoodId1;

    private void Awake()
    {
        // This local count hides the static check-in count for the rest of Awake.
        int count = signSprite.Length;
        if (staESign == null)
        {
            staESign = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                staESign[i] = this.signSprite[i];
            }
        }
        Singleton<EventDispatch>.Instance.AddEvent<SignReceiveState>("ReceiveSgin", ReceiveSgin);
        transform.GetChild(4).GetComponent<Button>().onClick.AddListener(
                delegate
                {
                    Destroy(gameObject);
                    Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
                }
            );
        AwardMgr.Creat();
        // When pushInfo.checkin is 1, a set_push request for "checkin" is sent as soon as the
        // panel opens.
        if (PartyMainDown.Instance.pushInfo.checkin == 1)
        {
            new HttpPublishClient(JsonUtility.ToJson(new SetPushMode("checkin")), "set_push", null);
        }
    }
    /// <summary>
    /// Removes the same handler that Awake added, so a destroyed panel no longer receives cell
    /// clicks.
    /// </summary>
    private void OnDestroy()
    {
        transform.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
        Singleton<EventDispatch>.Instance.RemoveEvent<SignReceiveState>("ReceiveSgin", ReceiveSgin);
    }
    ///<summary>
    ///领取补签
    ///</summary>
    private void ReceiveSgin(SignReceiveState state)
    {
        Debug.Log(count+1);
        // If today is not signed, the click posts a normal check-in for slot count + 1. If today
        // is signed, a make-up prompt appears only when make-ups remain and none was used today;
        // otherwise nothing happens.
        if (isTadaySign)
        {
            if (buCount > 0 && !isbuSign)
            {
                num1 = state.Num;
                type1 = state.mType;
                mGoodId1 = state.mGoodId;
                GameObject gameobj = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent, Vector3.zero);
                Text[] showText = gameobj.GetComponentsInChildren<Text>();
                // The price shown and the price checked both come from checkin_add_price.
                int buprice = 50;
                showText[0].text = Singleton<Language>.Instance.Get("20152");
                showText[1].text = Singleton<Language>.Instance.Get("20222");
                string priceText = ZhLanguage.GetVariable("checkin_add_price");
                int.TryParse(priceText, out buprice);
                showText[2].text = priceText;
                showText[3].text = Singleton<Language>.Instance.Get("20027");
                showText[4].text = Singleton<Language>.Instance.Get("20028");
                Button buy1 = showText[3].transform.parent.GetComponent<Button>();
                Button buy2 = showText[4].transform.parent.GetComponent<Button>();
                buy1.onClick.AddListener(delegate
                {
                    // The balance must be strictly greater than the price: with a price of 50 and
                    // exactly 50 Masonry, error 20002 is shown.
                    if (UserPlayer.Instance.Masonry > buprice)
                    {
                        new HttpPublishClient(JsonUtility.ToJson(new CheckinMode(count + 1)), "fill_checkin", Checkin);
                        state.RemoveOnClick();
                    }
                    else
                    {
                        HttpLoop.Instance.ErrorSmgPrompt(20002, transform.parent);
                    }
                    // Both buttons lose their listeners and the prompt is destroyed, whichever way
                    // the click went.
                    buy1.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    Destroy(gameobj);
                }
                );
                buy2.onClick.AddListener(delegate
                {
                    buy1.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    Destroy(gameobj);
                }
                );
            }
        }
        else
        {
            new HttpPublishClient(JsonUtility.ToJson(new CheckinMode(count + 1)), "checkin", Checkin);
        }
    }
    /// <summary>
    /// Shared callback for both checkin and fill_checkin. The local flags decide which reward to
    /// show: today's reward if today was unsigned, otherwise the make-up reward.
    /// </summary>
    private void Checkin(string content, int error)
    {
        Debug.Log(content);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform);
            return;
        }
        if (!isTadaySign)
        {
            isTadaySign = true;
            count++;
            Debug.Log("mGoodId = "+this.mGoodId);
            if (this.type == "cloth")
            {
                IconModleMgr.Intante.SetClothIconNum(this.mGoodId, 1, 2);
            }
            AwardMgr.Get(AwardMgr.GetType(this.type)).AwardShow(this.mGoodId, transform, null, num);

        }
        else if (buCount > 0 && !isbuSign)
        {
            isbuSign = true;
            buCount--;
            count++;
            // The label shows remaining make-ups over the VIP total, for example "2/5".
            transform.GetChild(3).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20218") + string.Format(Singleton<Language>.Instance.Get("20219"), buCount + "/" + VipSignCount());
            if (type1 == "cloth")
            {
                IconModleMgr.Intante.SetClothIconNum(mGoodId1, 1, 2);
            }
            AwardMgr.Get(AwardMgr.GetType(type1)).AwardShow(mGoodId1, transform, null, num1);
        }
        JSONNode checkin_data = JSONNode.Parse(content)[HttpKeys.Key_data];
        // The server's value replaces the local flag: an is_fill_check of 1 means a make-up is
        // still allowed today.
        isbuSign = checkin_data["is_fill_check"].AsInt == 1 ? false : true;
        // At 30 check-ins the whole grid is fetched and rebuilt; below that, if a make-up is still
        // possible, only the next cell is switched to retroactive.
        if (count >= 30)
        {
            SerializeMode serialize = new SerializeMode();
            serialize.Set();
            new HttpPublishClient(JsonUtility.ToJson(serialize), "enter_checkin", SignRecieiveStateNewGet);
        }
        else if (buCount > 0 && !isbuSign)//49/5=9;49%5=4.
        {
            // Slot count + 1 sits in row count / 5 and column count % 5. For example, with count
            // 12 the next cell is row 2, column 2, which is slot 13.
            int index = count / 5;
            transform.GetChild(1).GetChild(0).GetChild(index).GetChild((count - index * 5) % 6).GetComponent<SignReceiveState>().
                    SignReceiveShow(eSignState.eRetroactive, 0, null, vipLevel);
        }
        Debug.Log("签到打卡成功...");
    }
    /// <summary>
    /// Also stores the VIP level in the static vipLevel, which is later read for the bonus check
    /// and the cell display.
    /// </summary>
    private int VipSignCount()
    {
        vipLevel = UserVip.Instance.VipLevel;
        return UserVip.Instance.GetTotalCount(17, vipLevel);
    }
    private void SignRecieiveStateNewGet(string content, int error)
    {
        Debug.Log(content);
        if (error != 0)
        {
            // The error prompt is shown, but the content is still parsed afterwards.
            HttpLoop.Instance.ErrorSmgPrompt(error, transform);
        }
        JSONNode signData = JSONNode.Parse(content)[HttpKeys.Key_data];
        this.SignRecieiveStateGet(signData);
    }
    /// <summary>
    /// 签到数据解析并显示
    /// </summary>
    /// <param name="data">Sign data.</param>
    public void SignRecieiveStateGet(JSONNode data)
    {
        // The server flags are inverted: an is_can_checkin of 1 means today is not signed yet.
        isTadaySign = data["is_can_checkin"].AsInt == 1 ? false : true;
        // Remaining make-ups are the VIP total minus those used, for example 5 − 2 = 3. This call
        // also refreshes vipLevel before the bonus check below.
        buCount = VipSignCount() - data["fill_check_times"].AsInt;
        isbuSign = data["is_fill_check"].AsInt == 1 ? false : true;
        count = data["checkin_num"].AsInt;
        JSONNode dailyItem = data["daily_checkin"];
        JSONNode specialItem = data["special_checkin"];
        int index = 0;
        Transform antu = transform.GetChild(1).GetChild(0);
        // Six rows of five cells give 30 slots, whose 1-based index is the key into daily_checkin.
        for (int ichild = 0; ichild < 6; ichild++)
        {
            Transform temp = (Transform)antu.GetChild(ichild);
            for (int jchild = 0; jchild < 5; jchild++)
            {
                index++;
                JSONNode Itemlist = dailyItem[index.ToString()];
                eSignState signType = eSignState.eNone;
                // Slots up to count are shown as received, slot count + 1 as claimable or
                // retroactive, and later slots as none.
                if (index <= count)
                {
                    signType = eSignState.eReceived;//已经领取
                }
                else if (index == count + 1)
                {
                    if (!isTadaySign)
                    {
                        signType = eSignState.eReceive;//可领取
                        this.num = Itemlist["checkin_gift_num"].AsInt;
                        this.type = Itemlist["checkin_giift_type"];
                        this.mGoodId = Itemlist["checkin_gift_id"].AsInt;
                        if (jchild == 4)
                        {
                            // The fifth cell of each row gives the cloth from special_checkin as
                            // its reward, replacing the daily gift id.
                            this.mGoodId = specialItem["checkin_cloth_"+(ichild+1)].AsInt;
                        }
                        // The VIP bonus is added when the player's level reaches the slot's
                        // checkin_vip.
                        if (vipLevel >= Itemlist["checkin_vip"].AsInt)
                        {
                            num += Itemlist["checkin_vip_plus"].AsInt;
                        }
                    }
                    else if (buCount > 0 && !isbuSign)
                    {
                        signType = eSignState.eRetroactive;
                    }
                    Debug.Log("buCount="+buCount+"\nisbuSign="+isbuSign+"\n"+isTadaySign);
                }
                int dressid = 0;
                if (jchild == 4)
                {
                    dressid = specialItem["checkin_cloth_" + (ichild + 1)].AsInt;
                }
                // AddComponent runs on every call, so each rebuild attaches another
                // SignReceiveState to each cell.
                temp.GetChild(jchild).gameObject.AddComponent<SignReceiveState>().
                    SignReceiveShow(signType, dressid, Itemlist, vipLevel);
            }
        }
        transform.GetChild(3).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20218") + string.Format(Singleton<Language>.Instance.Get("20219"), buCount + "/" + VipSignCount());
    }
}
