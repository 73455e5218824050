/*
 * Drives a timed event screen: a static loader picks the event's row out of the PkEvent.csv table
 * and opens that event's asset bundle, and the component then fills backgrounds, titles, prices
 * and counters from that row through GetIndex. Start runs Init, Enter and GetActive in that order,
 * and the server reply to GetActive overwrites several row fields before refreshing texts, the
 * share progress bar and the task panel. Buttons lead to lottery draws, arena entry, suit previews
 * and task acceptance. Balance changes come back through UserPlayer delegates and EventDispatch
 * handlers registered in Awake. pkEventBundleLoad must run before the form wakes, because Awake
 * copies its id and every lookup reads its static row.
 */
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using Lottery;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏菜单活动UI
/// </summary>
public class MenuActiveUIForm : MonoBehaviour
{
    #region event

    /// <summary>
    /// 活动ID
    /// </summary>
    public const string event_id = "event_id";
    /// <summary>
    /// 活动文本
    /// </summary>
    public const string event_text = "event_text";
    /// <summary>
    /// 活动背景图
    /// </summary>
    public const string event_background = "event_background";
    /// <summary>
    /// 活动开始时间
    /// </summary>
    public const string event_begin = "event_begin";
    /// <summary>
    /// 活动结束时间
    /// </summary>
    public const string event_end = "event_end";
    /// <summary>
    /// 欲达到此活动界面的最低等级
    /// </summary>
    public const string event_lv = "event_lv";
    /// <summary>
    /// 活动标题资源
    /// </summary>
    public const string event_title = "event_title";
    /// <summary>
    /// 活动剧情任务图片资源
    /// </summary>
    public const string event_quest_icon = "event_quest_icon";
    /// <summary>
    /// 活动竞技场图片资源
    /// </summary>
    public const string event_bar_icon = "event_bar_icon";
    /// <summary>
    /// 活动单抽图片资源
    /// </summary>
    public const string event_one_icon = "event_lottery_one_icon";
    /// <summary>
    /// 活动十连抽图片资源
    /// </summary>
    public const string event_ten_icon = "event_lottery_ten_icon";
    /// <summary>
    /// 充值图片资源
    /// </summary>
    public const string event_charge_icon = "event_charge_icon";
    /// <summary>
    /// 活动竞技场进入图片资源
    /// </summary>
    public const string event_enter_icon = "event_enter_icon";
    /// <summary>
    /// 活动限量帷幕图片资源
    /// </summary>
    public const string event_drawer_icon = "event_drawer_icon";
    /// <summary>
    /// 抽奖id:单价
    /// </summary>
    public const string event_one = "event_lottery_one";
    /// <summary>
    /// 歌曲单抽价格
    /// </summary>
    public const string event_one_price = "event_lottery_one_price";
    /// <summary>
    /// 抽奖id:连抽价格
    /// </summary>
    public const string event_ten = "event_lottery_ten";
    /// <summary>
    /// 歌曲单抽价格
    /// </summary>
    public const string event_ten_price = "event_lottery_ten_price";
    /// <summary>
    /// 最大挑战次数
    /// </summary>
    public const string event_bar_num = "event_bar_num";
    /// <summary>
    /// 套装1
    /// </summary>
    public const string event_set = "event_set";
    /// <summary>
    /// 每日任务id
    /// </summary>
    public const string event_quest = "event_quest";
    /// <summary>
    /// 宣传切片
    /// </summary>
    public const string event_music = "event_music";
    #endregion
    /// <summary>
    /// 活动数据
    /// </summary>
    private static int lotSingle, lotTens, lotDia, lotTensDia;
    /// <summary>
    ///活动字体组件
    /// </summary>
    private Text[] activeFont;
    /// <summary>
    /// 活动按钮组件
    /// </summary>
    private Button[] activeBtn;
    /// <summary>
    /// 模拟服饰
    /// </summary>
    DancePvp activeSuit;
    /// <summary>
    /// 活动控制面板，备注Text 组件
    /// </summary>
    private Text contentNotice;
    /// <summary>
    /// 特效换装
    /// </summary>
    GameObject EffectSuit;
    /// <summary>
    /// 活动说明弹窗
    /// </summary>
    GameObject ActiveInfos;
    /// <summary>
    /// 活动提示弹窗
    /// </summary>
    GameObject ActivePrompt;
    /// <summary>
    /// 初始任务id
    /// </summary>
    private string taskId;
    /// <summary>
    /// 任务表
    /// </summary>
    private TaskTable taskTabl;
    /// <summary>
    /// 任务完成情况
    /// </summary>
    private int[] taskFinish;
    /// <summary>
    /// 进入竞技场剩余次数
    /// </summary>
    private int barEnterNum;
    /// <summary>
    /// 进入竞技场重置剩余次数
    /// </summary>
    private int resetNum;
    /// <summary>
    /// 是否初始化模拟服饰
    /// </summary>
    private bool isInitCut = false;
    /// <summary>
    /// 接收任务
    /// </summary>
    private TaskAccpetFrame taskAccpet;
    /// <summary>
    /// 活动物品弹窗
    /// </summary>
    private LotteryGoodsLogic gWindowsGoods;
    /// <summary>
    /// 任务弹窗
    /// </summary>
    private PartyTaskDialog dialogTrees;
    /// <summary>
    /// 操作时间
    /// </summary>
    private float time;
    /// <summary>
    /// 彩蛋版本数据
    /// </summary>
    private LotteryVersion _LotteryVersion;
    /// <summary>
    /// playerprefer 活动类型
    /// </summary>
    private string activeType;
    #region TextSetting
    /// <summary>
    /// These captions are fetched from the Language singleton when the component instance is
    /// constructed, so they hold whatever text that language table gives at that moment; nothing
    /// here refreshes them later.
    /// </summary>
    public readonly string roActiveTime = Singleton<Language>.Instance.Get("21019");//活动时间
    public readonly string roActiveInfo = Singleton<Language>.Instance.Get("21020");//介绍
    public readonly string roActiveStory = Singleton<Language>.Instance.Get("21021");//活动剧情
    public readonly string roActiveIng = Singleton<Language>.Instance.Get("21022");//活动今日进入
    public readonly string roActiveIniv = Singleton<Language>.Instance.Get("21023");//邀请
    public readonly string roActiveCount = Singleton<Language>.Instance.Get("21024");//单抽
    public readonly string roActiveAplmt = Singleton<Language>.Instance.Get("21025");//分享
    public readonly string roActiveCloth = Singleton<Language>.Instance.Get("21026");//达到限量款提升分享率
    public readonly string roActiveCheck = Singleton<Language>.Instance.Get("21027");//带上剩余的绿糖可以进入你为朋友创造的竞技场喔！
    public readonly string roActiveClothCount = Singleton<Language>.Instance.Get("21028");//服装收集
    public readonly string roActiveSuitCount = Singleton<Language>.Instance.Get("21029");//物品收集
    public readonly string roActiveBarErr = Singleton<Language>.Instance.Get("21030");//今日可进入竞技场次数为0
    public readonly string roActiveAplmtSucc = Singleton<Language>.Instance.Get("21031");//恭喜解锁套装
    /// <summary>
    /// Takes month, day, hour and minute in that order; GetActiveSmg fills it from the split begin
    /// and end dates.
    /// </summary>
    public readonly string roActiveFonmt = Singleton<Language>.Instance.Get("21032");//时间格式化{0}月{1}日{2}时{3}分
    /// <summary>
    /// Progress pair shown as done/total, for example 3/10, used for arena entries, share points
    /// and suit part counts.
    /// </summary>
    public readonly string roActiveFonmtc = "{0}/{1}";//除格式化 
    /// <summary>
    /// Replaced in Awake by the static evendId, then parsed to an int for every server request this
    /// form sends.
    /// </summary>
    private string eventId = "3005001";
    #endregion
    /// <summary>
    /// Cleared when the server reports task state 1 or when SetAciveQuset runs; while false,
    /// OnclickAccpet returns at once.
    /// </summary>
    private bool isCanAccept = true;
    /// <summary>
    /// 当前模拟套装序号
    /// </summary>
    private int currSuit = 1;
    /// <summary>
    /// Id of the event whose CSV row and bundle are loaded now; null until the first
    /// pkEventBundleLoad call, and a repeat call with the same id reuses what is loaded.
    /// </summary>
    private static string evendId = null;
    public static string EvendId
    {
        get
        {
            return evendId;
        }
    }
    /// <summary>
    /// Columns of the selected CSV row, read by GetIndex at the positions held in pkEventKey.
    /// GetActiveSmg writes server values into this shared array, so later readers of the same
    /// loaded event see the server figures rather than the file's.
    /// </summary>
    public static string[] pkEventArr = null;
    public static Dictionary<string, int> pkEventKey = null;
    /// <summary>
    /// Bundle of the currently loaded event; GetTitle and GetTypeT return null while it is null.
    /// </summary>
    private static AssetBundle pkEventBundle = null;

