/*
 * Defines BuyPower, a component that sends a power-purchase request and handles its one reply,
 * plus the request-body classes that JsonUtility turns into JSON for the game's HTTP calls.
 * BuyPower builds its body in Awake, and Send records a position and then calls the base class's
 * AddListenerNetHttp. ReceiveMessage either shows a power award and copies the server's counters
 * into player state, or shows an error prompt at the recorded position. In both cases it then runs
 * the NetRefresh check and removes itself. Most bodies call Set to take the uid from UserPlayer,
 * while the others receive the uid as a constructor argument.
 */
using Game.Tool;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Sockets
{
    public class BuyPower : HttpCheck
    {



        /// <summary>
        /// The body is serialized once here, so it holds the uid as it stood when the component
        /// woke, not when Send is later called.
        /// </summary>
        void Awake()
        {
            m_TcpAdr = "buy_power";
            SerializeMode serialize1 = new SerializeMode();
            serialize1.Set();
            m_MsgSend = JsonUtility.ToJson(serialize1);
        }
        /// <summary>
        /// Position recorded by Send and read back by ReceiveMessage, which uses it to place either
        /// the award animation or the error prompt.
        /// </summary>
        private Vector3 posTime;
        /// <summary>
        /// The request body is already in m_MsgSend from Awake, so this only stores the position
        /// before handing control to the base class.
        /// </summary>
        public void Send(Vector3 vpos)
        {
            posTime = vpos;
            AddListenerNetHttp();
        }
        /// <summary>
        /// A type of 0 is a success; any other value is passed on as an error code. Both paths end
        /// in Destroy(this), so each BuyPower instance handles a single reply.
        /// </summary>
        protected override void ReceiveMessage(string smg, int type)
        {
            Debug.Log("回复体力信息 ： " + smg);
            IsAcceptSever = false;
            if (type == 0)
            {
                // The amount shown comes from the power_recover_num config variable. The cast
                // assumes that Get(ePower) returns an AwardPower, otherwise it throws
                // InvalidCastException.
                Award.IAwardType awardType = Award.AwardMgr.Get(Award.eAwardType.ePower);
                awardType.AwardShow(0,transform,null, FontTool.tryParse(ZhLanguage.GetVariable("power_recover_num")));
                ((Award.AwardPower)awardType).SetPostion(posTime);
                // The reply's data node supplies reset_chance, which becomes the remaining buy
                // count, and power, which becomes the player's current power.
                JSONNode buyPower = JSONNode.Parse(smg)[HttpKeys.Key_data];
                PlayerInfo.powerBuyCount = buyPower["reset_chance"].AsInt;
                UserPlayer.Instance.Power = buyPower["power"].AsInt;

            }
            else
            {
                // The recorded position is handed to HttpLoop through v3 just before the prompt is
                // shown.
                HttpLoop.Instance.v3 = posTime;
                HttpLoop.Instance.ErrorSmgPrompt(type, transform);
            }
            // NetRefresh may not exist in the scene, so the check runs only when an instance is
            // present.
            if (SingetonMono<NetRefresh>.Instance != null)
            {
                SingetonMono<NetRefresh>.Instance.MsgSendCheak();
            }
            // Only this component is removed; the GameObject stays.
            Destroy(this);
        }
    }
    /// <summary>
    /// Base request body. Only uid is serialized, because user is protected and has no
    /// SerializeField, so JsonUtility skips it.
    /// </summary>
    [System.Serializable]
    public class SerializeMode
    {
        protected UserPlayer user;

        [SerializeField]
        protected string uid;

        /// <summary>
        /// Write-only: uid can be set through it but never read back.
        /// </summary>
        public string Uid
        {
            set { uid = value; }
        }
        /// <summary>
        /// If UserPlayer is not initialized yet, uid is left null instead of throwing.
        /// </summary>
        public void Set()
        {
            if (UserPlayer.IsInitialized)//初始化
            {
                user = UserPlayer.Instance;
                this.Uid = user.uid;
            }
            else
            {
                Uid = null;
            }
        }


    }
    /// <summary>
    /// Both string arguments are turned into ints with FontTool.tryParse before they are stored.
    /// </summary>
    [System.Serializable]
    public class FlagCounterMode : SerializeMode
    {
        public int counter_id;
        public int num;
        public FlagCounterMode(string valueId, string valueX)
        {
            this.Set();
            counter_id = FontTool.tryParse(valueId);
            num = FontTool.tryParse(valueX);
        }
    }


    /// <summary>
    /// Does not derive from SerializeMode, so this body carries no uid, only username and password.
    /// </summary>
    [System.Serializable]
    public class RegisterMode
    {
        [SerializeField]
        protected string username;
        [SerializeField]
        protected string password;


        public RegisterMode(string username, string password)
        {
            this.username = username;
            this.password = password;

        }

    }
    /// <summary>
    /// Reads the uid directly from UserPlayer.Instance without the IsInitialized check that Set
    /// makes; the argument is stored as chapter_id.
    /// </summary>
    [System.Serializable]
    public class AccountsMode : SerializeMode
    {
        [SerializeField]
        protected string chapter_id;
        public AccountsMode(string roboto)
        {
            uid = UserPlayer.Instance.uid;
            chapter_id = roboto;
        }
    }
    /// <summary>
    /// Stores the caller's list reference as it is; any later change to that list shows up if the
    /// object is serialized afterwards.
    /// </summary>
    [System.Serializable]
    public class ComesOnStage : SerializeMode
    {
        public string chapter_id;
        public List<int> cloth_id_list;
        public ComesOnStage(string chapter, List<int> clothList)
        {
            this.Set();
            this.chapter_id = chapter;
            this.cloth_id_list = clothList;
        }
    }
    /// <summary>
    /// Adds current_time to the chapter, clothes and uid that the base constructor fills in.
    /// </summary>
    [System.Serializable]
    public class ComesOnEnter : ComesOnStage
    {
        public string current_time;
        public ComesOnEnter(string chapter, List<int> clothList, string _current_time) :base(chapter, clothList)
        {
            this.Set();
            this.chapter_id = chapter;
            this.cloth_id_list = clothList;
            this.current_time = _current_time;
        }
    }
    /// <summary>
    /// The body that gets serialized holds only the uid from Set and num.
    /// </summary>
    [System.Serializable]
    public class ConsumeMode : SerializeMode
    {
        public int num;
        public ConsumeMode(string id, int num)
        {
            Set();
            this.num = num;
        }
    }
    /// <summary>
    /// Like ChatDialogMode, DialogPoolMode and LootsMode, this takes the uid as an argument instead
    /// of calling Set.
    /// </summary>
    [System.Serializable]
    public class DialogTreeMode : SerializeMode
    {
        public int start;
        public DialogTreeMode(string id, int num)
        {
            uid = id;
            start = num;
        }
    }
    [System.Serializable]
    public class ChatDialogMode : SerializeMode
    {
        public string npc_id;
        public ChatDialogMode(string id, string npcid)
        {
            uid = id;
            npc_id = npcid;
        }
    }
    /// <summary>
    /// uid and npc_id come from ChatDialogMode; this class adds the chapter and the clothing list.
    /// </summary>
    [System.Serializable]
    public class TalkWithMode : ChatDialogMode
    {
        public List<int> cloth_id_list;
        public string chapter_id;
        public TalkWithMode(string id, string npcid, string chapter, List<int> clothidlist) : base(id, npcid)
        {
            this.chapter_id = chapter;
            this.cloth_id_list = clothidlist;
        }
    }
    [System.Serializable]
    public class DialogPoolMode : SerializeMode
    {
        public string pool_id;
        public DialogPoolMode(string id, string npcid)
        {
            uid = id;
            pool_id = npcid;
        }
    }
    [System.Serializable]
    public class RivalNpcMode : SerializeMode
    {
        public string chapter_id;
        public string npc_id;
        public List<int> cloth_id_list;
        public RivalNpcMode(string chapteid, string npcid, List<int> clothidlist)
        {
            this.Set();
            chapter_id = chapteid;
            cloth_id_list = clothidlist;
            npc_id = npcid;
        }
    }
    /// <summary>
    /// Carries both the player's outfit and the opponent's user id and outfit for a rival match.
    /// </summary>
    public class EnemyRivalMode : SerializeMode
    {
        public string chapter_id;
        public List<int> cloth_id_list;
        public string enemy_user_id;
        public List<int> enemy_cloth_id_list;
        public EnemyRivalMode(string chapteid, string enemyuserid, List<int> clothidlist, List<int> enemycloth)
        {
           this.Set();
            chapter_id = chapteid;
            enemy_user_id = enemyuserid;
            cloth_id_list = clothidlist;
            enemy_cloth_id_list = enemycloth;
        }
    }
    [System.Serializable]
    public class LootsMode : SerializeMode
    {
        [SerializeField]
        protected string loot_group_id;
        public LootsMode(string id, string group_id)
        {
            uid = id;
            loot_group_id = group_id;
        }
    }
    /// <summary>
    /// The group_id argument is stored as task_id.
    /// </summary>
    [System.Serializable]
    public class SubmitMode : SerializeMode
    {
        [SerializeField]
        protected int task_id;
        public int task_type;
        public SubmitMode(int group_id, int type)
        {
            Set();
            task_id = group_id;
            task_type = type;
        }
    }
    /// <summary>
    /// Set runs after the other fields are assigned; num stays a string in the JSON.
    /// </summary>
    [System.Serializable]
    public class QuestCountMode : SerializeMode
    {
        [SerializeField]
        protected string num;
        [SerializeField]
        protected int counter_id;
        public QuestCountMode(string id, int task, string num)
        {
            this.num = num;
            counter_id = task;
            Set();
        }
    }
    /// <summary>
    /// chapter_id and type are private but serialized through SerializeField, next to uid and
    /// npc_id from the base.
    /// </summary>
    [System.Serializable]
    public class SpecialMode : ChatDialogMode
    {
        [SerializeField]
        private string chapter_id;
        [SerializeField]
        private string type;
        public SpecialMode(string uid, string chapter_id, string npc_id, string type) :base(uid,npc_id)
        {
            this.chapter_id = chapter_id;
            this.type = type;
        }
    }
    /// <summary>
    /// id1 becomes chapter_id through AccountsMode, which also supplies the uid from
    /// UserPlayer.Instance.
    /// </summary>
    [System.Serializable]
    public class HellearMode : AccountsMode
    {
        [SerializeField]
        private string dialog_tree_id;
        [SerializeField]
        private string next_word_id;
        public HellearMode(string id1, string id2, string id3):base(id1)
        {
            dialog_tree_id = id2;
            next_word_id = id3;
        }
    }
    /// <summary>
    /// The chapter is the current dance id from DanceLogic, read at construction. parameter and
    /// condition_type are public for the caller to fill.
    /// </summary>
    [System.Serializable]
    public class FavorMode : RivalNpcMode
    {
        public string parameter;
        public string condition_type;
        public FavorMode(string npcid, List<int> clothidlist) : base(Singleton<Logic.DanceLogic>.Instance.mCurrDanceId, npcid, clothidlist)
        {

        }
    }
    /// <summary>
    /// Serializes the uid, a private npc_id and num.
    /// </summary>
    public class NpcFavorMode : SerializeMode
    {
        [SerializeField]
        private string npc_id;
        [SerializeField]
        private int num;
        public NpcFavorMode(string id1, int num1)
        {
            this.Set();
            this.npc_id = id1;
            this.num = num1;
        }
    }
    [System.Serializable]
    public class LikeClothMode : ChatDialogMode
    {
        public List<int> cloth_id_list;
        public LikeClothMode(string id, string npcid, List<int> clothidlist) : base(id, npcid)
        {
            this.cloth_id_list = clothidlist;
        }
    }
    /// <summary>
    /// Serializes the uid with a source and a target cloth id.
    /// </summary>
    [System.Serializable]
    public class CreatStyleMode : SerializeMode
    {
        public int src_cloth;
        public int target_cloth;
        public CreatStyleMode(int str_id, int tar_id)
        {
            Set();
            this.src_cloth = str_id;
            this.target_cloth = tar_id;
        }
    }
}
