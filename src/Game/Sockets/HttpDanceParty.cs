/*
 * Fetches the chapter list when the component starts and rebuilds the party invitation list from
 * the reply. Normal parties come from an object keyed by dance ID, and each is tagged with its
 * task's name. Super parties come from an array of dance names, and their details are copied from
 * a per-name object into the matching Dance from DanceMgr. The invitation UI is refreshed at the
 * end.
 */
using Game.ModleMate;
using Invitation;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Sockets
{
    public class HttpDanceParty : HttpCheck
    {
        private void Start()
        {
            SendMessage();
        }

        protected override void SendMessage()
        {
            // A caller may set the address before Start; otherwise the chapter list is requested.
            if (m_TcpAdr == null)
                m_TcpAdr = "get_chapter_list";

            SerializeMode par = new SerializeMode();
            par.Uid = UserPlayer.Instance.uid;

            m_MsgSend = JsonUtility.ToJson(par);

            Debug.Log(m_MsgSend);

            AddListenerNetHttp();
        }

        protected override void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);

            // Goes through the property, so the loading tick stops and its prefab is removed
            // before parsing.
            IsAcceptSever = false;

            PartyInvitation GameInvitation = GameStartLogic.Instance.Invitation;
            // The list is cleared first, so the reply replaces earlier entries rather than adding
            // to them.
            GameInvitation.DanceUserListClear();

            JSONNode jn = JSONNode.Parse(smg);

            JSONNode datasj = jn[HttpKeys.Key_data];

            DanceMgr _danceMgr = Singleton<DanceMgr>.Instance;

            //普通派对

            JSONClass normallist = (JSONClass)datasj[HttpKeys.Key_normallist];

            string currDanceId = string.Empty;

            if (_danceMgr.TaskDance != null)
            {
                currDanceId = _danceMgr.TaskDance.ID;
            }

            for (int n = 0; n < normallist.Count; n++)
            {
                string danceId = normallist.Keys()[n];

                // The dance matching the current task gets flag 0, and all others get 1.
                if (currDanceId != danceId)
                {
                    GameInvitation.PIaddDance(danceId, 1);
                }
                else
                {
                    GameInvitation.PIaddDance(danceId, 0);
                }

                // A value naming no task (null arrives as -1, see ChangeSmgTool) gives the dance an
                // empty task name.
                if (Singleton<TaskManager>.Instance.TaskInf(normallist[n]) != null)
                {
                    // normallist[n] reads the nth value by position, paired with the nth key read
                    // above.
                    GameInvitation.AddTaskName(danceId, Singleton<TaskManager>.Instance.TaskInf(normallist[n]).Name);
                }
                else
                {
                    GameInvitation.AddTaskName(danceId, string.Empty);
                }
            }

            //超级派对
            NpcModleMgr npcmgr = Singleton<NpcModleMgr>.Instance;
            JSONArray dancenos = (JSONArray)datasj[HttpKeys.Key_randomlist];

            JSONNode danceInfo = datasj[HttpKeys.Key_randomchapter];

            for (int i = 0; i < dancenos.Count; i++)
            {
                string name = dancenos[i].ToString(false);

                IDanceType dt = _danceMgr.DanceTypeGet(name);

                // Names that DanceMgr does not know are skipped, so they get no invitation entry.
                if (dt == null) continue;

                List<DanceNPC> npcs = new List<DanceNPC>();

                if (dt != null)
                {
                    Dance _dance_type = (Dance)dt;

                    string faction = (string)danceInfo[name]["party_faction"];
                    int diff = danceInfo[name]["party_difficulty"].AsInt;
                    string nature = (string)danceInfo[name]["party_attribute"];
                    string bg = (string)danceInfo[name]["party_background"];
                    string title = (string)danceInfo[name]["party_theme"];
                    int level = danceInfo[name]["level"].AsInt;
                    int time = danceInfo[name]["party_time"].AsInt;
                    int power = danceInfo[name]["party_power_cost"].AsInt;

                    int npc_num = 0;
                    JSONArray npcs_array = null;
                    // A missing or non-array npc_list throws on the cast or on Count and is
                    // caught, which leaves the party with no NPCs.
                    try
                    {
                        npcs_array = (JSONArray)danceInfo[name]["npc_list"];
                        npc_num = npcs_array.Count;
                    }
                    catch
                    {
                    }

                    for (int n = 0; n < npc_num; n++)
                    {
                        // Each NPC ID is resolved through NpcModleMgr, and the sort index starts
                        // at 0.
                        NpcModle npc_m = npcmgr.GetNpcModle(npcs_array[n].ToString(false));

                        DanceNPC npc = new DanceNPC(npc_m);
                        npc.NPCId = npc_m.npc_id;
                        npc.NPCIdSort = 0;

                        npcs.Add(npc);
                    }
                    // The fetched values are written into the Dance object that DanceMgr returned.
                    _dance_type.Time = time;
                    _dance_type.Level = level;
                    _dance_type.NPC = npcs;
                    _dance_type.BG = bg;
                    _dance_type.Diff = diff;
                    _dance_type.Nature = nature;
                    _dance_type.Title = title;
                    _dance_type.Famliy = faction;
                    _dance_type.PowerCost = power;

                    _dance_type.CurrCreatTime = (string)danceInfo[name]["current_time"];

                    // Super parties are always added with flag 1.
                    GameInvitation.PIaddDance(name, 1);
                }
            }
            try
            {
                // If this object has no InvitationConent, the call throws and the catch logs a
                // message instead.
                gameObject.GetComponent<InvitationConent>().ConentAwake();
            }
            catch
            {
                Debug.Log("已经不在这个场景了...");
            }
        }
    }
}
