/*
 * Drives a three-tab lottery screen. Tab 0 is a goods lottery filled from a server reply, tab 1 a
 * shop panel and tab 2 a ticket list; each prefab is created on first use and then shown or hidden
 * through gWindowsCurrent. Awake wires the buttons, reads the lottery table and registers children
 * with MoveMainMenu. Opening tab 0 sends "enter_lottery" and routes the reply to ToObjectUtility,
 * which updates the player's points, builds the diamond and heart cards once and filters the mall
 * posters once. Pressing a card requests its gift list and slides the menu aside until
 * "PlayerInfoEft" slides it back.
 */
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

namespace Lottery
{
    #region 抽奖逻辑
    public class LotteryManage : MonoBehaviour
    {
        /// <summary>
        /// Direction flag for DiamondTipAnim: true while the tip moves right, false while it moves
        /// left.
        /// </summary>
        private bool isadd = true;
        private UguiButtonChange      lotteryType;
        private NetLottery            netLottery;
        private Image                 TitleType;
        private Button                exitView;

        private GameObject            gLotteryGoods;
        private LotteryLoveMasonry    gLoveGoods;
        private LotteryLoveMasonry    gMasomryGoods;
        private LotteryLoveMasonry    goodsMusic;

        private GameObject            gLotteryLove;
        private GameObject            gLorretyMasomry;
        private LotteryGoodsLogic     gWindowsGoods;
        /// <summary>
        /// Panel of the selected tab; SelectLottery hides it before choosing the next one, and
        /// SetTitle shows it.
        /// </summary>
        private GameObject            gWindowsCurrent;

        /// <summary>
        /// Static text found inside the goods panel when ShowLottery first builds it; it stays null
        /// until then.
        /// </summary>
        public static Text LoveShow;

        private GameObject            obj;

        void Awake()
        {
            lotteryType = this.gameObject.GetComponentInChildren<UguiButtonChange>();
            // Three tab entries, so IndexCurr ranges from 0 to 2 in SelectLottery; any other index
            // exits the view.
            string[] types = { "20220", "20246", "20221" };
            lotteryType.ButtonContent(types);

            Image[] iImage     = this.gameObject.GetComponentsInChildren<Image>();
            Button[] iButton   = this.gameObject.GetComponentsInChildren<Button>();
            // Picked by position in the depth-first child order, so reordering the prefab's images
            // or buttons changes which ones these are.
            TitleType          = iImage[6];

            exitView           = iButton[3];
            OnClickCall.AddOnClick(exitView, ExitView);
            
            lotteryType.OnclickEvent += SelectLottery;

            netLottery = this.gameObject.AddComponent<NetLottery>();
            LotteryVersion.ReadVersion();
            // Registers children 0 to 4 so that MovePosition slides them together with the panels
            // added later.
            this.gameObject.AddComponent<MoveMainMenu>().MoveAddChild(new int[] { 0, 1, 2, 3, 4 });
            Singleton<EventDispatch>.Instance.AddEvent<bool>("PlayerInfoEft", GoodsLotteryExit);
        }

        void OnDestroy()
        {
            // Undoes Awake's subscriptions so the events no longer call into this destroyed
            // component.
            lotteryType.OnclickEvent -= SelectLottery;
            UserPlayer.Instance.DelUpdataAmple = null;

            OnClickCall.RemoveOnClick(exitView, ExitView);
            Singleton<EventDispatch>.Instance.RemoveEvent<bool>("PlayerInfoEft", GoodsLotteryExit);
        }

        void OnEnable()
        {
            // Reopening after ExitView starts with the shop and ticket panels hidden; the goods
            // panel keeps its state.
            if (gLorretyMasomry != null)
            {
                gLorretyMasomry.SetActive(false);
            }

            if (gLotteryLove != null)
            {
                gLotteryLove.SetActive(false);
            }
        }

        void Start()
        {
            ShowLottery();
        }

        void SelectLottery()
        {
            // Tab clicks are ignored while netLottery reports IsAcceptSever.
            if (netLottery.IsAcceptSever)
            {
                return;
            }
            Debug.Log("netLottery.IsAcceptSever:" + netLottery.IsAcceptSever);
            int index = lotteryType.IndexCurr;
            if (gWindowsCurrent != null)
            {
                gWindowsCurrent.SetActive(false);
            }

            // Each case sets the panel and then calls SetTitle, which activates it; cases 1 and 2
            // build their panel on first use.
            switch (index)
            {
                case 0:
                    gWindowsCurrent = gLotteryGoods;
                    ShowLottery();
                    SetTitle("8_biaoti_1");
                    break;
                case 1:
                    gWindowsCurrent = gLotteryLove;
                    ResetLotShop();
                    SetTitle("1_shangcheng_4");
                    break;
                case 2:
                    gWindowsCurrent = gLorretyMasomry;
                    ResetTicket();
                    SetTitle("1_biaoti_1");
                    break;
                default:
                    ExitView();
                    break;
            }
        }

