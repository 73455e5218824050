/*
 * Loads the in-app purchase table from RMB_shop.csv into a shared cache keyed by id. It then
 * merges in the per-item limits, discounts, open flags and sale windows from the server's
 * enter_recharge reply, and sorts the items into three static lists by display order. The main
 * list is drawn into reusable item rows under the form's content container by a coroutine, and the
 * content height is stretched to fit. A purchase runs in a fixed chain: confirm prompt,
 * create_goods_id request for an order id, SDK payment, the SDK result routed back through
 * PayType, then verify_good_id polling once per second for up to six attempts. After verification
 * the item, any bonus gift and the purchase limit are applied locally, the rows are rebuilt and
 * the rewards are shown one after another.
 */
using System;
using UnityEngine;
using Game.Tool;
using UnityEngine.UI;
using System.Collections;
using Game.Award;
using System.Collections.Generic;
using SimpleJSON;
using Game.Sdk;
using Game.Sockets;
using Game.ModleMate;
/*
 * 內購道具的賣價
 * 
 */
public class LotPayUIForm : MonoBehaviour
{
    /// <summary>
    /// Height of the purchase section, recomputed by SetUIFormSize and added to
    /// LotShopUIForm.lotShopPos to size the shared scroll content.
    /// </summary>
    public Vector3 lotPayPos = Vector3.zero;

    /// <summary>
    /// One row of RMB_shop.csv, later overwritten in part by server data; the constants are the CSV
    /// header names that ReadPayInfo looks up to find each column.
    /// </summary>
    public class LotPayModle
    {
        #region
        public const string RMB_id = "RMB_id";
        public const string RMB_name = "RMB_name";
        public const string RMB_type = "RMB_type";
        public const string RMB_text = "RMB_text";
        public const string RMB_item_id = "RMB_item_id";
        public const string RMB_item_num = "RMB_item_num";
        public const string RMB_item_price = "RMB_item_price";
        public const string RMB_limit = "RMB_limit";
        public const string RMB_samsara = "RMB_samsara";
        public const string RMB_open_day = "RMB_open_time";
        public const string RMB_close_day = "RMB_close_time";
        public const string RMB_open = "RMB_open";
        public const string RMB_gift_type = "RMB_gift_type";        // 額外禮包
        public const string RMB_gift_num = "RMB_gift_num";          //額外禮包數量
        public const string RMB_gift_samsara = "RMB_gift_samsara";  //次數限定
        public const string RMB_gift_onetime = "RMB_gift_onetime";
        public const string RMB_push = "RMB_push";
        public const string RMB_push_icon = "RMB_push_icon";
        public const string RMB_push_name = "RMB_push_name";        // 禮包名稱
        public const string RMB_order = "RMB_order";
        public const string RMB_icon = "RMB_icon";
        public const string RMB_gift_time = "RMB_gift_time";
        public const string RMB_gift_id = "RMB_gift_id";            //額外禮包ID
        public const string RMB_banner = "RMB_banner";
        public const string RMB_sale = "RMB_sale";
        /// <summary>
        /// Optional column: ReadPayInfo reads it through TryGetValue, so the table may omit it.
        /// Every other header named here must be present or the lookup throws.
        /// </summary>
        public const string RMB_payGoodId = "en_com_id";
        #endregion

        /// <summary>
        /// Purchase id from the RMB_id column; it is also the dictionary key and the id sent to
        /// create_goods_id.
        /// </summary>
        private int payID;
        public string ubPayGoodsId;
        public string payName;
        public string payType;
        public string _payText;
        public string payShopId;
        /// <summary>
        /// Quantity of payShopId granted per purchase; RewardList may add the bonus amount to it.
        /// </summary>
        public int payMansony;
        /// <summary>
        /// Holds only the UEncrypt.Encrypt form of the price; PayRmb parses the Decrypt result back
        /// to a float.
        /// </summary>
        private string payRmb;
        /// <summary>
        /// Only items with value 1 can enter the main and special lists in SetListLotPay; the
        /// server reply overwrites the CSV value.
        /// </summary>
        public int isOpen;
        public string payShopOpen;
        public string payShopClose;
        /// <summary>
        /// Discount as a percentage of ShowRmb; 0 means no discount, and GoolsMonery hides the sale
        /// badge when it is 0 or less.
        /// </summary>
        public int payShopSale;
        /// <summary>
        /// The pay_ fields describe the bonus gift: type, id, amount, display order and, in
        /// pay_ShopTime, how many more purchases still earn it.
        /// </summary>
        public string pay_Type;
        public string pay_ShopId;
        public int pay_ShopNum;
        public int pay_ShopOrder;
        public string payIcon;
        public string payBanner;

        /// <summary>
        /// Remaining purchase limit; 0 keeps the item out of the lists, and RewardList decrements
        /// only positive values.
        /// </summary>
        public int payShopCount;
        public int pay_ShopTime;

