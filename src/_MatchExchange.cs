/*
 * _MatchExchange runs the competition store panel, where players trade match coins (NMatch) for
 * goods. Awake loads the shared store data, wires the kind buttons, the list callbacks and the
 * exit and exchange buttons, and then calls Enter, which selects kind 0. Picking a kind fills the
 * parallel lists IconList and intList, and NpcManage builds each row through ClothCallback.
 * Choosing a row records indexInt and previews the cloth through the CreatCloth event. Exchanging
 * checks the balance, sets isBuy and currBil, and sends buy_competition_store. Its callback stores
 * an error code and fires BuyNMatch, which runs RewardShow to deduct the coins, show the award and
 * clear the pending state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Game.Award;
using Game.Modles.Shop;
using Game.ModleMate;
using Game.Tool;
using Game.Sockets;
using Lottery;

public class _MatchExchange : UIBaseMono
{
    /// <summary>
    /// Static, so the store data is loaded once and shared by every instance of the panel.
    /// </summary>
    private static StoreBilCompetition storeBilLBEl;

    private GameObject exchangeBody;
    private Transform exchangeTrans;

    private List<IconModle> IconList;
    private List<Materia> mateList;
    private List<StoreBil> intList;

    //item 分类 按钮
    private Button itemKind;
    private Button itemResetKind;

    private Text matchCoinTex;

    //itemNodeInfo物品管理部分
    private int indexInt = -1;
    private NpcManage verCloth;
    private NpcManage verMateria;
    private GameObject indexExchange;

    private StoreBil currBil;

    /// <summary>
    /// True from sending a purchase until RewardShow handles the reply; it blocks repeat exchanges
    /// and Exit.
    /// </summary>
    private bool isBuy = false;

    [Serializable]
    public class _MatchExchangeSwnd : SerializeMode
    {
        /// <summary>
        /// Static and set by each reply, so RewardShow reads the code from the latest response.
        /// </summary>
        private static int error = 0;
        public int product_num;

        public _MatchExchangeSwnd(int _product_num)
        {
            Set();
            product_num = _product_num;
        }

        public static int Error()
        {
            return error;
        }
        
        /// <summary>
        /// Reply callback: the message text is not used; it stores the error code and fires
        /// BuyNMatch.
        /// </summary>
        public static void _MatchExchangeSmg(string smg,int _error) 
        {
            error = _error;
            Singleton<EventDispatch>.Instance.TriggerEvent("BuyNMatch");
        }
    }

    private void Awake()
    {
        if (storeBilLBEl == null)
        {
            storeBilLBEl = new Game.Modles.Shop.StoreBilCompetition("CompetitionStore");
        }

        // The order below matters: Enter(null) at the end uses itemResetKind, verCloth,
        // verMateria, exchangeBody and matchCoinTex, which these calls assign.
        exchangeBody = transform.GetChild(0).GetChild(7).gameObject;
        //itemKind
        AddListenerItemKind();
        AddListenerIconMaterial();
        //itemMate部分,属性
        AddListenerExitAndExchange();

        AddOnClick("MatchCoinIcon", macthCoinPrompt);

        Singleton<EventDispatch>.Instance.AddEvent("BuyNMatch", RewardShow);
        Enter(null);
    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent("NMatch", SetMatch);
        // Fires BuyNMatch once more while RewardShow is still subscribed, and only then
        // unsubscribes it.
        Singleton<EventDispatch>.Instance.TriggerEvent("BuyNMatch");
        Singleton<EventDispatch>.Instance.RemoveEvent("BuyNMatch", RewardShow);
    }

    public override void Enter(UIContent content)
    {
        base.Enter(content);

        // Selects the first kind button, which resets the selection and refills the cloth list.
        OnClickItemKind(itemResetKind, 0);
        verMateria.transform.parent.gameObject.SetActive(false);
        SetMatch();
    }

    void macthCoinPrompt()
    {
        var _PromptInfoView = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/_PromptInfoView", transform, Vector3.zero, 0);
        var _MatchPrompt = _PromptInfoView.GetComponent<_PromptInfo>();

        _MatchPrompt.Enter(Singleton<Language>.Instance.Get("21321"));
    }

    //增加Item监听-------
    void AddListenerItemKind()
    {
        var KindViews = UIBaseMono.GetObject<VerticalLayoutGroup>("Kind_view",gameObject);
        //所有类型集合
        var btnKind = KindViews.GetComponentsInChildren<Button>();
        var kindCount = btnKind == null ? 0 : btnKind.Length;

        for (int i = 0; i < kindCount; i++)
        {
            var btn = btnKind[i];
            //添加按钮索引
            int indexbtn = i;
            btn.onClick.AddListener(() =>
            {
                OnClickItemKind(btn, indexbtn);
            });
        }

        itemResetKind = btnKind[0];
    }

    void OnClickItemKind(Button btn, int _Xindex)
    {
        //全局按钮,重置
        if (itemKind != null)
            itemKind.interactable = true;

        itemKind = btn;
        //相当于复位
        if (itemKind != null)
            itemKind.interactable = false;

        //衣柜部分, 重置, 更新
        var childCount = verCloth.transform.childCount;
        // Hides every cloth row; ClothCallback reactivates only the rows inside IconList, so extra
        // rows stay hidden.
        for (int i = 0; i < childCount; i++)
            verCloth.transform.GetChild(i).gameObject.SetActive(false);

        indexExchange = null;
        indexInt = -1;

        // Kind 8 switches to the materials view; its list is fetched once and cached in mateList.
        if (_Xindex == 8)
        {
            verCloth.transform.parent.gameObject.SetActive(false);
            verMateria.transform.parent.gameObject.SetActive(true);
            if (mateList == null)
                mateList = storeBilLBEl.MateList();

            exchangeBody.gameObject.SetActive(false);
            verMateria.SetAmount(mateList.Count);
            return;
        }

        exchangeBody.gameObject.SetActive(true);
        verCloth.transform.parent.gameObject.SetActive(true);
        verMateria.transform.parent.gameObject.SetActive(false);

        IconList = storeBilLBEl.IconList(_Xindex);
        intList = storeBilLBEl.IntList(_Xindex);

        // With no icon list the rows stay hidden and the amount is not updated.
        if (IconList == null)
            return;

        Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string, bool>("CreatCloth", null, string.Empty, false);
        verCloth.SetAmount(IconList.Count);
    }

    void AddListenerIconMaterial()
    {
        verCloth = UIBaseMono.GetObject<NpcManage>("Colth_View", gameObject);
        verMateria = UIBaseMono.GetObject<NpcManage>("Materia_View", gameObject);

        verCloth.updateChildrenCallback += ClothCallback;
        verMateria.updateChildrenCallback += MateriaCallback;
    }

    //衣服
    void ClothCallback(int index, Transform trans)
    {
        //List没有创建完,或者索引
        if (IconList == null || IconList.Count <= index)
            return;

        trans.gameObject.SetActive(true);

        //物品节点信息界面
        var itemIcon = trans.GetComponent<LotteryIconItem>();
        var btnChoose = trans.GetChild(2).GetComponent<Button>();
        // Rows are reused for different indices, so old listeners are cleared before the current
        // index is bound.
        btnChoose.onClick.RemoveAllListeners();
        var _index = index;
        UnityEngine.Debug.Log(string.Format("{0}:{1}", indexInt, _index));
        btnChoose.onClick.AddListener(() =>
        {
            //清除上一次物品
            if (indexExchange != null)
                indexExchange.SetActive(false);
            // Child 4 is the selection marker; only one marker is active at a time, and
            // exchangeTrans remembers its row for RewardShow.
            indexExchange = trans.GetChild(4).gameObject;
            indexExchange.SetActive(true);
            indexInt = _index;
            exchangeTrans = trans;

            var clothMode = IconList[_index].Cloth;
            Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string, bool>("CreatCloth", clothMode, string.Empty, false);
        });

        // IconList and intList are indexed in parallel: the icon comes from one, and the count and
        // price come from the other.
        itemIcon.SetLotteryItem(_index, IconList[_index], intList[_index].GoodsNum);

        var Trans = itemIcon.transform;
        var goodsNum = Trans.GetChild(8).GetChild(1).GetComponent<Text>();
        goodsNum.text = intList[_index].GoodsPrice.ToString();
        //选中光标
        trans.GetChild(4).gameObject.SetActive(indexInt == _index);
    }

    void MateriaCallback(int index, Transform trans)
    {
        //List没有创建完,或者索引
        if (mateList == null || mateList.Count <= index)
            return;
    }

    //道具奖励领取
    void RewardShow()
    {
        var indexCode = _MatchExchangeSwnd.Error();
        // A non-zero code clears the pending purchase and shows the error without charging coins.
        if (indexCode != 0)
        {
            isBuy = false;
            currBil = null;
            Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(indexCode, transform, null);
            return;
        }

        // With nothing pending, as for the event fired from OnDestroy, nothing happens.
        if (currBil == null)
            return;

        //扣除物品
        UserPlayer.Instance.NMatch -= currBil.GoodsPrice;

        //获取界面
        var exchangeAward = AwardMgr.Get(AwardMgr.GetType(currBil.GoodsType));

        if (exchangeAward != null)
        {
            // For cloth, the owned count rises by the bought amount. The label updates only if the
            // remembered row still shows the chosen index, since rows may have been recycled.
            if (currBil.GoodsType == "cloth")
            {
                var iconModle = IconRead.Intante.FindIconId(currBil.GoodsId);
                iconModle.Num += currBil.GoodsNum;

                var exchangeIcon = exchangeTrans.GetComponent<LotteryIconItem>();
                if (exchangeIcon.Index == indexInt)
                    exchangeIcon.CanUsingNum.text = Singleton<Language>.Instance.Get("20151") + iconModle.Num;
            }
            exchangeAward.AwardShow(currBil.GoodsId, transform.parent, null, currBil.GoodsNum);
        }
        //更新
        isBuy = false;
        currBil = null;
    }

    //退出和交换
    void AddListenerExitAndExchange()
    {
        var btnExit = transform.GetChild(2).GetComponent<Button>();
        btnExit.onClick.AddListener(Exit);

        var btnExchange = transform.GetChild(0).GetChild(3).GetComponent<Button>();
        btnExchange.onClick.AddListener(onClickExchanges);

        matchCoinTex = transform.GetChild(1).GetChild(1).GetComponent<Text>();
        SetMatch();

        Singleton<EventDispatch>.Instance.AddEvent("NMatch", SetMatch);
    }

    void SetMatch() 
    {
        matchCoinTex.text = UserPlayer.Instance.NMatch.ToString();
    }
    
    void onClickExchanges()
    {
        if (isBuy)
            return;

        // Runs only with a chosen row inside intList; an empty selection does nothing.
        if (indexInt >= 0 && intList != null && indexInt < intList.Count)
        {
            // With too few coins, a prompt is shown and no request is sent.
            if (UserPlayer.Instance.NMatch < intList[indexInt].GoodsPrice)
            {
                currBil = null;
                Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(0, transform,Singleton<Language>.Instance.Get("21322"));
                return;
            }

            isBuy = true;
            currBil = intList[indexInt];

            // The chosen entry's Id is sent as product_num; _MatchExchangeSmg handles the reply.
            new HttpPublishClient(JsonUtility.ToJson(new _MatchExchangeSwnd(intList[indexInt].Id)), "buy_competition_store", _MatchExchangeSwnd._MatchExchangeSmg, 1);
        }
    }

    void Exit()
    {
        // Blocked while a purchase is pending; otherwise it reactivates the sibling panels
        // SuitShowBoby and _MatchChangePair and hides itself.
        if (isBuy)
            return;

        var SuitShow = UIBaseMono.GetObject<Transform>("SuitShowBoby", transform.parent.gameObject).gameObject;
        SuitShow.SetActive(true);
        var Match = UIBaseMono.GetObject<Transform>("_MatchChangePair", transform.parent.gameObject).gameObject;
        Match.SetActive(true);

        gameObject.SetActive(false);
    }
}
