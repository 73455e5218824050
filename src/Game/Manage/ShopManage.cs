/*
 * Runs a shop screen. Awake subscribes to dispatcher events and starts a coroutine that builds the
 * NPC, goods and timer prefabs over several waits, and the shop components are placed in monoChild
 * slots 0 to 2. Store data comes from server replies (get_store_data, paid_refresh, buy_product),
 * each routed through netSocket.delNetGoodsList to a handler that fills up to six GoodsItemView
 * slots. The Isload flag makes the first store request wait for both the shop-id event and the
 * layout coroutine. A one-second ClickInvok countdown, started from the server's refresh interval,
 * requests the list again at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Game.Logic.Shop;
using Game.Sockets;
using Game.Tool;
using Game.UIView.Dances;
using Game.UIView.Shop;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Manage
{
    public class ShopManage : MonoBehaviour
    {
        /// <summary>
        /// Holds the time left until the next refresh. ClickInvok decrements it once per second.
        /// </summary>
        public class Timer
        {
            public int hour;

            public int min;

            public int sec;
        }

        private HttpCheckClient netSocket;

        private ShopLogic sjopLogic;

        /// <summary>
        /// Slot 0 holds ShopOther, slot 1 ShopGoods and slot 2 ShopTimeRefresh. Slots 1 and 2 stay
        /// null until RemoveOtherMono runs inside LoadShop.
        /// </summary>
        private MonoBehaviour[] monoChild = new MonoBehaviour[3];

        private Transform transParent;

        private GameObject Prompt;

        /// <summary>
        /// Has six slots, filled lazily by GoodsDeal. The hard-coded 6 in the OnDisable and
        /// BuyProductDeal loops assumes this length.
        /// </summary>
        private GoodsItemView[] goodsArray;

        private int shopId;

        private int currendGoodId;

        /// <summary>
        /// Set by whichever finishes first, LoadShop or the shop-id event. Whichever comes second
        /// then sends the store request.
        /// </summary>
        private bool Isload;

        private Timer timers = new Timer();

        /// <summary>
        /// The method name used by InvokeRepeating and CancelInvoke. It must match ClickInvok
        /// exactly.
        /// </summary>
        private string call = "ClickInvok";

        /// <summary>
        /// The refresh cost, kept as the server's string. JsonRefreshDeal subtracts it from Masonry
        /// with int.Parse, and the refresh prompt displays it.
        /// </summary>
        private string price = "0";

        public static GameObject BuyCoin(Transform trans, Action action)
        {
            // When the purchase count has reached the total, a notice is shown and null is
            // returned instead of a dialog.
            if (PlayerInfo.coinBuyTotal <= PlayerInfo.coinBuyCount)
            {
                // When called from the exchange view's clone, the notice goes on that view's
                // parent.
                if (trans.name == "StoreExchange(Clone)")
                {
                    trans = trans.parent;
                }
                GameObject gameObject = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel2, trans);
                _PromptInfo component = gameObject.GetComponent<_PromptInfo>();
                component.Enter(string.Format(Singleton<Language>.Instance.Get("21381"), "\n"));
                return null;
            }
            GameObject gameObject2 = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel2, trans, false, false);
            BuyPromptView buyPromptView = gameObject2.AddComponent<BuyPromptView>();
            // The price depends on how many purchases were already made. The dialog shows total
            // minus count as the purchases remaining.
            int num = PlayerInfo.PriceCoin(PlayerInfo.coinBuyCount);
            buyPromptView.PromptContent(Singleton<Language>.Instance.Get("21382"), string.Format(Singleton<Language>.Instance.Get("21383"), ZhLanguage.GetVariable("buy_coin_num")), num, PlayerInfo.coinBuyTotal - PlayerInfo.coinBuyCount);
            Button buy = buyPromptView.BtnYes;
            Button buy2 = buyPromptView.BtnNo;
            buy.onClick.AddListener(delegate
            {
                // The balance is checked locally before any request. On failure, HttpLoop.v3 is
                // set before error 20002 is shown, and the dialog closes.
                if (UserPlayer.Instance.Masonry >= num)
                {
                    SerializeMode serializeMode = new SerializeMode();
                    serializeMode.Set();
                    // The dialog is destroyed right after the request object is created, so this
                    // callback touches only player data and action, never the dialog.
                    new HttpPublishClient(JsonUtility.ToJson(serializeMode), "buy_coin", delegate(string str, int error)
                    {
                        Debug.Log(str);
                        if (error != 0)
                        {
                            HttpLoop.Instance.ErrorSmgPrompt(error);
                        }
                        else
                        {
                            JSONNode jSONNode = JSONNode.Parse(str)[HttpKeys.Key_data];
                            UserPlayer.Instance.Coin = jSONNode[HttpKeys.Key_coin].AsInt;
                            // The count is rebuilt from the server's remaining chances. For
                            // example, total 10 and remain 7 give a count of 3.
                            PlayerInfo.coinBuyCount = PlayerInfo.coinBuyTotal - jSONNode["remain_chance"].AsInt;
                            // Masonry is reduced by the price captured when the dialog opened, not
                            // by a value from the reply.
                            UserPlayer.Instance.Masonry -= num;
                            if (action != null)
                            {
                                action();
                            }
                        }
                    });
                    buy.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    UnityEngine.Object.Destroy(gameObject2);
                }
                else
                {
                    HttpLoop.Instance.v3 = new Vector3(0f, -866.6f, 0f);
                    HttpLoop.Instance.ErrorSmgPrompt(20002, trans);
                    UnityEngine.Object.Destroy(gameObject2);
                }
            });
            buy2.onClick.AddListener(delegate
            {
                buy.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                UnityEngine.Object.Destroy(gameObject2);
            });
            return gameObject2;
        }

        /// <summary>
        /// Reuses the refresh-prompt prefab as a plain message box. It hides children by index,
        /// shows text 60004, and both buttons only close it.
        /// </summary>
        public static GameObject BuyMat(Transform _trans)
        {
            GameObject gameObject = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel2, _trans);
            Transform transform = gameObject.transform;
            // These GetChild indices depend on the child order in Shop_Refresh_Prompt. Reordering
            // that prefab breaks them.
            transform.GetChild(0).GetChild(1).gameObject.SetActive(value: false);
            transform.GetChild(1).GetChild(0).gameObject.SetActive(value: false);
            transform.GetChild(1).GetChild(2).gameObject.SetActive(value: false);
            transform.GetChild(1).GetChild(1).gameObject.SetActive(value: false);
            Text component = transform.GetChild(0).GetChild(2).GetComponent<Text>();
            component.fontSize = 45;
            component.text = Singleton<Language>.Instance.Get("60004");
            component.GetComponent<RectTransform>().sizeDelta = new Vector2(650f, 190f);
            Button buy = transform.GetChild(1).GetChild(3).GetComponent<Button>();
            Button buy2 = transform.GetChild(1).GetChild(4).GetComponent<Button>();
            buy.onClick.AddListener(delegate
            {
                buy.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                UnityEngine.Object.Destroy(gameObject);
            });
            buy2.onClick.AddListener(delegate
            {
                buy.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                UnityEngine.Object.Destroy(gameObject);
            });
            return gameObject;
        }

        private void Awake()
        {
            goodsArray = new GoodsItemView[6];
            netSocket = HttpCheckClient.Intance;
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Han_IShopLogic, new Action<ShopLogic>(ShopLogicReview));
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Handl_ShowShop, new Action<int>(ShowShopMasonry));
            // Falls back to a component on this object when no shared HttpCheckClient instance
            // exists.
            if (netSocket == null)
            {
                netSocket = base.gameObject.AddComponent<HttpCheckClient>();
            }
            // The coroutine yields before building anything, so monoChild[1], monoChild[2] and
            // transParent are still unset when Awake returns.
            StartCoroutine(LoadShop());
            Singleton<EventDispatch>.Instance.TriggerEvent(HandlerID.Hand_ShopLogic, 0);
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Ha_RefreshProm, new Action<bool>(RefreshShopPrompt));
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Ha_RefreshShop, new Action<bool>(RefreshShopMasonry));
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Hand_NpcSprite, new Action<string>(NpcShow));
            Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Han_ShopPrompt, new Action<string, int>(ShopPromptBuy));
        }

        /// <summary>
        /// Hides the goods slots and stops the countdown. The slots are kept for reuse and are
        /// shown again by GoodsDeal.
        /// </summary>
        private void OnDisable()
        {
            for (int i = 0; i < 6; i++)
            {
                GoodsItemView goodsItemView = goodsArray[i];
                if (goodsItemView != null)
                {
                    goodsItemView.gameObject.SetActive(value: false);
                }
            }
            CancelInvoke(call);
        }

        private void OnDestroy()
        {
            // New delegate instances are passed here. In C#, delegates with the same method and
            // target compare equal to those registered in Awake.
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Han_IShopLogic, new Action<ShopLogic>(ShopLogicReview));
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Handl_ShowShop, new Action<int>(ShowShopMasonry));
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Ha_RefreshProm, new Action<bool>(RefreshShopPrompt));
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Ha_RefreshShop, new Action<bool>(RefreshShopMasonry));
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Hand_NpcSprite, new Action<string>(NpcShow));
            Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Han_ShopPrompt, new Action<string, int>(ShopPromptBuy));
        }

        private void ShopLogicReview(ShopLogic args)
        {
            sjopLogic = args;
        }

        /// <summary>
        /// A new id updates the NPC and name and sends a request, but only once the layout exists.
        /// Otherwise it just sets Isload, so LoadShop sends the request later. An unchanged id
        /// sends the request again right away.
        /// </summary>
        private void ShowShopMasonry(int args)
        {
            if (shopId != args)
            {
                shopId = args;
                if (Isload && transParent != null)
                {
                    ShopUpdateNpcInfo();
                    ShopUpdateNameInfo();
                    ShowShopMasonry();
                }
                else
                {
                    Isload = true;
                }
            }
            else
            {
                ShowShopMasonry();
            }
        }

        /// <summary>
        /// Needs monoChild[1] and monoChild[2], so it can only run after RemoveOtherMono.
        /// </summary>
        private void ShopUpdateNameInfo()
        {
            ((ShopGoods)monoChild[1]).UpdataExitShow(sjopLogic.ShopInfomation(shopId));
            ((ShopTimeRefresh)monoChild[2]).UpdataNameShow(sjopLogic.ShopName(shopId));
            ((ShopTimeRefresh)monoChild[2]).CoinmATShow();
        }

        private void ShopUpdateNpcInfo()
        {
            int npcId = sjopLogic.ShopNpcID(shopId);
            MonoBehaviour monoBehaviour = monoChild[0];
            Debug.Log(npcId);
            if (monoBehaviour == null)
            {
                // ShopOther is added once to child 0 on first use and cached in slot 0.
                monoBehaviour = (monoChild[0] = base.transform.GetChild(0).gameObject.AddComponent<ShopOther>());
            }
            Material material = null;
            Material matClothFace = null;
            // Materials load only in asset-bundle mode. Otherwise both stay null and
            // ShopOther.UpdateShow receives nulls.
            if (HttpPublishClient.loadMode == eLoadMode.Abundle)
            {
                material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(npcId.ToString());
                matClothFace = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(npcId.ToString(), "_0");
            }
            // The face material is dropped when the main one is missing, so the two are passed
            // together or not at all.
            if (material == null)
            {
                matClothFace = null;
            }
            ((ShopOther)monoBehaviour).UpdateShow(material, matClothFace);
        }

        /// <summary>
        /// Hides any open buy prompt, then requests the store list with message id 54. JsonDeal is
        /// set as the handler for the reply.
        /// </summary>
        private void ShowShopMasonry()
        {
            if (Prompt != null)
            {
                Prompt.SetActive(value: false);
            }
            ShopLottery sope = new ShopLottery(shopId);
            string message = JsonUtility.ToJson(sope);
            // delNetGoodsList is a single shared slot. Each send replaces the handler set by the
            // previous request.
            netSocket.delNetGoodsList = new UnityDelegate.DelGoodsLottery(JsonDeal);
            netSocket.SendMessage(message, 54, "get_store_data");
        }

        private void RefreshShopPrompt(bool args)
        {
            // Opens the refresh confirmation using the last price stored from a server reply.
            GameObject gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transParent.parent.parent, Vector3.zero);
            gameObject.AddComponent<RefreshPrShopView>().RefreshPrShopPrice(price);
        }

        private void RefreshShopMasonry(bool args)
        {
            ShopLottery shopLottery = new ShopLottery(shopId);
            string message = JsonUtility.ToJson(shopLottery);
            netSocket.delNetGoodsList = new UnityDelegate.DelGoodsLottery(JsonRefreshDeal);
            // A paid refresh uses message id 55. Its handler, JsonRefreshDeal, deducts the price.
            netSocket.SendMessage(message, 55, "paid_refresh");
        }

        private void NpcShow(string args)
        {
            string text = args + "/";
            Debug.Log("AbundleNPC/" + text + args);
            Material material = null;
            Material matClothFace = null;
            if (HttpPublishClient.loadMode == eLoadMode.Abundle)
            {
                material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(args);
                matClothFace = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(args, "_0");
            }
            if (material == null)
            {
                matClothFace = null;
            }
            ((ShopOther)monoChild[0]).UpdateShow(material, matClothFace);
        }

        private void ShopPromptBuy(string sender, int args)
        {
            // An empty sender opens the buy prompt for good args. The sender "Buy" buys the good
            // last shown, so a prompt must have been opened first. Any other sender is ignored.
            if (string.IsNullOrEmpty(sender))
            {
                // The prompt and its single item view are created once. Later calls only refresh
                // and show them.
                if (Prompt == null)
                {
                    Prompt = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Buy_Prompt", transParent.parent.parent, Vector3.zero);
                    GameObject gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_GoodsItem", Prompt.transform, new Vector3(-8f, 25f, 0f));
                    gameObject.AddComponent<GoodsItemView>();
                }
                // The selection is stored so the later "Buy" event and BuyProductDeal know which
                // good is meant.
                currendGoodId = args;
                Prompt.SetActive(value: true);
                string[] product = sjopLogic.ShopGoodInfomation(args, shopId);
                Prompt.GetComponentInChildren<GoodsItemView>().UpdataGoodsInfo(currendGoodId, product, 0, isPrompt: true);
            }
            else if (sender == "Buy")
            {
                BuyProduct sope = new BuyProduct(shopId, currendGoodId);
                string message = JsonUtility.ToJson(sope);
                netSocket.delNetGoodsList = new UnityDelegate.DelGoodsLottery(BuyProductDeal);
                netSocket.SendMessage(message, 56, "buy_product");
            }
        }

        private IEnumerator LoadShop()
        {
            // Builds one prefab per wait, so children 0, 1 and 2 are the NPC, goods and timer
            // panels. RemoveOtherMono and ShopUpdateNameInfo rely on that index order.
            yield return HttpLoop.waitFDS;
            Creat("Npc_Infomation", "Prefab/Invitation/");
            base.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-770f, 737f, 0f);
            ShopUpdateNpcInfo();
            yield return HttpLoop.waitFDS;
            Creat("Shop_Goods", "Prefab/Talk/");
            yield return HttpLoop.waitFDS;
            Creat("Shop_Time", "Prefab/Shop/");
            // Removes the talk components that came with the new prefabs and attaches the shop
            // ones.
            RemoveOtherMono();
            ShopUpdateNameInfo();
            if (PartyMainDown.Instance != null)
            {
                PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
            }
            // Sends the first store request only if the shop-id event has already arrived.
            // Otherwise the flag lets ShowShopMasonry(int) send it.
            if (Isload)
            {
                ShowShopMasonry();
            }
            else
            {
                Isload = true;
            }
        }

        private void Creat(string namePath, string path)
        {
            HttpInitCreat.InitHttpInitCreat(path + namePath, base.transform, Vector3.zero);
        }

        private void RemoveOtherMono()
        {
            UnityEngine.Object.Destroy(base.gameObject.GetComponentInChildren<TalkLookOption>());
            UnityEngine.Object.Destroy(base.gameObject.GetComponentInChildren<NetDanceListNpc>());
            UnityEngine.Object.Destroy(base.gameObject.GetComponentInChildren<HttpTalkWithNpc>());
            // transParent is taken from ShopGoods below. GoodsDeal and the prompt windows depend
            // on it being set here.
            monoChild[1] = base.transform.GetChild(1).gameObject.AddComponent<ShopGoods>();
            monoChild[2] = base.transform.GetChild(2).gameObject.AddComponent<ShopTimeRefresh>();
            // Shows the initial price "0" until a store reply updates it.
            if (monoChild != null && monoChild[2] != null)
            {
                ((ShopTimeRefresh)monoChild[2]).UpdataShow(price);
            }
            monoChild[2].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 45f, 0f);
            ShopGoods shop2 = (ShopGoods)monoChild[1];
            transParent = shop2.ShopParent;
            shop2.UpdataExitShow(HttpInitCreat.LoadSprite("UI/Share/4_guanbi_2"));
            // The coin and material buttons are wired only outside the GameMain scene.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameMain")
            {
                ShopTimeRefresh times = (ShopTimeRefresh)monoChild[2];
                times.coinBtn.onClick.AddListener(delegate
                {
                    // CoinmATShow is passed as the action, so the shown balances refresh after a
                    // successful coin purchase.
                    BuyCoin(monoChild[1].transform.GetChild(0), times.CoinmATShow);
                });
                times.matBtn.onClick.AddListener(delegate
                {
                    BuyMat(monoChild[1].transform.GetChild(0));
                });
            }
        }

        private void BuyProductDeal(string content)
        {
            Debug.Log(content);
            netSocket.SetParent(base.transform);
            // "-1" means there is no usable reply and is reported as error 10001. Otherwise
            // ReceiveSucces checks the server's result code before any state changes.
            if (content == "-1")
            {
                netSocket.ReceiveSucces(10001);
                return;
            }
            JSONNode jSONNode = JSONNode.Parse(content);
            if (!netSocket.ReceiveSucces(jSONNode["result"].AsInt))
            {
                return;
            }
            // Reads the local shop table row for the bought good. Index 3 names the currency paid
            // and index 6 the category. result_num replaces the balance of that currency.
            string[] array = sjopLogic.ShopGoodInfomation(currendGoodId, shopId);
            int num = jSONNode["data"]["result_num"].AsInt;
            string text = array[3];
            if (array[6] == "cloth")
            {
                IconModleMgr.Intante.SetClothIconNum(FontTool.tryParse(array[0]), 1, 2);
            }
            switch (text)
            {
                case "coin":
                    UserPlayer.Instance.Coin = num;
                    break;
                case "diamond":
                    UserPlayer.Instance.Masonry = num;
                    break;
            }
            ((ShopTimeRefresh)monoChild[2]).CoinmATShow();
            // Refreshes only the slot that shows the bought good.
            for (int i = 0; i < 6; i++)
            {
                GoodsItemView goodsItemView = goodsArray[i];
                if (goodsItemView != null && goodsItemView.ID == currendGoodId)
                {
                    goodsItemView.UpdataGoodsInfo();
                }
            }
        }

        private void JsonDeal(string content)
        {
            // Brings the shop to the front before handling the reply, which starts the countdown,
            // stores the price and percent, and fills the goods slots.
            base.transform.SetAsLastSibling();
            netSocket.SetParent(base.transform);
            if (content == "-1")
            {
                netSocket.ReceiveSucces(10001);
                return;
            }
            Debug.Log(content);
            JSONNode jSONNode = JSONNode.Parse(content);
            if (!netSocket.ReceiveSucces(jSONNode["result"].AsInt))
            {
                return;
            }
            JSONNode jSONNode2 = jSONNode[HttpKeys.Key_data];
            string text = jSONNode2["next_refresh_interval"];
            // TimerAmple parses the interval string into hours, minutes and seconds, then restarts
            // the countdown.
            TimerAmple(text);
            JSONClass asObject = jSONNode2["product_list"].AsObject;
            price = jSONNode2["refresh_price"];
            int asInt = jSONNode2["fix_percent"].AsInt;
            ShopLogic.SetShopPercent(shopId, asInt);
            if (monoChild != null && monoChild[2] != null)
            {
                ((ShopTimeRefresh)monoChild[2]).UpdataShow(price);
            }
            // The keys are good ids, and their order decides which slot each good takes.
            string[] array = asObject.Keys();
            if (array != null)
            {
                GoodsDeal(asObject, array);
            }
        }

        private void JsonRefreshDeal(string content)
        {
            netSocket.SetParent(base.transform);
            if (content == "-1")
            {
                netSocket.ReceiveSucces(10001);
                return;
            }
            JSONNode jSONNode = JSONNode.Parse(content);
            if (!netSocket.ReceiveSucces(jSONNode["result"].AsInt))
            {
                return;
            }
            UserPlayer.Instance.Masonry -= int.Parse(price);
            ((ShopTimeRefresh)monoChild[2]).CoinmATShow();
            JSONNode jSONNode2 = jSONNode[HttpKeys.Key_data];
            JSONClass asObject = jSONNode2["product_list"].AsObject;
            price = jSONNode2["next_refresh_price"];
            int asInt = jSONNode2["fix_percent"].AsInt;
            ShopLogic.SetShopPercent(shopId, asInt);
            if (monoChild != null && monoChild[2] != null)
            {
                ((ShopTimeRefresh)monoChild[2]).UpdataShow(price);
            }
            string[] array = asObject.Keys();
            if (array != null)
            {
                GoodsDeal(asObject, array);
            }
        }

        /// <summary>
        /// Fills slots in key order, creating item views under transParent on first use, then hides
        /// the leftover slots. For example, four keys fill slots 0 to 3 and hide 4 and 5.
        /// </summary>
        private void GoodsDeal(JSONClass list, string[] keys)
        {
            int id = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                string text = keys[i];
                // A non-numeric key leaves id at 0, because TryParse sets it to 0 on failure.
                int.TryParse(text, out id);
                int asInt = list[text]["is_sell_out"].AsInt;
                string[] product = sjopLogic.ShopGoodInfomation(id, shopId);
                GoodsItemView goodsItemView = goodsArray[i];
                if (goodsItemView == null)
                {
                    GameObject gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_GoodsItem", transParent, Vector3.zero);
                    goodsItemView = (goodsArray[i] = gameObject.AddComponent<GoodsItemView>());
                }
                goodsItemView.gameObject.SetActive(value: true);
                goodsItemView.UpdataGoodsInfo(id, product, asInt);
            }
            for (int j = keys.Length; j < goodsArray.Length; j++)
            {
                if (goodsArray[j] != null)
                {
                    goodsArray[j].gameObject.SetActive(value: false);
                }
            }
        }

        private void TimerAmple(string timer)
        {
            Debug.Log(timer);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(timer);
            StringBuilder stringBuilder2 = new StringBuilder();
            int result = 0;
            // With a day part, the first character is kept as the day count and six characters are
            // dropped. For example, "1 day, 02:30:15.5" leaves " 02:30:15.5", and int.TryParse
            // accepts the leading space.
            if (timer.Contains("day"))
            {
                stringBuilder2.Append(timer[0]);
                stringBuilder = stringBuilder.Remove(0, 6);
            }
            int.TryParse(stringBuilder2.ToString(), out result);
            string s = stringBuilder.ToString();
            string[] array = s.Split(':');
            int result2 = 0;
            int result3 = 0;
            int result4 = 0;
            if (array != null && array.Length > 1)
            {
                int.TryParse(array[0], out result2);
                int.TryParse(array[1], out result3);
                // Seconds are cut to two characters to drop any fraction. For example, "15.5"
                // becomes "15".
                int.TryParse(array[2].Length > 2 ? array[2].Remove(2) : array[2], out result4);
                Debug.Log(result4);
            }
            timers.hour = result2;
            timers.min = result3;
            timers.sec = result4;
            // The display shows only hours and minutes. If an exception is thrown (for example,
            // monoChild[2] not yet set), the catch swallows it and no countdown starts.
            try
            {
                ((ShopTimeRefresh)monoChild[2]).UpdataShowTime($"{timers.hour:00}:{timers.min:00}");
                // Any earlier repeating invoke is cancelled first, so only one countdown ticks.
                CancelInvoke(call);
                InvokeRepeating(call, 1f, 1f);
            }
            catch
            {
            }
        }

        private void ClickInvok()
        {
            // Zero is checked after the decrement, so a countdown starting at 0:00:01 fires on the
            // first tick. At zero, ShowShopMasonry requests a new list, and its reply restarts the
            // timer through TimerAmple.
            timers.sec--;
            if (timers.sec == 0 && timers.min == 0 && timers.hour == 0)
            {
                ((ShopTimeRefresh)monoChild[2]).UpdataShowTime($"{timers.hour:00}:{timers.min:00}");
                ShowShopMasonry();
            }
            else if (timers.sec < 0)
            {
                timers.sec = 59;
                timers.min--;
                if (timers.min < 0)
                {
                    timers.min = 59;
                    timers.hour--;
                    // A negative hour resets hours and minutes to zero.
                    if (timers.hour < 0)
                    {
                        timers.hour = 0;
                        timers.min = 0;
                        timers.hour = 0;
                    }
                }
                ((ShopTimeRefresh)monoChild[2]).UpdataShowTime($"{timers.hour:00}:{timers.min:00}");
            }
        }
    }
}