        /// <summary>
        /// Price and display price go through their private setters, so both are stored encrypted
        /// from the start.
        /// </summary>
        public LotPayModle(int _payId, float _payRmb, int _PayMansony, float _showRmb = 0)
        {
            payID = _payId;
            PayRmb = _payRmb;
            payMansony = _PayMansony;
            ShowRmb = _showRmb;
            isFirst = true;
        }

        public string payText
        {
            get { return _payText; }
            // Empty or null input is ignored and the previous text is kept. A '^' becomes ','
            // because CSV rows are split on commas, so text cannot hold a literal comma.
            set { if (!string.IsNullOrEmpty(value)) _payText = value.Replace('^',','); } 
        }
        public float PayRmb
        {
            get
            {
                float _PayRmb = 0f;
                // If the decrypted text does not parse, TryParse leaves 0, so a damaged value
                // reads as a free price, not an exception.
                float.TryParse(UEncrypt.Decrypt(payRmb), out _PayRmb);
                return _PayRmb;
            }
            private set { payRmb = UEncrypt.Encrypt(value.ToString()); }
        }

        #region
        public const string RMB_item_showprice = "RMB_item_showprice";     //顯示黑線價格
        private string showRmb = string.Empty;
        /// <summary>
        /// Struck-through display price. GoolsMonery derives the charged amount shown in the prompt
        /// from it, not from PayRmb.
        /// </summary>
        public float ShowRmb
        {
            get
            {
                float _showRmb = 0f;
                float.TryParse(UEncrypt.Decrypt(showRmb), out _showRmb);
                return _showRmb;
            }
            private set { showRmb = UEncrypt.Encrypt(value.ToString()); }
        }

        #endregion

        public int PayID
        { get { return payID; } }

        public bool isFirst { set; get; }

        /// <summary>
        /// Compares one configured opening field (value1) against the current one (value2). Result
        /// 1 means equal, so the caller checks the next finer field; 2 means already past; 0 means
        /// not yet. With type true, an equal value also counts as open (2), which ends the chain at
        /// the last given field.
        /// </summary>
        public static int IntCompareMax(string value1, int value2, bool type = false)
        {
            int value3 = value1.tryParse();
            if (!type)
            {
                if (value3 == value2)
                    return 1;
                else if (value3 < value2)
                    return 2;
                else
                    return 0;
            }
            else
            {
                if (value3 > value2)
                    return 0;
                else
                    return 2;
            }
        }

        /// <summary>
        /// Mirror of IntCompareMax for closing fields: 1 means equal, keep comparing; 2 means the
        /// close is still ahead; 0 means closed. With type true, an equal or earlier configured
        /// value (value3 &lt;= value2) closes, so the last field is exclusive; a close hour of 18
        /// reads as closed at 18:05 and open at 17:59.
        /// </summary>
        private static int IntCompareMin(string value1, int value2, bool type = false)
        {
            int value3 = value1.tryParse();
            Debug.Log("value3 :" + value3 + "value2 :" + value2);
            if (!type)
            {
                if (value3 == value2)
                    return 1;
                else if (value3 > value2)
                    return 2;
                else
                    return 0;
            }
            else
            {
                if (value3 <= value2)
                    return 0;
                else
                    return 2;
            }
        }


