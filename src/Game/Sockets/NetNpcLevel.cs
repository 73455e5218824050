/*
 * Requests an NPC's like level for the player's current clothes and exposes the reply. Send
 * records the NPC id and manager, sets the request endpoint and JSON body, then hands off to
 * AddListenerNetHttp. ReceiveMessage later reads data.level from the reply into Level and raises
 * LevelEvent. Send must run before a reply arrives, because ReceiveMessage uses the id and manager
 * that Send stored.
 */
using UnityEngine;
using Game.Tool;

namespace Game.Sockets
{
    public class NetNpcLevel : HttpCheck
    {
        //其他脚本在没有引用的情况下获取加载并且运行的单例
        private static NetNpcLevel intance;
        public static NetNpcLevel Intance
        {
            get { return intance; }
        }

        //事件委托
        public delegate void LevelDelegate();
        public event LevelDelegate LevelEvent;

        //Awake方法用于单例类讲号初始化
        private void Awake()
        {
            //在单例类就已登场的情况下
            if (intance != null && intance != this)
            {
                //销毁这个新加载到场景上的单例类
                Destroy(this);
                // Destroy(this) removes only this duplicate component; returning keeps the
                // existing instance registered.
                return;
            }
            intance = this;
        }

        //发送按钮亲密度
        public void Send(string npcid)
        {
            npc_manager = NpcModleMgr.Instance;
            npc_id = npcid;

            m_TcpAdr = "npc_like_dress";//接口地址

            //按钮Id
            LikeClothMode likeCloth = new LikeClothMode(Player_Uid(), npcid, ClothList());
            m_MsgSend = JsonUtility.ToJson(likeCloth);

            AddListenerNetHttp();
        }

        //重载后台消息接收
        protected override sealed void ReceiveMessage(string smg, int type)
        {
            IsAcceptSever = false;

            Debug.Log(smg);

            m_npc = npc_manager.GetNpcModle(npc_id);

            var N = SimpleJSON.JSONNode.Parse(smg);
            SimpleJSON.JSONNode data = N[HttpKeys.Key_data];

            // Level is updated before LevelEvent fires, so handlers can read it.
            level = (data[HttpKeys.Key_level].AsInt);

            if (LevelEvent != null)
            {
                LevelEvent();
            }
        }

        private string npc_id;
        private NpcModleMgr npc_manager;

        //等级亲密度
        private int level;
        private NpcModle m_npc;

        public int Level { get { return level; } }
    }
}
