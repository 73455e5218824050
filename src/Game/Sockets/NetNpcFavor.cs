/*
 * Sends an NPC favor change request and, when the reply arrives, reads the new experience,
 * threshold, level and added favor. Send resets the cached reply values, stores the NPC id and
 * dance flag, serializes the request and registers for the HTTP reply. ShowFavor builds the award
 * prefab under t_TransParent and feeds it those values. A request not flagged as a dance shows the
 * prefab as soon as the reply is read. A dance request keeps the values until ShowFavor is called
 * elsewhere.
 */
using UnityEngine;
using SimpleJSON;
using Npc.Favor;

namespace Game.Sockets
{
    public class NetNpcFavor : Game.Sockets.HttpCheck
    {

        string m_Path = "Npc_Favor";
        string npc_id;
        int num1;
        /// <summary>
        /// 是否在跳舞，只有在跳舞时侯才会显示出来
        /// </summary>
        bool isDance = false;

        int current_exp;
        int up_exp;
        int level;
        int favor_add;
        NpcModleMgr npc_manager;

        /// <param name="num">整数</param>
        /// <param name="npcid">npcid</param>
        public void Send(string num, string npcid,bool _isDance = false)
        {
            Debug.Log(npcid + ":" + num);
            npc_manager = Singleton<NpcModleMgr>.Instance;
            npc_id =  npcid ;
            m_TcpAdr = "change_npc_favor";
            favor_add = level = up_exp = current_exp =  num1 =  0;
            isDance = _isDance;
            // int.TryParse leaves num1 at 0 when num is not an integer, so "abc" sends a change of
            // 0.
            int.TryParse(num, out num1);
            NpcFavorMode m = new NpcFavorMode(npcid, num1);
            m_MsgSend = JsonUtility.ToJson(m);
            AddListenerNetHttp();
        }

        /// <summary>
        /// 给npc增加跳舞的好感度
        /// </summary>
        public void ShowFavor()
        {
            // Shows nothing unless the dance flag is set and IsAcceptSever is false, which
            // ReceiveMessage sets once a reply has been read.
            if (!isDance || IsAcceptSever)
            {
                return;
            }
            NpcModle npc = npc_manager.GetNpcModle(npc_id);
            GameObject go = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Award/" + m_Path, t_TransParent, Vector3.zero);
            NpcFavorUp nfu = go.GetComponent<NpcFavorUp>();
            nfu.Add_Exp_Bar(current_exp, up_exp, level,npc);
            nfu.Exp_Play(favor_add);
        }

        protected sealed override void ReceiveMessage(string smg,int type)
        {
            IsAcceptSever = false;
            Debug.Log(smg);
            JSONNode node = JSONNode.Parse(smg);
            JSONNode front_node = node[HttpKeys.Key_data];
            current_exp = front_node[HttpKeys.Key_currentexp].AsInt;
            up_exp = front_node[HttpKeys.Key_upexp].AsInt;
            level = front_node[HttpKeys.Key_level].AsInt;
            favor_add = front_node[HttpKeys.Key_favor_add].AsInt;
            // For a non-dance request the flag is set only so that the ShowFavor guard passes and
            // the prefab appears at once.
            if (!isDance)
            {
                isDance = true;
                ShowFavor();
            }
        }
    } 

}
