/*
 * Singleton component that asks "choice_dialog_type_correct" how well the player matches an NPC.
 * Send remembers the DanceNPC and builds a RivalNpcMode from the current dance id, the NPC id and
 * the clothing list, then posts it. ReceiveMessage reads the feeling level from the reply's data
 * and raises NpcCorrectEvent with that level and the remembered NPC.
 */
using UnityEngine;
using Game.Logic;
using Game.ModleMate;

namespace Game.Sockets
{
    class NetNpcCorrect : HttpCheck
    {
        /// <summary>
        /// Only the latest sent NPC is kept, so overlapping sends report their replies against the
        /// last one.
        /// </summary>
        private DanceNPC npc;
        private DanceLogic m_talk;
        private static NetNpcCorrect instance;
        //参数npc id，返回NPC联动度和NPC id
        public delegate void NpcCorrectDelegate(int level, DanceNPC npc);
        public event NpcCorrectDelegate NpcCorrectEvent;
        public static NetNpcCorrect Instance { get { return instance; } }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                // A duplicate removes only this component, not its GameObject.
                Destroy(this);
            }
            else
            {
                instance = this;
            }
            // Captured once in Awake, so DanceLogic.Instance must already exist at that point.
            m_talk = DanceLogic.Instance;
        }
        
        public void Send(DanceNPC npc_id)
        {
            npc = npc_id;
            RivalNpcMode mode = new RivalNpcMode(m_talk.mCurrDanceId, npc_id.NPCId, ClothList());
            m_MsgSend = JsonUtility.ToJson(mode);
            Debug.Log(m_MsgSend);
            new HttpPublishClient(m_MsgSend, "choice_dialog_type_correct", ReceiveMessage, LogoUIForm.EmsgType.CHAT_MSG);
        }
        protected override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);
            if (type != 0)
            {
                // -1 tells subscribers the request failed.
                if (NpcCorrectEvent != null)
                    NpcCorrectEvent(-1, npc);
                return;
            }
            int npc_correct_level = -1;
            SimpleJSON.JSONNode p = SimpleJSON.JSONNode.Parse(smg);
            SimpleJSON.JSONNode d = p[HttpKeys.Key_data];
            npc_correct_level = d[HttpKeys.Key_feeling_level].AsInt;
            
            if (NpcCorrectEvent != null)
                NpcCorrectEvent(npc_correct_level, npc);
        }
    }
}
