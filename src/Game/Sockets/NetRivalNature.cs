/*
 * Requests a dance fight against an NPC at "fight_with_npc" and turns the reply into per-step
 * results. Send collects the ids of the currently worn clothes, or the dance-step clothing ids
 * when nothing is worn, and posts them with the current dance id. ReceiveMessage checks the
 * result, records NPC feeling levels in DanceLogic, and builds a dictionary keyed by step index.
 * It then raises RivalNatureEvent once with the dictionary and the win flag. The event is cleared
 * after firing, so listeners must subscribe again before each Send.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using Game.ModleMate;

namespace Game.Sockets
{
	public class NetRivalNature : HttpCheck
	{
        //参数:舞步对应属性键值， 是否赢得派对
        public delegate void RivalNatureDelegate(Dictionary<int, int[]> nature_dic, bool iswin);
        public event RivalNatureDelegate RivalNatureEvent;

		public  void Send( string npc_id )
		{
            m_TcpAdr = "fight_with_npc";
            // Only the dictionary keys, the clothing ids, are sent.
            Dictionary<int, ClothModle> clothdic = PartModleData.instance.DicCurrClothes;
            List<int> clothlist = new List<int>();
            foreach (KeyValuePair<int, ClothModle> tkv in clothdic)
            {
                clothlist.Add(tkv.Key);
            }
            UserPlayer user = UserPlayer.Instance;
            // With no worn clothes, the CCDid of every dance-step clothing entry is used instead.
            if (clothlist.Count == 0)
            {
                int count = UserPlayer.Instance.ClothDanceList.Count;
                //舞步
                List<ClothModle> clothM = UserPlayer.Instance.ClothDanceList;
                for (int i = 0; i < count; i++)
                {
                   clothlist.Add(clothM[i].CCDid);
                }
            }
			RivalNpcMode mode = new RivalNpcMode( DanceLogic.Instance.mCurrDanceId,npc_id, clothlist );
			m_MsgSend = JsonUtility.ToJson(mode);
			AddListenerNetHttp();
		}

        protected override void ReceiveMessage(string smg, int type)
		{
			Debug.Log (smg);
			IsAcceptSever = false;
			// A raw reply of "-1" ends handling before any parsing and without raising the event.
			if (smg == "-1")
			{
				return;
			}
			smg = Game.Tool.FontTool.ChangeSmgTool (smg);
			SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smg);
			// A failed result code stops here, and the event is not raised.
			if (!ReceiveSucces (pares [HttpKeys.Key_result].AsInt)) {
				return;
			}
			SimpleJSON.JSONNode data = pares [HttpKeys.Key_data];
			Dictionary<int, int[]> dic = new Dictionary<int, int[]>();
			
			SimpleJSON.JSONNode sc1 = data[HttpKeys.Key_score];
			SimpleJSON.JSONArray subarrays = (SimpleJSON.JSONArray)sc1;
			// The npc score, flower and npc flower arrays are read at the same index as the score
			// array, so they must be at least as long.
			SimpleJSON.JSONArray npc_subarrays = (SimpleJSON.JSONArray)data [HttpKeys.Key_npcscore];
			SimpleJSON.JSONArray flowerarrays = (SimpleJSON.JSONArray)data [HttpKeys.Key_flower];
			SimpleJSON.JSONArray npcflowerarrays = (SimpleJSON.JSONArray)data [HttpKeys.Key_npcflower];


            SimpleJSON.JSONClass feeling_npc_jo = (SimpleJSON.JSONClass)data[HttpKeys.Key_feeling_npc];
            string[] keys = feeling_npc_jo.Keys();
            if (keys != null && keys.Length > 0)
            {
                DanceLogic logic = DanceLogic.Instance;
                // Only NPCs that GetItemCurrAllLoveNpc finds get a DanceLoves entry with their
                // feeling level.
                for (int i = 0; i < keys.Length; i++)
                {
                    string npc = keys[i];
                    DanceNPC cnpc = logic.GetItemCurrAllLoveNpc(npc);
                    if (cnpc != null)
                    {
                        int feeling_level = feeling_npc_jo[npc][HttpKeys.Key_Feeling_level].AsInt;
                        DanceLoves love = new DanceLoves(cnpc, npc, feeling_level);
                        logic.AddCurrLoveNpc(love);
                    }
                }
            }

			// The number of score entries sets how many steps go into the dictionary.
			int count = subarrays.Count;

			int sc = 0;
			int cscx = 0;

			for (int i = 0;  i < count; i++) {
				// The slots are [0] player score, [1] player flowers, [2] npc score, [3] npc
				// flowers and [4] the nature index of the step key. For example, score ["X",80],
				// flower 3, npc score ["X",70] and npc flower 2 give {80,3,70,2,NatureIndex("X")}.
				int[] tempArr1 = new int[5];
				SimpleJSON.JSONArray jarr = (SimpleJSON.JSONArray)subarrays [i];
				SimpleJSON.JSONArray jarr1 = (SimpleJSON.JSONArray)npc_subarrays [i];
				string key = (string)jarr [0];
				tempArr1 [4] = EnterDance.NatureIndex (key);
				tempArr1 [0] = jarr [1].AsInt;
				tempArr1 [1] = flowerarrays [i].AsInt;
				tempArr1 [2] = jarr1 [1].AsInt;
				tempArr1 [3] = npcflowerarrays [i].AsInt;
	
				// Flower totals for both sides are summed across all steps.
				sc += flowerarrays [i].AsInt;
				cscx += npcflowerarrays [i].AsInt;
				dic.Add (i, tempArr1);
			}

			// Equal flower totals switch on the second and third children of
			// "Object_Rival_1_Entmy".
			if (sc == cscx) {

				GameObject gameObject =	GameObject.Find ("Object_Rival_1_Entmy");
				gameObject.transform.GetChild (1).gameObject.SetActive (true);
				gameObject.transform.GetChild (2).gameObject.SetActive (true);

			}


			// Any nonzero iswin value counts as a win.
			int vic = data [HttpKeys.Key_iswin].AsInt;
			bool isvic;
			if (vic == 0) {
				isvic = false;
			}else {
				isvic = true;
			}
            if (RivalNatureEvent != null)
            {
                RivalNatureEvent(dic, isvic);
                // Cleared after one call, so a later reply with no new subscriber raises nothing.
                RivalNatureEvent = null;
            }
			
			
		}
	}
}