        void ResetLotShop()
        {
            if (gLotteryLove == null)
            {
                gLotteryLove = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/GoolsUIForm", transform, Vector3.zero);
                gLotteryLove.AddComponent<LotShopUIForm>();
                this.gameObject.GetComponent<MoveMainMenu>().MoveAddChild(gLotteryLove);
            }
            gWindowsCurrent = gLotteryLove;
        }

        void SetTitle(string title)
        {
            if (gWindowsCurrent != null)
            {
                gWindowsCurrent.SetActive(true);
            }
            TitleType.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + title);
            TitleType.SetNativeSize();
            TitleType.gameObject.SetActive(true);
        }






        /// <summary>
        /// Builds the gift-list window once, points the shared client's delNetGoodsList at it and
        /// requests the list for goodsType with message code 50.
        /// </summary>
        private void ResetGoodsLottery(string goodsType)
        {
            Debug.Log(goodsType);
            HttpCheckClient netClient = null;
            if (gWindowsGoods == null)
            {
                string Prefabs = "Prefab/Shop/MusicLotteryCloth";
                GameObject refabHaveGoods = HttpInitCreat.InitHttpInitCreat(Prefabs, transform, Vector3.zero);
                gWindowsGoods = refabHaveGoods.AddComponent<LotteryGoodsLogic>();
                gWindowsGoods.transform.GetChild(0).GetComponent<Image>().enabled = false;
            }
            if (netClient == null)
            {
                netClient = HttpCheckClient.Intance;
            }
            UnityDelegate.DelGoodsLottery delGoods = gWindowsGoods.SetLotteryGoodsList;
            // This replaces the handler that EnterLotterySocket installed; it stays replaced until
            // EnterLotterySocket runs again, as it does on a return to tab 0.
            netClient.delNetGoodsList = delGoods;

            // "diamond" selects list "gift_list_002"; every other type, such as "heart", gets
            // "gift_list_001".
            if (goodsType == "diamond")
            {
                gWindowsGoods.SetLotteryType(goodsType, "gift_list_002");
            }
            else
            {
                gWindowsGoods.SetLotteryType(goodsType, "gift_list_001");
            }

            DrawGoodsLottery jsonData = new DrawGoodsLottery(goodsType);
            string strJsonData = (JsonUtility.ToJson(jsonData));

            netClient.SendMessage(strJsonData, 50, "get_lottery_gift_list");

            gWindowsGoods.gameObject.SetActive(true);
        }

        void ShowLottery()
        {
            // Before the goods panel exists, it is built only when tab 0 is current.
            if (gLotteryGoods == null && lotteryType.IndexCurr != 0)
            {
                return;
            }

            if (gLotteryGoods == null)
            {
                string lottery = HttpInitCreat.prefabLotteryGoods;
                gLotteryGoods = HttpInitCreat.InitHttpInitCreat(lottery, transform, Vector3.zero);

                netLottery.SetParent(gLotteryGoods.transform);
                gWindowsCurrent = gLotteryGoods;
                LoveShow = gLotteryGoods.transform.GetChild(0).GetChild(2).GetComponent<Text>();
                this.gameObject.GetComponent<MoveMainMenu>().MoveAddChild(gLotteryGoods);
            }

            // Runs on every visit to tab 0, so the points and timers are refreshed each time.
            EnterLotterySocket();
        }

