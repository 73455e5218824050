/*
 * Sends a meet request for an NPC with the player's clothes and passes the reply's data fields to
 * MeetEvent subscribers as strings.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Sockets
{
    public class HttpNpcWalkMeet : HttpCheck
    {
        public delegate void MeetDelegate(Dictionary<string,string> data_dic);

        public event MeetDelegate MeetEvent;

        private void Awake()
        {
            // The address is fixed once here; MsgSendCheak only fills the body.
            m_TcpAdr = "meet_npc_in_party_walk";
        }

        public void MsgSendCheak(string id)
        {
            ComesOnStage comesOn = new ComesOnStage(id, ClothList());

            m_MsgSend = JsonUtility.ToJson(comesOn);

            Debug.Log(m_MsgSend);
            AddListenerNetHttp();
        }

        protected sealed override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);

            IsAcceptSever = false;

            JSONNode jn = JSONNode.Parse(smg);

            JSONClass jmode = jn[HttpKeys.Key_data] as JSONClass;

            // A reply without an object under data gives subscribers an empty dictionary.
            if (jmode == null)
            {
                jmode = new JSONClass();
            }

            Dictionary<string, string> dicData = new Dictionary<string, string>();

            int len = jmode.Count;

            foreach (string key in jmode.Keys())
            {
                // The meet flag itself is left out of the dictionary.
                if (key == HttpKeys.Key_ismeet)
                {
                    continue;
                }

                dicData.Add(key, (string)jmode[key]);
            }

            // With no subscribers, the reply is parsed and then discarded.
            if (MeetEvent!=null)
            {
                MeetEvent(dicData);
            }
        }
    }
}
