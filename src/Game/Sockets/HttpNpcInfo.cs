/*
 * Requests the NPC list and copies each NPC's experience, favor and four unlock flags into the
 * models held by NpcModleMgr. It then runs the callback given to MsgSendCheak.
 */
using Game.ModleMate;
using Game.Tool;
using SimpleJSON;
using System;
using UnityEngine;

namespace Game.Sockets
{
    public class HttpNpcInfo : HttpCheck
    {
        private NpcModleMgr m_Npc_Manage;

        public void MsgSendCheak(Action backCall)
        {
            if (m_Npc_Manage == null)
            {
                m_Npc_Manage = Singleton<NpcModleMgr>.Instance;
            }

            // Stored for the reply, which calls it even when the reply was "-1" or parsing failed.
            d_HttpBackCall = backCall;

            m_TcpAdr = "get_npc_list";

            SerializeMode serizal = new SerializeMode();
            serizal.Uid = UserPlayer.Instance.uid;

            m_MsgSend = JsonUtility.ToJson(serizal);

            Debug.Log(m_MsgSend);

            AddListenerNetHttp();
        }

        protected override void ReceiveMessage(string smg, int type)
        {
            // Clears the pending flag through the property, which stops the loading tick.
            IsAcceptSever = false;

            if (smg != "-1")
            {
                JSONNode datasj= JSONNode.Parse(smg)[HttpKeys.Key_data];

                JSONClass jnodecs = (JSONClass)datasj;

                string[] keys = jnodecs.Keys();

                if (keys != null)
                {
                    // Only the first min(key count, NPC count) keys are applied; with 5 keys and 3
                    // NPCs, the last two keys are ignored.
                    int len = m_Npc_Manage.Npc.Count;

                    if (keys.Length < len)
                    {
                        len = keys.Length;
                    }

                    for (int i = 0; i < len; i++)
                    {
                        NpcModle npc_mode = m_Npc_Manage.GetNpcModle(keys[i]);

                        // A missing NPC or field throws and skips only the rest of that NPC;
                        // values assigned before the throw are kept.
                        try
                        {
                            JSONNode jm_n = jnodecs[keys[i]];

                            npc_mode.upexp = jm_n[HttpKeys.Key_upexp].AsInt;

                            npc_mode.curr_exp = jm_n[HttpKeys.Key_currentexp].AsInt;

                            // Key_favorlevel fills Npc_Favor, and Key_favor fills level.
                            npc_mode.Npc_Favor = jm_n[HttpKeys.Key_favorlevel].AsInt;

                            npc_mode.level = jm_n[HttpKeys.Key_favor].AsInt;

                            JSONNode intel_unlock = jm_n["intel_unlock"];

                            // is_unlock_1 to is_unlock_4 fill slots 0 to 3.
                            npc_mode.isUnlock[0] = intel_unlock["is_unlock_1"].AsInt;
                            npc_mode.isUnlock[1] = intel_unlock["is_unlock_2"].AsInt;
                            npc_mode.isUnlock[2] = intel_unlock["is_unlock_3"].AsInt;
                            npc_mode.isUnlock[3] = intel_unlock["is_unlock_4"].AsInt;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            if (d_HttpBackCall != null)
            {
                d_HttpBackCall();
            }
        }
    }
}
