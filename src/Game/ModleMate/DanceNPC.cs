/*
 * Holds per-party state for one NPC and loads the dialog trees that NPC conversations draw on.
 * DanceNPC pairs an NPC model with its general, rival and dance dialog objects, an affection value
 * clamped to NpcStandDialog.nLoveMax, and any invitation or quest dialog that a server reply
 * assigns; CrearBpc wipes that state between parties. Static id lists, shared by every instance,
 * mark NPCs that the constructor and SlumDance treat specially. DialogTreeModleMgr fetches a
 * tree's JSON from streaming assets in dev modes or from numbered asset bundles otherwise, turns
 * each item into a Trees entry, and registers the finished DialogTreeModle with
 * ModleJson<DialogTreeModle>.InitParty(), which NpcTaskDialog later queries.
 */
using Game.Logic;
using System.Collections.Generic;
using Game.UIView.Dances;
using SimpleJSON;

namespace Game.ModleMate
{
    /// <summary>
    /// npc 管理
    /// </summary>
    public class DanceNPC
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        private string _ConfigNPCId;

        /// <summary>
        /// 序列
        /// </summary>
        private int _ConfigNPCSort;
        /// <summary>
        /// 亲密度
        /// </summary>
        private int anity;
        /// <summary>
        /// 最高亲密度度
        /// </summary>
        private int hightAnity;

        /// <summary>
        /// Stays null for NPCs that are neither female nor listed in BoyRival, so NpcRival can
        /// return null and callers must check it, as CrearBpc does.
        /// </summary>
        private Logic.NpcRivalDialog npcRival;
        /// <summary>
        /// 普通对话对象
        /// </summary>
        private Logic.NpcGenDialog npcGenDialog;
        /// <summary>
        /// 跳舞对象
        /// </summary>
        private Logic.NpcDancesDialog npcDanceDialog;

        /// <summary>
        /// Collects trees from invitation replies. CrearBpc empties it, and entries may be null.
        /// </summary>
        public List<DialogTreeModle> specialTrees;
        /// <summary>
        /// Set only on the special-dialog path of NpcTaskDialog and cleared by CrearBpc.
        /// </summary>
        public TaskTrees questDialog;

        public DialogTreeModle mNpcDailog = null;
        /// <summary>
        /// SlumDance.LoveUpDialog raises this by one for each favor outcome. Unlike Anity, it is
        /// not clamped.
        /// </summary>
        public int m_Favor;
        private int nSpicalGril = 0;

        /// <summary>
        ///  对话状态
        /// </summary>
        public bool isTaskDialog = false;

        /// <summary>
        /// These lists start empty and are shared by every DanceNPC. While a list is empty, its Is
        /// check returns false for every id.
        /// </summary>
        public static List<string> NorFavor = new List<string>();

        public static List<string> NorLove = new List<string>();

        public static List<string> NorDance = new List<string>();
        /// <summary>
        /// 例外
        /// </summary>
        public static string[] GireDance = new string[] { "4000071", "4000040", "4000050", "4000055", "4000028", "4000051" };

        /// <summary>
        /// Read in the constructor, so an id added after a DanceNPC exists does not give that
        /// instance a rival dialog.
        /// </summary>
        public static List<string> BoyRival = new List<string>();

        public bool isTalkDialog = false;

        private NpcModle m_PartyNpc;
        /// <summary>
        /// npc must not be null. NPCId and NPCIdSort are left unset here; DanceMgr assigns them
        /// right after construction.
        /// </summary>
        public DanceNPC(NpcModle npc)
        {
            string id = npc.npc_id;
            m_PartyNpc = npc;
            if (m_PartyNpc.npc_sex == "女" || IsBoyRival(id))
                npcRival = new NpcRivalDialog(id);          // 初始化对象 竞争对话 

            npcGenDialog = new NpcGenDialog(id);            //初始化对象

            npcDanceDialog = new NpcDancesDialog();         //初始化对象

            specialTrees = new List<DialogTreeModle>();     //初始化对象
        }