    public static AssetBundle pkEventBundleLoad(string id)
    {
        if (evendId != id)
        {
            if (pkEventBundle != null)
            {
                // Unload(false) releases the old bundle's file data while assets already loaded
                // from it stay in memory.
                pkEventBundle.Unload(false);
            }
            evendId = id;
            string[] fileArrStr = StreamTool.LoadStreamingText("PkEvent.csv");
            int arrCont = fileArrStr != null ? fileArrStr.Length : 0;
            // At least three lines are needed (two header lines and one row) before the key map is
            // rebuilt; with fewer, pkEventKey keeps its earlier value.
            if (arrCont > 2)
            {
                pkEventKey = StreamTool.GetDataName(fileArrStr[1]);
            }
            // Blank lines are skipped, and the scan stops at the first row whose first column
            // equals the id.
            for (int i = 2; i < arrCont; i++)
            {
                if (string.IsNullOrEmpty(fileArrStr[i])) continue;
                pkEventArr = fileArrStr[i].Split(',');
                if (evendId == pkEventArr[0])
                {
                    break;
                }
            }
            // A null or empty id returns null here without opening any bundle, after the CSV has
            // still been read.
            if (string.IsNullOrEmpty(evendId))
            {
                return null;
            }
            // Files are named after the event id with a .unity3d extension, for example an id of
            // 3005001 gives 3005001.unity3d under /AbundlUI/Active/.
            string filePath = StreamTool.VersiomPathWWW(evendId + ".unity3d", "/AbundlUI/Active/");
            if (!File.Exists(filePath))
            {
                filePath = Application.streamingAssetsPath + "/AbundlUI/Active/" + evendId + ".unity3d";
            }
            pkEventBundle = AssetBundle.LoadFromFile(filePath);
        }
        return pkEventBundle;
    }
    /// <summary>
    /// LotSingle, LotTens, LotDia and LotTensDia expose the static prices recorded by the last
    /// LotteryOne or LotteryTen call; they stay 0 until one of those has run.
    /// </summary>
    public static int LotSingle
    {
        get
        {
            return lotSingle;
        }
    }
    public static int LotTens
    {
        get
        {
            return lotTens;
        }
    }
    public static int LotDia
    {
        get
        {
            return lotDia;
        }
    }
    public static int LotTensDia
    {
        get
        {
            return lotTensDia;
        }
    }
    /// <summary>
    /// Arrays of Text and Button are collected from children 2 and 1 in hierarchy order, and every
    /// later access uses fixed positions in them, so reordering those prefab children changes which
    /// text or button each index hits. The UserPlayer delegates are assigned rather than added to,
    /// so this form replaces any earlier receiver; Exit and EnterBar undo all four registrations.
    /// </summary>
    private void Awake()
    {
        eventId = evendId;
        activeFont = transform.GetChild(2).GetComponentsInChildren<Text>();
        activeBtn = transform.GetChild(1).GetComponentsInChildren<Button>();
        UserPlayer.Instance.DelChange = ActiveChange;
        Singleton<EventDispatch>.Instance.AddEvent<bool>(HandlerID.Han_LoTenClose, SuitChange);
        Singleton<EventDispatch>.Instance.AddEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
        UserPlayer.Instance.DelUpdataAmple = UpdataAmpleMusic;

    }
    /// <summary>
    /// Init must run first because it fills activeFont texts, binds buttons and sets
    /// _LotteryVersion, which the reply handled by GetActiveSmg reads.
    /// </summary>
    void Start()
    {
        Init();
        Enter();
        GetActive();
    }
    /// <summary>
    /// Tears down every listener and registration made in Awake and Init before loading GameMain;
    /// EnterBar repeats the same teardown before loading GameAddr.
    /// </summary>
    void Exit()
    {
        for (int i = activeBtn.Length, index = 0; index < i; index++)
        {
            activeBtn[index].onClick.RemoveAllListeners();
        }
        UserPlayer.Instance.DelChange = null;
        UserPlayer.Instance.DelUpdataAmple = null;
        Singleton<EventDispatch>.Instance.RemoveEvent<bool>(HandlerID.Han_LoTenClose, SuitChange);
        Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
        GameStartLogic.Instance.LoadScence("GameMain");
        GameStartLogic.Instance.loadOverDo();
    }
    /// <summary>
    /// 进入
    /// </summary>
    private void Enter()
    {
        Debug.Log(System.DateTime.Now);
        // Shows suit slot 1 at start; when that slot has no known suit, InitSuit returns false and
        // the preview is left empty until the player switches slots.
        InitSuit(currSuit);
    }
    /// <summary>
    /// 进入
    /// </summary>
    private void Init()
    {
        HttpLoop.Instance.SetCamera(0);
        // Child 1 holds the title images, icon images and the buttons collected in Awake,
        // addressed by fixed child indices below.
        var infoTransform = transform.GetChild(1);
        //活动背景
        transform.GetChild(0).GetComponent<RawImage>().texture = GetTypeT<Texture>(MenuActiveUIForm.event_background);
        //活动标题
        string numiks = GetIndex(MenuActiveUIForm.event_title);
        string[] numikas = null;
        // The event_title column holds sprite names separated by '#'; five names are needed, and
        // the fourth is used for both child 11 and child 12.
        if (numiks != null)
        {
            numikas = numiks.Split('#');
        }
        // With fewer than five names the indexing throws, and the catch only logs; images assigned
        // before the failing index keep their new sprites and the rest keep their old ones.
        try
        {
            infoTransform.GetChild(0).GetComponent<Image>().sprite = GetTitle(numikas[0]);
            infoTransform.GetChild(1).GetComponent<Image>().sprite = GetTitle(numikas[1]);
            infoTransform.GetChild(2).GetComponent<Image>().sprite = GetTitle(numikas[2]);
            infoTransform.GetChild(11).GetComponent<Image>().sprite = GetTitle(numikas[3]);
            infoTransform.GetChild(12).GetComponent<Image>().sprite = GetTitle(numikas[3]);
            infoTransform.GetChild(15).GetComponent<Image>().sprite = GetTitle(numikas[4]);
        }
        catch
        {
            Debug.Log("event_title数量不足");
        }
        //活动齿轮图片
        infoTransform.GetChild(3).GetComponent<Image>().sprite = GetTypeT<Sprite>(MenuActiveUIForm.event_quest_icon);
        // GetTypeT reads the column value as an asset name, so each icon column must name a sprite
        // inside the event bundle; a missing asset or bundle leaves a null sprite.
        infoTransform.GetChild(4).GetComponent<Image>().sprite = GetTypeT<Sprite>(MenuActiveUIForm.event_bar_icon);
        infoTransform.GetChild(7).GetComponent<Image>().sprite = GetTypeT<Sprite>(MenuActiveUIForm.event_one_icon);
        infoTransform.GetChild(9).GetComponent<Image>().sprite = GetTypeT<Sprite>(MenuActiveUIForm.event_ten_icon);
        infoTransform.GetChild(13).GetChild(0).GetChild(0).GetComponent<Image>().sprite = GetTypeT<Sprite>(MenuActiveUIForm.event_charge_icon);

        //备注活动基础组件字体绑定
        string eventBeign = GetIndex(MenuActiveUIForm.event_text);
        // Row fields are split on commas, so commas inside the event text are stored as '^' and
        // turned back into commas here.
        if (!string.IsNullOrEmpty(eventBeign))
        {
            eventBeign = eventBeign.Replace('^', ',');
        }
        // Only the first 45 characters fit this summary text; the full text is shown in the popup
        // opened by ActiveInfo.
        activeFont[1].text = eventBeign.Substring(0, eventBeign.Length > 45 ? 45 : eventBeign.Length);
        // Shows 0 out of the configured maximum until the server reply in GetActiveSmg supplies
        // the real remaining count.
        activeFont[5].text = string.Format(roActiveFonmtc, 0, GetIndex(MenuActiveUIForm.event_bar_num));
        activeFont[6].text = UserPlayer.Instance.ActiveIngot.ToString();
        // The event_one column names the lottery version; ReadVersion is called before
        // GetLotteryVersion, and its chargeMax becomes the share target held by UserPlayer.
        string assetStr = GetIndex(MenuActiveUIForm.event_one);
        LotteryVersion.ReadVersion();
        _LotteryVersion = LotteryVersion.GetLotteryVersion(assetStr);
        UserPlayer.Instance.MaxMusicAmple = _LotteryVersion.chargeMax;

        activeFont[12].text = UserPlayer.Instance.Masonry.ToString();
        // Fills the collection counter over all ten suit slots before any server data arrives.
        SuitChange(false);
        //绑定活动组件事件
        activeBtn[0].onClick.AddListener(ActiveInfo);
        // activeBtn positions 0 to 6 are bound in order to info, story quest, arena entry, single
        // draw, ten draw, previous suit and next suit.
        activeBtn[1].onClick.AddListener(QuestBegin);
        activeBtn[2].onClick.AddListener(EnterBar);
        activeBtn[3].onClick.AddListener(LotteryOne);
        activeBtn[4].onClick.AddListener(LotteryTen);
        activeBtn[5].onClick.AddListener(ActiveSuitLast);
        activeBtn[6].onClick.AddListener(ActiveSuitNext);
        // This button sits under child 11 of the text container; InitAmple ignores clicks until
        // the suit preview has finished rendering.
        transform.GetChild(2).GetChild(11).GetComponent<Button>().onClick.AddListener(InitAmple);
        transform.GetChild(3).GetComponent<Button>().onClick.AddListener(Exit);
        //添加背景音乐
        BackMusic backMusic = (BackMusic)SoundMusic.Get(eSoundMusic.BackMusic);
        // The background music object is parented under the info container so it lives and dies
        // with this screen's hierarchy.
        backMusic.SetParent(infoTransform);
        string strMusic = GetIndex(event_music);
        // The last character of the music setting is dropped before playing; an empty setting
        // plays nothing.
        if (!string.IsNullOrEmpty(strMusic))
        {
            backMusic.Play(strMusic.Remove(strMusic.Length - 1, 1));
        }

    }
    /// <summary>
    /// 初始化换装模拟
    /// </summary>
    /// <returns></returns>
    private bool InitSuit(int index = 0)
    {
        // Reads the column named event_set plus the slot number, so slot 3 reads event_set3; a
        // value that does not parse leaves suitID at 0, and an id not in DicSuit returns false
        // with nothing changed, which the slot-switch loops use to skip empty slots. On success it
        // refreshes the counters, builds the cloth list, and starts the preview render that
        // finishes in EffectEnd.
        int suitID = 0;
        int.TryParse(GetIndex(event_set + index), out suitID);
        Suit initSuit;
        if (SuitModleMgr.Instance.DicSuit.TryGetValue(suitID, out initSuit))
        {
            // Cleared here and set again only in EffectShow, so InitAmple stays blocked while a
            // new preview is rendering.
            isInitCut = false;
            activeFont[15].text = roActiveSuitCount + string.Format(roActiveFonmtc, initSuit.nFinishNum, initSuit.suitPartModle.Count);
            activeFont[14].text = initSuit.name;
            List<int> idList = initSuit.suitPartModle;
            // Part ids with no cloth model are left out of the list passed to the preview, while
            // the counter above still counts every part id.
            List<ClothModle> clothList = new List<ClothModle>();
            int count = 0;
            count = idList != null ? idList.Count : 0;
            for (int i = 0; i < count; i++)
            {
                ClothModle cha = ClothModleMgr.Instance.ClothIdToClothModleGet(idList[i]);
                if (cha != null)
                {
                    clothList.Add(cha);
                }
            }
            // The preview object is created once under the parent's child 1 and reused for later
            // slots.
            if (activeSuit == null)
            {
                GameObject dy = HttpInitCreat.InitHttpInitCreat("Prefab/Friend/SuitShowBoby", transform.parent.GetChild(1), Vector3.zero);
                activeSuit = dy.GetComponent<DancePvp>();
            }
            // Any object named EffectObj anywhere in the scene is destroyed so the previous suit's
            // effect does not remain over the new one.
            EffectSuit = GameObject.Find("EffectObj");
            if (EffectSuit != null)
            {
                Destroy(EffectSuit);
            }
            // Child 5 is shown while the preview renders, and EffectEnd hands the preview
            // transform to the LoadWaitAnim found under it.
            transform.GetChild(5).gameObject.SetActive(true);
            // The preview is parked off screen at x = -2000 until its rendering callback runs.
            activeSuit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000f, 0f, 0f);
            // EffectEnd is the completion callback, receiving the object produced for the rendered
            // suit.
            activeSuit.EnemyCloth(clothList, EffectEnd, 1f, 3, null);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 点击赚绿叶
    /// </summary>
    private void InitAmple()
    {
        // Opens the prize window for the music_diamond draw only after the preview has finished
        // rendering.
        if (isInitCut)
        {
            AmpleGoodsLottery("music_diamond");
        }
    }
    /// <summary>
    /// 改变所有套装收集进度
    /// </summary>
    /// <param name="issuit"></param>
    private void SuitChange(bool issuit = false)
    {
        // Sums part counts and finished counts over slots 1 to 10; slots with no known suit add 0
        // to both. For example, slot 1 with 5 parts and 2 finished plus slot 2 with 4 parts and 1
        // finished, the rest empty, shows 3/9.
        int sum = 0;
        int count = 0;
        for (int index = 1; index < 11; index++)
        {
            int hold = 0;
            sum += TotalSuit(index, out hold);
            count += hold;
        }
        activeFont[13].text = roActiveClothCount + string.Format(roActiveFonmtc, count, sum);
        // The current slot's own counter is refreshed as well, so a completed draw updates both
        // figures.
        int suitID = 0;
        int.TryParse(GetIndex(event_set + currSuit), out suitID);
        Suit initSuit;
        if (SuitModleMgr.Instance.DicSuit.TryGetValue(suitID, out initSuit))
        {
            activeFont[15].text = roActiveSuitCount + string.Format(roActiveFonmtc, initSuit.nFinishNum, initSuit.suitPartModle.Count);
        }
    }
    /// <summary>
    /// 剧情任务
    /// </summary>
    void QuestBegin()
    {
        // No panel opens until GetActiveSmg has resolved a task table for the current or next task
        // id.
        if (taskTabl == null)
        {
            return;
        }
        // Child 4 is the task detail panel whose contents OnClickShowQuest filled; here it is only
        // moved back to the origin and shown.
        RectTransform questRect = transform.GetChild(4).GetComponent<RectTransform>();
        questRect.anchoredPosition3D = Vector3.zero;
        questRect.gameObject.SetActive(true);

    }
    /// <summary>
    /// 竞技场开放
    /// </summary>
    void EnterBar()
    {
        // An end date that does not parse leaves DateTime.MinValue, which is earlier than the
        // server time, so the event counts as over and the update prompt opens.
        DateTime endTime;
        DateTime.TryParse(GetIndex(event_end), out endTime);
        if (endTime < ServerTime.Now)
        {
            VersionUpdata();
            return;
        }
        // With entries left the form tears itself down the same way Exit does, then loads the
        // GameAddr scene.
        if (barEnterNum > 0)
        {
            for (int i = activeBtn.Length, index = 0; index < i; index++)
            {
                activeBtn[index].onClick.RemoveAllListeners();
            }
            UserPlayer.Instance.DelChange = null;
            UserPlayer.Instance.DelUpdataAmple = null;
            Singleton<EventDispatch>.Instance.RemoveEvent<bool>(HandlerID.Han_LoTenClose, SuitChange);
            Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Han_OpenEggEft, OpenEggEftPlay);
            GameStartLogic.Instance.LoadScence("GameAddr");
            GameStartLogic.Instance.loadOverDo();
        }
        else
        {
            // With no entries left, the player is offered a paid reset instead.
            AddrRecover();
        }
    }
    /// <summary>
    /// 选择竞技场挑战
    /// </summary>
    private void AddrRecover()
    {
        // Builds the buy-entries prompt from the shared Shop_Refresh_Prompt prefab; its Text
        // components are used by position (0 title, 1 label, 2 cost, 3 confirm, 4 cancel), and the
        // confirm and cancel buttons are the parents of texts 3 and 4. The cost comes from the
        // go_bar_diamond variable, and text 6 shows how many resets remain.
        GameObject refreshShop = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent);
        Text[] refreshFont = refreshShop.GetComponentsInChildren<Text>();
        int cost = FontTool.tryParse(ZhLanguage.GetVariable("go_bar_diamond"));
        refreshFont[1].text = Singleton<Language>.Instance.Get("20254");
        refreshFont[2].text = cost.ToString();
        refreshFont[3].text = Singleton<Language>.Instance.Get("20027");
        refreshFont[4].text = Singleton<Language>.Instance.Get("20028");
        var tx = refreshShop.transform.GetChild(1);
        tx.GetChild(5).gameObject.SetActive(true);
        tx.GetChild(5).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20255");
        Text currLeft = tx.GetChild(6).gameObject.GetComponent<Text>();
        currLeft.gameObject.SetActive(true);
        currLeft.text = Singleton<Language>.Instance.Get("20256") + resetNum;
        refreshFont[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-350f, 120f);
        refreshFont[0].text = Singleton<Language>.Instance.Get("20150");
        tx.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-55, 125f, 0f);
        tx.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-115f, 125f, 0f);
        tx.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-19f, 125f, 0f);
        Button buy1 = refreshFont[3].transform.parent.GetComponent<Button>();
        Button buy2 = refreshFont[4].transform.parent.GetComponent<Button>();
        // Confirm is disabled when no resets remain, so only cancel can close the prompt.
        buy1.interactable = resetNum > 0;
        // The balance is checked locally before any request; both outcomes remove both listeners
        // and destroy the prompt, so one prompt sends at most one purchase request. Too little
        // balance shows error 20002 instead.
        buy1.onClick.AddListener(() =>
        {
            if (UserPlayer.Instance.Masonry >= cost)
            {
                int eventid = FontTool.tryParse(eventId);
                string eventIdjson = JsonUtility.ToJson(new EventAcrion(eventid));
                HttpPublishClient http = new HttpPublishClient(eventIdjson,
                    "buy_event_bar_num", BuySpecailCount);
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(refreshShop);
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002); ;
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(refreshShop);
            }
        });
        buy2.onClick.AddListener(() =>
        {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(refreshShop);
        });
    }
    /// <summary>
    /// Ignores failed replies; on success it lowers the local reset count by one and takes the new
    /// remaining entry count from data.event_bar_num, shown against the configured maximum, for
    /// example 1/3.
    /// </summary>
    private void BuySpecailCount(string smg, int error)
    {
        if (error != 0) return;
        resetNum--;
        barEnterNum = SimpleJSON.JSONNode.Parse(smg)[HttpKeys.Key_data][event_bar_num].AsInt;
        activeFont[5].text = string.Format(roActiveFonmtc, barEnterNum, GetIndex(event_bar_num));
    }
    /// <summary>
    /// Confirmation shown when event currency is short and the draw will be paid with the lottery
    /// version's own currency. The currency type picks the icon sprite name under
    /// UI/UIPartyMain/UITask/, with any unknown type using the same icon as diamond.
    /// </summary>
    private void LotteryActivePropmt(string value, string monNum, string lotteryType)
    {
        GameObject refreshShop = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent);
        Text[] refreshFont = refreshShop.GetComponentsInChildren<Text>();
        refreshFont[0].text = Singleton<Language>.Instance.Get("20248");
        refreshFont[1].text = Singleton<Language>.Instance.Get("20249");
        refreshFont[2].text = monNum;
        refreshFont[3].text = Singleton<Language>.Instance.Get("20027");
        refreshFont[4].text = Singleton<Language>.Instance.Get("20028");
        switch (value)
        {
            case "money_enchant": value = "5_xiaohao_2"; break;
            case "diamond": value = "4_zuanshi_1"; break;
            case "heart": value = "1_dinglan_8"; break;
            default: value = "4_zuanshi_1"; break;
        }
        refreshShop.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/" + value);
        //刷新
        Button buy1 = refreshFont[3].transform.parent.GetComponent<Button>();
        //取消
        Button buy2 = refreshFont[4].transform.parent.GetComponent<Button>();
        // Confirming sends the draw request, shows the loading overlay and destroys the prompt;
        // the balance itself is deducted later in OpenEggEftPlay.
        buy1.onClick.AddListener(() =>
        {
            //发送抽取消息
            NetLottery.Instate.SendDrawLottery(lotteryType);
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            ScoketLoad();
            Destroy(refreshShop);
        });
        buy2.onClick.AddListener(() =>
        {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(refreshShop);
        });
    }
    /// <summary>
    /// Reloads the lottery version from the event_one column on each click and records prices in
    /// the static fields. When the event price exceeds ActiveIngot, for example price 10 against a
    /// balance of 8, CostLottery checks the version's currency: enough opens the confirmation
    /// prompt, too little shows message 21033 naming the currency. Otherwise the draw is sent at
    /// once.
    /// </summary>
    private void LotteryOne()
    {
        string asseID = GetIndex(event_one);
        LotteryVersion.ReadVersion();
        _LotteryVersion = LotteryVersion.GetLotteryVersion(asseID);
        lotSingle = GetIntIndex(event_one_price);
        lotDia = _LotteryVersion.monery;
        if (lotSingle > UserPlayer.Instance.ActiveIngot)
        {
            string goods = string.Empty;
            if (CostLottery(_LotteryVersion.type, _LotteryVersion.monery, out goods))
            {
                // activeType names the price column that OpenEggEftPlay reads to deduct the cost
                // once the draw animation event arrives.
                activeType = MenuActiveUIForm.event_one_price;
                LotteryActivePropmt(_LotteryVersion.type, _LotteryVersion.monery.ToString(), "music_diamond");
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform,
                    string.Format(Singleton<Language>.Instance.Get("21033"), goods));
            }
            return;
        }
        activeType = MenuActiveUIForm.event_one_price;
        // The displayed balance is set before deduction; OpenEggEftPlay subtracts the price when
        // the draw result comes back.
        activeFont[6].text = UserPlayer.Instance.ActiveIngot.ToString();
        NetLottery.Instate.SendDrawLottery("music_diamond");
        ScoketLoad();
    }
    /// <summary>
    /// The loading overlay is created once and reused; Invoke calls DestroyInitCreat by name after
    /// 1.5 seconds, so renaming that method silently stops the overlay from hiding.
    /// </summary>
    private void ScoketLoad()
    {
        if (ActivePrompt == null)
        {
            ActivePrompt = HttpInitCreat.InitHttpInitCreat("Prefab/ScenePath/SocketLoad", transform);
        }
        ActivePrompt.SetActive(true);
        Invoke("DestroyInitCreat", 1.5f);
    }
    private void DestroyInitCreat()
    {
        if (ActivePrompt != null)
        {
            ActivePrompt.SetActive(false);
        }
    }
    /// <summary>
    /// 十连抽
    /// </summary>
    private void LotteryTen()
    {
        // Same flow as LotteryOne but using the ten-draw columns and the music_diamond_ten_times
        // draw type.
        string tenAssetId = GetIndex(event_ten);
        LotteryVersion.ReadVersion();
        _LotteryVersion = LotteryVersion.GetLotteryVersion(tenAssetId);
        lotTens = GetIntIndex(event_ten_price);
        lotTensDia = _LotteryVersion.monery;
        if (lotTens > UserPlayer.Instance.ActiveIngot)
        {
            string goods = string.Empty;
            if (CostLottery(_LotteryVersion.type, _LotteryVersion.monery, out goods))
            {
                activeType = MenuActiveUIForm.event_ten_price;
                LotteryActivePropmt(_LotteryVersion.type, _LotteryVersion.monery.ToString(), "music_diamond_ten_times");
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform,
                    string.Format(Singleton<Language>.Instance.Get("21033"), goods));
            }
            return;
        }
        activeType = MenuActiveUIForm.event_ten_price;
        activeFont[6].text = UserPlayer.Instance.ActiveIngot.ToString();
        NetLottery.Instate.SendDrawLottery("music_diamond_ten_times");
        ScoketLoad();
    }
    /// <summary>
    /// 查看活动
    /// </summary>
    void ActiveInfo()
    {
        // The first click creates the popup, binds its close button to hide rather than destroy
        // it, and lays out the full event text through NoticeView, which needs contentNotice set
        // first; later clicks only show the existing popup again.
        if (ActiveInfos == null)
        {
            ActiveInfos = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/LotteryActiveShow", transform);
            ActiveInfos.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
            {
                ActiveInfos.SetActive(false);
            });
            Transform textControl = ActiveInfos.transform.GetChild(4).GetChild(0).GetChild(0);
            contentNotice = textControl.GetChild(0).GetComponent<Text>();
            string eventBeign = GetIndex(event_text);
            if (!string.IsNullOrEmpty(eventBeign))
            {
                eventBeign = eventBeign.Replace('^', ',');
            }
            NoticeView(eventBeign);
            return;
        }
        ActiveInfos.SetActive(true);
    }
    /// <summary>
    /// 上一个模拟套装
    /// </summary>
    void ActiveSuitLast()
    {
        // Clicks within 0.6 seconds of the last successful switch are rejected with message 21034;
        // time is updated only when a suit was found, so a failed search does not start the
        // cooldown.
        if (Time.time - time < .6f)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21034"));
            return;
        }
        // Slots wrap from 1 back to 10; an empty slot moves on to the next one, and the search
        // stops after ten slots without a valid suit.
        bool ce = false;
        for (int tries = 0; tries < 10 && !ce; tries++)
        {
            currSuit--;
            currSuit = currSuit < 1 ? 10 : currSuit;
            ce = InitSuit(currSuit);
        }
        if (ce)
        {
            time = Time.time;
        }

    }
    /// <summary>
    /// 下一个模拟套装
    /// </summary>
    void ActiveSuitNext()
    {
        // Same cooldown as ActiveSuitLast, moving forward through the slots.
        if (Time.time - time < .6f)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21034"));
            return;
        }
        // Slots wrap from 10 to 1; as in ActiveSuitLast, an empty slot moves onward and the
        // search stops after ten slots without a valid suit.
        bool ce = false;
        for (int tries = 0; tries < 10 && !ce; tries++)
        {
            currSuit++;
            currSuit = currSuit > 10 ? 1 : currSuit;
            ce = InitSuit(currSuit);
        }
        if (ce)
        {
            time = Time.time;
        }

    }


    /// <summary>
    /// 获取当前活动
    /// </summary>
    void GetActive()
    {
        // Requests get_player_event_data for the current event id; GetActiveSmg handles the reply.
        int eventid = FontTool.tryParse(eventId);
        EventAcrion ev = new EventAcrion(eventid);
        Debug.Log(JsonUtility.ToJson(ev));
        HttpPublishClient http = new HttpPublishClient(JsonUtility.ToJson(ev),
            "get_player_event_data", GetActiveSmg);
    }

    void GetActiveSmg(string smg, int error)
    {
        Debug.Log("get_player_event_data　：　" + smg);
        // taskFinish is reset to three zeros before the error check, so OnClickShowQuest can index
        // it even when no task progress is sent.
        taskFinish = new int[3];
        if (error != 0)
        {
            VersionUpdata();
            return;
        }
        var data = SimpleJSON.JSONNode.Parse(smg)["data"];
        var taskData = data["task"]["current_task_info"];
        // current_task_info is keyed by task id; the first key is taken as the running task and
        // its three target counts become progress. With no keys, next_task_id is used and progress
        // stays zero.
        var taskKeys = (taskData as SimpleJSON.JSONClass).Keys();
        if (taskKeys != null && taskKeys.Length > 0)
        {
            taskId = taskKeys[0];
            taskData = taskData[taskId];
            taskFinish[0] = taskData["quest_target_num1"].AsInt;
            taskFinish[1] = taskData["quest_target_num2"].AsInt;
            taskFinish[2] = taskData["quest_target_num3"].AsInt;
        }
        else
        {
            taskId = data["task"]["next_task_id"];
        }
        // A task state of 1 blocks accepting; any other value allows it.
        isCanAccept = data["task"]["state"].AsInt == 1 ? false : true;
        // Server values overwrite the shared row so every later GetIndex call sees the server's
        // dates, prices, lottery ids and arena maximum. Each of these column names must exist in
        // pkEventKey, since the dictionary indexer throws for a missing key.
        pkEventArr[pkEventKey[event_begin]] = data["event"][event_begin];
        pkEventArr[pkEventKey[event_end]] = data["event"][event_end];
        pkEventArr[pkEventKey[event_one_price]] = data["event"][event_one_price];
        pkEventArr[pkEventKey[event_ten_price]] = data["event"][event_ten_price];
        pkEventArr[pkEventKey[event_one]] = data["event"][event_one];
        pkEventArr[pkEventKey[event_ten]] = data["event"][event_ten];
        pkEventArr[pkEventKey[event_ten_price]] = data["event"][event_ten_price];
        pkEventArr[pkEventKey[event_bar_num]] = data["event"][event_bar_num];
        // Remaining arena entries come from the player node, and reset chances from the root of
        // data.
        barEnterNum = data["player"]["remain_event_bar_num"].AsInt;
        resetNum = data["reset_chance"].AsInt;
        activeFont[5].text = string.Format(roActiveFonmtc, barEnterNum, GetIndex(event_bar_num));
        //绿币
        UserPlayer.Instance.ActiveIngot = data["money_duel"].AsInt;
        activeFont[6].text = UserPlayer.Instance.ActiveIngot.ToString();
        //任务
        taskTabl = TaskManager.Instance.TaskInf(taskId);
        // Without a task table the quest caption falls back to the generic story text.
        activeFont[3].text = taskTabl != null ? taskTabl.Name : roActiveStory;
        // A value shaped like year-month-day hour:minute:second splits on '-', ' ' and ':' into
        // six parts, of which parts 1 and 2 are month and day; GetTime supplies "00" when hour or
        // minute is missing, while month and day must be present.
        string[] dateTimeString = GetIndex(event_begin).Split(new char[] { '-', ' ', ':' });
        int dateLen = dateTimeString.Length;
        string[] dateEndString = GetIndex(event_end).Split(new char[] { '-', ' ', ':' });
        activeFont[0].text = roActiveTime +
            string.Format(roActiveFonmt, dateTimeString[1], dateTimeString[2], GetTime(dateTimeString, 3), GetTime(dateTimeString, 4))
            + "-" + string.Format(roActiveFonmt, dateEndString[1], dateEndString[2], GetTime(dateEndString, 3), GetTime(dateEndString, 4));
        activeFont[7].text = GetIndex(event_one_price);
        activeFont[8].text = GetIndex(event_ten_price);
        //分享进度
        UserPlayer.Instance.MusicAmple = data["points_music"].AsInt;
        // Share progress shows points against chargeMax and sizes the bar by their ratio, for
        // example 30 of 120 gives 0.25; a chargeMax of 0 leaves the bar empty instead of dividing
        // by zero.
        activeFont[9].text = string.Format(roActiveFonmtc, UserPlayer.Instance.MusicAmple,
            _LotteryVersion.chargeMax);
        float scroll = 0;
        if (_LotteryVersion.chargeMax != 0)
        {
            scroll = UserPlayer.Instance.MusicAmple * 1f / _LotteryVersion.chargeMax;
        }
        // GetComponentInChildren returns the first Scrollbar in this hierarchy, so the progress
        // bar must be the first one.
        gameObject.GetComponentInChildren<Scrollbar>().size = scroll;
        // Below the target the hint caption is shown, at or above it the unlock caption.
        if (UserPlayer.Instance.MusicAmple < _LotteryVersion.chargeMax)
        {
            activeFont[11].text = roActiveCloth;
        }
        else
        {
            activeFont[11].text = roActiveAplmtSucc;
        }
        //任务
        OnClickShowQuest();
    }
    /// <summary>
    /// 版本更新通知
    /// </summary>
    private void VersionUpdata()
    {
        // Builds a standalone notice from the shared prompt prefab, adding its own Canvas with
        // sorting order 700 and a GraphicRaycaster so it draws and takes clicks above the other
        // canvases. Of the first five button children only index 3 stays visible, centred, and
        // pressing it exits to the main scene.
        GameObject axss = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform);
        Canvas cand = axss.AddComponent<Canvas>();
        cand.overrideSorting = true;
        cand.sortingOrder = 700;
        axss.AddComponent<GraphicRaycaster>();
        Transform trs = axss.transform;
        trs.GetChild(0).GetChild(1).gameObject.SetActive(false);
        Text texts = trs.GetChild(0).GetChild(2).GetComponent<Text>();
        texts.text = Singleton<Language>.Instance.Get("21035");
        Transform tx = trs.GetChild(1);
        for (int i = 0; i < 5; i++)
        {
            tx.GetChild(i).gameObject.SetActive(i == 3);
        }
        Button brn = tx.GetChild(3).GetComponent<Button>();
        brn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -133, 0f);
        brn.onClick.AddListener(() =>
        {
            brn.onClick.RemoveAllListeners();
            Exit();
        });
    }
    private void GetCanTaskSmg(string smg, int error)
    {
        Debug.Log(smg);

    }

    /// <summary>
    /// Loads a sprite by the given name directly, not through a column lookup; returns null when no
    /// bundle is loaded or the load throws.
    /// </summary>
    private Sprite GetTitle(string key)
    {
        if (pkEventBundle == null)
        {
            return null;
        }
        try
        {
            return pkEventBundle.LoadAsset<Sprite>(key);
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// Unlike GetTitle, the key is a column name whose row value is the asset name; returns null
    /// when no bundle is loaded or loading throws.
    /// </summary>
    private T GetTypeT<T>(string key) where T : UnityEngine.Object
    {
        if (pkEventBundle == null)
        {
            return null;
        }
        try
        {
            return pkEventBundle.LoadAsset<T>(GetIndex(key));
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// 获取配置数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private string GetIndex(string key)
    {
        // Returns the row value at the column position from the header map, for example column
        // event_bar_num at position 7 gives pkEventArr[7]; an unknown column or a row shorter than
        // that position yields an empty string. pkEventKey must already be built by
        // pkEventBundleLoad.
        string process = string.Empty;
        int index = 0;
        if (pkEventKey.TryGetValue(key, out index)
            && pkEventArr != null && pkEventArr.Length > index)
        {
            process = pkEventArr[index];
        }
        return process;
    }
    /// <summary>
    /// Empty or non-numeric values give 0.
    /// </summary>
    private int GetIntIndex(string key)
    {
        int index = 0;
        int.TryParse(GetIndex(key), out index);
        return index;
    }
    /// <summary>
    /// Supplies "00" when the split date has no part at that index.
    /// </summary>
    private string GetTime(string[] arr, int index)
    {
        return arr != null && arr.Length > index ? arr[index] : "00";
    }

    /// <summary>
    /// Returns the part count of the suit in slot index and sets hold to its finished count; an
    /// empty or unknown slot returns 0 with hold 0.
    /// </summary>
    private int TotalSuit(int index, out int hold)
    {
        int suitID = 0;
        hold = 0;
        int.TryParse(GetIndex(event_set + index), out suitID);
        Suit initSuit;
        if (SuitModleMgr.Instance.DicSuit.TryGetValue(suitID, out initSuit))
        {
            hold = initSuit.nFinishNum;
            return initSuit.suitPartModle.Count;
        }
        return 0;
    }
    /// <summary>
    /// 渲染完成后显示
    /// </summary>
    /// <param name="trans"></param>
    private void EffectEnd(GameObject trans)
    {
        // The rendered object is moved under the parent's child 1, then the LoadWaitAnim under
        // child 5 is given the preview transform, the position (-612, 174) and this form.
        trans.transform.SetParent(transform.parent.GetChild(1));
        transform.GetChild(5).GetComponentInChildren<LoadWaitAnim>().LaodWaitRect(
            activeSuit.transform, new Vector3(-612, 174f, 0f),
             this.gameObject);
        // The rest runs as a coroutine so the effect is reparented only after one wait.
        StartCoroutine(EffectShow());
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <returns></returns>
    private IEnumerator EffectShow()
    {
        // After waiting on HttpLoop.waitFDS the effect found in InitSuit is moved under the
        // parent, and isInitCut is set, which enables InitAmple.
        yield return HttpLoop.waitFDS;
        if (EffectSuit != null)
        {
            EffectSuit.transform.SetParent(transform.parent);
        }
        isInitCut = true;
    }
    /// <summary>
    /// 模拟换装场景关闭特效渲染
    /// </summary>
    /// <param name="isActive"></param>
    public void AcriveEffect(bool isActive = false)
    {
        // Shows or hides the suit preview and its effect together, looking the effect up by name
        // if it is not cached, and sets the parent canvas sorting order to 600 when shown and 1
        // when hidden.
        Debug.Log("isActive : " + isActive);
        activeSuit.gameObject.SetActive(isActive);
        if (EffectSuit == null)
        {
            EffectSuit = GameObject.Find("EffectObj");
        }
        if (EffectSuit != null)
        {
            EffectSuit.gameObject.SetActive(isActive);
        }
        transform.parent.GetComponent<Canvas>().sortingOrder = isActive ? 600 : 1;
    }
    /// <summary>
    /// 更新绿叶更新
    /// </summary>
    /// <param name="value"></param>
    private void UpdataAmpleMusic(int value, int chance)
    {
        // Acts only when chance equals 2060012; it repeats the share display from GetActiveSmg
        // with the new value and then refreshes the suit counters.
        Debug.Log(chance);
        if (chance == 2060012)
        {
            activeFont[9].text = string.Format(roActiveFonmtc, value, _LotteryVersion.chargeMax);
            if (value < _LotteryVersion.chargeMax)
            {
                activeFont[11].text = roActiveCloth;
            }
            else
            {
                activeFont[11].text = roActiveAplmtSucc;

            }
            float scroll = 0;
            if (_LotteryVersion.chargeMax != 0)
            {
                scroll = value * 1f / _LotteryVersion.chargeMax;
            }
            gameObject.GetComponentInChildren<Scrollbar>().size = scroll;
            SuitChange();
        }
    }
    /// <summary>
    ///赚绿叶UI
    /// </summary>
    /// <param name="goodsType"></param>
    private void AmpleGoodsLottery(string goodsType)
    {
        // Hides the preview, creates the prize window once, and uses the HttpCheckClient singleton
        // or adds one to this object. The window receives the list through delNetGoodsList after
        // get_lottery_gift_list is sent for the given draw type, and is shown right away.
        Debug.Log(goodsType);
        AcriveEffect(false);
        HttpCheckClient http = HttpCheckClient.Intance;
        if (gWindowsGoods == null)
        {
            string path = "Prefab/Shop/MusicLotteryCloth";
            GameObject pathOb = HttpInitCreat.InitHttpInitCreat(path, this.transform);
            gWindowsGoods = pathOb.AddComponent<LotteryGoodsLogic>();
        }
        if (http == null)
        {
            http = gameObject.AddComponent<HttpCheckClient>();
        }
        http.delNetGoodsList = gWindowsGoods.SetLotteryGoodsList;
        gWindowsGoods.SetLotteryType(goodsType, _LotteryVersion.listId);
        DrawGoodsLottery draw = new DrawGoodsLottery(goodsType);
        string json = JsonUtility.ToJson(draw);
        http.SendMessage(json, 50, "get_lottery_gift_list", null);
        gWindowsGoods.gameObject.SetActive(true);
    }
    /// <summary>
    /// Takes the active canvases among the first four, sets the first of them to 50, sorts them by
    /// sortingOrder ascending and renumbers them from 596 upward; for example orders 50, 10 and 30
    /// become 597, 596 and 598. It needs at least four entries and at least one active.
    /// </summary>
    private void AmpleBodyShow(Canvas[] canvas)
    {
        if (canvas == null)
        {
            return;
        }
        int loop = canvas.Length;
        List<Canvas> can = new List<Canvas>();
        for (int i = 0; i < 4; i++)
        {
            Canvas ca = canvas[i];
            if (ca.gameObject.activeSelf)
            {
                can.Add(ca);
            }
        }
        loop = can.Count;
        can[0].sortingOrder = 50;
        for (int i = 0; i < loop; i++)
        {
            Canvas ca = can[i];
            for (int j = i + 1; j < loop; j++)
            {
                if (ca.sortingOrder > can[j].sortingOrder)
                {
                    ca = can[j];
                    can[j] = can[i];
                    can[i] = ca;
                }
            }
        }
        for (int i = 0; i < loop; i++)
        {
            can[i].sortingOrder = 596 + i;
        }

    }
    /// <summary>
    /// 判断货币是否足够支付抽奖
    /// </summary>
    /// <param name="value">money</param>
    /// <param name="price"></param>
    /// <returns>能否</returns>
    private bool CostLottery(string value, int price, out string type)
    {
        // Checks the balance that matches the currency type and returns its localized name through
        // type; an unknown type returns false with an empty name.
        bool can = false;
        type = string.Empty;
        switch (value)
        {
            case "money_enchant":
                if (UserPlayer.Instance.Ingot >= price) can = true;
                type = Singleton<Language>.Instance.Get("20011");
                break;
            case "diamond":
                if (UserPlayer.Instance.Masonry >= price) can = true;
                type = Singleton<Language>.Instance.Get("20010");
                break;
            case "heart":
                if (UserPlayer.Instance.Love >= price) can = true;
                type = Singleton<Language>.Instance.Get("20013");
                break;
            default: break;
        }
        return can;
    }
    /// <summary>
    /// 抽奖动画
    /// </summary>
    private void OpenEggEftPlay(int value)
    {
        // A value of 10 fires the ten-draw animation through the InitCreat event. The cost is then
        // deducted locally: if the recorded event price exceeds ActiveIngot, the lottery version's
        // own currency is charged, otherwise ActiveIngot is. Any exception is caught and only
        // logged.
        try
        {
            if (value == 10)
            {
                Singleton<EventDispatch>.Instance.TriggerEvent<LoadEnumPath, Transform, string, Vector3>(
                    "InitCreat", LoadEnumPath.Shop, transform, HandlerID.Ha_LotteryAnim, Vector3.zero);
            }
            if (_LotteryVersion != null)
            {
                // activeType names the price column chosen by the last LotteryOne or LotteryTen
                // call.
                int cost = GetIntIndex(activeType);
                if (cost > UserPlayer.Instance.ActiveIngot)
                {
                    switch (_LotteryVersion.type)
                    {
                        case "money_enchant":
                            if (UserPlayer.Instance.Ingot - _LotteryVersion.monery > 0)
                            {
                                UserPlayer.Instance.Ingot -= _LotteryVersion.monery;
                            }
                            break;
                        case "diamond":
                            if (UserPlayer.Instance.Masonry - _LotteryVersion.monery > 0)
                            {
                                UserPlayer.Instance.Masonry -= _LotteryVersion.monery;
                            }
                            break;
                        case "heart":
                            if (UserPlayer.Instance.Love - _LotteryVersion.monery > 0)
                            {
                                UserPlayer.Instance.Love -= _LotteryVersion.monery;
                            }
                            break;
                        default: break;
                    }
                }
                else if (UserPlayer.Instance.ActiveIngot - cost > 0)
                {
                    UserPlayer.Instance.ActiveIngot -= cost;
                }
                // Redraws the share progress from the UserPlayer value, the same way GetActiveSmg
                // does.
                activeFont[9].text = string.Format(roActiveFonmtc, UserPlayer.Instance.MusicAmple,
                   _LotteryVersion.chargeMax);
                float scroll = 0;
                if (_LotteryVersion.chargeMax != 0)
                {
                    scroll = UserPlayer.Instance.MusicAmple * 1f / _LotteryVersion.chargeMax;
                }
                gameObject.GetComponentInChildren<Scrollbar>().size = scroll;
            }
        }
        catch
        {
            Debug.Log("InitCreat Init Fail");
        }
    }
    /// <summary>
    /// 变化
    /// </summary>
    /// <param name="type"></param>
    private void ActiveChange(string type)
    {
        // Only ActiveIngot and Masonry changes update a text; other property names are ignored.
        if (type == "ActiveIngot")
        {
            activeFont[6].text = UserPlayer.Instance.ActiveIngot.ToString();
        }
        else if (type == "Masonry")
        {
            activeFont[12].text = UserPlayer.Instance.Masonry.ToString();
        }
    }
    #region 初始任务
    /// <summary>
    /// 接受任务
    /// </summary>
    public void OnclickAccpet()
    {
        // Does nothing once accepting is blocked; if UserPlayer refuses the task id, message 21036
        // is shown on the parent. Otherwise the task's receive dialogue plays and a new
        // TaskAccpetFrame sends the accept request.
        if (!isCanAccept)
        {
            return;
        }
        if (!UserPlayer.Instance.AddTaskList(taskId))
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21036"));
            return;
        }
        taskTabl = TaskManager.Instance.TaskInf(taskId);
        if (taskTabl != null)
        {
            //播放对白奖励
            if (dialogTrees == null)
            {
                //创建弹窗
                string path = "Prefab/MainMenu/Dialogs_Task_Plane";
                GameObject pathOb = HttpInitCreat.InitHttpInitCreat(path, transform);
                // The dialog prefab is instantiated once and then reached through
                // PartyTaskDialog.Instance; later accepts only reactivate it.
                dialogTrees = PartyTaskDialog.Instance;
            }
            else
            {
                dialogTrees.gameObject.SetActive(true);
            }
            //回调播放对白吻合事件
            dialogTrees.PartyTaskDialogEvent += OnFinish;
            dialogTrees.Windows_Action(taskTabl.ReceiveTalkId, null, false, false, false);//播放对白
            // A new TaskAccpetFrame component is added on every accept; OnFinish uses the latest
            // one to show the reward.
            taskAccpet = gameObject.AddComponent<TaskAccpetFrame>();
            taskAccpet.Send(taskId);//发送接取任务网络包
        }
    }
    /// <summary>
    /// 显示任务详情
    /// </summary>
    void OnClickShowQuest()
    {
        // Fills the task panel under child 4 from taskTabl. Each of the three conditions with
        // non-empty text adds a line of text, done count and needed count, for example "text:
        // 2/5".
        if (taskTabl == null)
        {
            return;
        }
        Transform rectQuest = transform.GetChild(4);
        TaskDetails taskDeil = rectQuest.GetComponent<TaskDetails>();
        taskDeil.taskTit.text = taskTabl.Name + "\n" + Singleton<Language>.Instance.Get("21037");
        taskDeil.taskInf.text = Singleton<Language>.Instance.Get("21038") + "\n" + taskTabl.Describe;
        taskDeil.taskPro.text = Singleton<Language>.Instance.Get("21039") + "\n" + taskTabl.Prompt;
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < 3; i++)
        {
            string conditionText = taskTabl.conditionArray[i].conditionTex;
            if (string.IsNullOrEmpty(conditionText)) continue;
            string conditionNum = taskTabl.conditionArray[i].conditionNum;
            str.Append(conditionText + ": " + taskFinish[i] + "/" + conditionNum + "\n");
        }
        //任务条件
        taskDeil.taskCdt.text = str.ToString().Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace('^', ',');
        taskDeil.AcceptDelTask();
        // These objects are found by name anywhere in the scene, so any other active object with
        // the same name would be toggled instead.
        GameObject in1 = GameObject.Find("Task_Check");
        if (in1 != null)
        {
            in1.SetActive(false);
        }
        in1 = GameObject.Find("Task_Finish");
        if (in1 != null)
        {
            in1.SetActive(true);
        }
        // When accepting is allowed the two buttons sit side by side: finish hides the panel and
        // accepts, review only hides it. Otherwise finish becomes a single close button.
        if (isCanAccept)
        {
            Debug.Log(11111111111);
            taskDeil.taskFinish.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200f, -550f, 0f);
            taskDeil.taskReview.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200f, -550f, 0f);
            //绑定
            taskDeil.taskFinish.onClick.AddListener(() =>
            {
                taskDeil.gameObject.SetActive(false);
                OnclickAccpet();
            });
            taskDeil.taskReview.gameObject.SetActive(true);
            taskDeil.taskReview.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21040");
            taskDeil.taskReview.onClick.AddListener(() =>
            {
                taskDeil.gameObject.SetActive(false);
            });
        }
        else
        {
            Debug.Log(2222222222);
            taskDeil.taskFinish.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21040");
            taskDeil.taskFinish.onClick.RemoveAllListeners();
            taskDeil.taskFinish.onClick.AddListener(() =>
            {
                taskDeil.gameObject.SetActive(false);
            });
        }
        // Rewards are laid out before the task image is repositioned.
        RewardTable(taskTabl, taskDeil);
        taskDeil.taskImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-370f, -10f);
    }
    /// <summary>
    /// 显示任务奖励
    /// </summary>
    void RewardTable(TaskTable taskTabl, TaskDetails taskDeil)
    {
        // Hides the three reward slots, then walks the first three rewards and fills slots in
        // order; count advances only when a slot is filled, so a reward that is skipped leaves the
        // unused slots at the end. For example, rewards of an unknown type, coin and diamond fill
        // slots 0 and 1. RewardArray needs at least three entries.
        int taskTableExp = 0;
        int.TryParse(taskTabl.Exp, out taskTableExp);
        taskDeil.taskExp.text = Singleton<Language>.Instance.Get("21041") + taskTableExp.ToString();
        int count = 0;
        RewardTask[] tList = taskTabl.RewardArray;
        //隐藏菜单
        for (int i = 0; i < 3; i++)
        {
            taskDeil.reward[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            RewardTask rw = tList[i];
            switch (rw.Rewardtype)
            {
                case "coin":
                    {
                        string bag = Singleton<Language>.Instance.Get("20009");
                        taskDeil.reward[count].RawardItem("4_jinbi_1", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "diamond":
                    {
                        string bag = Singleton<Language>.Instance.Get("20010");
                        taskDeil.reward[count].RawardItem("4_zuanshi_1", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "heart":
                    {
                        string bag = Singleton<Language>.Instance.Get("21001");
                        taskDeil.reward[count].RawardItem("1_huobi_6", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "power":
                    {
                        string bag = Singleton<Language>.Instance.Get("20012");
                        taskDeil.reward[count].RawardItem("4_tili_1", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "money_enchant":
                    {
                        string bag = Singleton<Language>.Instance.Get("20011");
                        taskDeil.reward[count].RawardItem("1_huobi_5", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "money_battle":
                case "money_duel":
                    {
                        string bag = Singleton<Language>.Instance.Get("20251");
                        taskDeil.reward[count].RawardItem("1_huobi_4", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "money_competition":
                    {
                        string bag = Singleton<Language>.Instance.Get("21426");
                        taskDeil.reward[count].RawardItem("1_huobi_7", bag, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "cloth":
                    {//服饰
                        // A cloth id with no model throws inside the try and is caught, so that
                        // reward is skipped without filling a slot.
                        int index = 0;
                        int.TryParse(rw.rewardId, out index);
                        try
                        {
                            ClothModle cloModle = ClothModleMgr.Instance.ClothIdToClothModleGet(index);
                            taskDeil.reward[count].RawardItem("10_daoju_1", cloModle.CCDname,
                                rw.RewardNum, true);
                            taskDeil.reward[count].gameObject.SetActive(true);
                            count++;
                        }
                        catch
                        {

                        }
                        break;
                    }
                case "material":
                    {//物质
                        int index = 0;
                        int.TryParse(rw.rewardId, out index);
                        Materia bai = MateriaStream.Instance.GetMateria(index);
                        taskDeil.reward[count].RawardItem("10_daoju_1", bai.MateriaName, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "set":
                    {//服装套
                        int index = 0;
                        int.TryParse(rw.rewardId, out index);
                        Suit baj = null;
                        if (SuitModleMgr.Instance.DicSuit.TryGetValue(index, out baj))
                        {
                            taskDeil.reward[count].RawardItem("10_daoju_1", baj.name, rw.RewardNum, false);
                            taskDeil.reward[count].gameObject.SetActive(true);
                            count++;
                        }
                        break;
                    }
                case "blueprint":
                    {//蓝图
                        int index = 0;
                        int.TryParse(rw.rewardId, out index);
                        // Ids above 6000000 are first converted through ClothDesignMgr before the
                        // cloth model lookup.
                        if (index > 6000000)
                        {
                            index = ClothDesignMgr.Instance.BuleIDDesignGet(index);
                        }

                        ClothModle baa = ClothModleMgr.Instance.ClothIdToClothModleGet(index);
                        taskDeil.reward[count].RawardItem("10_daoju_1", baa.CCDname + Singleton<Language>.Instance.Get("21000"), rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "info":
                case "intelligence":
                    {//原画
                        PartyMainGen baz = SendMessageGen.CheckGen(rw.rewardId);
                        taskDeil.reward[count].RawardItem("10_daoju_1", baz.GenName, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "ticket":
                    {//车票
                        int index = 0;
                        int.TryParse(rw.rewardId, out index);
                        Ticket tic = Tickets.GetTicketToID(index);
                        if (tic != null)
                        {
                            taskDeil.reward[count].RawardItem("10_daoju_1", tic.Name, rw.RewardNum, false);
                            taskDeil.reward[count].gameObject.SetActive(true);
                            count++;
                        }
                        break;
                    }
                case "npc_favor":
                    {
                        // Falls back to the generic label when the reward's NPC id has no model.
                        string kuan = Singleton<Language>.Instance.Get("21042");
                        NpcModle npc = NpcModleMgr.Instance.GetNpcModle(rw.rewardId);
                        if (npc != null)
                        {
                            kuan = npc.npc_familyname + Singleton<Language>.Instance.Get("21043");
                        }
                        taskDeil.reward[count].RawardItem("2_kuang_14", kuan, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "npc_favor_lv":
                    {
                        string kuan = Singleton<Language>.Instance.Get("21042");
                        NpcModle npc = NpcModleMgr.Instance.GetNpcModle(rw.rewardId);
                        if (npc != null)
                        {
                            kuan = npc.npc_familyname + Singleton<Language>.Instance.Get("21044");
                        }
                        taskDeil.reward[count].RawardItem("2_kuang_14", kuan, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "lottery_points_heart":
                    {
                        string type = Singleton<Language>.Instance.Get("21423");
                        taskDeil.reward[count].RawardItem("1_huobi_10", type, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "lottery_points_diamond":
                    {
                        string type = Singleton<Language>.Instance.Get("21424");
                        taskDeil.reward[count].RawardItem("1_huobi_9", type, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
                case "lottery_points_activity":
                    {
                        string type = Singleton<Language>.Instance.Get("21425");
                        taskDeil.reward[count].RawardItem("1_huobi_8", type, rw.RewardNum, false);
                        taskDeil.reward[count].gameObject.SetActive(true);
                        count++;
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Runs when the accept dialogue ends: shows the reward through the latest TaskAccpetFrame and
    /// unsubscribes so the handler fires once per accept.
    /// </summary>
    void OnFinish()
    {
        if (dialogTrees != null)
        {
            if (taskAccpet != null)
            {
                taskAccpet.ShowFrontReward();
            }
            dialogTrees.PartyTaskDialogEvent -= OnFinish;
        }
    }
    /// <summary>
    /// Switches the task panel to the accepted state: accepting is blocked, earlier listeners are
    /// removed, and a single centred button only closes the panel.
    /// </summary>
    public void SetAciveQuset()
    {
        Debug.Log(33333333333333);
        isCanAccept = false;
        Transform rectQuest = transform.GetChild(4);
        TaskDetails taskDeil = rectQuest.GetComponent<TaskDetails>();
        taskDeil.RemoveOncClickListeners();
        taskDeil.NorActive();
        taskDeil.taskFinish.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21040");
        taskDeil.taskFinish.gameObject.SetActive(true);
        taskDeil.taskFinish.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -550f, 0f);
        taskDeil.taskFinish.onClick.AddListener(() =>
        {
            taskDeil.gameObject.SetActive(false);
        });
    }
    #endregion

    /// <summary>
    /// Sums glyph advance widths at font size 35 using the notice text's font, after requesting
    /// those characters so their metrics exist; contentNotice must already be set.
    /// </summary>
    private float GetWidthContent(string content)
    {
        int size = 35;
        Font font = contentNotice.font;
        font.RequestCharactersInTexture(content, size, FontStyle.Normal);
        CharacterInfo characterInfo;
        float width = 0;
        for (int i = 0, lenght = content.Length; i < lenght; i++)
        {
            font.GetCharacterInfo(content[i], out characterInfo, size);
            width += characterInfo.advance;
        }
        return width;
    }
    /// <summary>
    /// Literal \n sequences mark line breaks, and segments equal to "\r" are skipped. Each segment
    /// adds 40 px plus 40 px for every full 728 px of its measured width, with the width rounded up
    /// first; the total is scaled by 1.05 plus 1, then set as the height of the text and its
    /// parent, both 728 wide.
    /// </summary>
    private void NoticeView(string smgs)
    {
        smgs = smgs.Replace("\\n", "#");
        string[] contMsg = smgs.Split('#');
        StringBuilder content = new StringBuilder();
        int step = 0;
        for (int i = 0; i < contMsg.Length; i++)
        {
            string child = contMsg[i];
            if (contMsg[i] == "\r") continue;
            step += 40;
            float width = GetWidthContent(child);
            // A fractional width is rounded up, so a width of 1500.3 counts as 1501, giving 1501 /
            // 728 = 2 extra lines and 40 + 80 = 120 px for that segment.
            if (width > (int)width)
            {
                step += (((int)width) + 1) / 728 * 40;
            }
            else
            {
                step += ((int)width) / 728 * 40;
            }
            content.Append(child + "\n");
        }
        contentNotice.text = content.ToString();
        step = (int)(step * 1.05f + 1);//处理换行误差
        contentNotice.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(728, step);
        contentNotice.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(728, step);
    }
    /// <summary>
    /// Request body for event calls; JsonUtility serializes the public event_id field, which the
    /// constructor fills before calling Set from the base type.
    /// </summary>
    [System.Serializable]
    public class EventAcrion : Game.Sockets.SerializeMode
    {
        public int event_id;
        public EventAcrion(int eventid)
        {
            event_id = eventid;
            Set();
        }
    }
}
