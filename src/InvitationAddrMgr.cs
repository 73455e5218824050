/*
 * Holds the six special locations and the screen that lists and enters them. Each SpecialDance
 * subclass keeps its dances, task names by chapter id, the count the server allows and the
 * purchases left. SpecialDanceMgr keeps one instance per type in a static dictionary that Creat
 * must build before anything else uses it. On Start, InvitationAddrMgr clears every location and
 * asks the server for the chapter list. Its callback AddrRevierMgs fills the registry, fires
 * SpecialAddr and only then listens for SpecialAddrSel. Selecting a location opens the detail
 * panel, and SpecialAddrGoto either builds jump buttons or enters a dance straight away.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using Game;
using Game.ModleMate;
using Game.Tool;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 特殊副本接口 目前6中
/// </summary>
public class SpecialDance
{
    /// <summary>
    /// The public constructor loads no JSON; arena and church use it and set their texts
    /// themselves.
    /// </summary>
    public SpecialDance() { mDicTaskDance = new Dictionary<int, string>(); lisDance = new List<Dance>(); }
    /// <summary>
    /// 任务列表 方便查询 一个只有一个任务 key：chapterId value:taskname
    /// </summary>
    protected Dictionary<int, string> mDicTaskDance;
    protected List<Dance> lisDance;
    /// <summary>
    /// Raw count set by the server. MaxNum reads it but hides it behind an empty dance list.
    /// </summary>
    protected int mMaxNum;
    protected string addrName;
    public string mInfo;
    public string mFunc;
    public string mPath;
    /// <summary>
    /// Purchases still allowed, set from reset_chance in the list reply and decremented by
    /// InvitationAddrInfo when buying.
    /// </summary>
    public int BuyCount;

    /// <summary>
    /// 初始化文本配置
    /// </summary>
    protected SpecialDance(eSpecialDance path)
    {
        mDicTaskDance = new Dictionary<int, string>(); lisDance = new List<Dance>();
        // The file name is the enum member's name plus ".json". The first try uses the versioned
        // path.
        string url = StreamTool.VersiomPathWWW(path + ".json", "/AbundleCjson/JsonAddr/");
        // Waits for the request by spinning, so the constructor blocks until the file is read.
        WWW txt_www = new WWW(url);
        while (!txt_www.isDone) ;
        // On an error, the code disposes the first request and retries the same file under the
        // streaming assets path.
        if (!string.IsNullOrEmpty(txt_www.error))
        {
            txt_www.Dispose();
            url = StreamTool.StreamingPathWWW() + "/AbundleCjson/JsonAddr/" + path + ".json";
            txt_www = new WWW(url);
            while (!txt_www.isDone);
        }
        string text = txt_www.text;
        Debug.Log(url);
        JSONNode jsonMode = JSONNode.Parse(text);
        // Only the data object's addrName, mInfo and mFunc are read; mPath is set by each
        // subclass.
        addrName = jsonMode[HttpKeys.Key_data]["addrName"];
        mInfo = jsonMode[HttpKeys.Key_data]["mInfo"];
        mFunc = jsonMode[HttpKeys.Key_data]["mFunc"];
    }

    /// <summary>
    /// 有任务的数量
    /// </summary>
    public int IsTask
    {
        // Counts the dances that currently have a task name, not a true/false flag.
        get { return mDicTaskDance.Count; }
    }
    /// <summary>
    /// 副本最大数量
    /// </summary>
    public int MaxNum
    {
        // Reports 0 whenever the dance list exists but is empty, whatever the server count says.
        // For example, mMaxNum 3 with no dances reads as 0.
        get { return lisDance != null && lisDance.Count == 0 ? 0 : mMaxNum; }
        set { mMaxNum = value; }
    }

    /// <summary>
    /// 能打的副本集合
    /// </summary>
    public List<Dance> ListDance
    {
        get { return lisDance; }
    }

    /// <summary>
    /// 副本介绍的名称
    /// </summary>
    public string AddrName
    {
        get { return addrName; }
    }

    /// <summary>
    /// 判断功能是否开启
    /// </summary>
    public bool isOpen
    {
        get
        {
            // False only when the list exists and is empty; any dance makes the location count as
            // open.
            return lisDance != null && lisDance.Count == 0 ? false : true;
        }
    }

    /// <summary>
    /// 检擦更新List有没有当前ID
    /// </summary>
    /// <param name="danceId"></param>
    /// <returns></returns>
    bool IsContainsKey(string danceId)
    {
        // Linear scan that compares Id strings exactly.
        for (int i = 0, count = lisDance.Count; i < count; i++)
        {
            if (lisDance[i].Id == danceId)
            {
                return true;
            }
        }
        return false;
    }

    #region 委托可用

    /// <summary>
    /// 添加副本 没有插入 有更新
    /// </summary>
    /// <param name="mDance"></param>
    protected void AddSpecialDance(Dance mDance)
    {
        int chapterid = 0;
        // A non-numeric Id leaves chapterid at 0, so the task lookup uses chapter 0.
        int.TryParse(mDance.Id, out chapterid);
        string name = Singleton<TaskManager>.Instance.TaskSpecialDanceName(chapterid);
        if (!string.IsNullOrEmpty(name))
        {
            // Removing before Add replaces an old name, since Add throws on a duplicate key.
            if (mDicTaskDance.ContainsKey(chapterid))
            {
                mDicTaskDance.Remove(chapterid);
            }
            mDicTaskDance.Add(chapterid, name);
        }

        // A dance whose Id is already listed is not added again, and the earlier object stays in
        // the list.
        if (!IsContainsKey(mDance.Id))
        {
            lisDance.Add(mDance);
        }
    }

    /// <summary>
    /// 返回副本任务名称
    /// </summary>
    /// <param name="danceId"></param>
    /// <returns></returns>
    public string SpecialTaskName(string danceId)
    {
        int chapterid = 0;
        int.TryParse(danceId, out chapterid);
        string name = string.Empty;
        // TryGetValue leaves name null when the chapter has no task, so callers test with
        // IsNullOrEmpty.
        mDicTaskDance.TryGetValue(chapterid, out name);
        return name;
    }
    #endregion
}

/// <summary>
/// 贫民
/// </summary>
public class SpecialSlum : SpecialDance, ISpecialDance
{
    public SpecialSlum() : base(eSpecialDance.eSlum)
    {
        mPath = "UI/UIInvitation/Addr/4_fugaitu_2";
    }
    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        Debug.Log("贫民窟" + num);
        mMaxNum = num;
    }
    /// <summary>
    /// Clears dances, task names and the count; BuyCount keeps its value until the next list reply.
    /// </summary>
    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}

/// <summary>
/// 女仆咖啡厅
/// </summary>
public class SpecialMaid : SpecialDance, ISpecialDance
{
    public SpecialMaid() : base(eSpecialDance.eMaid)
    { mPath = "UI/UIInvitation/Addr/4_fugaitu_3"; }
    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        mMaxNum = num;
    }
    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}

/// <summary>
/// 竞技场
/// </summary>
public class SpecialArena : SpecialDance, ISpecialDance
{
    /// <summary>
    /// Uses the text-less base constructor and the shared language entry 21291 for its name; mPath
    /// is never set.
    /// </summary>
    public SpecialArena()
    { addrName = Singleton<Language>.Instance.Get("21291"); mInfo = string.Empty; mFunc = string.Empty; }
    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        mMaxNum = num;
    }
    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}
/// <summary>
/// 地下酒馆
/// </summary>
public class SpecialBar : SpecialDance, ISpecialDance
{
    public SpecialBar() : base(eSpecialDance.eBar)
    {
        mPath = "UI/UIInvitation/Addr/4_fugaitu_4";
    }

    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        mMaxNum = num;
    }
    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}
/// <summary>
/// 奉先教堂
/// </summary>
public class SpecialChurch : SpecialDance, ISpecialDance
{
    /// <summary>
    /// Same setup as the arena: language entry 21291 and empty info and function texts.
    /// </summary>
    public SpecialChurch()
    {
        addrName = Singleton<Language>.Instance.Get("21291"); mInfo = string.Empty; mFunc = string.Empty;
    }

    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        mMaxNum = num;
    }
    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}
/// <summary>
/// 疾风塔
/// </summary>
public class SpecialTower : SpecialDance, ISpecialDance
{
    public SpecialTower() : base(eSpecialDance.eTower)
    {
        mPath = "UI/UIInvitation/Addr/4_fugaitu_1";
    }

    public void AddSpecialDance(Dance mDance)
    {
        base.AddSpecialDance(mDance);
    }
    public void SpecialMaxNum(int num)
    {
        mMaxNum = num;
    }

    public void Crear()
    {
        lisDance.Clear();
        mDicTaskDance.Clear();
        mMaxNum = 0;
    }
}

/// <summary>
/// 特殊副本管理
/// </summary>
public class SpecialDanceMgr
{

    /// <summary>
    /// Not read anywhere in this file.
    /// </summary>
    static bool isSpecial = false;
    /// <summary>
    /// Maps the server's type strings to registry entries. An unknown string returns null, and so
    /// does a type missing from the dictionary.
    /// </summary>
    static ISpecialDance SpecialDanceGet(string type)
    {
        ISpecialDance mSpe = null;
        switch (type)
        {
            case "slum":
                mSpe = Get(eSpecialDance.eSlum);
                break;
            case "maid":
                mSpe = Get(eSpecialDance.eMaid);
                break;
            case "bar":
                mSpe = Get(eSpecialDance.eBar);
                break;
            case "church":
                mSpe = Get(eSpecialDance.eChurch);
                break;
            case "tower":
                mSpe = Get(eSpecialDance.eTower);
                break;
            case "arena":
                mSpe = Get(eSpecialDance.eArena);
                break;
            default:
                break;
        }
        return mSpe;
    }

    /// <summary>
    /// 返回特殊副本接口
    /// </summary>
    /// <param name="eSpecial"></param>
    public static ISpecialDance Get(eSpecialDance eSpecial)
    {
        ISpecialDance mOut = null;
        // Returns null for an unregistered type. It relies on Creat having built the dictionary.
        mDicSpecialDance.TryGetValue(eSpecial, out mOut);
        return mOut;
    }

    static Dictionary<eSpecialDance, ISpecialDance> mDicSpecialDance = null;
    /// <summary>
    /// 创建
    /// </summary>
    public static void Creat()
    {
        // Builds a fresh dictionary each call, and the four JSON-backed constructors read their
        // files again.
        mDicSpecialDance = new Dictionary<eSpecialDance, ISpecialDance>();
        SpecialSlum mSlum = new SpecialSlum();
        SpecialMaid mMaid = new SpecialMaid();
        SpecialArena mArenic = new SpecialArena();
        SpecialBar mBar = new SpecialBar();
        SpecialChurch mChurch = new SpecialChurch();
        SpecialTower mTower = new SpecialTower();
        mDicSpecialDance.Add(eSpecialDance.eSlum, mSlum);
        mDicSpecialDance.Add(eSpecialDance.eMaid, mMaid);
        mDicSpecialDance.Add(eSpecialDance.eArena, mArenic);
        mDicSpecialDance.Add(eSpecialDance.eBar, mBar);
        mDicSpecialDance.Add(eSpecialDance.eChurch, mChurch);
        mDicSpecialDance.Add(eSpecialDance.eTower, mTower);
    }

    public static void CrearSpecialDance()
    {
        // The indexer needs all six keys present, so Creat must have run first.
        mDicSpecialDance[eSpecialDance.eSlum].Crear();
        mDicSpecialDance[eSpecialDance.eMaid].Crear();
        mDicSpecialDance[eSpecialDance.eArena].Crear();
        mDicSpecialDance[eSpecialDance.eBar].Crear();
        mDicSpecialDance[eSpecialDance.eChurch].Crear();
        mDicSpecialDance[eSpecialDance.eTower].Crear();
    }

    /// <summary>
    /// 添加更新
    /// </summary>
    /// <param name="mDance"></param>
    public static void AddSpecialDance(Dance mDance)
    {
        // mDance.Type is read before the null test below, so a null dance fails here rather than
        // being skipped.
        string type = mDance.Type;
        ISpecialDance mSpe = SpecialDanceGet(type);
        if (mSpe != null && mDance != null)
        {
            mSpe.AddSpecialDance(mDance);
        }
    }
    /// <summary>
    /// 主要副本数量更新
    /// </summary>
    /// <param name="eSpecial"></param>
    /// <param name="num"></param>
    public static void SpecialMaxNum(eSpecialDance eSpecial, int num)
    {
        ISpecialDance m_ISpecial = Get(eSpecial);
        if (m_ISpecial != null)
        {
            m_ISpecial.SpecialMaxNum(num);
        }
    }

    /// <summary>
    /// 设置购买次数
    /// </summary>
    /// <param name="speType"></param>
    /// <param name="num"></param>
    public static void SetBuyCount(string speType, int num)
    {
        // The cast succeeds because every registered type derives from SpecialDance; an unknown
        // string gives null and is ignored.
        SpecialDance special = (SpecialDance)SpecialDanceGet(speType);
        if (special != null)
        {
            special.BuyCount = num;
        }
    }
}

/// <summary>
/// 特殊副本管理器
/// </summary>
public class InvitationAddrMgr : MonoBehaviour
{
    /// <summary>
    /// Network client whose delNetGoodsList callback receives the chapter list reply.
    /// </summary>
    HttpCheckClient mHttpClick;

    GameObject mSpecailInfoGame;
    GameObject mSpecailGoGame;
    /// <summary>
    /// Container for the jump buttons built in SpecialAddrGoto. It is hidden when no dance can be
    /// entered.
    /// </summary>
    GameObject mSpecailJump;

    /// <summary>
    /// Location most recently chosen through SpecialAddrSel, read by SpecialAddrGoto and
    /// OnClickEnter.
    /// </summary>
    SpecialDance mSpecialDance;

    [SerializeField]
    Button[] btngroup;

    void Start()
    {
        HttpLoop.Instance.SetCamera(1);
        // Empties all six locations so the reply repopulates them from scratch.
        SpecialDanceMgr.CrearSpecialDance();
        mSpecailJump = transform.GetChild(2).gameObject;
        mHttpClick = HttpCheckClient.Intance;
        // Reuses the shared client when one exists and otherwise adds one to this object.
        if (mHttpClick == null)
        {
            mHttpClick = this.gameObject.AddComponent<HttpCheckClient>();
        }
        SerializeMode mSerializeMode = new SerializeMode();
        // The callback is set before sending so the reply is routed to AddrRevierMgs.
        mHttpClick.delNetGoodsList = AddrRevierMgs;
        mSerializeMode.Set();

        mHttpClick.SendMessage(JsonUtility.ToJson(mSerializeMode), 65, "get_special_chapter_list", null);

        // Fired by the detail panel's enter button; from then on, this object decides how the
        // player enters.
        Singleton<EventDispatch>.Instance.AddEvent("SpecialAddrGoto", SpecialAddrGoto);
        EffectCloth.ClearEffect();
    }

    void OnDestroy()
    {
        // SpecialAddrSel is only registered once a reply arrives. Swallowing exceptions keeps
        // teardown going if a removal throws.
        try
        {
            Singleton<EventDispatch>.Instance.RemoveEvent("SpecialAddrGoto", SpecialAddrGoto);
            Singleton<EventDispatch>.Instance.RemoveEvent<eSpecialDance>("SpecialAddrSel", SpecialAddrSel);
        }
        catch
        {
        }
    }

    void OnClickEnter(string danceId, bool isTask)
    {
        Dance mDance = null;
        // A task button passes its own dance id. Otherwise the loop keeps the last listed dance
        // that has no task name, or none if every dance has a task.
        if (isTask)
        {
            mDance = (Dance)Singleton<DanceMgr>.Instance.DanceTypeGet(danceId);
        }
        else
        {
            List<Dance> list = mSpecialDance.ListDance;

            for (int i = 0, count = list.Count; i < count; i++)
            {
                string danceId1 = list[i].Id;
                string name = mSpecialDance.SpecialTaskName(list[i].Id);
                if (string.IsNullOrEmpty(name))
                {
                    mDance = (Dance)Singleton<DanceMgr>.Instance.DanceTypeGet(danceId1);
                }
            }
        }

        
        // Nothing to enter: the jump list is hidden and no scene loads.
        if (mDance == null)
        {
            mSpecailJump.SetActive(false);
            return;
        }
        PartModleData.instance.plane = PanelEnum.DressEnum;
        // The chosen dance and its background go out through SetCurDance before the GameCloth
        // scene loads.
        Singleton<EventDispatch>.Instance.TriggerEvent<Dance, string>("SetCurDance", mDance, mDance.BG);

        GameStartLogic.Instance.LoadScence("GameCloth");
        GameStartLogic.Instance.loadOverDo();
    }
    void SpecialAddrGoto()
    {
        string name = string.Empty;
        GameObject gameObj = null;
        Vector3 pos = new Vector3(-6, 28, 0);
        int num = mSpecialDance.IsTask;
        List<Dance> list = mSpecialDance.ListDance;
        // A location with no dances shows message 21292.
        if (list.Count == 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21292"));
            return;
        }

        if (num > 0)
        {
            
            // Integer division centres the column. For example, 3 task dances give (3+1)/2*172 =
            // 344, so the first button sits at y 372 and each later one 172 lower.
            pos.y += (num + 1) / 2 * 172;

            mSpecailJump.SetActive(true);
            for (int i = 0, count = list.Count; i < count; i++)
            {
                string danceId = list[i].Id;
                name = mSpecialDance.SpecialTaskName(list[i].Id);
                if (!string.IsNullOrEmpty(name))
                {
                    gameObj = HttpInitCreat.InitHttpInitCreat("Prefab/Invitation/GameDanceJump", transform, pos, 0);
                    pos.y -= 172;
                    gameObj.GetComponent<InvitationAddrJump>().SetInfoShow(
                        Singleton<Language>.Instance.Get("21293") + name + Singleton<Language>.Instance.Get("21294"), true);
                    Button btn = gameObj.GetComponent<Button>();
                    // Each button removes its own listener after the first click so it fires only
                    // once.
                    btn.onClick.AddListener(() =>
                    {
                        OnClickEnter(danceId, true);
                        btn.onClick.RemoveAllListeners();
                    });
                }
            }
            // The general entry appears only while the count exceeds the number of dances minus
            // one. For example, MaxNum 3 with 3 dances gives 3-2 = 1, so it is shown; MaxNum 2
            // gives 0, so it is not.
            if (mSpecialDance.MaxNum - (list.Count - 1) > 0)
            {
                gameObj = HttpInitCreat.InitHttpInitCreat("Prefab/Invitation/GameDanceJump", transform, pos, 0);
                gameObj.GetComponent<InvitationAddrJump>().SetInfoShow(
                    Singleton<Language>.Instance.Get("21295") + mSpecialDance.AddrName + Singleton<Language>.Instance.Get("21296"), false);
                Button btn = gameObj.GetComponent<Button>();
                btn.onClick.AddListener(() =>
                {
                    OnClickEnter(string.Empty, false);
                    btn.onClick.RemoveAllListeners();
                });
            }
        }
        else
        {
            // Without any tasks, the player goes straight to the last non-task dance.
            OnClickEnter(string.Empty, false);
        }
    }

    void SpecialAddrSel(eSpecialDance eSpecial)
    {
        mSpecialDance = (SpecialDance)SpecialDanceMgr.Get(eSpecial);
        // The detail panel is created once and reactivated for later selections.
        if (mSpecailInfoGame == null)
        {
            mSpecailInfoGame = HttpInitCreat.InitHttpInitCreat("Prefab/Invitation/GmaeDanceAddr", transform, Vector3.zero, 0);
        }
        else
        {
            mSpecailInfoGame.SetActive(true);
        }
        mSpecailInfoGame.GetComponent<InvitationAddrInfo>().SpecialAddrShow(mSpecialDance, eSpecial);
    }

    void AddrRevierMgs(string content)
    {
       
        // Re-enables the location buttons before parsing, so they work even if the reply is
        // rejected below.
        for (int i = 0; i < btngroup.Length; i++)
        {
            btngroup[i].interactable = true;
        }
        Debug.Log("次数"+content);
        DanceMgr mDanceMgr = Singleton<DanceMgr>.Instance;
        JSONNode sfsob = HttpJsonParse.RivalPvp(content, mHttpClick);
        if (sfsob == null)
        {
            return;
        }

        JSONNode jsonMode = sfsob[HttpKeys.Key_data];

        string[] arrTem = new string[] { "arena", "bar", "slum",
            "maid", "church", "tower"};
        // Sets each type's purchases left from reset_chance; the loop covers exactly the six names
        // in arrTem.
        for (int i = 0; i < 6; i++)
        {
            SpecialDanceMgr.SetBuyCount(arrTem[i], jsonMode["reset_chance"][arrTem[i]].AsInt);
        }

        JSONArray jsonArr = (JSONArray)jsonMode[HttpKeys.Key_normallist];
        for (int i = 0; i < jsonArr.Count; i++)
        {
            // Normal chapters are looked up directly from their JSON node, and ids the dance
            // manager does not know are skipped.
            IDanceType mDance = mDanceMgr.DanceTypeGet(jsonArr[i]);
            if (mDance == null) { continue; }
            SpecialDanceMgr.AddSpecialDance((Dance)mDance);
        }

        NpcModleMgr npcMgr = Singleton<NpcModleMgr>.Instance;
        jsonArr = (JSONArray)jsonMode[HttpKeys.Key_randomlist];
        JSONNode jsonNodeDance = jsonMode[HttpKeys.Key_randomchapter];

        for (int i = 0; i < jsonArr.Count; i++)
        {
            // Random chapters take their details from randomchapter under the same id: faction,
            // difficulty, attribute, background, theme, level, time and NPCs.
            string danceId = jsonArr[i].ToString(false);
            IDanceType mDance = mDanceMgr.DanceTypeGet(danceId);
            if (mDance == null)
            {
                continue;
            }
            List<DanceNPC> mNpcList = new List<DanceNPC>();
            if (mDance != null)
            {
                Dance dance = (Dance)mDance;
                string famliy = jsonNodeDance[danceId]["party_faction"];
                int diff = jsonNodeDance[danceId]["party_difficulty"].AsInt;
                string nature = jsonNodeDance[danceId]["party_attribute"];
                string bg = jsonNodeDance[danceId]["party_background"];
                string title = jsonNodeDance[danceId]["party_theme"];
                int level = jsonNodeDance[danceId]["level"].AsInt;
                int time = jsonNodeDance[danceId]["party_time"].AsInt;
                JSONArray mNpcArr = (JSONArray)jsonNodeDance[danceId]["npc_list"];

                for (int n = 0, count = mNpcArr.Count; n < count; n++)
                {

                    Debug.Log("InvitationAddrMgr.cs:   " + mNpcArr[n].ToString(false));
                    NpcModle mNpc = npcMgr.GetNpcModle(mNpcArr[n].ToString(false));
                    DanceNPC mDanceNpc = new DanceNPC(mNpc);
                    mDanceNpc.NPCId = mNpc.npc_id;
                    // Every NPC gets sort value 0 and its npc_id copied from the model.
                    mDanceNpc.NPCIdSort = 0;
                    mNpcList.Add(mDanceNpc);
                }

                dance.Time = time;
                dance.Level = level;
                dance.NPC = mNpcList;
                dance.BG = bg;
                dance.Diff = diff;
                dance.Nature = nature;
                dance.Title = title;
                dance.Famliy = famliy;
                dance.CurrCreatTime = jsonNodeDance[danceId]["current_time"];
                // Must run before the counts below, because MaxNum reads 0 for a location with no
                // dances.
                SpecialDanceMgr.AddSpecialDance(dance);
            }
        }

        JSONNode jsonNodeDic = jsonMode[HttpKeys.Key_Amount_Dict];
        // Counts are applied per type from the amount dictionary. A missing key reads as 0 through
        // AsInt.
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eArena, jsonNodeDic["arena"].AsInt);
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eBar, jsonNodeDic["bar"].AsInt);
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eSlum, jsonNodeDic["slum"].AsInt);
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eMaid, jsonNodeDic["maid"].AsInt);
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eChurch, jsonNodeDic["church"].AsInt);
        SpecialDanceMgr.SpecialMaxNum(eSpecialDance.eTower, jsonNodeDic["tower"].AsInt);

        Debug.Log("arena:" + jsonNodeDic["arena"]);
        Debug.Log("bar:" + jsonNodeDic["bar"]);
        Debug.Log("slum:" + jsonNodeDic["slum"]);
        Debug.Log("maid:" + jsonNodeDic["maid"]);
        Debug.Log("church:" + jsonNodeDic["church"]);
        Debug.Log("tower:" + jsonNodeDic["tower"]);
        //特殊副本数量显示
        Singleton<EventDispatch>.Instance.TriggerEvent("SpecialAddr");


        // Registering here means a location can only be selected after its data has arrived.
        Singleton<EventDispatch>.Instance.AddEvent<eSpecialDance>("SpecialAddrSel", SpecialAddrSel);
    }

    public void OnClickExit()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameInvi");
        GameStartLogic.Instance.LoadScence("GameInvi");
    }
}