        /// <summary>
        /// Each Is check is a linear scan with string equality, so its cost grows with the list,
        /// and a null id matches only a null entry.
        /// </summary>
        public static bool IsNorFavor(string id)
        {
            int count = NorFavor.Count;
            for (int i = 0; i < count; i++)
            {
                if (id == NorFavor[i])
                    return true;
            }
            return false;
        }
        public static bool IsNorLove(string id)
        {
            int count = NorLove.Count;
            for (int i = 0; i < count; i++)
            {
                if (id == NorLove[i])
                    return true;
            }
            return false;
        }
        public static bool IsNorDance(string id)
        {
            int count = NorDance.Count;
            for (int i = 0; i < count; i++)
            {
                if (id == NorDance[i])
                    return true;
            }
            return false;
        }
        /// <summary>
        /// GireDance is a fixed id array. SlumDance stops treating a female NPC as normal when her
        /// id is listed in it.
        /// </summary>
        public static bool IsGireDance(string id)
        {
            int count = GireDance.Length;
            for (int i = 0; i < count; i++)
            {
                if (id == GireDance[i])
                    return true;
            }
            return false;
        }
        public static bool IsBoyRival(string id)
        {
            int count = BoyRival.Count;
            for (int i = 0; i < count; i++)
            {
                if (id == BoyRival[i])
                    return true;
            }
            return false;
        }

        public int SpicalGril
        {
            get { return nSpicalGril; }
            set { nSpicalGril = value; }
        }

        public NpcModle PartyNpc { get { return m_PartyNpc; } }

        /// <summary>
        /// Null when the constructor skipped the rival dialog.
        /// </summary>
        public NpcRivalDialog NpcRival
        {
            get { return npcRival; }
        }
        public NpcDancesDialog NpcDanceDialog { get { return npcDanceDialog; } }
        /// <summary>
        /// 获取NPC 一般对话
        /// </summary>
        public DialogTreeModle GenDialogTrees()
        {
            DialogTreeModle trees = null;
            npcGenDialog.GetTreesObject(out trees);
            return trees;
        }

