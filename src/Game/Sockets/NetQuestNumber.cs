/*
 * Singleton that reports a quest counter to "task_counter" through HttpCheck's send path.
 * SendQuestNumber fills m_MsgSend and then starts the request. The reply is not read beyond
 * clearing IsAcceptSever.
 */
using UnityEngine;
using Game.Logic;
using Game.ModleMate;
using Game.Tool;

namespace Game.Sockets
{
    public class NetQuestNumber : HttpCheck
    {
        private static NetQuestNumber instance;
        public static NetQuestNumber Instance { get { return instance; } }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this);
            }
            else
            {
                instance = this;
            }
            m_TcpAdr = "task_counter";
        }
        
        public void SendQuestNumber(string quest,string number)
        {
			int tempQuest = 0;

			// A non-numeric quest string leaves tempQuest at 0, because TryParse writes 0 on
			// failure.
			int.TryParse( quest, out tempQuest );

			QuestCountMode mode = new QuestCountMode(Player_Uid(), tempQuest, number);
            m_MsgSend = JsonUtility.ToJson(mode);
            Debug.Log(m_MsgSend);
            // Relies on m_TcpAdr from Awake and on the m_MsgSend just built.
            AddListenerNetHttp();
        }
        protected override void ReceiveMessage(string smg, int type)
        {
			IsAcceptSever = false;
        }
    }

}
