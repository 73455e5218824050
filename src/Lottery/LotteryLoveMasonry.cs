/*
 * Drives one lottery panel for three draw types, picked by the type code given to SetType:
 * 2060001, 2060002 and 2060012. Awake finds the child buttons, images and texts by their position
 * in the hierarchy. SetType then stores the LotteryVersion and charge cap and calls SetReset,
 * which skins the panel and hooks clicks, NetLottery's eventLottery and the player's charge
 * callback for that type. Click handlers send draw requests through NetLottery. Replies come back
 * through SetButtonColor or MasonryColor, which refresh the charge bar via SetAmple or restart the
 * free-draw countdown. SetTimerAmple turns a server time string into that countdown, which
 * ClickInvok runs once a second; OnDestroy unhooks by the same type code.
 */
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Lottery;
namespace Lottery
{
    /// <summary>
    /// 用于初始化显示 聊斋的默认显示
    /// 如果进入非表面情
    /// 重新修改相关参数
    /// </summary>
    public class LotteryLoveMasonry : MonoBehaviour
    {
        /// <summary>
        /// 存储 表情集的对象
        /// </summary>
        private GameObject masonryTen;
        /// <summary>
        /// 十连购买
        /// </summary>
        private Button buyTen;
        /// <summary>
        /// 单个购买
        /// </summary>
        private Button buyOne;
        /// <summary>
        /// 查看 可能出现表情
        /// </summary>
        private Button buySpeed;
        /// <summary>
        /// 拥有免费次数时 购买的变化显示
        /// </summary>
        private Button freeGet;
        /// <summary>
        /// 奖励性  可免费领取的购买
        /// </summary>
        private Button ampleGet;
        /// <summary>
        /// 装在宝箱的背板
        /// </summary>
        private Image back;
        /// <summary>
        /// 充值状态的显示图像
        /// </summary>
        private Image ample;
        /// <summary>
        /// 表示单次购买牌子对象
        /// </summary>
        private Image onePrompt;
        /// <summary>
        /// 拥有心碎的数量
        /// </summary>
        private Text loveAmple;
        /// <summary>
        /// 免费抽奖剩余时间
        /// </summary>
        private Text freePrompt;
        /// <summary>
        /// 告诉需要多少个心碎可以获得免费抽奖机会
        /// </summary>
        private Text clothPrompt;
        /// <summary>
        /// 表示最大可累计的心碎
        /// 心碎不可能无限囤积
        /// </summary>
        private Text maxAmplePrompt;
        /// <summary>
        /// 下一次免费领取的倒计时
        /// </summary>
        private Text timePrompt;
        /// <summary>
        /// 玩家拥有的心 钻石数量
        /// 用于 实时更新 玩家持有资源的变化
        /// </summary>
        private Text loveNum;
        /// <summary>
        /// 表示一次抽奖需要的花费
        /// </summary>
        private Text one;
        /// <summary>
        /// 表示 十连抽需要的花费
        /// </summary>
        private Text ten;
        /// <summary>
        /// 用于访问玩家的所有数据
        /// </summary>
        private UserPlayer userPalyer;
        /// <summary>
        /// 免费抽奖 计时器
        /// </summary>
        private string callName = "ClickInvok";
        /// <summary>
        /// 倒计时显示 用于折现玩家 多久才可免费
        /// </summary>
        private static GameObject gameSpeed;
        /// <summary>
        /// 计时器 小时
        /// </summary>
        private int hour;
        /// <summary>
        /// 计时器 分钟
        /// </summary>
        private int minute;
        /// <summary>
        /// 计时器 秒钟
        /// </summary>
        private int second;
        /// <summary>
        /// 记录最大可累计值
        /// </summary>
        private float maxAmple;
        /// <summary>
        /// 用于记录是否上一次抽奖 能够满足免费抽奖次数
        /// </summary>
        private bool isFree;
        /// <summary>
        /// 用于标识列别
        /// 以色分类
        /// </summary>
        private int type;/*2060001:红心
                           2060002:蓝色钻石*/
        /// <summary>
        /// effect 道具特效
        /// </summary>
        public GameObject[] OCeffect;
        /// <summary>
        /// 表示当前使用抽奖的类型
        /// </summary>
        private LotteryVersion lotteryId;

