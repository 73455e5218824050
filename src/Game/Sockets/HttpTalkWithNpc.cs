/*
 * Singleton that sends a talk request for an NPC and dance with the player's uid and clothes. It
 * then raises NpcTalkWithEvent with every data field copied as a string.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Sockets
{
    public class HttpTalkWithNpc : HttpCheck
    {
        public delegate void NpcTalkWithDelegate(Dictionary<string, string> data_dic);

        public event NpcTalkWithDelegate NpcTalkWithEvent;

        static HttpTalkWithNpc instance;

        public static HttpTalkWithNpc Instance { get => instance;}

        private void Awake()
        {
            // A duplicate destroys only its component; Destroy is deferred, so the rest of Awake
            // still runs on it.
            if (instance != null && instance != this)
            {
                Destroy(this);
            }
            else
            {
                instance = this;
            }

            m_TcpAdr = "talk_with_npc";

            RectTransform rect = gameObject.GetComponent<RectTransform>();

            // Centers the object with a 1080 by 1920 size; this throws if the object has no
            // RectTransform.
            rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 0.5f);

            rect.anchoredPosition3D = Vector3.zero;
            rect.sizeDelta = new Vector2(1080, 1920);
        }

        public void Send(string id, string danceId)
        {
            TalkWithMode twMode = new TalkWithMode(Player_Uid(), id, danceId, ClothList());

            m_MsgSend = JsonUtility.ToJson(twMode);

            AddListenerNetHttp();
        }

        protected sealed override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);

            IsAcceptSever = false;

            JSONNode jn = JSONNode.Parse(smg);

            // A null parse, or a data value that is not an object, leads to an empty dictionary;
            // unlike HttpNpcWalkMeet, no key is excluded.
            JSONClass jmode = (jn != null ? jn[HttpKeys.Key_data] : null) as JSONClass;

            if (jmode == null)
            {
                jmode = new JSONClass();
            }

            Dictionary<string, string> dicData = new Dictionary<string, string>();

            int len = jmode.Count;

            string[] keys = jmode.Keys();

            foreach (string key in keys)
            {
                Debug.Log(key);
                dicData.Add(key, (string)jmode[key]);
            }

            if (NpcTalkWithEvent != null)
            {
                NpcTalkWithEvent(dicData);
            }
        }
    }
}