        /// <summary>
        /// 一般对话数量
        /// </summary>
        public int GenNum
        {
            get
            {
                // Any exception while reading the count is swallowed and reported as zero.
                try
                {
                    return npcGenDialog.GenDialogNum;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Resets what one party accumulates: affection, favor, flags, general and special dialogs,
        /// and the quest. The config id, sort value, NPC model and dialog objects survive, so the
        /// same instance can serve the next party. anity is written directly, which skips the
        /// clamp; this is harmless for 0.
        /// </summary>
        public void CrearBpc()
        {
            anity = 0;
            m_Favor = 0;
            nSpicalGril = 0;
            npcDanceDialog.IsDances = false;
            isTaskDialog = false;
            isTalkDialog = false;
            mNpcDailog = null;
            npcGenDialog.RevomeDialog();
            if (npcRival != null)
                npcRival.IsRival = false;
            if (specialTrees != null)
            {
                specialTrees.Clear();
            }
            questDialog = null;
        }

        public string NPCId
        {
            get { return _ConfigNPCId; }
            set { _ConfigNPCId = value; }
        }


        public int NPCIdSort
        {
            get { return _ConfigNPCSort; }
            set { _ConfigNPCSort = value; }
        }

        /// <summary>
        /// 亲密度
        /// </summary>
        public int Anity
        {
            get { return anity; }
            set
            {
                // Clamps to 0..nLoveMax: -5 stores 0, and any value above nLoveMax stores
                // nLoveMax.
                if (value > NpcStandDialog.nLoveMax)
                    anity = NpcStandDialog.nLoveMax;
                else if (value < 0)
                    anity = 0;
                else
                    anity = value;
            }
        }

        /// <summary>
        /// 添加一般对话
        /// </summary>
        public void AddGen(string hobby)
        {
            // Fetches a general dialog tree for the hobby from the love pool. The log line
            // dereferences the result, so a null tree throws before anything is added.
            DialogTreeModle data = LovePools.initPools().LPgenTree(hobby);
            UnityEngine.Debug.Log(data.First_id);
            npcGenDialog.AddGenDialog(data);
        }
        /// <summary>
        /// 邀请对话
        /// </summary>
        public void NpcTaskDialog(string smg, int error)
        {
            // Reads an invitation reply and picks one of three outcomes. With error 0, a
            // treeidParty other than "0" queues that tree (state 1); otherwise a special_dialog of
            // "0" gives state 2, and any other value gives state 3, which builds a quest dialog.
            // State 2 and any nonzero error fall through to a hobby-based LoveUpDialog on the
            // current dance. Example: treeidParty "0" with special_dialog "12" gives state 3.
            if (error == 0)
            {
                int state = 0;
                string questId = string.Empty;
                string treeId = "0";
                string DialogNum = "0";
                JSONNode json = JSONNode.Parse(smg);
                JSONNode data = json[HttpKeys.Key_data];
                treeId = data[HttpKeys.Key_treeidParty];
                questId = data[HttpKeys.Key_task_id];
                if (treeId != "0")
                {
                    state = 1;
                }
                else
                {
                    DialogNum = data[HttpKeys.Key_special_dialog];
                    if (DialogNum == "0")
                    {
                        state = 2;
                    }
                    else
                    {
                        state = 3;
                    }
                }
                if (state == 1)
                {
                    DialogTreeModle tree = ModleJson<DialogTreeModle>.InitParty().GetItemObject(treeId);
                    // The looked-up tree is added even when it is null; only isTaskDialog depends
                    // on it being found.
                    if (!isTaskDialog && tree != null)
                    {
                        isTaskDialog = true;
                    }
                    specialTrees.Add(tree);
                    return;
                }
                else if (state == 3)
                {
                    // treeId is "0" on this path, so the tree is looked up by the special dialog id.
                    DialogTreeModle tree = ModleJson<DialogTreeModle>.InitParty().GetItemObject(DialogNum);
                    TaskTable ttable = Singleton<TaskManager>.Instance.TaskInf(questId);
                    // questId now holds the task's display name, or an empty string when TaskInf
                    // finds no task.
                    questId = ttable != null ? ttable.Name : string.Empty;
                    TaskTrees task = new TaskTrees(questId, tree);
                    questDialog = task;
                    // task was just constructed, so this path always leaves isTaskDialog true,
                    // even when the tree lookup failed.
                    if (!isTaskDialog && task != null)
                    {
                        isTaskDialog = true;
                    }
                    return;
                }
            }
            string hobby = PartyNpc.npc_hobby1;
            // Integer Random.Range excludes 2, so noice is 0 or 1 and each hobby is picked about
            // half the time. The explicit cast below throws if the current dance does not
            // implement IDanceType.
            int noice = UnityEngine.Random.Range(0, 2);
            if (noice == 1)
                hobby = PartyNpc.npc_hobby2;
            ((IDanceType)Singleton<DanceLogic>.Instance.CurrDance).LoveUpDialog(this, hobby);
        }

        /// <summary>
        /// Immutable pair of a quest name and its dialog tree, stored in questDialog.
        /// </summary>
        public class TaskTrees
        {
            string mName;
            DialogTreeModle treeTrees;
            public TaskTrees(string name, DialogTreeModle tree)
            {
                mName = name;
                treeTrees = tree;
            }
            public string Name { get { return mName; } }
            public DialogTreeModle Trees { get { return treeTrees; } }
        }
    }
}

/// <summary>
/// One dialog tree: items keyed by word id, the key it was loaded under, and First_id, which is the
/// word id of the first item that has one.
/// </summary>
public class DialogTreeModle:Modle
{
    public Dictionary<string, Trees> trees_Dic;
    public string First_id;
    ///剧情块编号
    private string trees_id;

    public DialogTreeModle(string id)
    {
        trees_id = id;
        trees_Dic = new Dictionary<string, Trees>(); 
    }
    public string Trees_id
    {
        get { return trees_id; }
    }
}

/// <summary>
/// Loads dialog tree JSON on demand. Opened asset bundles are cached by bundle number, so each
/// bundle file is opened only once after it loads successfully.
/// </summary>
public class DialogTreeModleMgr : Singleton<DialogTreeModleMgr>
{
    public Dictionary<string, SimpleJSON.JSONNode> mJsonTree;

    private Dictionary<int, UnityEngine.AssetBundle> mJsonBundle;
  
    /// <summary>
    /// json 文件
    /// </summary>
    private string jsonString;

    private SimpleJSON.JSONNode jsonData;

    private ModleJson<DialogTreeModle> mDialogTreeModleMgr;
    
    public DialogTreeModleMgr()
    {
        mJsonTree = new Dictionary<string, SimpleJSON.JSONNode>();
        mJsonBundle = new Dictionary<int, UnityEngine.AssetBundle>();
        mDialogTreeModleMgr = ModleJson<DialogTreeModle>.InitParty();
    }

    #region 设置对话子项
    /// <summary>
    /// Replaces tree.Option with one Option per array element. A missing word becomes empty through
    /// the setter, while the jump id is stored unchanged.
    /// </summary>
    void Set_Option(SimpleJSON.JSONArray jdata, Trees tree)
    {
        int count = jdata.Count;
        Option[] op = new Option[count];
        for (int j = 0; j < count; j++)
        {
            Option seteterm = new Option();
            seteterm.Option_Jump_id = (string)jdata[j]["option_Jump_id"];
            seteterm.Option_Jump_word = (string)jdata[j]["option_Jump_word"];
            op[j] = seteterm;
        }
        tree.Option = op;
    }


    /// <summary>
    /// Replaces tree.Terms with one Terms per element; every Terms setter turns null into an empty
    /// string.
    /// </summary>
    void Set_Term(SimpleJSON.JSONArray jdata, Trees tree)
    {
        int count = jdata.Count;
        Terms[] tm = new Terms[count];
        for (int j = 0; j < count; j++)
        {
            Terms seteterm = new Terms();
            seteterm.Terms_Place = (string)jdata[j]["terms_Place"];
            seteterm.Terms_Goal = (string)jdata[j]["terms_Goal"];
            seteterm.Terms_Reach = (string)jdata[j]["terms_Reach"];
            seteterm.Terms_Par_X = (string)jdata[j]["terms_Par_X"];
            seteterm.Terms_Par_Y = (string)jdata[j]["terms_Par_Y"];
            tm[j] = seteterm;
        }
        tree.Terms = tm;
    }

    #endregion 设置对话子项
    /// <summary>
    /// Always returns true, whether or not the tree was found. Check the registry to learn whether
    /// loading worked.
    /// </summary>
    public bool ReadJsonTree(string key)
    {
        ReadJSON(key);
        return true;
    }

    /// <summary>
    /// Returns false when the key is already registered and true when it still needs loading.
    /// </summary>
    public bool ReadJsonTreeKey(string key)
    {
        if (mDialogTreeModleMgr.isItemObject(key))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 读取 json文件
    /// </summary>
    private void ReadJSON(string key)
    {
        // Registered keys are skipped, so each tree is parsed once after a successful load. A
        // failed load leaves the key unregistered, and it is tried again on the next call.
        if ( mDialogTreeModleMgr.isItemObject(key))
        {
            return;
        }
        if ((int)GameApkVersion.EMode == 0 || GameApkVersion.EMode == Game.Sockets.eSeverMode.dev_test)
        {
            string path = UnityEngine.Application.streamingAssetsPath + "/AbundleCjson/JsonTrees/" + key;
            UnityEngine.WWW www = new UnityEngine.WWW(path);
            // Spins until the request completes, blocking the calling thread for the whole read.
            while (!www.isDone) { }
            if (www.error != null)
            {
                UnityEngine.Debug.Log(www.error + "对话树：" + path);
                www.Dispose();
                return;
            }
            SaveTreeData(www.text, key);
            www.Dispose();
        }
        else
        {
            string buck = key.Replace("DT", string.Empty);
            int id = 0;
            int.TryParse(buck, out id);
            // Integer division groups 400 ids per bundle: DT44 gives (44+400)/400 = 1 and
            // dt001.unity3d, and DT400 gives 2 and dt002.unity3d. A key whose remainder is not a
            // number parses to 0 and maps to bundle 1.
            int keyNum = (id+400)/400;
            buck = string.Format("dt{0:d3}.unity3d", keyNum);

            string path = UnityEngine.Application.persistentDataPath + "/AbundleCjson/JsonAbundle/"+buck;
            path = path.Replace("file://", string.Empty);
            UnityEngine.AssetBundle ab = null;
            UnityEngine.Debug.Log(path);
            if (mJsonBundle.TryGetValue(keyNum, out ab))
            {
                ab = mJsonBundle[keyNum];
            }
            else
            {
                // A bundle under persistentDataPath takes precedence; streaming assets are the
                // fallback.
                if (!System.IO.File.Exists(path))
                {
                    path = UnityEngine.Application.streamingAssetsPath + "/AbundleCjson/JsonAbundle/"+buck;
                }
                UnityEngine.Debug.Log(path);
                // A load that returns null is not cached, so it is tried again next time.
                ab = UnityEngine.AssetBundle.LoadFromFile(path);
                if (ab == null)
                {
                    return;
                }

                mJsonBundle.Add(keyNum, ab);
            }

            // The asset name is rebuilt from the parsed number, so a key like DT044 looks for
            // DT44.json.
            UnityEngine.Object obj = ab.LoadAsset("DT"+id+".json");

            if (obj == null)
            {
                return;
            }
            UnityEngine.Debug.Log("obj Exists ......");
            // The loaded object's ToString text is what gets parsed as JSON.
            string json_local = obj.ToString();
            SaveTreeData(json_local, key);

        }
    }


    /// <summary>
    /// Parses one tree and registers it under key. It returns without registering when key is not
    /// DT44 but the parsed dialog_tree_id renders as DT44, which leaves that key unregistered.
    /// </summary>
    public void SaveTreeData(string json_local,string key)
    { 
        SimpleJSON.JSONNode treeData = SimpleJSON.JSONNode.Parse(json_local);
        if (key != "DT44" && treeData["dialog_tree_id"].ToString(false) == "DT44") //再次解决回话 总是取第一个问题
        {
            return ;
        }
        int index = treeData["Item"].Count;
        DialogTreeModle tree_dm = new DialogTreeModle(key);
        for (int i = 0; i < index; i++)
        {
            Trees dt = new Trees();
            SimpleJSON.JSONNode rot = treeData["Item"][i];
            // Items with a null word_Id leave First_id null, so First_id ends up as the first
            // non-null word id.
            if (tree_dm.First_id == null)
            {
                tree_dm.First_id = (string)rot["word_Id"];
            }
            dt.Word_Id = (string)rot["word_Id"];//对话块编号
            dt.Tree_Id = (string)rot["tree_Id"];   //剧情对话开始树ID
            dt.Tree_Place = (string)rot["tree_Place"];//表示场景类型
            dt.Word_Sort_Id = rot["word_Sort_Id"].AsInt;    //单次词条播放顺序
            dt.Left_NPC_Name = (string)rot["left_NPC_Name"];//表示左侧 角色名称
            dt.Left_NPC_Stand = (string)rot["left_NPC_Stand"];  //表示左侧 角色站姿
            dt.Left_NPC_Facial = (string)rot["left_NPC_Facial"];//表示左侧角色表情
            dt.Right_NPC_Name = (string)rot["right_NPC_Name"];//表示右侧 角色名称
            dt.Right_NPC_Stand = (string)rot["right_NPC_Stand"];//表示右侧 角色站姿
            dt.Right_NPC_Facial = (string)rot["right_NPC_Facial"];//表示右侧角色表情
            dt.Word = (string)rot["word"];//	单句词条对话
            dt.MusicID = (string)rot["music"];//单句词条配音
            int jT = 0;
            // A missing or non-numeric jump_Type becomes 0.
            int.TryParse((string)rot["jump_Type"], out jT);
            dt.Jump_Type = jT;//0 正常，1：跳转prev 词条，2：跳转下一次对话树
            string dirctId = (string)rot["direct_id"];
            // A missing direct_id is stored as "-1".
            if (dirctId == null)
            {
                dirctId = "-1";
            }
            dt.Direct_id = dirctId;// 跳转对话ID
            dt.Features = (string)rot["features"];//特效类型
            dt.Features_Par_X = (string)rot["features_Par_X"];//特效位置X
            dt.Features_Par_Y = (string)rot["features_Par_Y"];//特效位置Y
            dt.Drop_Group = (string)rot["drop_Group"];//掉落组ID
            dt.WinWordId = (string)rot["compete_win_target"];//胜利跳转对话块ID
            dt.FailWordId = (string)rot["compete_lose_target"];//跳转对话块ID
            dt.Back = (string)rot["background_id"];     //背景 ID
            if (dt.Back == "BG1")
            {
                // The BG1 background id is stored as null.
                dt.Back = null;
            }
            //选项
            SimpleJSON.JSONNode jsonop = rot["Option"];
            if (jsonop!= null)
            {
                try
                {
                    // If Option is not a JSON array, the cast throws, the exception is swallowed,
                    // and the item keeps no options. Term is handled the same way below.
                    SimpleJSON.JSONArray data = (SimpleJSON.JSONArray)jsonop;

                    Set_Option(data, dt);
                }
                catch
                { }
            }
            SimpleJSON.JSONNode jsontm = rot["Term"];
            if (jsontm!= null)
            {
                try
                {
                    SimpleJSON.JSONArray data = (SimpleJSON.JSONArray)jsontm;

                    Set_Term(data, dt);

                }
                catch
                { }
            }
            // Items without a word id are dropped. A repeated word id makes Add throw, which
            // aborts this tree before it is registered.
            if (dt.Word_Id != null)
            {
                tree_dm.trees_Dic.Add(dt.Word_Id, dt);
            }
        }
        mDialogTreeModleMgr.AddDialogTreeModleMgr(key, tree_dm);
    }
}


/// <summary>
/// 选项
/// </summary>
public class Option
{
    /// <summary>
    /// 选项文本
    /// </summary>
    private string option_Jump_word;
    /// <summary>
    /// 下一次会话树ID
    /// </summary>
    private string option_Jump_id;
    /// <summary>
    /// 选项文本
    /// </summary>
    public string Option_Jump_word
    {
        get { return option_Jump_word; }
        // Null becomes an empty string, so the getter returns null only before any assignment. The
        // jump id setter has no such mapping.
        set
        {
            if (value == null)
            {
                option_Jump_word = string.Empty;
                return;
            }
            option_Jump_word = value;
        }
    }
    /// <summary>
    /// 下一次会话树ID
    /// </summary>
    public string Option_Jump_id
    {
        get { return option_Jump_id; }
        set { option_Jump_id = value; }
    }
}

/// <summary>
/// 词条条件
/// </summary>
public class Terms
{
    /// <summary>
    /// 问题文本
    /// </summary>
    private string terms_Place;
    /// <summary>
    /// 问题目标
    /// </summary>
    private string terms_Goal;
    /// <summary>
    /// 目标程度
    /// </summary>
    private string terms_Reach;
    /// <summary>
    /// 目标程度对应词条X
    /// </summary>
    private string terms_Par_X;
    /// <summary>
    ///  目标程度对应词条Y
    /// </summary>
    private string terms_Par_Y;

    /// <summary>
    /// 问题文本
    /// </summary>
    public string Terms_Place
    {
        get { return terms_Place; }
        // Every Terms setter maps null to an empty string in the same way.
        set
        {
            if (value == null)
            {
                terms_Place = string.Empty;
                return;
            }
            terms_Place = value;
        }
    }
    /// <summary>
    /// 问题目标
    /// </summary>
    public string Terms_Goal
    {
        get { return terms_Goal; }
        set
        {
            if (value == null)
            {
                terms_Goal = string.Empty;
                return;
            }
            terms_Goal = value;
        }
    }
    /// <summary>
    /// 目标程度
    /// </summary>
    public string Terms_Reach
    {
        get { return terms_Reach; }
        set
        {
            if (value == null)
            {
                terms_Reach = string.Empty;
                return;
            }
            terms_Reach = value;
        }
    }
    /// <summary>
    /// 目标程度对应词条X
    /// </summary>
    public string Terms_Par_X
    {
        get { return terms_Par_X; }
        set
        {
            if (value == null)
            {
                terms_Par_X = string.Empty;
                return;
            }
            terms_Par_X = value;
        }
    }
    /// <summary>
    /// 目标程度对应词条Y
    /// </summary>
    public string Terms_Par_Y
    {
        get { return terms_Par_Y; }
        set
        {
            if (value == null)
            {
                terms_Par_Y = string.Empty;
                return;
            }
            terms_Par_Y = value;
        }
    }
}
