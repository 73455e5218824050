/*
 * Drives the growing-gift panel. A click on this object's button asks the server for gift info.
 * The reply is matched against the local growing-up pay list to set the purchase and claim state
 * of each tier and gift, and EnterGrowing then draws the current tier. From the panel the player
 * can page between tiers, claim gifts and buy a tier. A purchase goes through a goods-id request,
 * the SDK payment, and up to five verify requests on a one-second timer. Claimed or bought rewards
 * are queued in rewardList and shown one at a time before the panel is redrawn. isButton locks the
 * panel's actions while a request is pending.
 */
using System;
using System.Collections.Generic;
using Game.Award;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ShopGrowing : MonoBehaviour
{
    /// <summary>
    /// Pay entries the server lists as buyable, kept in the order of LotPayUIForm.mListGrowUpGift.
    /// GrowingGiftId indexes into this list.
    /// </summary>
    List<LotPayUIForm.LotPayModle> listGrowing = new List<LotPayUIForm.LotPayModle>();
    /// <summary>
    /// Rewards waiting to be shown. GrowingRewardShow reads them from the end, using index as a
    /// countdown.
    /// </summary>
    List<RewardTask> rewardList = new List<RewardTask>();
    /// <summary>
    /// Makes OnEnable add the click listener only once, however often the object is enabled.
    /// </summary>
    bool isListen = false;
    GameObject GameInit;
    string perfab = "Prefab/MainMenu/ShopGrowingPlan";
    /// <summary>
    /// Index of the tier on screen. SendGrowingGiftInfo does not reset it, so it carries over
    /// between openings of the panel.
    /// </summary>
    int GrowingGiftId = 0;
    /// <summary>
    /// Countdown into rewardList. It is set to the list's count before showing starts and is
    /// decremented once per reward.
    /// </summary>
    int index = -1;
    /// <summary>
    /// The gift whose claim request is pending. A successful reply marks it as got.
    /// </summary>
    GrowingGiftMod.GrowingGift growingGift;
    /// <summary>
    /// False while a claim or a purchase is pending. The navigation, buy and exit handlers and the
    /// claim buttons do nothing while it is false.
    /// </summary>
    bool isButton = true;

    /// <summary>
    /// Number of verify requests sent for the current purchase, capped at 5.
    /// </summary>
    int COUNT;
    string GoodId;
    /// <summary>
    /// Method name passed to InvokeRepeating and CancelInvoke, so it has to match SendGrowingVerify
    /// exactly.
    /// </summary>
    string InvokeVerify = "SendGrowingVerify";
    /// <summary>
    /// Set while a verify request is waiting for its reply, so timer ticks don't stack extra
    /// requests.
    /// </summary>
    bool IsSendVerify = false;
    void OnEnable()
    {
        if (isListen == false)
        {
            isListen = true;
            transform.GetComponent<Button>().onClick.AddListener(SendGrowingGiftInfo);
        }
    }

    /// <summary>
    /// Builds the panel on first use and binds its buttons by child index: 4 goes to the previous
    /// tier, 5 to the next, 3 buys and 7 exits. The panel is then hidden until the info reply
    /// arrives.
    /// </summary>
    void SendGrowingGiftInfo()
    {
        isButton = true;
        if (GameInit == null)
        {
            GameInit = UIViewWindows.ShowWindows(perfab, Vector3.zero, 10101, UIViewWindows.IWindowsLayer.WinLevel1, BackMainManage.Instance.parentPlane);

            GameInit.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(GrowingGradeLast);
            GameInit.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(GrowingGradeNext);
            GameInit.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(GrowingGradeRmb);
            GameInit.transform.GetChild(7).GetComponent<Button>().onClick.AddListener(GrowingGradeExit);
        }
        GameInit.SetActive(false);
        SerializeMode para = new SerializeMode();
        para.Set();
        // The request is started by creating the client. Its reply goes to RevicesGrowingInfo.
        HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(para), "get_growing_gift_info", RevicesGrowingInfo);
    }

    /// <summary>
    /// First pass: each local pay entry whose PayID appears in data.can_buy is kept in listGrowing
    /// and its mod is marked IsBuy. Second pass: if the entry's payShopId occurs in the serialized
    /// can_get text, a plain substring search, the tier becomes IsHave; otherwise it stays IsBuy.
    /// For an owned tier, every gift whose Lv is listed under can_get[id] becomes IsCanGet. The
    /// rest become IsGet once the player level reaches Lv and None below it. Example at player
    /// level 20 with can_get[id] = [10,30]: gift Lv 10 and Lv 30 become IsCanGet, Lv 20 becomes
    /// IsGet, and Lv 40 becomes None.
    /// </summary>
    void RevicesGrowingInfo(string smg, int error)
    {
        isButton = true;
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error);
            return;
        }
        JSONNode nodes = JSONNode.Parse(smg);
        JSONNode data = nodes["data"];
        listGrowing.Clear();
        List<LotPayUIForm.LotPayModle> listGrowUpGift = LotPayUIForm.mListGrowUpGift;
        JSONArray arrGift = data["can_buy"].AsArray;
        for (int i = 0; i < listGrowUpGift.Count; i++)
        {
            // Without a can_buy array nothing is added, so EnterGrowing takes its empty-list path.
            if (arrGift == null)
            {
                continue;
            }

            int PayId = listGrowUpGift[i].PayID;
            for (int j = 0; j < arrGift.Count; j++)
            {
                if (PayId == arrGift[j].AsInt)
                {
                    listGrowing.Add(listGrowUpGift[i]);
                    GrowingGiftMod growing = GrowingGiftMod.GetGrowingGiftMod(FontTool.tryParse(listGrowUpGift[i].payShopId));
                    growing.IsBuy = (int)GrowingGiftMod.IsBuyState.IsBuy;
                }
            }
        }
        string arrGet = data["can_get"].ToString();
        for (int i = 0; i < listGrowing.Count; i++)
        {
            LotPayUIForm.LotPayModle Growing = listGrowing[i];
            int PayId = FontTool.tryParse(Growing.payShopId);
            var stringArr = data["can_get"][PayId.ToString()];
            GrowingGiftMod growing = GrowingGiftMod.GetGrowingGiftMod(PayId);
            growing.IsBuy = arrGet.Contains(PayId.ToString()) ? (int)GrowingGiftMod.IsBuyState.IsHave : (int)GrowingGiftMod.IsBuyState.IsBuy;
            JSONArray arrayGetGifts = data["can_get"][PayId.ToString()].AsArray;
            int giftCount = arrayGetGifts == null ? 0 : arrayGetGifts.Count;

            UnityEngine.Debug.Log( string.Format("{0}：{1}",PayId, giftCount));
            for (int j = 0; j < NormalConfig.MAX_GROWING_GIFT; j++)
            {
                GrowingGiftMod.GrowingGift gifts = growing.GetGrowingGift(j);
                // A tier that is not owned yet has every gift reset to None, whatever can_get
                // holds.
                if (growing.IsBuy == (int)GrowingGiftMod.IsBuyState.IsBuy)
                {
                    gifts.IsHave = (int)GrowingGiftMod.IsHaveState.None;
                    continue;
                }
                int getCount = arrayGetGifts == null ? 0 : arrayGetGifts.Count;
                for (int k = 0; k < getCount; k++)
                {
                    //Lv = 等级？id：状态
                    if (gifts.Lv == arrayGetGifts[k].AsInt)
                    {
                        UnityEngine.Debug.Log(" gifts.IsHave : " + stringArr[k]);
                        gifts.IsHave = (int)GrowingGiftMod.IsHaveState.IsCanGet;
                    }
                }
                // IsGet is the state that EnterGrowing draws with the Have sprite once the tier is
                // owned.
                if (gifts.IsHave != (int)GrowingGiftMod.IsHaveState.IsCanGet)
                {
                    if (UserPlayer.Instance.Level >= gifts.Lv)
                    {
                        UnityEngine.Debug.Log(" arrGet[k].AsInt : " + gifts.IsHave + " : " + gifts.Lv);
                        gifts.IsHave = (int)GrowingGiftMod.IsHaveState.IsGet;
                    }
                    else
                    {
                        UnityEngine.Debug.Log(" arrGet[k].AsInt : " + gifts.IsHave + " : " + gifts.Lv);
                        gifts.IsHave = (int)GrowingGiftMod.IsHaveState.None;
                    }
                }
            }
        }
        EnterGrowing();
    }

    /// <summary>
    /// On success, marks the claimed gift IsGet and starts showing the queued rewards. EnterGrowing
    /// redraws the panel once the queue is empty. isButton is unlocked on both outcomes.
    /// </summary>
    void RevicesGrowingReward(string smg, int error)
    {
        isButton = true;
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error);
            return;
        }
        growingGift.IsHave = (int)GrowingGiftMod.IsHaveState.IsGet;
        GrowingRewardShow();
    }

    /// <summary>
    /// Falls back to "00" when the split value is too short. A value holding only year, month and
    /// day splits into three parts, so indices 3 to 5 all show "00".
    /// </summary>
    string GetTime(string[] arr, int index)
    {
        return arr != null && arr.Length > index ? arr[index] : "00";
    }

    /// <summary>
    /// Draws tier GrowingGiftId: the buy-button state, the open and close period, the previous and
    /// next buttons, and one slot per gift. It runs again after every state change, so it resets
    /// anything it reuses.
    /// </summary>
    void EnterGrowing()
    {
        // With no buyable tiers, the player gets a prompt and the panel is hidden with the
        // background blur switched off.
        if (listGrowing.Count == 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("21438"));
            if (GameInit != null)
            {
                GameInit.SetActive(false);
                Singleton<EventDispatch>.Instance.TriggerEvent("BlurBack", false , true);
            }
            return;
        }
        Singleton<EventDispatch>.Instance.TriggerEvent("BlurBack", true , false);
        GameInit.SetActive(true);
        int PayIds = FontTool.tryParse(listGrowing[GrowingGiftId].payShopId);
        GrowingGiftMod GrowingGifts = GrowingGiftMod.GetGrowingGiftMod(PayIds);
        Debug.Log(string.Format("成长礼包：{0}", GrowingGifts.Name));

        Image spr = GameInit.transform.GetChild(3).GetComponent<Image>();
        // IsBuy doubles as the index into the sprite packer. The buy button takes raycasts only
        // while the tier is IsBuy, that is, not yet owned.
        spr.sprite = GameInit.GetComponent<SpritePackerAtla>().Packer[GrowingGifts.IsBuy];
        spr.raycastTarget = GrowingGifts.IsBuy == (int)(GrowingGiftMod.IsBuyState.IsBuy) ? true : false;
        try
        {
            // The open and close strings are split on '-', ' ', ':' and '_'. Parts 1 and 2 fill
            // the first two format slots, parts 3 to 5 go through GetTime, and part 0 is not
            // shown. Fewer than three parts throw inside this block, and the catch blanks the
            // text.
            string[] arrBegain = listGrowing[GrowingGiftId].payShopOpen.Split('-', ' ', ':', '_');
            Debug.Log(listGrowing[GrowingGiftId].payShopOpen + "," + listGrowing[GrowingGiftId].payShopClose);

            string[] arrEnd = listGrowing[GrowingGiftId].payShopClose.Split('-', ' ', ':', '_');
            GameInit.transform.GetChild(0).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21440") + string.Format(Singleton<Language>.Instance.Get("21441"), arrBegain[1], arrBegain[2], GetTime(arrBegain, 3), GetTime(arrBegain, 4), GetTime(arrBegain, 5)) + "-" + string.Format(Singleton<Language>.Instance.Get("21441"), arrEnd[1], arrEnd[2], GetTime(arrEnd, 3), GetTime(arrEnd, 4), GetTime(arrEnd, 5));
        }
        catch
        {
            GameInit.transform.GetChild(0).GetComponentInChildren<Text>().text = string.Empty;
        }
        //上一阶成长礼包
        if (GrowingGiftId > 0 && listGrowing.Count > 0)
        {
            LotPayUIForm.LotPayModle Growing = listGrowing[GrowingGiftId - 1];
            int PayId = FontTool.tryParse(Growing.payShopId);
            GrowingGiftMod LastGifts = GrowingGiftMod.GetGrowingGiftMod(PayId);
            GameInit.transform.GetChild(4).gameObject.SetActive(LastGifts == null ? false : true);
            GameInit.transform.GetChild(4).GetComponentInChildren<Text>().text = string.Format(Singleton<Language>.Instance.Get("21442"), Growing.ShowRmb);
        }
        else
        {
            GameInit.transform.GetChild(4).gameObject.SetActive(false);
        }
        //下一阶成长礼包
        if (GrowingGiftId >= 0 && listGrowing.Count > GrowingGiftId + 1)
        {
            LotPayUIForm.LotPayModle Growing = listGrowing[GrowingGiftId + 1];
            int PayId = FontTool.tryParse(Growing.payShopId);
            GrowingGiftMod NextGifts = GrowingGiftMod.GetGrowingGiftMod(PayId);
            GameInit.transform.GetChild(5).gameObject.SetActive(NextGifts == null ? false : true);
            GameInit.transform.GetChild(5).GetComponentInChildren<Text>().text = string.Format(Singleton<Language>.Instance.Get("21442"), Growing.ShowRmb);
        }
        else
        {
            GameInit.transform.GetChild(5).gameObject.SetActive(false);
        }
        Transform Content = GameInit.transform.GetChild(1);

        for (int i = 0; i < NormalConfig.MAX_GROWING_GIFT; i++)
        {
            GrowingGiftMod.GrowingGift gift = GrowingGifts.GetGrowingGift(i);
            string name =string.Empty;
            // A slot whose gift has no Type is hidden. The panel is expected to hold at least
            // MAX_GROWING_GIFT slot children.
            if (string.IsNullOrEmpty(gift.Type))
            {
                Content.GetChild(i).gameObject.SetActive(false);
                continue;
            }
            else
            {
                Content.GetChild(i).gameObject.SetActive(true);
            }
            Transform child = Content.GetChild(i).GetChild(0);
            Transform tran2 = child.GetChild(1);
            // GrowingRes returns the icon path and puts a label ending in "x" into name, so the
            // count is appended straight after it.
            tran2.GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(GrowingRes(gift.Type, gift.Id,out name));
            child.GetChild(3).GetComponent<Text>().text = name + gift.Num;

            Button botton = child.GetChild(2).GetComponent<Button>();
            // The buttons are reused on every redraw, so old listeners are cleared first to avoid
            // stacked claim requests.
            botton.onClick.RemoveAllListeners();
            Image image = botton.GetComponent<Image>();
            Debug.Log(i+" : "+gift.IsHave + " : " + gift.Lv);
            // The branches are checked in this order: locked by level, owned and got, owned and
            // claimable, then not owned but level reached. Every branch except the claimable one
            // skips the listener, so only slots that reach the end of the loop body can be
            // clicked.
            if (gift.IsHave == (int)GrowingGiftMod.IsHaveState.None && UserPlayer.Instance.Level < gift.Lv)
            {
                botton.GetComponentInChildren<Text>().text = string.Format(Singleton<Language>.Instance.Get("21443"), gift.Lv);
                image.sprite = GameInit.GetComponent<SpritePackerAtla>().Packer[(int)GrowingGiftMod.ButtonState.Level];
                image.SetNativeSize();
                continue;
            }
            if (GrowingGifts.IsBuy == (int)GrowingGiftMod.IsBuyState.IsHave && gift.IsHave == (int)GrowingGiftMod.IsHaveState.IsGet)
            {
                botton.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21165");
                image.sprite = GameInit.GetComponent<SpritePackerAtla>().Packer[(int)GrowingGiftMod.ButtonState.Have];
                image.SetNativeSize();
                continue;
            }
            else if (GrowingGifts.IsBuy == (int)GrowingGiftMod.IsBuyState.IsHave && gift.IsHave == (int)GrowingGiftMod.IsHaveState.IsCanGet)
            {
                botton.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21155");
                image.sprite = GameInit.GetComponent<SpritePackerAtla>().Packer[(int)GrowingGiftMod.ButtonState.CanGet];
                image.SetNativeSize();
            }
            else if(UserPlayer.Instance.Level >= gift.Lv && GrowingGifts.IsBuy == (int)GrowingGiftMod.IsBuyState.IsBuy)
            {
                botton.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21444");
                image.sprite = GameInit.GetComponent<SpritePackerAtla>().Packer[(int)GrowingGiftMod.ButtonState.CanGet];
                image.SetNativeSize();
                continue;
            }
           
            // A claim builds rewardList from the gift. A "set" expands into one cloth task per
            // suit part, a "bigbag" copies its configured reward list, and anything else becomes a
            // single task. It then sends get_growing_gift with the gift's level and the current
            // tier's pay shop id. The lock stays on until RevicesGrowingReward runs.
            botton.onClick.AddListener(() =>{
                if (isButton)
                {
                    isButton = false;
                    rewardList.Clear();
                    index = -1;
                    if (gift.Type == "set")
                    {
                        Suit suit = Singleton<SuitModleMgr>.Instance.GetSuit(gift.Id);
                        if (suit != null)
                        {
                            for (int k = 0; k < suit.suitPartModle.Count; k++)
                            {
                                rewardList.Add(GetRewardTask(suit.suitPartModle[k]));
                            }
                        }
                    }
                    else if (gift.Type == "bigbag")
                    {
                        List<RewardTask> bigbagReview = null;
                        BigBagVersion bigbag = null;
                        if (BigBagVersion.mDicBigBag.TryGetValue(gift.Id, out bigbag))
                        {
                            bigbagReview = bigbag.mLisBigBag;
                        }
                        // The for statement's own index variable is local to the loop. The field
                        // index is assigned after it.
                        for (int k = bigbagReview == null ? 0 : bigbagReview.Count, index = 0; index < k; index++)
                        {
                            rewardList.Add(bigbagReview[index]);
                        }
                    }
                    else
                    {
                        rewardList.Add(GetRewardTask(gift));
                    }
                    growingGift = gift;
                    index = rewardList.Count;
                    HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(new GrowingReward(growingGift.Lv, FontTool.tryParse(listGrowing[GrowingGiftId].payShopId))), "get_growing_gift", RevicesGrowingReward);
                }
            });
        }
    }

    /// <summary>
    /// Shows rewards from the end of rewardList to the start. Each AwardShow gets this method as
    /// its completion callback, so the rewards appear one after another. Types that map to eNone
    /// are skipped by calling again at once. Example: with 3 rewards, index starts at 3, rewards 2,
    /// 1 and 0 are shown, then index reaches -1 and EnterGrowing redraws.
    /// </summary>
    void GrowingRewardShow()
    {
        index--;
        if (index < 0)
        {
            EnterGrowing();
            return;
        }
        RewardTask task = rewardList[index];
        eAwardType eType = AwardMgr.GetType(task.Rewardtype);
        if (eType == eAwardType.eNone)
        {
            GrowingRewardShow();
        }
        else {
            if (eType == eAwardType.eCloth)
            {
                IconModleMgr.Intante.SetClothIconNum(FontTool.tryParse(task.rewardId), 1, 2);      //缓存1次衣服数据
            }
            AwardMgr.Get(eType).AwardShow(FontTool.tryParse(task.rewardId), GameInit.transform.parent, GrowingRewardShow, FontTool.tryParse(task.RewardNum));
        }
    }

    /// <summary>
    /// Suit parts are turned into cloth rewards with a count of 1.
    /// </summary>
    RewardTask GetRewardTask(int id)
    {
        RewardTask task = new RewardTask();
        task.rewardId = id.ToString();
        task.Rewardtype = "cloth";
        task.RewardNum = "1";
        return task;
    }

    RewardTask GetRewardTask(GrowingGiftMod.GrowingGift gift)
    {
        RewardTask task = new RewardTask();
        task.rewardId = gift.Id.ToString();
        task.Rewardtype = gift.Type;
        task.RewardNum = gift.Num.ToString();
        return task;
    }

    /// <summary>
    /// Maps a reward type to its icon path and sets name to a localized label ending in "x".
    /// Unknown types return an empty path. So do blueprint and ticket when their lookup fails.
    /// money_battle, money_duel and lottery leave name empty. "info" and "intelligence" share one
    /// branch.
    /// </summary>
    string GrowingRes(string _type, int value2,out string name)
    {
        string path = _type;
        name = string.Empty;
        switch (path)
        {
            case "coin":
                name = Singleton<Language>.Instance.Get("20009") + "x"; ;
                return "UI/UIPartyMain/UITask/1_huobi_2";
            case "diamond":
                name = Singleton<Language>.Instance.Get("20010") + "x";
                return "UI/UIPartyMain/Lottery/7_zuanshi_1";
            case "heart":            //心意值
                name = Singleton<Language>.Instance.Get("20013") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_6";
            case "igone":
                name = Singleton<Language>.Instance.Get("20011") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_5";
            case "power":
                name = Singleton<Language>.Instance.Get("20012") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_1";
            case "cloth":
                ClothModle clothModle = ClothModleMgr.Instance.ClothIdToClothModleGet(value2);
                if (clothModle != null)
                {
                    name = clothModle.CCDname + "x";
                }
                return "UI/Mailbox/4_youjianfuzhuang_1";
            case "set":
                Suit suit = Singleton<SuitModleMgr>.Instance.GetSuit(value2);
                if (suit != null)
                {
                    name = suit.name + "x";
                }
                return "UI/Mailbox/4_youjianfuzhuang_2";
            case "money_battle":
                return "UI/UIPartyMain/UITask/1_huobi_4";
            case "money_competition":
                name = Singleton<Language>.Instance.Get("20251") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_7";
            case "lottery_points_heart":
                name = Singleton<Language>.Instance.Get("21423") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_10";
            case "lottery_points_diamond":
                name = Singleton<Language>.Instance.Get("21424") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_9";
            case "lottery_points_activity":
                name = Singleton<Language>.Instance.Get("21425") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_8";
            case "money_duel":
                return "UI/UIPartyMain/UITask/1_huobi_4";
            case "material":
                Materia materiaicon = MateriaStream.Instance.GetMateria(value2);
                if (materiaicon!=null)
                {
                    name = materiaicon.MateriaName + "x";
                }
                return "UI/UIPartyMain/Materia/"+ value2;
            case "lottery":          //兑换券
                return "UI/UIPartyMain/UITask/2_duihuanjuan_1"; ;
            case "blueprint":          //图纸
                int ClothId = ClothDesignMgr.Instance.BuleIDDesignGet(value2);
                ClothModle modle = ClothModleMgr.Instance.ClothIdToClothModleGet(ClothId);
                if (modle != null)
                {
                    name = modle.CCDname + Singleton<Language>.Instance.Get("21000") + "x";
                    // Blueprints of rarity above 3 use the second design icon; the rest use the
                    // first.
                    return "UI/UIPartyMain/Materia/3_shejitu_" + (modle.CCDrarity > 3 ? 2 : 1);
                }
                return string.Empty;

            case "money_enchant":
                name = Singleton<Language>.Instance.Get("20011") + "x";
                return "UI/UIPartyMain/UITask/1_huobi_5";
            case "ticket":
                Ticket ticket = Tickets.GetTicketToID(value2);
                if (ticket != null)
                {
                    name = ticket.Name + "x";
                    return "UI/UIPartyMain/Lottery/" + ticket.TextureId;
                }
                return string.Empty;
            case "info"://体魄
            case "intelligence":   //智谋
                string Icon;
                GenStream.Instance.GetGenIcon(value2, out Icon);
                string key = "info_name";
                name = GenStream.Instance.LineContent(ref key) + "x";
                return Icon;
        }
        return string.Empty;
    }

    /// <summary>
    /// Neither paging handler checks bounds. Both rely on EnterGrowing hiding the button at each
    /// end of listGrowing.
    /// </summary>
    void GrowingGradeLast()
    {
        if (isButton == false)
        {
            return;
        }
        GrowingGiftId--;
        EnterGrowing();
    }

    void GrowingGradeNext()
    {
        if (isButton == false)
        {
            return;
        }
        GrowingGiftId++;
        EnterGrowing();
    }

    /// <summary>
    /// Starts a purchase of the current tier and locks the panel until the payment is either
    /// verified or fails.
    /// </summary>
    void GrowingGradeRmb()
    {
        if (isButton == false)
        {
            return;
        }
        isButton = false;
        LotPayUIForm.LotPayModle Growing = listGrowing[GrowingGiftId];
        PayGood body = new PayGood(Growing.PayID.ToString(), Game.Sdk.SdkManage.SdkBridgeSame.getDevJson());
        Debug.Log(JsonUtility.ToJson(body));
        HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(body) , "create_goods_id", ReveiceGoodId);
    }

    /// <summary>
    /// Switches the background blur off and hides the panel. The handler does nothing while an
    /// action is pending.
    /// </summary>
    void GrowingGradeExit()
    {
        if (isButton == false)
        {
            return;
        }
        isButton = true;
        Singleton<EventDispatch>.Instance.TriggerEvent("BlurBack", false , true);
        GameInit.SetActive(false);
    }

    /// <summary>
    /// On success, registers the payment callback, stores the goods id and resets the verify count.
    /// It then starts the SDK payment with the player's uid as openId, which is 0 when the uid is
    /// not numeric.
    /// </summary>
    void ReveiceGoodId(string smg, int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error);
            return;
        }
        LotPayUIForm.PayType.RegisterCall(ReveicePayCallBack);
        JSONNode nodes = JSONNode.Parse(smg);
        JSONNode data = nodes[HttpKeys.Key_data];
        GoodId = (string)data["goods_id"];
        Debug.Log(smg);
        long channelId = 0L; // SDK channel id
        long openId = 0;
        COUNT = 0;
        long.TryParse(UserPlayer.Instance.uid, out openId);
        LotPayUIForm.LotPayModle Growing = listGrowing[GrowingGiftId];
        Game.Sdk.SdkManage.SdkBridgeSame.Pay(channelId, openId, Growing.PayRmb, GoodId, 1000142, Growing.PayID, Growing.payType, Growing.payName, Growing.ubPayGoodsId);
    }

    /// <summary>
    /// A successful payment starts verification. A failed one unlocks the panel and shows a prompt.
    /// </summary>
    void ReveicePayCallBack(bool value)
    {
        if (value)
        {
            COUNT = 0;
            SendGrowingVerify();
        }
        else
        {
            isButton = true;
            HttpLoop.Instance.ErrorSmgPrompt(0,transform.parent, Singleton<Language>.Instance.Get("21175"));
        }
    }
    /// <summary>
    /// The first call, made with COUNT at 0, starts a one-second repeating timer on this same
    /// method and raises InitCreat to show the loading overlay. Each call sends at most one verify
    /// request, only while none is pending and fewer than 5 have been sent. Timer ticks that fall
    /// during a pending request do nothing.
    /// </summary>
    void SendGrowingVerify()
    {
        if (COUNT < 5 && !IsSendVerify)
        {
            if (COUNT == 0)
            {
                InvokeRepeating(InvokeVerify, 0, 1f);
                Singleton<EventDispatch>.Instance.TriggerEvent("InitCreat", Game.Tool.LoadEnumPath.ScenePath, GameInit.transform.parent,"SocketLoad", UnityEngine.Vector3.zero);
            }
            COUNT++;
            IsSendVerify = true;
            PayGood body = new PayGood(GoodId, Game.Sdk.SdkManage.SdkBridgeSame.getDevJson());
            HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(body) , "verify_good_id", ReveiceGrowingVerifyCallBack);
        }
    }
    /// <summary>
    /// A reply with an error or a data value of 0 means the payment is not verified yet. The code
    /// waits for the next tick and gives up only once 5 requests have failed, which stops the
    /// timer, clears the goods id, unlocks the panel and removes the overlay. On success, the tier
    /// is marked IsHave and its rewards are queued from the pay entry's pay_Type, pay_ShopId and
    /// pay_ShopNum.
    /// </summary>
    void ReveiceGrowingVerifyCallBack(string smg, int error)
    {
        IsSendVerify = false;
        JSONNode nodes = JSONNode.Parse(smg);
        JSONNode data = nodes[HttpKeys.Key_data];
        int value = data.AsInt;
        if (error != 0 || value == 0)
        {
            if (COUNT >= 5)
            {
                COUNT = 0;
                CancelInvoke(InvokeVerify);
                GoodId = string.Empty;
                isButton = true;
                HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("21454"));
                Singleton<EventDispatch>.Instance.TriggerEvent("InitDestroy", "SocketLoad");
            }
        }
        else
        {
            COUNT = 0;
            isButton = true;
            CancelInvoke(InvokeVerify);
            GoodId = string.Empty;
            Singleton<EventDispatch>.Instance.TriggerEvent("InitDestroy", "SocketLoad");
            LotPayUIForm.LotPayModle Growing = listGrowing[GrowingGiftId];
            GrowingGiftMod GrowingGifts = GrowingGiftMod.GetGrowingGiftMod(FontTool.tryParse(Growing.payShopId));
            GrowingGifts.IsBuy = (int)GrowingGiftMod.IsBuyState.IsHave;
            rewardList.Clear();
            if (Growing.pay_Type == "set")
            {
                Suit suit = Singleton<SuitModleMgr>.Instance.GetSuit(FontTool.tryParse(Growing.pay_ShopId));
                if (suit != null)
                {
                    for (int k = 0; k < suit.suitPartModle.Count; k++)
                    {
                        rewardList.Add(GetRewardTask(suit.suitPartModle[k]));
                    }
                }
            }
            else if (Growing.pay_Type == "bigbag")
            {
                List<RewardTask> bigbagReview = null;
                BigBagVersion bigbag = null;
                if (BigBagVersion.mDicBigBag.TryGetValue(FontTool.tryParse(Growing.pay_ShopId), out bigbag))
                {
                    bigbagReview = bigbag.mLisBigBag;
                }
                for (int k = bigbagReview == null ? 0 : bigbagReview.Count, index = 0; index < k; index++)
                {
                    rewardList.Add(bigbagReview[index]);
                }
            }
            else
            {
                RewardTask task = new RewardTask();
                task.rewardId = Growing.pay_ShopId;
                task.Rewardtype = Growing.pay_Type;
                task.RewardNum = Growing.pay_ShopNum.ToString();
                rewardList.Add(task);
            }
            index = rewardList.Count;
            // The rewards start showing at once, while a fresh info request runs in parallel. Its
            // reply rebuilds the states from the server and redraws the panel again.
            GrowingRewardShow();
            SerializeMode para = new SerializeMode();
            para.Set();
            HttpPublishClient client = new HttpPublishClient(JsonUtility.ToJson(para), "get_growing_gift_info", RevicesGrowingInfo);
        }
    }
}