        /// <summary>
        /// Creates one lottery card under the goods panel's child 1/0, so gLotteryGoods must
        /// already exist. The card is configured from the LotteryVersion entry for type, which is
        /// null if the table lacks that id.
        /// </summary>
        LotteryLoveMasonry UpDataLottery(int type,string lotType,Vector3 v3)
        {
            LotteryLoveMasonry lltyloveMasomry = null;
            string strTicket = HttpInitCreat.prefabLoveMasonryLottery;
            GameObject prfLoveticket = null;
            prfLoveticket = HttpInitCreat.InitHttpInitCreat(strTicket, gLotteryGoods.transform.GetChild(1).GetChild(0), v3);
            lltyloveMasomry = prfLoveticket.AddComponent<LotteryLoveMasonry>();

            LotteryVersion version = LotteryVersion.GetLotteryVersion(type);
            lltyloveMasomry.SetType(type, version);

            // Clicking the card's AmpleGet button opens the gift list for lotType and slides the
            // registered children 2160 units left through MoveMainMenu.
            lltyloveMasomry.AmpleGet.onClick.AddListener(
                    delegate
                    {
                        this.ResetGoodsLottery(lotType);
                        this.gameObject.GetComponent<MoveMainMenu>().MovePosition(true);
                    }
                );
            return lltyloveMasomry;
        }