        private static UnityEngine.Events.UnityAction pn;


        /// <summary>
        /// 用于唤起免费领取
        /// </summary>
        public Button AmpleGet
        {
            // Returns the third Button found under this object in Awake, so it is null until Awake
            // has run.
            get { return ampleGet; }
        }

        //基础的初始化显示逻辑
        private void Awake()
        {
            // LotteryEgg.effectPos is static, so every Awake of this panel resets it for all users
            // of LotteryEgg.
            userPalyer = UserPlayer.Instance;
            LotteryEgg.effectPos = new Vector3(0, -1, 100);
            masonryTen = GetComponentInChildren<NonDrawingGraphic>().gameObject;
            // The indexed picks below depend on the prefab's child order. The parameterless
            // GetComponentsInChildren skips inactive objects, so reordering the prefab or hiding a
            // child before Awake shifts every index and binds the wrong widget.
            Button[] b = gameObject.GetComponentsInChildren<Button>();
            Image[] i = gameObject.GetComponentsInChildren<Image>();
            Text[] t = gameObject.GetComponentsInChildren<Text>();

            // Paired with the RemoveEvent in OnDestroy; the event name must match in both places
            // or the handler outlives the panel.
            Singleton<EventDispatch>.Instance.AddEvent<bool>("PlayerInfoEft", OpenCloseEffect);

            buyTen = b[0];
            buySpeed = b[1];
            ampleGet = b[2];
            freeGet = b[3];
            buyOne = b[4];
            back = i[2];
            ample = i[6];
            onePrompt = i[7];

            ten = t[0];
            freePrompt = t[1];
            clothPrompt = t[2];
            maxAmplePrompt = t[3];
            loveAmple = t[4];
            timePrompt = t[5];
            one = t[8];

            // Replaces any inspector-assigned array with exactly two objects: the first child of
            // clothPrompt and the first child of freeGet. OpenCloseEffect toggles both of them
            // together.
            OCeffect = new GameObject[2];
            OCeffect[0] = clothPrompt.transform.GetChild(0).gameObject;
            OCeffect[1] = freeGet.transform.GetChild(0).gameObject;
        }

        /// <summary>
        /// 每一次显示初始化时 都去检查是否 拥有资源
        /// </summary>
        private void OnEnable()
        {
            // loveNum is assigned only in SetReset for type 2060001. Before SetType has run, or
            // for the other types, the Love label is not refreshed here.
            if (loveNum != null)
            {
                loveNum.text = userPalyer.Love.ToString();
            }


        }

        /// <summary>
        /// 销毁的时候判断
        /// 销毁逻辑
        /// </summary>
        private void OnDestroy()
        {
            // Each branch undoes the subscriptions SetReset made for the same type code. A new
            // type added to SetReset needs a matching case here, or its handlers stay attached to
            // NetLottery and EventDispatch after destruction.
            switch(type)
            {
                case 2060001:
                    if(NetLottery.Instate != null)
                    {
                        NetLottery.Instate.eventLottery -= SetButtonColor;
                    }
                    Singleton<EventDispatch>.Instance.RemoveEvent(HandlerID.Han_OpenOneEft, OnceLotteryAnim);
                    break;
                case 2060002:
                    buyTen.RemoveOnClick(LotteryMasonry);
                    Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
                    if (NetLottery.Instate != null)
                    {
                        NetLottery.Instate.eventLottery -= MasonryColor;
                    }
                    break;
                case 2060012:
                    buyTen.RemoveOnClick(LotteryMasonry);
                    Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
                    if (NetLottery.Instate != null)
                    {
                        NetLottery.Instate.eventLottery -= MasonryColor;
                    }
                    break;
            }
            // These subscriptions are added for every type, so they are removed outside the
            // switch.
            Singleton<EventDispatch>.Instance.RemoveEvent<bool>("PlayerInfoEft", OpenCloseEffect);
            userPalyer.DelUpdataAmple -= SetAmple;
            freeGet.RemoveOnClick(LotteryMasonryLove);
            buyOne.RemoveOnClick(LotteryMasonryLove);
            // gameSpeed is static, so the popup is shared by every instance of this panel and is
            // destroyed by whichever instance goes first. Unity's overloaded null check then
            // treats it as null, so the next SetSpeedShow builds a new one.
            if(gameSpeed != null)
            {
                gameSpeed.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                Destroy(gameSpeed);
            }
            // Stops the countdown started by SetTimerFree so ClickInvok does not fire on a
            // destroyed object.
            CancelInvoke(callName);
        }

