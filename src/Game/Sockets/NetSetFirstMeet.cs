/*
 * Singleton that tells "set_first_meet" the player has met an NPC. SendFirstMeet remembers the NPC
 * id and posts it with the player uid. When the reply reports is_first_meet as 1, ReceiveMessage
 * spawns the Npc_Favor prefab under the parent and grants first-meeting experience for that NPC.
 */
using UnityEngine;
using Game.Tool;
using Game.Logic;
using Npc.Favor;

namespace Game.Sockets
{
	public class NetSetFirstMeet : HttpCheck
	{

        private string npcId;

		private static NetSetFirstMeet instance;

		public static NetSetFirstMeet Instance{ get { return instance;}}

		void Awake(){

			if(instance != null && instance!= this){
				Destroy (this);
			}
			else{
				instance = this;
				// The endpoint is set only on the surviving instance. A duplicate destroys its
				// component before this step.
				m_TcpAdr = "set_first_meet";
			}

		}

        public void SendFirstMeet(string npc_id)
        {
            // Kept so the reply can look up the NpcModle. A second send before the reply replaces
            // it.
            npcId = npc_id;
            ChatDialogMode mode = new ChatDialogMode(Player_Uid(), npc_id);
            m_MsgSend = JsonUtility.ToJson(mode);
			AddListenerNetHttp();

		}
        protected override void ReceiveMessage(string smg, int type)
        {
			IsAcceptSever = false;
			SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse (smg);
			int is_first = pares [HttpKeys.Key_data] ["is_first_meet"].AsInt;
			// Any value other than 1 does nothing.
			if (is_first == 1) { 
				NpcModle npc = NpcModleMgr.Instance.GetNpcModle (npcId); 
				GameObject prefab = HttpInitCreat.InitHttpInitCreat ("Prefab/Award/Npc_Favor", transform.parent, Vector3.one);
				prefab.GetComponent <NpcFavorUp>().Add_Exp_First (npc);

			}
		}
	}
}