        void ResetTicket()
        {
            if (HttpCheckClient.Intance == null)
            {
                this.gameObject.AddComponent<HttpCheckClient>();
            }
            if (gLorretyMasomry == null)
            {
                // Builds the ticket list once, at local y -35, with LotteryTicketShow on its grid
                // object.
                gLorretyMasomry = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/LottertTicketList",
                                            transform, new Vector3(0, -35, 0));
                GameObject glttList = gLorretyMasomry.GetComponentInChildren<GridLayoutGroup>().gameObject;
                glttList.AddComponent<LotteryTicketShow>();
                this.gameObject.GetComponent<MoveMainMenu>().MoveAddChild(gLorretyMasomry);
            }
            gWindowsCurrent = gLorretyMasomry;
        }

        /// <summary>
        /// Makes sure a client exists, makes ToObjectUtility its reply handler, then sends the
        /// serialized SerializeMode with code 52.
        /// </summary>
        void EnterLotterySocket()
        {
            if (HttpCheckClient.Intance == null)
            {
                this.gameObject.AddComponent<HttpCheckClient>();
            }
            SerializeMode _obj = new SerializeMode();
            _obj.Set();
            string nssgArr = JsonUtility.ToJson(_obj);

            Debug.Log(nssgArr);
            Debug.Log(HttpCheckClient.Intance.IsAcceptSever);
            HttpCheckClient.Intance.delNetGoodsList = ToObjectUtility;
            HttpCheckClient.Intance.SendMessage(nssgArr, 52, "enter_lottery");
        }

        /// <summary>
        /// _y holds the x position. The tip moves right by 0.25 while x &lt; -160 and left by 0.75
        /// while x &gt; -190, flipping isadd at each bound. Starting from -173, it reaches -160
        /// after 52 steps and then -190 after 40 steps, and from there it swings between those two
        /// bounds.
        /// </summary>
        void DiamondTipAnim()
        {
            float _y;
            float _Y;
            float _z;
            RectTransform rt = obj.GetComponent<RectTransform>();
            _y = rt.localPosition.x;
            _Y = rt.localPosition.y;
            _z = rt.localPosition.z;
            if (isadd)
            {
                if (_y < -160)
                    obj.transform.localPosition = new Vector3(_y + 0.25f, _Y, _z);
                else
                    isadd = false;
            }
            else
            {
                if (_y > -190)
                    obj.transform.localPosition = new Vector3(_y - 0.75f, _Y, _z);
                else
                    isadd = true;
            }
        }
        //检测钻石抽奖卷
        public void DiamondAmp()
        {
            if (UserPlayer.Instance.MasonryAmple >= UserPlayer.Instance.MaxMasonryAmple)
            {
                if (obj == null)
                {
                    obj = new GameObject("diamondTip");
                    // GameObject.Find only sees active objects, so the goods panel must be active
                    // here.
                    obj.transform.SetParent(GameObject.Find("LotteryGoods(Clone)").transform);
                    obj.AddComponent<RectTransform>();
                    obj.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_27");
                    obj.GetComponent<Image>().SetNativeSize();
                    obj.GetComponent<RectTransform>().localScale = Vector3.one;
                    obj.GetComponent<RectTransform>().localPosition = new Vector3(-173, 263, 0);
                    CancelInvoke("DiamondTipAnim");
                    InvokeRepeating("DiamondTipAnim", 0.0f, 0.0001f);
                }
                else
                {
                    // An existing tip only restarts its animation, at a different repeat interval.
                    CancelInvoke("DiamondTipAnim");
                    InvokeRepeating("DiamondTipAnim", 0.0f, 0.001f);
                }
            }
            else
            {
                if (GameObject.Find("diamondTip") != null)
                {
                    CancelInvoke("DiamondTipAnim");
                    // After Destroy, obj compares equal to null, so the next call that reaches the
                    // limit creates a new tip.
                    Destroy(GameObject.Find("diamondTip"));
                }
            }
        }
        /// <summary>
        /// Handles the enter_lottery reply only while tab 0 is selected, and skips "-1", empty text
        /// and any type other than 1.
        /// </summary>
        void ToObjectUtility(string content)
        {
            Debug.Log(content);
            if (lotteryType.IndexCurr != 0)
            {
                return;
            }

            if (content == "-1" || string.IsNullOrEmpty(content))
            {
                return;
            }
            JSONNode sendSeverNode = JSONNode.Parse(content);
            int netType = sendSeverNode["type"].AsInt;

            if (netType != 1)
            {
                return;
            }
            JSONNode gaftListNode = sendSeverNode["data"];
            UserPlayer userConst = UserPlayer.Instance; ;

            // Stores the three point balances and the diamond and heart exchange prices on the
            // shared UserPlayer, which DiamondAmp then compares.
            userConst.LoveAmple = gaftListNode["lottery_point"]["points_heart"].AsInt;
            userConst.MasonryAmple = gaftListNode["lottery_point"]["points_diamond"].AsInt;
            userConst.MusicAmple = gaftListNode["lottery_point"]["points_music"].AsInt;

            string text = gaftListNode["next_free_chance_diamond"];
            int monery = gaftListNode["lottery_point"]["exchange_price_diamond"].AsInt;
            userConst.MaxMasonryAmple = monery;
            // Each card is created on the first valid reply only; later replies just refresh its
            // timer and price.
            if (gMasomryGoods == null)
            {
                gMasomryGoods = UpDataLottery(2060002, "diamond", new Vector3(0,-390,0));
            }
            gMasomryGoods.SetTimerAmple(text, monery);

            text = gaftListNode["next_free_chance_heart"];
            monery = gaftListNode["lottery_point"]["exchange_price_heart"].AsInt;
            userConst.MaxLoveAmple = monery;

            int jifen = gaftListNode["heart"].AsInt;
            if (gLoveGoods == null)
            {
                 gLoveGoods = UpDataLottery(2060001, "heart",new Vector3(0, 280, 0));
            }
            gLoveGoods.SetTimerAmple(text, monery, jifen);
            // Runs before the poster check, so the tip is updated on every reply.
            DiamondAmp();//获取钻石抽奖券后检测

            //商城数据OK后 赋值给抽奖海报
            if (QuestCsvSave.isShopPost)
            {
                return;
            }
            // Keeps, in their existing order, only the mall posters whose posterNum appears in
            // poster_list: with list [3, 5] and posters 1, 3, 5, 7, posters 3 and 5 remain. The
            // static flag then stops this from running again.
            List<int> posterNumList = new List<int>();
            List<Poster> _removePosterList = new List<Poster>();
            for (int i = 0; i < gaftListNode["poster_list"].Count; i++)
            {
                posterNumList.Add(gaftListNode["poster_list"][i].AsInt);
            }
            for (int i = 0; i < PartyMainDown.Instance.mallPosterList.Count; i++)
            {
                if (posterNumList.Contains(PartyMainDown.Instance.mallPosterList[i].posterNum))
                {
                    _removePosterList.Add(PartyMainDown.Instance.mallPosterList[i]);
                }
            }
            PartyMainDown.Instance.mallPosterList.Clear();
            for (int i = 0; i < _removePosterList.Count; i++)
            {
                PartyMainDown.Instance.mallPosterList.Add(_removePosterList[i]);
            }
            PartyMainDown.Instance.OnClickLoadImage();
            QuestCsvSave.isShopPost = true;
        }

        void GoodsLotteryExit(bool isShow)
        {
            // isShow is not used; any PlayerInfoEft event slides the registered children back to
            // their recorded positions.
            this.gameObject.GetComponent<MoveMainMenu>().MovePosition(false);
        }

        void ExitView()
        {
            // Sends BlurBack, calls NetRefresh.MsgSendCheak if that singleton exists, then
            // deactivates this object, so OnEnable runs on the next opening.
            Singleton<EventDispatch>.Instance.TriggerEvent("BlurBack", false, true);
            if (SingetonMono<Game.Sockets.NetRefresh>.Instance != null)
            {
                SingetonMono<Game.Sockets.NetRefresh>.Instance.MsgSendCheak();
            }
            this.gameObject.SetActive(false);
        }
    }

    #endregion
}
