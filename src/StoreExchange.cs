/*
 * Drives a store exchange panel backed by one static catalogue loaded from "yalulu". Category
 * buttons pick a catalogue bucket, and two NpcManage lists call back once per row to fill cloth or
 * material items. Picking a row records indexInt. The exchange button raises StorePrompt to show a
 * confirmation, and a "Buy" StorePrompt sends a buy_product request. The response callback stores
 * an error code and raises BuyNMatch. RewardShow then deducts the currency locally and shows the
 * award. Every shown or charged price is scaled by the percentage in precentNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.ModleMate;
using Game.Tool;
using Lottery;
using Game.Sockets;
using Game.Modles.Shop;


public class StoreExchange : UIBaseMono
{
    /// <summary>
    /// Lazily creates the shared catalogue. Awake fills the same backing field directly, so both
    /// paths share one instance across panels.
    /// </summary>
    public static Game.Modles.Shop.StoreBilDiane StoreBilLBEl {
        get {
            if (storeBilLBEl == null)
            {
                storeBilLBEl = new Game.Modles.Shop.StoreBilDiane("yalulu");
            }
            return storeBilLBEl;
        }
    }
    private static Game.Modles.Shop.StoreBilDiane storeBilLBEl;

    private GameObject Prompt;
    private GameObject shopObj;

    private RectTransform materiaSelTrans;
    /// <summary>
    /// Anchored offset where the material selection marker sits inside the selected item.
    /// </summary>
    private Vector3 selPos=new Vector3(85f, 92f, 0f);

    #region sendData

    [System.Serializable]
    public class StoreExchangeSwnd : SerializeMode
    {
        public int product_num;
        public StoreExchangeSwnd(int _product_num) {
            Set();
            product_num = _product_num;
        }

        public static int Error() {
            return error;
        }

        /// <summary>
        /// Response callback for buy_product. It records the error code first, because RewardShow
        /// reads it through Error() when BuyNMatch fires.
        /// </summary>
        public static void StoreExchangeSmg(string smg, int _error)
        {
            error = _error;
            if (error == 0)
            {


            }
            Singleton<EventDispatch>.Instance.TriggerEvent("BuyNMatch");
        }

        private static int error = 0;
        #endregion
    }


    #region 界面显示设置
    ///diamond钻石，coin金币
    private class ImgPath {
        private const string UITask = "UI/UIPartyMain/UITask/";
        public const string Coin = "UI/UIPartyMain/UITask/4_jinbi_1";
        public const string Diamond = "UI/UIPartyMain/UITask/4_zuanshi_1";
    }

    private Image background;
    public Text coinTex, matTex;

    private GameObject exchangeBody;

    /// <summary>
    /// Rows of the selected category. intList index i describes the same goods as IconList[i], or
    /// mateList[i] for the material category.
    /// </summary>
    private List<IconModle> IconList;
    private List<Materia> mateList;
    private List<StoreBil> intList;

    private Transform exchangeTrans;

    private Button itemKind, itemResetKind;

    private Text matchCoinTex;

    private NpcManage verCloth;
    private NpcManage verMateria;

    private GameObject indexExchange;



    #endregion


    #region 事件监听

    /// <summary>
    /// Id of the selected material item. MateriaCallback compares it with the item under the marker
    /// to decide whether the marker stays visible.
    /// </summary>
    private int currentId = -1;
    /// <summary>
    /// Row index of the current selection within intList, or -1 when nothing is selected.
    /// OnClickItemKind resets it.
    /// </summary>
    private int indexInt=-1;
    /// <summary>
    /// Entry being bought, set just before the request is sent. isBuy stays true until RewardShow
    /// runs, which blocks a second purchase and Exit.
    /// </summary>
    private StoreBil currBil;
    private bool isBuy;

    /// <summary>
    /// Price percentage applied by PrecentGoodsPrice. It must be set before rows are drawn, since
    /// labels, balance checks and deductions all use it.
    /// </summary>
    private int precentNum = -1;
    public int PrecentNum {
        set
        {
            precentNum = value;
        }
    }

    /// <summary>
    /// The order matters. The listener setup finds verCloth, verMateria, itemResetKind and
    /// matchCoinTex, which Enter uses right after.
    /// </summary>
    private void Awake()
    {
        if (storeBilLBEl == null) {
            storeBilLBEl = new Game.Modles.Shop.StoreBilDiane("yalulu");
        }

        // Panel body shown for clothing categories and hidden for materials. It is the eighth
        // child of the first child.
        exchangeBody = transform.GetChild(0).GetChild(7).gameObject;

        AddListenerItemKind();
        AddListenerIconMaterial();
        AddListenerExitAndExchange();

        background = transform.Find("MusicLotteryCloth/Image").GetComponent<Image>();
        background.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(string.Empty, "bg_44");

        // RewardShow runs on every BuyNMatch, including the one OnDestroy fires before removing it.
        Singleton<EventDispatch>.Instance.AddEvent("BuyNMatch", RewardShow);

        Enter(null);
        CoinShow();


        // Both currency buttons open the coin shop with CoinShow as its callback. The opened
        // object gets its own canvas at sorting order 601 so it sits above this panel.
        Button btnCoin = coinTex.transform.parent.GetComponent<Button>();
        if (btnCoin != null) {
            btnCoin.onClick.AddListener(() => {
                GameObject coin = Game.Manage.ShopManage.BuyCoin(this.transform, CoinShow);
                AddCanvas(coin, 601);
            });
        }

        Button btnMat = matTex.transform.parent.GetComponent<Button>();
        if (btnMat != null)
        {
            btnMat.onClick.AddListener(() =>
            {
                GameObject mat = Game.Manage.ShopManage.BuyCoin(this.transform, CoinShow);
                if (mat != null)
                {
                    AddCanvas(mat, 601);
                }
            });
        }


        // Confirmation and purchase both go through this event. The sender string selects which
        // one runs.
        Singleton<EventDispatch>.Instance.AddEvent<string,int>("StorePrompt",StorePromptBuy);
    }

    // Use this for initialization
    void Start()
    {
        // Hides the sibling shop panel while this one is open. Exit shows it again.
        if (shopObj == null) {
            shopObj = this.transform.parent.Find("Shop(Clone)").gameObject;
        }
        if (shopObj != null) {
            shopObj.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // Removes the subscriptions made in Awake and AddListenerExitAndExchange.
        Singleton<EventDispatch>.Instance.RemoveEvent("NMatch", SetMatch);
        Singleton<EventDispatch>.Instance.TriggerEvent("BuyNMatch");
        Singleton<EventDispatch>.Instance.RemoveEvent("BuyNMatch", RewardShow);

        Singleton<EventDispatch>.Instance.RemoveEvent<string, int>("StorePrompt", StorePromptBuy);
    }



    #region loban

    /// <summary>
    /// Each entry blurs the main view, resets to the first category with no selection, hides the
    /// material list and refreshes the NMatch count.
    /// </summary>
    public override void Enter(UIContent content)
    {
        base.Enter(content);

        if (BackMainManage.Instance != null)
        {
            BackMainManage.Instance.SetBlurTrue(PartyMainDown.Instance.transform);
        }

        OnClickItemKind(itemResetKind, 0);

        verMateria.transform.parent.gameObject.SetActive(false);

        SetMatch();
    }

    /// <summary>
    /// overrideSorting lets sortingOrder place the object above its parent canvas. The
    /// GraphicRaycaster lets its own buttons receive clicks.
    /// </summary>
    private void AddCanvas(GameObject _game,int cans) {
        Canvas can = _game.AddComponent<Canvas>();
        can.overrideSorting = true;
        can.sortingOrder = cans;

        _game.AddComponent<GraphicRaycaster>();
    }

    private void CoinShow()
    {
        coinTex.text = UserPlayer.Instance.Coin.ToString();
        // Masonry is the diamond balance. RewardShow deducts diamond prices from it.
        matTex.text = UserPlayer.Instance.Masonry.ToString();
    }

    #endregion

    #region 按钮点击与事件监听

    /// <summary>
    /// The position of a button under Kind_view becomes the catalogue bucket index. For example,
    /// the fifth button opens bucket 4.
    /// </summary>
    private void AddListenerItemKind()
    {
        VerticalLayoutGroup kindView = GetObject<VerticalLayoutGroup>("Kind_view", gameObject);

        Button[] btnList = kindView.GetComponentsInChildren<Button>();

        int count=btnList==null? 0: btnList.Length;
        for (int i = 0; i < count; i++)
        {
            Button btn = btnList[i];
            // A per-iteration copy, so each listener keeps its own index instead of the loop's
            // final value.
            int indexbtn = i;
            btn.onClick.AddListener(() => {
                OnClickItemKind(btn, indexbtn);
            });
        }
        itemResetKind = btnList[0];
    }

    /// <summary>
    /// 冒险者1、裙子2、袜子3、鞋子4、饰品5、眼镜6、杂项7、背景8、材料9
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickItemKind(Button btn, int _Xindex)
    {
        Debug.Log("OnClickItemKind");
        if (itemKind != null)
        {
            itemKind.interactable = true;
        }
        itemKind = btn;
        if (itemKind != null)
        {
            itemKind.interactable = false;
        }

        int Maxval =verCloth.transform.childCount;
        for (int i = 0; i < Maxval; i++) {
            verCloth.transform.GetChild(i).gameObject.SetActive(false);
        }

        indexExchange = null;
        indexInt = -1;
        // Index 8 is the material bucket. mateList is fetched once and then reused, while intList
        // is re-fetched on every switch.
        if (_Xindex == 8)
        {
            verCloth.transform.parent.gameObject.SetActive(false);
            verMateria.transform.parent.gameObject.SetActive(true);
            if (mateList == null)
            {
                mateList = storeBilLBEl.MateList();
            }
            exchangeBody.gameObject.SetActive(false);
            intList = storeBilLBEl.IntList(_Xindex);
            verMateria.SetAmount(mateList.Count);
        }
        else
        {
            // Leaving the material view destroys its selection marker. SetParentMateria will
            // create a new one later.
            if (materiaSelTrans != null)
            {
                Destroy(materiaSelTrans.gameObject);
            }
            exchangeBody.gameObject.SetActive(true);
            transform.Find("RawImage").gameObject.SetActive(false);
            verCloth.transform.parent.gameObject.SetActive(true);
            verMateria.transform.parent.gameObject.SetActive(false);
            IconList = storeBilLBEl.IconList(_Xindex);
            intList = storeBilLBEl.IntList(_Xindex);
            // IconList returns null outside 0..7, so a button past the ninth leaves the view
            // empty.
            if (IconList == null)
            {
                return;
            }
            // Clears the cloth preview by raising CreatCloth with no cloth before the new list is
            // shown.
            Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string, bool>("CreatCloth", null, string.Empty, false);
            verCloth.SetAmount(IconList.Count);
        }
    }

    private void AddListenerIconMaterial()
    {
        verCloth = transform.Find("MusicLotteryCloth/ExchangeClothIcon/Colth_View").GetComponent<NpcManage>();
        verMateria = transform.Find("MusicLotteryCloth/ExchangeMateriaList/Materia_View").GetComponent<NpcManage>();

        // NpcManage calls these with a row index and the row's transform whenever it needs that
        // row filled.
        verCloth.updateChildrenCallback += ClothCallback;
        verMateria.updateChildrenCallback += MateriaCallback;
    }

    /// <summary>
    /// Fills one cloth row. The same transform may come back for another index, so the handler is
    /// rebuilt on each call.
    /// </summary>
    private void ClothCallback(int index, Transform trans)
    {
        Debug.Log("ClothCallback");
        // Rows past the end of the bucket stay hidden, because OnClickItemKind hid them all.
        if (IconList == null || IconList.Count <= index) {
           return;
        }
        trans.gameObject.SetActive(true);
        LotteryIconItem item = trans.GetComponent<LotteryIconItem>();

        Button btn = trans.GetChild(2).GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        int _index = index;
        Debug.Log(indexInt + ":" + _index);
        // A click moves the highlight (child 4) from the previous row to this one and records the
        // selection. It also sends the row's cloth to the preview.
        btn.onClick.AddListener(() => {
            if (indexExchange != null)
            {
                indexExchange.SetActive(false);
            }
            indexExchange = trans.GetChild(4).gameObject;
            indexExchange.SetActive(true);
            indexInt = _index;
            exchangeTrans = trans;
            ClothModle clothModle = IconList[_index].Cloth;
            Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string, bool>("CreatCloth", clothModle, string.Empty, false);
        });

        item.SetLotteryItem(_index, IconList[_index], intList[_index].GoodsNum);
        // The price label shows the scaled price. For example, GoodsPrice 200 at precentNum 80
        // shows 160.
        item.transform.GetChild(8).GetChild(1).GetComponent<Text>().text = PrecentGoodsPrice(intList[_index].GoodsPrice).ToString();

        Debug.Log("***");
        Debug.Log(intList[_index].GoodsPrice);
        Debug.Log( PrecentGoodsPrice(intList[_index].GoodsPrice));
        Debug.Log("***");
        if (intList[_index].CoinType == "diamond")
        {
            item.transform.Find("MatchCoin (1)/MatchCoinIcon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(ImgPath.Diamond);
        }
        else
        {
            item.transform.Find("MatchCoin (1)/MatchCoinIcon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(ImgPath.Coin);
        }
        // A redrawn row keeps its highlight only if it is the selected index.
        trans.GetChild(4).gameObject.SetActive(indexInt == _index);

    }

    /// <summary>
    /// Fills one material row, adding LotteryMateItem and a Button the first time a row is used.
    /// </summary>
    private void MateriaCallback(int index, Transform trans)
    {
        if (mateList == null || mateList.Count <= index)
        {
            return;
        }

         LotteryMateItem materiaItem= trans.GetComponent<LotteryMateItem>();
         Button btn = trans.GetComponent<Button>();
         GameObject game = trans.gameObject;
        game.SetActive(true);
        int _index = index;

        if (materiaItem == null)
        {
            materiaItem = game.AddComponent<LotteryMateItem>();
            btn = game.AddComponent<Button>();
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(()=> {
            NormalMateriaItem(materiaItem, _index);
        });

        materiaItem.SetMateriaItem(_index, mateList[_index].Icon, mateList[_index].MateriaName, mateList[_index].HoldNum, intList[_index].GoodsNum, PrecentGoodsPrice(intList[_index].GoodsPrice), intList[_index].CoinType);

        // The marker is parented to the item that was selected. It stays visible only while that
        // item still holds the selected material Id, because a reused row with another Id hides
        // it.
        if (materiaSelTrans != null && materiaSelTrans.parent.GetComponent<LotteryMateItem>().Id == currentId)
        {
            materiaSelTrans.gameObject.SetActive(true);
        }
        else if (materiaSelTrans != null && materiaSelTrans.parent.GetComponent<LotteryMateItem>().Id != currentId)
        {
            materiaSelTrans.gameObject.SetActive(false);
        }
    }


    #endregion


    #region 结果返回
    /// <summary>
    /// Handles BuyNMatch. A nonzero error clears the pending purchase and shows the error. A null
    /// currBil means no purchase is pending, so it does nothing.
    /// </summary>
    private void RewardShow()
    {
        int error = StoreExchangeSwnd.Error();
        if (error != 0)
        {
            isBuy = false;
            currBil = null;
            HttpLoop.Instance.ErrorSmgPrompt(error, transform, null);
            return;
        }

        if (currBil == null)
        {
            return;
        }

        // The deduction mirrors the balance check in onClickExchanges and uses the same scaled
        // price.
        if (currBil.CoinType == "diamond")
        {
            UserPlayer.Instance.Masonry -= PrecentGoodsPrice(currBil.GoodsPrice);
        }
        else
        {
            UserPlayer.Instance.Coin -= PrecentGoodsPrice(currBil.GoodsPrice);
        }

        CoinShow();

        // The award handler is chosen from GoodsType. Cloth purchases also update the backpack
        // count and refresh the count label on the row that was bought.
        Game.Award.IAwardType award = Game.Award.AwardMgr.Get(Game.Award.AwardMgr.GetType(currBil.GoodsType));
        if (award != null)
        {
            if (currBil.GoodsType == "cloth")
            {
                IconModle iconModle = IconRead.Intante.FindIconId(currBil.GoodsId);

                //背包数量增加
                UserPlayer.Instance.listClothesUpdata(iconModle.id, iconModle.Num + currBil.GoodsNum, false);
                LotteryIconItem icon = exchangeTrans.GetComponent<LotteryIconItem>();
                // The label is only rewritten if that row still shows the index that was selected.
                if (icon.Index == indexInt)
                {
                    icon.CanUsingNum.text = Language.Instance.Get("20151") + iconModle.Num;
                }
            }
            award.AwardShow(currBil.GoodsId, this.transform.parent, null, currBil.GoodsNum);
        }

        // The pending state is cleared on success too, even when no award handler was found.
        isBuy = false;
        currBil = null;
    }

    #endregion

    /// <summary>
    /// 兑换退出
    /// </summary>
    private void AddListenerExitAndExchange()
    {
        Button btn = transform.Find("ExchangeExit").GetComponent<Button>();
        btn.onClick.AddListener(Exit);

        // The exchange button only opens the confirmation. The actual purchase waits for a "Buy"
        // StorePrompt.
        Button btn1 = transform.Find("MusicLotteryCloth/ExchangeCloth").GetComponent<Button>();
        btn1.onClick.AddListener(OnClickNormal);

        // Text that shows the NMatch count, kept current through the NMatch event.
        matchCoinTex = transform.GetChild(1).GetChild(1).GetComponent<Text>();

        SetMatch();
        Singleton<EventDispatch>.Instance.AddEvent("NMatch", SetMatch);
    }

    private void SetMatch()
    {
        matchCoinTex.text = UserPlayer.Instance.NMatch.ToString();
    }


    /// <summary>
    /// 兑换物品
    /// </summary>
    private void onClickExchanges()
    {
        // Checks the balance against the scaled price before sending. For example, price 150 at
        // precentNum 80 needs 120, so a Masonry of 100 shows prompt 21201 and sends nothing. A
        // CoinType other than "diamond" or "coin" skips the check.
        if (isBuy)
        {
            return;
        }

        if (indexInt >= 0 && intList != null && indexInt < intList.Count)
        {
            if (intList[indexInt].CoinType == "diamond" && UserPlayer.Instance.Masonry < PrecentGoodsPrice(intList[indexInt].GoodsPrice))
            {
                currBil = null;
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Language.Instance.Get("21201"));
                return;
            }
            else if (intList[indexInt].CoinType == "coin" && UserPlayer.Instance.Coin < PrecentGoodsPrice(intList[indexInt].GoodsPrice))
            {
                currBil = null;
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Language.Instance.Get("20148"));
                return;
            }
            // isBuy and currBil are set before sending, because the response path reads currBil to
            // know what was bought.
            isBuy = true;
            currBil = intList[indexInt];
            BuyProduct buyProduct = new BuyProduct(4010002, intList[indexInt].Id);
            new HttpPublishClient(JsonUtility.ToJson(buyProduct), "buy_product", StoreExchangeSwnd.StoreExchangeSmg, 1);
            Debug.Log("运行了Send");
        }
    }

    #endregion


    private void OnClickNormal()
    {
        // Opens the confirmation only when a row is selected.
        if (indexInt != -1)
        {
            Singleton<EventDispatch>.Instance.TriggerEvent<string, int>("StorePrompt", string.Empty, 0);
        }
    }

    /// <summary>
    /// An empty sender shows the confirmation for the selected entry. The prompt and its goods item
    /// are built on first use and reused after that. A "Buy" sender runs the exchange, and any
    /// other sender is ignored.
    /// </summary>
    private void StorePromptBuy(string sender,int args) {
        if (string.IsNullOrEmpty(sender))
        {
            if (Prompt == null) {
                Prompt = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Store_Buy_Prompt", transform, new Vector3(0, 0, 0));
                GameObject child = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_GoodsItem", Prompt.transform, new Vector3(-8f, 25, 0));
                child.AddComponent<Game.UIView.Shop.GoodsItemView>();
            }
            Prompt.SetActive(true);
            string[] info = ShopGoodInfomation(intList[indexInt]);
            Prompt.GetComponentInChildren<Game.UIView.Shop.GoodsItemView>().UpdataGoodsInfo(currentId, info, 0,true);
        }
        else if (sender == "Buy") {
            onClickExchanges();
        }
    }

    #region 退出
    /// <summary>
    /// Closing is refused while a purchase is pending. The panel is deactivated, not destroyed, so
    /// OnDestroy does not run here.
    /// </summary>
    private void Exit()
    {
        if (isBuy)
        {
            return;
        }
        if (shopObj != null) {
            shopObj.SetActive(true);
        }
        if (BackMainManage.Instance != null)
        {
            BackMainManage.Instance.SetNorBlur();
        }
        this.gameObject.SetActive(false);
    }

    #endregion



    #region 获取到选购的物品
    /// <summary>
    /// Records the row index for the purchase and shows the item texture in the preview. It moves
    /// the marker to this item and then stores its Id for MateriaCallback.
    /// </summary>
    private void NormalMateriaItem(LotteryMateItem materiaItem, int index)
    {
        Debug.Log("信息:" + materiaItem.Id);

        indexInt = index;
        int tempInt = materiaItem.Id;
        materiaItem.SetSelect(true);
        
        transform.Find("RawImage").GetComponent<RawImage>().texture = materiaItem.texIcon;
        transform.Find("RawImage").gameObject.SetActive(true);
        SetParentMateria(materiaItem.transform);

        currentId = tempInt;
    }

    /// <summary>
    /// The marker is created once under the first selected item, then moved to each newly selected
    /// item and placed at selPos.
    /// </summary>
    private void SetParentMateria(Transform trans)
    {
        if (materiaSelTrans == null)
        {
            GameObject materiaSel = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Gen_Select", trans, Vector3.zero);
            this.materiaSelTrans = materiaSel.GetComponent<RectTransform>();
        }
        materiaSelTrans.SetParent(trans);
        materiaSelTrans.anchoredPosition3D = selPos;
        materiaSelTrans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Slots: [0] display key, [1] GoodsId, [2] GoodsNum, [3] CoinType, [4] scaled price, [5]
    /// material name, [6] original GoodsType. Slot [0] is overwritten for "material" with its icon
    /// path and for "cloth" with the id. A null entry returns all seven slots as null.
    /// </summary>
    public string[] ShopGoodInfomation(Game.Modles.Shop.StoreBil bil) {
        string[] goodInfo = new string[7];
        if (bil != null) {
            goodInfo[6]=goodInfo[0] = bil.GoodsType;
            goodInfo[1] = bil.GoodsId.ToString();
            goodInfo[2] = bil.GoodsNum.ToString();

            goodInfo[3] = bil.CoinType;
            goodInfo[4] = PrecentGoodsPrice(bil.GoodsPrice).ToString();

            if (goodInfo[0] == "material")
            {
                Materia materiaMode = Singleton<MateriaStream>.Instance.GetMateria(bil.GoodsId);
                goodInfo[5] = materiaMode.MateriaName;
                goodInfo[0] = string.Format("UI/UIPartyMain/Materia/{0}", materiaMode.Icon);
            }
            else if (goodInfo[0] == "cloth")
            {
                goodInfo[5] = string.Empty;
                goodInfo[0] = bil.GoodsId.ToString();
            }
        }
        return goodInfo;
    }

    /// <summary>
    /// Multiplies by precentNum/100 in floating point and truncates toward zero. For example, 199
    /// at 75 gives 149.25 and then 149.
    /// </summary>
    private int PrecentGoodsPrice(int goodsPrice)
    {
        return (int)(goodsPrice * (precentNum / 100f));
    }
    #endregion
}