        /// <summary>
        /// 开启和关闭所有的特效
        /// </summary>
        /// <param name="isBool"></param>
        private void OpenCloseEffect(bool isBool)
        {
            // Raised through the "PlayerInfoEft" event hooked in Awake; true shows both effect
            // objects and false hides them.
            if (OCeffect != null)
            {
                for (int i = 0; i < OCeffect.Length; i++)
                {
                    OCeffect[i].SetActive(isBool);
                }
            }
        }
        /// <summary>
        /// 设置抽奖按钮需要显示的颜色
        /// </summary>
        /// <param name="isFree"></param>
        private void SetButtonColor(int isFree = 0, int typeEvent = 0)
        {
            // Only replies tagged 1 are handled here, and MasonryColor takes tag 2. An isFree of 1
            // hides the free button and restarts the countdown through UpdateFreeTimer. Any other
            // value refreshes the charge bar and the Love label, which needs loveNum to have been
            // set by SetReset.
            if (typeEvent == 1)
            {
                if (isFree == 1)
                {
                    UpdateFreeTimer();
                    return;
                }

                // SetAmple ignores this call unless the panel's type is 2060001.
                SetAmple(userPalyer.LoveAmple, 2060001);
                loveNum.text = userPalyer.Love.ToString();
            }
        }

        /// <summary>
        /// 设置宝箱按钮需要显示的颜色
        /// </summary>
        /// <param name="isFree"></param>
        private void MasonryColor(int isFree = 0, int typeEvent = 0)
        {
            // Replies tagged 2 serve both 2060002 and 2060012, since SetReset subscribes this
            // handler for both.
            if (typeEvent == 2)
            {
                if (isFree == 1)
                {
                    UpdateFreeTimer();
                    return;
                }

                // For type 2060012 this call stops at SetAmple's type check, so for that type only
                // the timer branch above has an effect.
                SetAmple(userPalyer.MasonryAmple, 2060002);
            }
        }