        /// <summary>
        /// The times are underscore-separated fields from year down to minute, compared most
        /// significant first until one differs. A missing string means no bound, which gives 2. The
        /// result is open when both sides end at 1 or 2, so a field list that matches now exactly
        /// (result 1) still counts as open.
        /// </summary>
        public static bool isOpenTime(DateTime times, string payShopOpen, string payShopClose)
        {
            int first = 0;
            int second = 0;
            if (!string.IsNullOrEmpty(payShopOpen))
            {
                string[] times1 = payShopOpen.Split('_');
                first = 1;
                // If year, month and day all equal today and nothing finer is given, first stays 1
                // and the whole day counts as open.
                if (first == 1 && times1.Length >= 1)
                    first = IntCompareMax(times1[0], times.Year);
                if (first == 1 && times1.Length >= 2)
                    first = IntCompareMax(times1[1], times.Month);
                if (first == 1 && times1.Length >= 3)
                    first = IntCompareMax(times1[2], times.Day);
                // When the hour is the last field, type is true, so an equal hour counts as open;
                // with a minute field after it, an equal hour returns 1 and the minute decides.
                if (first == 1 && times1.Length >= 4)
                    first = IntCompareMax(times1[3], times.Hour, times1.Length == 4);

                if (first == 1 && times1.Length >= 5)
                    first = IntCompareMax(times1[4], times.Minute, true);
            }
            else
            {
                first = 2;
            }


            if (!string.IsNullOrEmpty(payShopClose))
            {
                string[] times2 = payShopClose.Split('_');
                second = 1;
                if (second == 1 && times2.Length >= 1)
                    second = IntCompareMin(times2[0], times.Year);
                if (second == 1 && times2.Length >= 2)
                    second = IntCompareMin(times2[1], times.Month);
                if (second == 1 && times2.Length >= 3)
                    second = IntCompareMin(times2[2], times.Day);
                // For a close string ending at the hour, an equal hour returns 0, so the item
                // closes when that hour begins.
                if (second == 1 && times2.Length >= 4)
                    second = IntCompareMin(times2[3], times.Hour, times2.Length == 4);
                if (second == 1 && times2.Length >= 5)
                    second = IntCompareMin(times2[4], times.Minute, true);
            }
            else
            { 
                second = 2;
            }

            if (second >= 1 && first >= 1)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Routes the SDK Payment message to the form that most recently started a purchase.
    /// </summary>
    public class PayType
    {
        /// <summary>
        /// Guards the bridge subscription so OnPaymentCall is added once for the process, however
        /// many purchases are made.
        /// </summary>
        private static bool isRegister = false;
        static System.Action<string> mw;
        private static System.Action<bool> PayCall = null;
        public static void RegisterCall(Action<bool> payCall)
        {
            // Each call replaces the previous callback, so only the latest caller receives the
            // result.
            PayCall = payCall;
            if (isRegister == false)
            {
                SdkManage.SdkBridgeSame.AddSdkBridgeSameEvent(Framework.AppMsg.Payment, OnPaymentCall);
                isRegister = true;
            }
        }

        /// <summary>
        /// Only "0" from the SDK counts as success; any other value reports failure.
        /// </summary>
        public static void OnPaymentCall(string value)
        {
            if (value == "0" && PayCall != null)
            {
                PayCall(true);
            }
            else
            {
                PayCall(false);
            }
        }
    }

    /// <summary>
    /// The static lists are shared by every instance: items with order 101 to 500, order 100 or
    /// less, and growing_bag items with order over 500. SetListLotPay rebuilds them.
    /// </summary>
    public static List<LotPayModle> mListLotPay = new List<LotPayModle>();
    public static List<LotPayModle> mListSpecialOffers = new List<LotPayModle>();
    public static List<LotPayModle> mListGrowUpGift = new List<LotPayModle>();
    /// <summary>
    /// Parsed CSV rows keyed by the RMB_id text; filled once and then only updated in place.
    /// </summary>
    static Dictionary<string, LotPayModle> mDicLotPay = new Dictionary<string, LotPayModle>();

    GameObject buyPrompt = null;

    string goodId = string.Empty;
    /// <summary>
    /// isPay is true while the verification poll is running, so InvokeRepeating is not started
    /// twice. isVerify is true while one verify request is in flight, so repeating ticks do not
    /// stack requests.
    /// </summary>
    bool isPay = false;
    bool isVerify = false;

    /// <summary>
    /// Item chosen in the last confirm prompt; OpenPayReveic pays for it and RewardList credits it.
    /// </summary>
    LotPayModle mMon_RMB;
    /// <summary>
    /// Server time captured once in Awake; every sale-window check for this form uses this
    /// snapshot.
    /// </summary>
    DateTime nowTime;
    List<RewardTask> bigReward;
    /// <summary>
    /// Position in bigReward of the next reward RewardShow will display.
    /// </summary>
    int bigcurrIndex = 0;

    /// <summary>
    /// When set, the layout code scrolls the content so the purchase section header sits near the
    /// top.
    /// </summary>
    public static bool isJump = false;

    /// <summary>
    /// Loads the table on demand, so this can be called before any form has woken; unknown ids
    /// return null.
    /// </summary>
    public static LotPayModle GetLotPayModle(string id)
    {
        if (mDicLotPay.Count <= 0)
            ReadPayInfo();
        LotPayModle mLotPayModle = null;
        mDicLotPay.TryGetValue(id, out mLotPayModle);
        return mLotPayModle;
    }

    /// <summary>
    /// Row 0 is skipped and row 1 supplies the header names, which StreamTool.GetDataName turns
    /// into column indices. Data starts at row 2, so a file of two lines or fewer loads nothing.
    /// </summary>
    public static void ReadPayInfo()
    {
        if (mDicLotPay.Count > 0)
            return;

        string[] s_Array_0 = StreamTool.LoadStreamingText("RMB_shop.csv");
        int noumber = 0;
        if (s_Array_0 != null && s_Array_0.Length > 2)
        {
            noumber = s_Array_0.Length;
            Dictionary<string, int> PrefabData = StreamTool.GetDataName(s_Array_0[1]);

            for (int i = 2; i < noumber; i++)
            {
                if (string.IsNullOrEmpty(s_Array_0[i]))
                    continue;

                string[] e = s_Array_0[i].Split(',');

                // Every indexed lookup below throws if a header is missing or a row has too few
                // columns.
                int _payid = e[PrefabData[LotPayModle.RMB_id]].tryParse();
                float _payprice = 0;
                float.TryParse(e[PrefabData[LotPayModle.RMB_item_price]], out _payprice);
                float _showprice = 0f;
                float.TryParse(e[PrefabData[LotPayModle.RMB_item_showprice]], out _showprice);
                int _paynum = e[PrefabData[LotPayModle.RMB_item_num]].tryParse();
                
                LotPayModle _lotPay = new LotPayModle(_payid, _payprice, _paynum, _showprice);
                _lotPay.payName = e[PrefabData[LotPayModle.RMB_name]];
                _lotPay.payText = e[PrefabData[LotPayModle.RMB_text]];
                _lotPay.payType = e[PrefabData[LotPayModle.RMB_type]];
                _lotPay.payShopId = e[PrefabData[LotPayModle.RMB_item_id]];
                _lotPay.payShopCount = e[PrefabData[LotPayModle.RMB_limit]].tryParse();
                _lotPay.payShopOpen = e[PrefabData[LotPayModle.RMB_open_day]];
                _lotPay.isOpen = e[PrefabData[LotPayModle.RMB_open]].tryParse();
                _lotPay.payShopClose = e[PrefabData[LotPayModle.RMB_close_day]];
                _lotPay.pay_Type = e[PrefabData[LotPayModle.RMB_gift_type]];
                _lotPay.pay_ShopId = e[PrefabData[LotPayModle.RMB_gift_id]];
                _lotPay.pay_ShopNum = e[PrefabData[LotPayModle.RMB_gift_num]].tryParse();
                _lotPay.pay_ShopTime = e[PrefabData[LotPayModle.RMB_gift_time]].tryParse();
                _lotPay.pay_ShopOrder = e[PrefabData[LotPayModle.RMB_order]].tryParse();
                _lotPay.payIcon = e[PrefabData[LotPayModle.RMB_icon]];
                _lotPay.payShopSale = e[PrefabData[LotPayModle.RMB_sale]].tryParse();
                int d;
                if (PrefabData.TryGetValue(LotPayModle.RMB_payGoodId, out d))
                    _lotPay.ubPayGoodsId = e[d].Replace("\r", string.Empty);

                int bannerLine = PrefabData[LotPayModle.RMB_banner];
                Debug.Log("RMB_banner:" + PrefabData[LotPayModle.RMB_banner] + ":" + e.Length);// 欄位處理
                string banner = e[PrefabData[LotPayModle.RMB_banner]];
                // When the banner is the last column, its final character is dropped, since it
                // ends the raw line. A banner in any other column is kept as read.
                if (bannerLine == e.Length - 1)
                    banner = banner.Remove(banner.Length - 1, 1);
                _lotPay.payBanner = banner;
                string o_key = _payid.ToString();
                // A duplicate RMB_id makes Dictionary.Add throw, which stops loading the remaining
                // rows.
                mDicLotPay.Add(o_key, _lotPay);
            
            }
        }
    }

    public static void CrearPayInfo()
    {
        mListLotPay.Clear();
        mListSpecialOffers.Clear();
        mListGrowUpGift.Clear();
    }

    /// <summary>
    /// Updates one numeric field of the item with id value2, chosen by the column constant in key.
    /// Unknown ids and keys other than the four handled are ignored.
    /// </summary>
    public static void SetDataLotPay(string key, int value1, string value2)
    {
        LotPayModle _lotPay = null;
        if (mDicLotPay.TryGetValue(value2, out _lotPay))
        {
            switch (key)
            {
                case LotPayModle.RMB_limit:
                    _lotPay.payShopCount = value1;
                    break;
                case LotPayModle.RMB_gift_time:
                    _lotPay.pay_ShopTime = value1;
                    break;
                case LotPayModle.RMB_open:
                    _lotPay.isOpen = value1;
                    break;
                case LotPayModle.RMB_sale:
                    _lotPay.payShopSale = value1;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only ids in key, normally the server's reply keys, are considered, so items the server omits
    /// are never listed. A null array leaves all three lists empty.
    /// </summary>
    public static void SetListLotPay(string[] key, DateTime now_Time)
    {
        CrearPayInfo();
        if (key == null)
            return;
        for (int i = key.Length,j=0; j < i; j++)
        {
            LotPayModle _lotPay = null;
            if (!mDicLotPay.TryGetValue(key[j], out _lotPay))
                continue;
            // Growing bags with order over 500 skip the open flag, limit and time checks entirely.
            if (_lotPay.pay_ShopOrder > 500 && _lotPay.payType.Equals("growing_bag"))
            {
                mListGrowUpGift.Add(_lotPay);
            }
             else if (_lotPay.isOpen == 1 && _lotPay.payShopCount != 0 && LotPayModle.isOpenTime(now_Time, _lotPay.payShopOpen, _lotPay.payShopClose))
            {
                if (_lotPay.pay_ShopOrder > 100 && _lotPay.pay_ShopOrder <= 500)
                {
                    mListLotPay.Add(_lotPay);
                }
                else if (_lotPay.pay_ShopOrder <= 100)
                {
                    mListSpecialOffers.Add(_lotPay);
                }

            }
        }
    }

	// Use this for initialization
    void Awake() 
    {
        // The table must be loaded before the server reply arrives, because PostGetPayInfo only
        // updates entries already in mDicLotPay.
        ReadPayInfo();
        bigReward = new List<RewardTask>();
        nowTime = ServerTime.Now;
        SerializeMode mode = new SerializeMode();
        mode.Set();
        // The list is built and drawn only in PostGetPayInfo, once this enter_recharge reply
        // arrives.
        new HttpPublishClient(JsonUtility.ToJson(mode), "enter_recharge", PostGetPayInfo, 1);

    }
    

    /// <summary>
    /// Starts the row-building coroutine; also called after each verified purchase to redraw the
    /// rows.
    /// </summary>
    void Init()
    { 
        try
        {
            StartCoroutine(GoolsMoneryShow());
        }
        catch
        {
            StopCoroutine(GoolsMoneryShow());
        }
    }

    /// <summary>
    /// Under the content object, child 4 holds the item rows and child 3 is shown or hidden with
    /// it. With no items both are hidden.
    /// </summary>
    IEnumerator GoolsMoneryShow()
    {
        int i = mListLotPay.Count;
        if (i <= 0)
        {
            transform.GetChild(0).GetChild(0).GetChild(4).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(false);
            yield return HttpLoop.waitFDS;
        }
        else
        {
            SetUIFormSize();
            transform.GetChild(0).GetChild(0).GetChild(4).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
            for (int j = 0; j < i; j++)
            {
                // Waits before each row, spreading row creation and filling over several steps.
                yield return HttpLoop.waitFDS;
                GoolsMonery(mListLotPay[j], j);
            }

            Transform trans = transform.GetChild(0).GetChild(0).GetChild(4);
            int _count = trans.childCount;
            // Rows are reused across redraws; any left over from a longer earlier list are hidden,
            // not destroyed.
            for (int j = i; j < _count; j++)
            {
                trans.GetChild(j).gameObject.SetActive(false);
            }

            // Puts the content at minus child 3's y, less 100. If child 3 sits at y = -2000, the
            // content moves to 1900.
            if (isJump)
                transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -transform.GetChild(0).GetChild(0).GetChild(3).GetComponent<RectTransform>().anchoredPosition3D.y - 100, 0);
        }
    }

    /// <summary>
    /// Fills row index from one item, creating a LotShopItem row first if the container has too
    /// few. The row's child order is fixed by that prefab, and each GetChild number below refers to
    /// it.
    /// </summary>
    void GoolsMonery(LotPayModle payMonery, int index)
    {
        int n_Count = transform.GetChild(0).GetChild(0).GetChild(4).childCount;
        if (n_Count <= index)
            HttpInitCreat.InitHttpInitCreat("Prefab/Shop/LotShopItem", transform.GetChild(0).GetChild(0).GetChild(4), Vector3.zero);

        float _showMon = payMonery.ShowRmb;

        Transform trans = transform.GetChild(0).GetChild(0).GetChild(4).GetChild(index);
        trans.gameObject.SetActive(true);

        trans.GetChild(6).gameObject.SetActive(false);

        Text mShowMonery = trans.GetChild(8).GetComponent<Text>();// 行銷顯示價格
        // Prices under 10 get a leading space, so one-digit amounts line up with longer ones.
        mShowMonery.text =SdkManage.SdkBridgeSame.PayMoneyType()+ (_showMon<10f ? " "+ _showMon.ToString(): _showMon.ToString());
        // The charged amount shown in the prompt is the display price scaled by the discount
        // percentage. A display price of 30 with sale 80 gives 24; with sale 0 it stays 30.
        float mon = _showMon * (payMonery.payShopSale != 0 ? (float)payMonery.payShopSale / 100: 1);
        
        Button buy = trans.GetChild(5).GetComponent<Button>();
        // Clearing listeners first stops reused rows from piling up handlers from earlier redraws.
        buy.onClick.RemoveAllListeners();
        buy.onClick.AddListener(() =>
        {
            MoneryRecover(mon, index);
        });

        Button text = trans.GetChild(4).GetComponent<Button>();
        text.onClick.RemoveAllListeners();
        text.onClick.AddListener(() =>
        {           
            // Regular items show their text in panel child 1. Big bags use panel child 2, and
            // GiftController lists the bag's contents from payShopId parsed as an integer.
            if (payMonery.payType != "bigbag")
            {
                transform.GetChild(1).gameObject.SetActive(true);
                transform.GetChild(1).GetChild(1).GetComponent<Text>().text = payMonery.payText;
            }
            else
            {
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(2).GetChild(1).GetComponent<Text>().text = payMonery.payText;
                int tmp;
                int.TryParse(payMonery.payShopId, out tmp);
                transform.GetComponentInChildren<GiftController>().CreatGift(tmp);
            }
        });

        mShowMonery.alignment = TextAnchor.MiddleLeft;
        trans.GetChild(10).GetComponent<Text>().text = payMonery.payName;
        trans.GetChild(7).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + payMonery.payIcon);
        trans.GetChild(9).GetChild(0).GetComponent<Text>().text = payMonery.payText;

        if (!string.IsNullOrEmpty(payMonery.payShopClose))
        {
            trans.GetChild(3).gameObject.SetActive(true);
            trans.GetChild(12).gameObject.SetActive(true);
            // A closing time shows the close string as read, after a localized prefix.
            trans.GetChild(12).GetComponent<Text>().text = Language.Instance.Get("21170") + payMonery.payShopClose;
        }
        else
        {
            trans.GetChild(3).gameObject.SetActive(false);
            trans.GetChild(12).gameObject.SetActive(false);
        }

        if (payMonery.payShopCount > 0)
        {
            trans.GetChild(2).gameObject.SetActive(true);
            trans.GetChild(11).gameObject.SetActive(true);
            trans.GetChild(11).GetComponent<Text>().text = Language.Instance.Get("21171") + payMonery.payShopCount + Language.Instance.Get("21172");
        }
        else
        {
            trans.GetChild(2).gameObject.SetActive(false);
            trans.GetChild(11).gameObject.SetActive(false);
        }

        // A remaining bonus count shows a gift label; diamond bonuses use a different text key.
        if (payMonery.pay_ShopTime > 0)
        {
            trans.GetChild(9).gameObject.SetActive(true);
            string TickeStr = Language.Instance.Get("21456");
            if (payMonery.pay_Type == "diamond")
            {
                TickeStr = Language.Instance.Get("70001");
            }
            trans.GetChild(9).GetChild(0).GetComponent<Text>().text = TickeStr;
        }
        else
            trans.GetChild(9).gameObject.SetActive(false);

        if (payMonery.payShopSale <= 0)
        {
            trans.GetChild(13).gameObject.SetActive(false);
        }

    }

    public void SetUIFormSize()
    {
        int n_FormCount = mListLotPay.Count;
        // Rows hold three items, each 595 high, plus 163 for the section. For 7 items, 7/3 = 2
        // plus 1 for the remainder gives 3 rows, so the height is 1785 + 163 = 1948.
        lotPayPos = new Vector3(0, (595 * (n_FormCount / 3 + (n_FormCount % 3 != 0 ? 1 : 0))) + 163, 0);
        // Assumes a LotShopUIForm on the same GameObject; its section height is summed with this
        // one for both the content and its inner child.
        transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = GetComponent<LotShopUIForm>().lotShopPos + lotPayPos;
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = GetComponent<LotShopUIForm>().lotShopPos + lotPayPos;

        if (isJump)
            transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -transform.GetChild(0).GetChild(0).GetChild(3).GetComponent<RectTransform>().anchoredPosition3D.y - 100, 0);
    }

    /// <summary>
    /// Receives the SDK result through PayType. Success starts server verification; failure only
    /// shows a message and leaves goodId set.
    /// </summary>
    void OnPayment(bool value)
    {
        if (value)
        {
            GetOnPayment();
        }
        else
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21175"));
        }
    }
    /// <summary>
    /// Number of verify_good_id requests sent for the current order; GetOnPayment raises it and
    /// PayReveic reads it.
    /// </summary>
    int COUNT = 0;
    /// <summary>
    /// Verify reply: success needs error 0 and a nonzero data value. On success the poll stops, the
    /// state resets, the loading indicator is removed and rewards are built.
    /// </summary>
    void PayReveic(string smg, int error)
    {
        isVerify = false;
        int goodCode = JSONNode.Parse(smg)[HttpKeys.Key_data].AsInt;

        if (error == 0 && goodCode != 0)
        {
            COUNT = 0;
            CancelInvoke("GetOnPayment");
            isPay = false;
            goodId = string.Empty;
            Singleton<EventDispatch>.Instance.TriggerEvent<string>("InitDestroy", "SocketLoad");

            bigReward.Clear();
            bigcurrIndex = 0;
            RewardList();

            Debug.Log("GetOnPayment : " + smg);
        }
        else
        {
            // Because COUNT is raised before each request, the first five failures keep polling
            // and the sixth reply ends it. That allows six verification requests per order.
            if (COUNT < 6)
            {
                if (!isPay)
                {
                    isPay = true;
                    Debug.Log("GetOnPayment Line :96");
                    // The first failure starts a one-second repeat of GetOnPayment and shows the
                    // SocketLoad indicator, which both exit branches remove.
                    InvokeRepeating("GetOnPayment", 0f, 1f);
                    Singleton<EventDispatch>.Instance.TriggerEvent<LoadEnumPath, Transform, string, Vector3>("InitCreat", LoadEnumPath.ScenePath, transform, "SocketLoad", Vector3.zero);
                }
            }
            else
            {
                COUNT = 0;
                CancelInvoke("GetOnPayment");
                isPay = false;
                goodId = string.Empty;
                HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("21461"));
                Singleton<EventDispatch>.Instance.TriggerEvent<string>("InitDestroy", "SocketLoad");
            }
        }
    }


