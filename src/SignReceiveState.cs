/*
 * Drives one day's slot in a sign-in reward grid. SignReceiveShow is the entry point: it applies
 * one of four sign states to the slot's child objects, then reads a JSON reward entry to work out
 * the count and draws that reward's icon and name. Claimable and retroactive slots get a Button
 * added at runtime. Clicking it raises the "ReceiveSgin" event with the slot. A claimed slot then
 * removes the Button and switches itself to the received look. The code addresses children by
 * fixed index, so the prefab's child order must match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;

public class SignReceiveState : MonoBehaviour
{
    /// <summary>
    /// Set by the claimable and retroactive states before they call OnClickReceive, which only adds
    /// a Button while this is true.
    /// </summary>
    bool isOnClick = false;

    /// <summary>
    /// Current sign state. The click handler checks it, and ReceivedState overwrites it once the
    /// slot is claimed.
    /// </summary>
    eSignState eSignStates;
    /// <summary>
    /// Shown count for the reward, including any VIP bonus. It is public, as are the id and type
    /// below, so they can be read from the instance sent with the "ReceiveSgin" event.
    /// </summary>
    public int Num;
    public int mGoodId = 0;
    public string mType;
    /// <summary>
    /// 服饰表-ID
    /// </summary>
    string mClothGame = "SignItem5";
    static Dictionary<string, int> ne;
    /// <summary>
    /// When a parent is deactivated, this also clears the slot's own active flag. The slot then
    /// stays hidden until SignReceiveShow activates it again.
    /// </summary>
    private void OnDisable()
    {
        gameObject.SetActive(false);
    }
    public void SignReceiveShow(eSignState eSign, int rewardId, JSONNode content, int viplv = 0)
    {
        // Clears a click flag left over from an earlier show, so states that do not set it start
        // from false.
        if (isOnClick)
        {
            isOnClick = false;
            OnClickReceive();
        }
        eSignStates = eSign;
        this.gameObject.SetActive(true);
        //初始化显示签到状态
        switch (eSign)
        {
            case eSignState.eNone://未签到
                NoneState();
                break;
            case eSignState.eReceive:
                ReceiveState();
                break;
            case eSignState.eReceived://已领取
                ReceivedState();
                break;
            case eSignState.eRetroactive://可补签
                RetroactiveState();
                break;
            default:
                break;
        }
        // With a null entry, only the state visuals change. The count and reward icon keep
        // whatever they showed before.
        if (content != null)
        {
            Num = content["checkin_gift_num"].AsInt;
            // For example, checkin_gift_num 2, checkin_vip 3, checkin_vip_plus 1 and viplv 3 give
            // Num 3. With viplv 2, Num stays 2. If checkin_vip is 0, the default viplv of 0 still
            // gets the bonus.
            if (viplv >= content["checkin_vip"].AsInt)
            {
                Num += content["checkin_vip_plus"].AsInt;//检测VIP增加的量
            }
            RewardUIShow(rewardId, content);
        }
    }
    /// <summary>
    /// 奖励UI
    /// </summary>
    private void RewardUIShow(int rewardId, JSONNode content)
    {
        Image image1 = null;
        // The reward type is read from the key "checkin_giift_type", spelled exactly this way.
        mType = (string)content["checkin_giift_type"];
        // For clothing, the caller's rewardId is kept and image1 stays null, because the icon goes
        // to the IconView under child 0. Every other type takes its id from checkin_gift_id and
        // draws into the Image at child 1 / child 1.
        if (mType != "cloth")
        {
            rewardId = content["checkin_gift_id"].AsInt;
            image1 = transform.GetChild(1).GetChild(1).GetComponent<Image>();
        }
        // Stores the id that was actually shown, so for non-cloth rewards the caller's rewardId is
        // replaced here.
        mGoodId = rewardId;
        switch (mType)
        {
            case "coin":
                image1.sprite = SignUIForm.SignTypeSprite(eSignState.eNone, 4);
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20009");
                break;
            case "diamond":
                image1.sprite = SignUIForm.SignTypeSprite(eSignState.eNone, 5);
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20010");
                break;
            case "heart":
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_6");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21001");//爱心
                break;
            case "money_duel":
            case "money_battle":
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_4");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20251"); //战魂
                break;
            case "money_enchant"://强化灵子
            case "igone"://强化灵子
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_5");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20011");
                break;
            case "power":
                image1.sprite = SignUIForm.SignTypeSprite(eSignState.eNone, 6);
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20012");
                break;
            case "cloth":
                ClothModle dict = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(rewardId);
                // An unknown cloth id leaves the icon unchanged.
                if (dict == null) break;
                Material CCDMaterial = null;
                // In asset-bundle mode, the icon arrives as a Material passed to SetText.
                // Otherwise the sprite is loaded directly, and SetText gets a null material.
                if (HttpPublishClient.loadMode == eLoadMode.Abundle)
                    CCDMaterial = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(dict.AbundleName, dict.CCDIcon, dict.CCDType);
                else
                    transform.GetChild(0).GetComponent<IconView>().iconImage.sprite = HttpInitCreat.LoadSprite("AbundleIcon/" + FontTool.GetClothesType(dict.CCDType) + "/" + dict.CCDIcon);

                int framType = 0;

                // Rarity 3 or 4 uses frame_1, rarity 5 and above uses frame_2, and anything lower
                // uses frame_0. For example, rarity 4 loads "UI/FreeCloth/frame_1".
                if (dict.CCDrarity > 2 && dict.CCDrarity < 5)
                    framType = 1;
                else if (dict.CCDrarity > 4)
                    framType = 2;

                Sprite framSprite = Game.Tool.HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + framType);
                transform.GetChild(0).GetComponent<IconView>().SetText(0, dict.CCDrarity, rewardId, dict.CCDname, CCDMaterial, framSprite, false);
                break;
            case "material"://信物
                Materia matter = Singleton<MateriaStream>.Instance.GetMateria(rewardId);
                if (matter == null) break;
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<MateriaStream>.Instance.GetMateria(rewardId).MateriaName;
                image1.sprite = Resources.Load("UI/UIPartyMain/Materia/" + rewardId, typeof(Sprite)) as Sprite;
                break;
            case "intelligence"://情报
            case "info":
                /*智囊表*/
                string CodeSystems;
                // GetGenIcon returns the icon path through the out parameter, and the sprite is
                // loaded from that path below.
                GenStream.Instance.GetGenIcon(rewardId, out CodeSystems);
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = SendMessageGen.CheckGen(rewardId.ToString()).GenName;
                image1.sprite = HttpInitCreat.LoadSprite(CodeSystems);
                break;
            case "lottery":
            case "ticket":
                Ticket O_ticket = Tickets.GetTicketToID(rewardId);
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = O_ticket.Name;
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + O_ticket.TextureId);
                break;
            // Blueprints change neither icon nor name. Only the count label below is updated.
            case "blueprint":
                break;
            case "lottery_points_heart":
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_10");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21423");
                break;
            case "lottery_points_diamond":
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_9");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21424");
                break;
            case "lottery_points_activity":
                image1.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_huobi_8");
                this.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21425");
                break;
            default:
                break;
        }
        // Skipped for clothing, where image1 is null, so only flat item icons are resized to their
        // sprite's native size.
        if (image1 != null)
        {
            image1.SetNativeSize();
        }
        // The count label reads, for example, "x3" when Num is 3.
        this.transform.GetChild(2).GetComponentInChildren<Text>().text = "x" + Num;
    }
    /// <summary>
    /// 衣服状态
    /// </summary>
    /// <param name="isState"></param>
    private void ClothState(bool isState)
    {
        /// 已领取阴影
        this.transform.GetChild(0).GetChild(6).gameObject.SetActive(isState);
    }
    /// <summary>
    /// 点击监听
    /// </summary>
    private void OnClickReceive()
    {
        // The Button check stops repeated shows from stacking extra Buttons and duplicate
        // listeners on the same slot.
        if (isOnClick && this.gameObject.GetComponent<Button>() == null)
        {
            // A non-drawing graphic is added alongside the Button.
            this.gameObject.AddComponent<NonDrawingGraphic>();
            Button button = this.gameObject.AddComponent<Button>();
            button.onClick.AddListener(() =>
            {
                Singleton<EventDispatch>.Instance.TriggerEvent<SignReceiveState>("ReceiveSgin", this);
                // Only a normal claim removes the Button right away. A retroactive slot keeps its
                // Button and stays clickable after the event fires.
                if (eSignStates == eSignState.eReceive)
                {
                    RemoveOnClick();
                }
            });
        }
    }
    /// <summary>
    /// 监听移除
    /// </summary>
    public void RemoveOnClick()
    {
        Button button = this.gameObject.GetComponent<Button>();
        NonDrawingGraphic graph = this.gameObject.GetComponent<NonDrawingGraphic>();
        if (graph != null)
        {
            Destroy(graph);
        }
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            Destroy(button);
        }
        ReceivedState();
    }
    /// <summary>
    /// 未签到状态
    /// </summary>
    private void NoneState()
    {
        // Child 3 is the state badge. Unsigned slots hide it, and only RetroactiveState turns it
        // back on.
        this.transform.GetChild(3).gameObject.SetActive(false);
        if (mClothGame != this.gameObject.name)
        {
            Transform bgTran = transform.GetChild(1);
            // The white tint on both background images undoes the grey that ReceivedState applies.
            bgTran.GetChild(0).GetComponent<RawImage>().color = new Color(1, 1, 1);
            bgTran.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            ClothState(false);
        }
    }
    /// <summary>
    /// 可领取状态
    /// </summary>
    void ReceiveState()
    {
        //设置点击事件
        isOnClick = true;
        OnClickReceive();
        transform.GetChild(3).GetComponent<Image>().sprite = SignUIForm.SignTypeSprite(eSignState.eReceive, 0);
        if (mClothGame != this.gameObject.name)
        {
            Transform bgTran = transform.GetChild(1);
            bgTran.GetChild(0).GetComponent<RawImage>().color = new Color(1, 1, 1);
            bgTran.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            ClothState(false);
        }
    }
    /// <summary>
    /// 已领取状态
    /// </summary>
    private void ReceivedState()
    {
        // Writing the state here means a later Button callback on this slot will see eReceived.
        eSignStates = eSignState.eReceived;
        transform.GetChild(3).GetComponent<Image>().sprite = SignUIForm.SignTypeSprite(eSignState.eReceived, 0);
        if (mClothGame != this.gameObject.name)
        {
            Transform bgTran = transform.GetChild(1);
            // Non-cloth slots show claimed status by dimming the background images to 65%
            // brightness.
            bgTran.GetChild(0).GetComponent<RawImage>().color = new Color(0.65f, 0.65f, 0.65f);
            bgTran.GetChild(1).GetComponent<Image>().color = new Color(0.65f, 0.65f, 0.65f);
        }
        else
        {
            ClothState(true);
        }
    }
    /// <summary>
    /// 可补签状态
    /// </summary>
    private void RetroactiveState()
    {
        // Same click setup as the claimable state. The difference is that here the badge is
        // explicitly reactivated, in case NoneState hid it.
        isOnClick = true;
        OnClickReceive();
        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(3).GetComponent<Image>().sprite = SignUIForm.SignTypeSprite(eSignState.eRetroactive, 0);
        if (mClothGame != this.gameObject.name)
        {
            Transform bgTran = transform.GetChild(1);
            bgTran.GetChild(0).GetComponent<RawImage>().color = new Color(1, 1, 1);
            bgTran.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            ClothState(false);
        }
    }
}