        /// <summary>
        /// 根据类型 不同 显示不同入参的 免费计时信息
        /// </summary>
        private void UpdateFreeTimer()
        {
            // The single-buy button takes the free button's place until ClickInvok swaps them back
            // at zero.
            freeGet.gameObject.SetActive(false);
            buyOne.gameObject.SetActive(true);
            switch(type)
            {
                //type 值
                //2060001 聊斋
                //2060002 魔法
                //2060012 宝箱
                case 2060001:
                    // freeTime is passed as the hour argument only, so it counts in whole hours: a
                    // freeTime of 2 starts the countdown at 02:00.
                    SetTimerFree(lotteryId.freeTime);
                    break;
                case 2060002:
                    SetTimerFree(lotteryId.freeTime);
                    break;
                case 2060012:
                    // Type 2060012 may have no free draw; a freeTime of 0 or less shows "----" and
                    // starts no countdown.
                    if (lotteryId.freeTime > 0)
                    {
                        SetTimerFree(lotteryId.freeTime);
                    }
                    else
                    {
                        timePrompt.text = "----";
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置数值显示 和 充值进度条
        /// </summary>
        /// <param name="value"></param>
        private void SetAmple(int value, int ctype)
        {
            // DelUpdataAmple is shared by all types, so each panel keeps only the updates tagged
            // with its own type code.
            if (ctype != type)
                return;
            loveAmple.text = value.ToString();
            Debug.Log(maxAmple);
            // The zero check avoids a division by a zero cap. value / maxAmple is float division,
            // so for example 30 against a cap of 100 fills 0.3 of the bar.
            if (maxAmple != 0)
            {
                ample.fillAmount = value / maxAmple;
            }
            else
            {
                ample.fillAmount = 0;
                return;
            }
            // isFree latches the prompt state so the texts change only on a crossing. With a cap
            // of 100, values 90, 100 and 120 switch the prompts once, at 100. A later drop to 50
            // switches them back and clears the latch.
            if (value >= maxAmple && !isFree)
            {
                switch(type)
                {
                    //2060001心碎 2060002魔力 2060012宝箱
                    case 2060001:
                        freePrompt.text = Singleton<Language>.Instance.Get("20228");
                        break;
                    case 2060002:
                        freePrompt.text = Singleton<Language>.Instance.Get("20229");
                        break;
                    case 2060012:
                        freePrompt.text = Singleton<Language>.Instance.Get("20229");
                        break;
                }
                clothPrompt.text = Singleton<Language>.Instance.Get("20227");
                isFree = true;
            }
            else if (value < maxAmple && isFree)
            {
                switch (type)
                {
                    //2060001心碎 2060002魔力 2060012宝箱
                    case 2060001:
                        clothPrompt.text = Singleton<Language>.Instance.Get("20226");
                        break;
                    case 2060002:
                        clothPrompt.text = Singleton<Language>.Instance.Get("20224");
                        break;
                    case 2060012:
                        clothPrompt.text = Singleton<Language>.Instance.Get("20224");
                        break;
                }
                freePrompt.text = Singleton<Language>.Instance.Get("20225");
                isFree = false;
            }
        }

        /// <summary>
        /// 用于抽奖
        /// 奖励抽奖类型
        /// </summary>
        private void LotteryAmple()
        {
            switch(type)
            {
                //2060001心碎 2060002魔力 2060012宝箱
                case 2060001:
                    NetLottery.Instate.SendDrawLottery("heart", 1, null);
                    break;
                case 2060002:
                    NetLottery.Instate.SendDrawLottery("diamond", 1, null);
                    break;
                case 2060012:
                    NetLottery.Instate.SendDrawLottery(lotteryId.LotteryID.ToString(), 1, null);
                    break;
            }
        }

        /// <summary>
        /// 获得道具的请求方式
        /// 打开抽奖效果
        /// </summary>
        private void OnceLotteryAnim()
        {
            // The clone's name is the guard against a second copy, so a renamed prefab would allow
            // duplicates.
            if (GameObject.Find("OnceLotteryAnim(Clone)") == null)
            {
                GameObject gamePrefab = Resources.Load("Prefab/Shop/OnceLotteryAnim") as GameObject;
                Transform tran = null;
                // GameObject.Find returns null when LotteryGoods is absent, and reading .transform
                // then throws. The empty catch leaves tran null so the fallback parent below is
                // used.
                try
                {
                    tran = GameObject.Find("LotteryGoods(Clone)").transform;
                }
                catch
                {

                }
                tran = tran == null ? BackMainManage.Instance.parentPlane : tran;
                GameObject game = GameObject.Instantiate(gamePrefab, tran) as GameObject;
                // Resets scale and position after parenting, so the animation sits centred at unit
                // scale under either parent.
                game.GetComponent<RectTransform>().localScale = Vector3.one;
                game.GetComponent<RectTransform>().localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// 根据情况选择请求方式
        /// 最终交付请求方
        /// </summary>
        private void LotteryMasonryLove()
        {
            Debug.Log("Free");
            // Whether freeGet is visible decides a free draw (second argument 1) or a paid one
            // (0). ClickInvok and UpdateFreeTimer toggle that visibility. A paid draw needs the
            // matching balance: Love for 2060001, Masonry for 2060002 and 2060012. If it falls
            // short, error 20002 is shown.
            if (type == 2060001 && freeGet.gameObject.activeInHierarchy)
            {
                NetLottery.Instate.SendDrawLottery("heart", 1, lotteryId);
            }
            else if (type == 2060001 && userPalyer.Love >= lotteryId.monery)
            {
                NetLottery.Instate.SendDrawLottery("heart", 0, lotteryId);
            }
            else if (type == 2060001)
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002);
            }
            else if (type == 2060002 && freeGet.gameObject.activeInHierarchy)
            {
                Debug.Log("FreeGet");
                NetLottery.Instate.SendDrawLottery("diamond", 1, lotteryId);
            }
            else if (type == 2060002 && userPalyer.Masonry >= lotteryId.monery)
            {
                NetLottery.Instate.SendDrawLottery("diamond", 0, lotteryId);
            }
            else if (type == 2060012 && freeGet.gameObject.activeInHierarchy)
            {
                NetLottery.Instate.SendDrawLottery("music_diamond", 1, lotteryId);
            }
            else if (type == 2060012 && userPalyer.Masonry >= lotteryId.monery)
            {
                NetLottery.Instate.SendDrawLottery("music_diamond", 0, lotteryId);
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002);
            }
        }

        /// <summary>
        /// 打开 普通抽奖动画效果
        /// </summary>
        /// <param name="value"></param>
        private void OpenEggEftPlay(int value)
        {
            // Only a value of 10 plays the animation; every other value is ignored. The animation
            // is parented four levels above this panel.
            if (value == 10)
            {
                Singleton<EventDispatch>.Instance.TriggerEvent("InitCreat", LoadEnumPath.Shop, transform.parent.parent.parent.parent, HandlerID.Ha_LotteryAnim, Vector3.zero);
            }
        }

        /// <summary>
        /// 宝箱抽奖模式唤起
        /// </summary>
   
        private void LotteryMasonry()
        {
            // The ten-draw record is taken as the next ID after the single-draw record. A single
            // draw with LotteryID N charges the price of record N + 1, the same price SetReset
            // writes into the ten label.
            LotteryVersion ver = LotteryVersion.GetLotteryVersion(lotteryId.LotteryID + 1);
            if (type == 2060002 && userPalyer.Masonry >= ver.monery)
            {
                NetLottery.Instate.SendDrawLottery("diamond_ten_times", 0, ver);
            }
            else if (type == 2060012 && userPalyer.Masonry >= ver.monery)
            {
                NetLottery.Instate.SendDrawLottery("music_diamond_ten_times", 0, ver);
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002);
            }
        }

        /// <summary>
        /// 选择心碎抽奖模式
        /// </summary>
        private void LotteryLoveTen()
        {
            // The heart ten-draw always uses record 2060014, as the ten label set in SetReset
            // does, and shows error 20003 rather than 20002 when Love is short.
            LotteryVersion ver = LotteryVersion.GetLotteryVersion(2060014);
            if (userPalyer.Love >= ver.monery)
            {
                NetLottery.Instate.SendDrawLottery("heart_ten_times", 0, ver);
                loveNum.text = userPalyer.Love.ToString();
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(20003);
            }
        }

        /// <summary>
        /// 用于显示当前类型的 游戏抽奖种类
        /// </summary>
        private void SetSpeedShow(string key)
        {
            // The list is flat pairs, one row for entries 2i and 2i+1. Five strings give two rows,
            // and the odd last entry is dropped.
            List<string> strLists = new List<string>();
            strLists = LotterySpeed.GetLotterySpeed(key);

            if (strLists == null) return;

            if (gameSpeed == null)
            {
                gameSpeed = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/LotterySpeedShow", transform.parent.parent.parent, Vector3.zero, 0);
                Button b = gameSpeed.GetComponentInChildren<Button>();
                // The close button only hides the shared popup. Later calls reuse it until
                // OnDestroy destroys it.
                b.onClick.AddListener(() => { gameSpeed.SetActive(false); });
            }
            gameSpeed.SetActive(true);
            GridLayoutGroup grid = gameSpeed.GetComponentInChildren<GridLayoutGroup>();
            Transform gridParnet = grid.transform;
            int gridChils = gridParnet.childCount;
            //key
            //礼物的变化
            int grindNmu = strLists.Count / 2;
            for (int i = 0; i < grindNmu; i++)
            {
                Transform gridItem;
                // Existing rows are reused and reactivated, and rows beyond the current child
                // count are created. The loop after the sizing hides any leftover rows from a
                // longer earlier list.
                if (i < gridChils)
                {
                    gridItem = gridParnet.GetChild(i);
                    gridItem.gameObject.SetActive(true);
                }
                else
                {
                    gridItem = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/LotterySpeedItem", gridParnet.transform, Vector3.zero).transform;
                }
                gridItem.GetChild(0).GetComponent<Text>().text = strLists[i * 2];
                gridItem.GetChild(1).GetComponent<Text>().text = strLists[i * 2 + 1];
            }
            // The height grows by 99 per row plus 22: three rows give 22 + 297 = 319.
            grid.GetComponent<RectTransform>().sizeDelta = new Vector2(798, 22 + 99 * grindNmu);
            for (int i = grindNmu; i < gridChils; i++)
            {
                gridParnet.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示最小 可能性 表情 基础 判断
        /// </summary>
        private void SpeedShow()
        {
            switch (type)
            {
                case 2060001:
                    SetSpeedShow("heart.csv");
                    break;
                case 2060002:
                    SetSpeedShow("diamond.csv");
                    break;
                // Type 2060012 reads the same table as 2060002.
                case 2060012:
                    SetSpeedShow("diamond.csv");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 切换类型时需要根据情况 清空一些显示的状态
        /// </summary>
        private void SetReset()
        {
            // Must run after SetType has stored type, lotteryId and maxAmple. The labels read
            // lotteryId, and SetAmple divides by maxAmple.
            freeGet.gameObject.SetActive(false);
            freePrompt.text = Singleton<Language>.Instance.Get("20225");
            if (type == 2060001)
            {
                if (masonryTen == null)
                {
                    masonryTen = GetComponentInChildren<NonDrawingGraphic>().gameObject;
                }
                // Only the heart type replaces the two images under masonryTen; the other types
                // restyle back and onePrompt instead.
                masonryTen.transform.GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/5_shuoming_4");
                masonryTen.transform.GetChild(1).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/9_goumai_21");

                NetLottery.Instate.eventLottery += SetButtonColor;
                Transform tran = transform.parent.parent.parent;
                // loveNum is the first Text under the ancestor three levels up. It is set only
                // here, and a non-null loveNum is what SetTimerAmple and OnEnable test to detect
                // the heart type.
                loveNum = tran.GetComponentInChildren<Text>();
                clothPrompt.text = Singleton<Language>.Instance.Get("20226");
                SetAmple(userPalyer.LoveAmple, 2060001);
                one.text = lotteryId.monery.ToString();

                userPalyer.DelUpdataAmple += SetAmple;
                ten.text = LotteryVersion.GetLotteryVersion(2060014).monery.ToString();
                buyOne.AddOnClick(LotteryMasonryLove);
                freeGet.AddOnClick(LotteryMasonryLove);
                buyTen.AddOnClick(LotteryLoveTen);
                Singleton<EventDispatch>.Instance.AddEvent(HandlerID.Han_OpenOneEft, OnceLotteryAnim);
            }
            else if (type == 2060002)
            {
                NetLottery.Instate.eventLottery += MasonryColor;
                back.sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturLotteryMasonry);
                onePrompt.sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturLotteryCoin);
                buyOne.GetComponentsInChildren<Image>()[1].sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturLotteryCoinOne);
                clothPrompt.text = Singleton<Language>.Instance.Get("20224");
                SetAmple(userPalyer.MasonryAmple, 2060002);
                one.text = lotteryId.monery.ToString();
                Debug.Log(one.text);
                ten.text = LotteryVersion.GetLotteryVersion(lotteryId.LotteryID + 1).monery.ToString();
                userPalyer.DelUpdataAmple += SetAmple;
                buyOne.AddOnClick(LotteryMasonryLove);
                buyTen.AddOnClick(LotteryMasonry);
                freeGet.AddOnClick(LotteryMasonryLove);
                Singleton<EventDispatch>.Instance.AddEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
            }
            else if (type == 2060012)
            {
                NetLottery.Instate.eventLottery += MasonryColor;
                // The box type draws its back from a material that takes colour and alpha from two
                // separate textures. The sprite is cleared so the Image renders through this
                // material.
                Material temp = new Material(Shader.Find("Test/AlphaTex"));
                temp.SetTexture("_MainTex", Resources.Load<Texture>("UI/UIPartyMain/Lottery/3_lihe_4_RBG"));
                temp.SetTexture("_AlphaTex", Resources.Load<Texture>("UI/UIPartyMain/Lottery/3_lihe_4_Alpla"));
                back.sprite = null;
                back.material = temp;
                onePrompt.sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturLotteryCoin);
                buyOne.GetComponentsInChildren<Image>()[1].sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturLotteryCoinOne);
                clothPrompt.text = Singleton<Language>.Instance.Get("20224");
                SetAmple(userPalyer.MusicAmple, 2060012);
                one.text = lotteryId.monery.ToString();
                ten.text = LotteryVersion.GetLotteryVersion(lotteryId.LotteryID + 1).monery.ToString();
                userPalyer.DelUpdataAmple += SetAmple;
                buyOne.AddOnClick(LotteryMasonryLove);
                buyTen.AddOnClick(LotteryMasonry);
                freeGet.AddOnClick(LotteryMasonryLove);
                Singleton<EventDispatch>.Instance.AddEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);

                // Moves the prompt, cap, count and bar container to fixed anchored positions for
                // this type's layout.
                freePrompt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(182.5f, -69, 0);
                maxAmplePrompt.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-4, -30, 0);
                loveAmple.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-98, -30, 0);
                ample.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(258, -30, 0);
            }
            // Every type gets the odds popup; SpeedShow picks the table by type.
            buySpeed.AddOnClick(SpeedShow);
        }

        /// <summary>
        /// 用于倒计时
        /// </summary>
        private void ClickInvok()
        {
            // The timer counts down one second per call. It shows only hours and minutes, and the
            // text is rewritten whenever the minutes change. On reaching 0:0:0 the
            // free-draw button replaces the single-buy button.
            second--;
            if (second == 0 && minute == 0 && hour == 0)
            {
                timePrompt.text = string.Format("{0:00}:{1:00}", hour, minute);
                freeGet.gameObject.SetActive(true);
                buyOne.gameObject.SetActive(false);
            }
            else
            {
                // Borrowing cascades downward. From 1:00:00 the tick drives second to -1, which
                // becomes 59 with minute 59 and hour 0, and shows 00:59.
                if (second < 0)
                {
                    second = 59;
                    minute--;
                    if (minute < 0)
                    {
                        minute = 59;
                        hour--;
                        // The invoke keeps running after zero. Later ticks borrow down to a
                        // negative hour and clamp here, so the text stays at 00:00 and the free
                        // button stays shown.
                        if (hour < 0)
                        {
                            hour = 0;
                            minute = 0;
                            second = 0;
                        }
                    }
                    timePrompt.text = string.Format("{0:00}:{1:00}", hour, minute);
                }
            }
        }

        /// <summary>
        /// 设置当前使用的抽奖类型
        /// </summary>
        /// <param name="value"></param>
        public void SetType(int value, LotteryVersion ver)
        {
            // Public entry point for the panel; it must be called before the buttons are used,
            // because the click handlers read lotteryId and type.
            lotteryId = ver;
            if(ver.LotteryID == 2060012)
            {
                // The player's music cap is updated only for record 2060012, checked by the record
                // ID rather than by value.
                userPalyer.MaxMusicAmple = ver.chargeMax;
            }
            maxAmple = ver.chargeMax;
            type = value;
            SetReset();
        }

        /// <summary>
        /// 设置免费领取时间
        /// </summary>
        /// <param name="_hour"></param>
        /// <param name="_minute"></param>
        /// <param name="_second"></param>
        private void SetTimerFree(int _hour = 2, int _minute = 0, int _second = 0)
        {
            // Cancelling first keeps a single repeating timer, since SetTimerFree is reached from
            // several paths.
            CancelInvoke(callName);
            hour = _hour;
            minute = _minute;
            // The extra second offsets the tick that InvokeRepeating runs at once with zero delay.
            // (2,0,0) stores second 1, the first tick makes it 0 with no change, and the next tick
            // borrows to 01:59.
            second = _second + 1;
            timePrompt.text = string.Format("{0:00}:{1:00}", hour, minute);
            InvokeRepeating(callName, 0, 1);
        }

        /// <summary>
        /// 设置 充值额度 与 下一次获得时间
        /// </summary>
        /// <param name="timer">时间秒数</param>
        /// <param name="point">最大充值额度</param>
        /// <param name="loveNums"></param>
        public void SetTimerAmple(string timer, int point, int loveNums = 0)
        {
            // The label shows maxAmple as it is before point is stored below, which is the value
            // set by SetType or by the previous call.
            maxAmplePrompt.text = "/" + maxAmple;
            if (timer == null)
            {
                // With no timer, child 3 is hidden and the time shows "----" without touching the
                // cap, the balance or the countdown.
                transform.GetChild(3).gameObject.SetActive(false);
                timePrompt.text = "----";
                return;
            }
            maxAmple = point;
            // A non-null loveNum marks the heart type, so the matching reply handler is called
            // with its tag to refresh the bar. Here the player's Love is also overwritten with
            // loveNums.
            if (loveNum != null)
            {
                userPalyer.Love = loveNums;
                loveNum.text = loveNums.ToString();
                Debug.Log(loveNum.name);
                SetButtonColor(0, 1);
            }

            else
            {
                MasonryColor(0, 2);
            }
            StringBuilder strBulider = new StringBuilder();
            strBulider.Append(timer);
            StringBuilder day = new StringBuilder();
            int o = 0;
            // A timer containing "day" is read as one leading day digit, and its first six
            // characters are dropped. "1 day, 03:20:15" gives day 1 and the remainder " 03:20:15",
            // and int.TryParse accepts the leading space.
            if (timer.Contains("day"))
            {
                day.Append(timer[0]);
                strBulider = strBulider.Remove(0, 6);
            }

            // A failed TryParse leaves 0, so a timer without "day" counts zero days.
            int.TryParse(day.ToString(), out o);
            string numS = strBulider.ToString();
            string[] strArr = numS.Split(':');
            int hour = 0; int min = 0;
            int sec = 0;
            if (strArr != null && strArr.Length > 1)
            {
                int.TryParse(strArr[0], out hour);
                int.TryParse(strArr[1], out min);
                // Remove(2) keeps only the first two characters of the seconds field, so "15.25"
                // parses as 15. The example above then starts the countdown at SetTimerFree(1 * 24
                // + 3, 20, 15), that is 27:20.
                int.TryParse(strArr[2].Remove(2), out sec);
                Debug.Log(sec);
            }
            // Child 3 is shown again here, undoing the hide done for a null timer.
            transform.GetChild(3).gameObject.SetActive(true);
            SetTimerFree(o * 24 + hour, min, sec);
        }
    }
}