    /// <summary>
    /// Sends one verification for goodId unless a request is already pending; PayReveic clears
    /// isVerify when the reply arrives.
    /// </summary>
    void GetOnPayment()
    {
        if (!isVerify)
        {
            Debug.Log("GetOnPayment Line :112");
            isVerify = true;
            COUNT++;
            PayGood _payGood = new PayGood(goodId, SdkManage.SdkBridgeSame.getDevJson());
            new HttpPublishClient(JsonUtility.ToJson(_payGood), "verify_good_id", PayReveic);
        }
    }


    /// <summary>
    /// create_goods_id reply: the prompt is hidden in every case. On success the SDK callback is
    /// registered before paying, so the payment result reaches OnPayment.
    /// </summary>
    void OpenPayReveic(string smg, int error)
    {
        if (buyPrompt != null)
            buyPrompt.SetActive(false);

        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent);
            return;
        }

        PayType.RegisterCall(OnPayment);
        // Server order id, used both in the SDK call and later for verification.
        goodId = (string)JSONNode.Parse(smg)[HttpKeys.Key_data]["goods_id"];
        Debug.Log(smg);
        long level_key = 7541000001561253123;
        long playerid = 0;
        // Resets the retry counter so each order gets its own six verification attempts.
        COUNT = 0;
        long.TryParse(UserPlayer.Instance.uid.ToString(), out playerid);
        SdkManage.SdkBridgeSame.Pay(level_key, playerid, mMon_RMB.PayRmb, goodId, 1000142, mMon_RMB.PayID, mMon_RMB.payType, mMon_RMB.payName, mMon_RMB.ubPayGoodsId);
    }

    /// <summary>
    /// Opens or reuses the confirm prompt for row index and records that item as mMon_RMB. The Text
    /// order comes from the prompt prefab: title, message, price, confirm label and cancel label,
    /// with each button being its label's parent.
    /// </summary>
    public void MoneryRecover(float n_Monery, int index)
    {
        if (buyPrompt == null)
        {
            buyPrompt = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", this.transform, Vector3.zero);
        }
        else
            buyPrompt.SetActive(true);
        buyPrompt.name = "MallRecover";


        Text[] m_Text = buyPrompt.GetComponentsInChildren<Text>();

        m_Text[0].text = Language.Instance.Get("20152");
        // Shows the discounted amount from GoolsMonery; the SDK is later charged with PayRmb, a
        // separate value.
        m_Text[2].text = SdkManage.SdkBridgeSame.PayMoneyType() + n_Monery.ToString();
        mMon_RMB = mListLotPay[index];
        m_Text[1].text = mMon_RMB.payName + " " + Language.Instance.Get("21176") + "하시겠습니까?";
        m_Text[3].text = Language.Instance.Get("20027");
        m_Text[4].text = Language.Instance.Get("20028");

        Button buy1 = m_Text[3].transform.parent.GetComponent<Button>();
        Button buy2 = m_Text[4].transform.parent.GetComponent<Button>();
        buyPrompt.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        // Both buttons clear both listeners before anything else, so the reused prompt starts
        // clean the next time it opens.
        buy1.onClick.AddListener(() =>
        {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            buyPrompt.SetActive(false);
            // Reads the item again from the shared list when clicked and sends its purchase id to
            // get an order id.
            PayGood _payGood = new PayGood(mListLotPay[index].PayID.ToString(), SdkManage.SdkBridgeSame.getDevJson());
            Debug.Log(JsonUtility.ToJson(_payGood));
            new HttpPublishClient(JsonUtility.ToJson(_payGood), "create_goods_id", OpenPayReveic);
        });

        buy2.onClick.AddListener(() =>
        {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            buyPrompt.SetActive(false);
        });


    }


    /// <summary>
    /// The data object is keyed by purchase id; each entry carries buy_limit, is_open, discount,
    /// the sale open and off times and gift_time. These overwrite the CSV values for known ids;
    /// unknown ids are skipped.
    /// </summary>
    void PostGetPayInfo(string smg, int error)
    {
        Debug.Log(smg);
        JSONNode j_json = JSONNode.Parse(smg)[HttpKeys.Key_data];
        JSONClass _jc = (JSONClass)j_json;
        string[] sts = _jc.Keys();
        int strNumber = sts == null ? 0 : sts.Length;
        for (int i = 0; i < strNumber; i++)
        {
            int dit = j_json[sts[i]]["buy_limit"].AsInt;
            int isOpen = j_json[sts[i]]["is_open"].AsInt;
            JSONNode _node = j_json[sts[i]];

            int Sale = _node["discount"].AsInt;
            LotPayModle _lotPay;
            if (mDicLotPay.TryGetValue(sts[i], out _lotPay))
            {
                _lotPay.payShopSale = Sale;
                _lotPay.payShopOpen = (string)_node["mall_sale_open_time"];
                _lotPay.payShopClose = (string)_node["mall_sale_off_time"];
            }
            SetDataLotPay(LotPayModle.RMB_open, isOpen, sts[i]);
            // A zero limit also zeroes the remaining bonus count, which removes the item from the
            // lists and hides its gift label.
            if (dit == 0)
            {
                SetDataLotPay(LotPayModle.RMB_limit, 0, sts[i]);
                SetDataLotPay(LotPayModle.RMB_gift_time, 0, sts[i]);
            }
            else
            {
                SetDataLotPay(LotPayModle.RMB_limit, j_json[sts[i]]["buy_limit"].AsInt, sts[i]);
                SetDataLotPay(LotPayModle.RMB_gift_time, j_json[sts[i]]["gift_time"].AsInt, sts[i]);
            }
        }
        // The lists use the reply's keys, so only ids the server returned can be shown.
        SetListLotPay(sts, nowTime);
        Init();
    }

    private RewardTask CreatRewardTask(string id, string num, string type)
    {
        return new Game.ModleMate.RewardTask() { rewardId = id, RewardNum = num, Rewardtype = type };
    }

    /// <summary>
    /// Builds bigReward for the verified mMon_RMB, updates its local counters, redraws the rows and
    /// starts the reward display.
    /// </summary>
    private void RewardList()
    {
        bool Oneself = false;
        if (mMon_RMB.payType != "bigbag")
        {
            int n_Monery = mMon_RMB.payMansony;
            // A bonus with the same type and id as the item is merged into one reward. With
            // payMansony 60, bonus 30 and two bonuses left, one reward of 90 is added and one
            // bonus remains.
            if (mMon_RMB.pay_ShopTime > 0 && mMon_RMB.payType == mMon_RMB.pay_Type && mMon_RMB.payShopId == mMon_RMB.pay_ShopId)
            {
                mMon_RMB.pay_ShopTime--;
                Oneself = true;
                n_Monery += mMon_RMB.pay_ShopNum;
            }

            RewardTask m_Monery = CreatRewardTask(mMon_RMB.payShopId, n_Monery.ToString(), mMon_RMB.payType);

            bigReward.Add(m_Monery);
        }
        else
        {
            // For big bags, payShopId is the key into BigBagVersion.mDicBigBag and the bag's
            // reward list is added as is. An unknown key adds nothing.
            int bigID = mMon_RMB.payShopId.tryParse();
            List<RewardTask> rewardGoods = null;
            BigBagVersion getBigBagVersion;
            if (BigBagVersion.mDicBigBag.TryGetValue(bigID, out getBigBagVersion))
            {
                rewardGoods = getBigBagVersion.mLisBigBag;
            }

            int rewardNumber = rewardGoods == null ? 0 : rewardGoods.Count;

            for (int i = 0; i < rewardNumber; i++)
            {
                bigReward.Add(rewardGoods[i]);
            }
        }
        // A bonus that was not merged above is used up here and added on its own, either as one
        // reward or as another bag's contents.
        if (mMon_RMB.pay_ShopTime > 0 && !Oneself)
        {
            mMon_RMB.pay_ShopTime--;
            if (mMon_RMB.pay_Type != "bigbag")
            {
                RewardTask m_ext = CreatRewardTask(mMon_RMB.pay_ShopId, mMon_RMB.pay_ShopNum.ToString(), mMon_RMB.pay_Type);

                bigReward.Add(m_ext);
            }
            else
            {
                int bigID = mMon_RMB.pay_ShopId.tryParse();
                List<RewardTask> rewardGoods = null;
                BigBagVersion getBigBagVersion;
                if (BigBagVersion.mDicBigBag.TryGetValue(bigID, out getBigBagVersion))
                {
                    rewardGoods = getBigBagVersion.mLisBigBag;
                }

                int rewardNumber = rewardGoods == null ? 0 : rewardGoods.Count;

                for (int i = 0; i < rewardNumber; i++)
                {
                    bigReward.Add(rewardGoods[i]);
                }
            }
        }

        // Only positive limits count down; when one reaches 0 the item leaves the main list, so
        // the Init call below draws one fewer row.
        if (mMon_RMB.payShopCount > 0)
        {
            mMon_RMB.payShopCount--;
            if (mMon_RMB.payShopCount == 0)
                mListLotPay.Remove(mMon_RMB);
        }
        Init();

        RewardShow();

    }

    /// <summary>
    /// Shows bigReward[bigcurrIndex] and passes itself as the callback, so each shown reward can
    /// trigger the next. Types AwardMgr maps to eNone are skipped at once, and display stops when
    /// the index passes the end.
    /// </summary>
    private void RewardShow()
    {
        if (bigReward.Count <= bigcurrIndex)
            return;

        string ContentKind = bigReward[bigcurrIndex].Rewardtype;

        eAwardType type = AwardMgr.GetType(ContentKind);


        if (type == eAwardType.eNone)
        {
            bigcurrIndex++;
            RewardShow();
            return;
        }

        if (type == eAwardType.eCloth)
        {
            IconModleMgr.Intante.SetClothIconNum(bigReward[bigcurrIndex].rewardId.tryParse(), 1, 2);
        }

        AwardMgr.Get(type).AwardShow(bigReward[bigcurrIndex].rewardId.tryParse(), this.transform, RewardShow, bigReward[bigcurrIndex].RewardNum.tryParse());

        // The index moves on only after AwardShow is called.
        bigcurrIndex++;
    }
}
