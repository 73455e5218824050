/*
 * Asks "has_special_dialog" whether a party moment or NPC interaction has a special dialog tree,
 * and routes the answer to DanceManage or the DanceNPC. SendSpecialDialog handles some cases
 * locally without a request. Otherwise it stores the request type and end type, which
 * ReceiveMessage later uses to choose its branch. ReceiveMessage sorts the reply into jsonType 0
 * to 3, loads the matching DialogTreeModle and dispatches on the stored type. The danceManage
 * setter must be called before any npc_happy or party request, because mDanceManage is used
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using Game.ModleMate;
using Game.Manage;

namespace Game.Sockets
{
	public class NetSpecialDialog : HttpCheck
	{
		private List<NpcModle> m_NpcModle;
		private DanceNPC npc_dance;
		/// <summary>
		/// 对话请求类型：party_ear, party_begin, party_end, npc_talk, npc_happy
		/// </summary>
		private string type;
		/// <summary>
		/// Passed through unchanged to DanceDialogSpecialEnd for party_end requests.
		/// </summary>
		private int mEndType = 0;
		private DanceLogic talk;
        #region 派对UI上下文
        private DanceManage mDanceManage;
        #endregion
		private static NetSpecialDialog instance;
		//单例 
		public static NetSpecialDialog Instance { get { return instance; } }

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
			talk = DanceLogic.Instance;
			m_NpcModle = new List<NpcModle> ();
			m_TcpAdr = "has_special_dialog";
		}

		public void SendSpecialDialog(DanceNPC npc_id, string type, int endType = 0)
		{
			npc_dance = npc_id;
			// An NPC that already has a talk dialog is not asked again.
			if (type == "npc_talk" && npc_dance != null && npc_dance.isTalkDialog) {
				return;
			}
			// An NPC that already has a task dialog gets a hobby dialog locally. Random.Range(0,
			// 2) returns 0 or 1, which picks hobby1 or hobby2 with equal chance, and no request is
			// sent.
			if (npc_dance!= null && npc_dance.isTaskDialog && type == "npc_happy") {
				talk.DanceLoveNum++;
				string favorstr = npc_dance.PartyNpc.npc_hobby1;
				int x = Random.Range (0, 2);
				if (x == 1) {
					favorstr = npc_dance.PartyNpc.npc_hobby2;
				}
				talk.NpcGenFavorDanceDialog (npc_dance, favorstr);
                mDanceManage.SetNpcMainOption(npc_dance);
                return;
			}
            
			// The type and end type are stored here and read back when the reply arrives, so a
			// second send before the reply changes how the first is handled.
			IsAcceptSever = false;
			this.type = type;
			mEndType = endType;
			string npcId = "-1";
			// With a null npc_id the NPCId access throws. The empty catch then leaves npcId as
			// "-1" and adds nothing to m_NpcModle.
			try {
				npcId = npc_id.NPCId;
				m_NpcModle.Add (npc_id.PartyNpc);
			} catch {}
			talk = DanceLogic.Instance;
			SpecialMode mode = new SpecialMode(Player_Uid(), talk.mCurrDanceId, npcId, type);
			m_MsgSend = JsonUtility.ToJson (mode);
			Debug.Log (m_MsgSend);
			AddListenerNetHttp();

		}


		protected override void ReceiveMessage(string smg, int type)
		{
			IsAcceptSever = false;
			Debug.Log (smg);
			string smges = Tool.FontTool.ChangeSmgTool(smg);

			// jsonType 1 means a party tree id came back, 2 means neither id, 3 means a special
			// dialog id, and 0 means parsing failed.
			string taskId = string.Empty;
			int jsonType = 0;
			string treeIdParty = "0";
            string specialDialog = "0";
			// Any exception while parsing leaves jsonType 0 and the ids at their defaults.
			try {
                SimpleJSON.JSONNode pares = SimpleJSON.JSONNode.Parse(smges);
                SimpleJSON.JSONNode data = pares[HttpKeys.Key_data];
                treeIdParty = (string)data[HttpKeys.Key_treeidParty];
                taskId = (string)data[HttpKeys.Key_task_id];
				Debug.Log (treeIdParty);
				if (treeIdParty != "0") {
					jsonType = 1;
				}else {
                    specialDialog = (string)data[HttpKeys.Key_special_dialog];
                    if(specialDialog == "0")
                    {
                        jsonType = 2;
                    }
                    else
                    {
                        jsonType = 3;
                    }
					
				}
				Debug.Log (jsonType);
			} catch {
				
			}

			// Types 0 and 1 look up treeIdParty, which is still "0" when parsing failed.
			if (jsonType < 2) {
				DialogTreeModle dialogtreeModle = ModleJson<DialogTreeModle>.InitParty().GetItemObject(treeIdParty);
				if (this.type == "npc_happy") 
				{
					talk.DanceLoveNum++;
					// Without a party tree, npc_happy falls back to a randomly chosen hobby
					// dialog.
					if (jsonType == 0) {
						string favorstr = npc_dance.PartyNpc.npc_hobby1;
						int x = Random.Range (0, 2);
						if (x == 1) {
							favorstr = npc_dance.PartyNpc.npc_hobby2;
						}
						talk.NpcGenFavorDanceDialog (npc_dance, favorstr);
					}else {
						if (npc_dance!= null && !npc_dance.isTaskDialog && dialogtreeModle != null) {
							npc_dance.isTaskDialog = true;
						}
						// The tree is appended even when the lookup returned null.
						npc_dance.specialTrees.Add (dialogtreeModle);

					}
                    mDanceManage.SetNpcMainOption(npc_dance);
                }
				else if(this.type == "party_ear")
				{
                    mDanceManage.DanceDialogSpecialEar(jsonType, dialogtreeModle);
				}
				else if(this.type == "party_begin")
				{
                    mDanceManage.DanceDialogSpecialStart(jsonType, dialogtreeModle);
				}
				else if(this.type == "party_end")
				{
                    mDanceManage.DanceDialogSpecialEnd(jsonType, dialogtreeModle, mEndType);
				}
				else if(this.type == "npc_talk")
				{
					if(npc_dance != null)
					{
						npc_dance.mNpcDailog = dialogtreeModle;
						if (!npc_dance.isTalkDialog && dialogtreeModle != null) {
							npc_dance.isTalkDialog = true ;
						}
					}
					mDanceManage.DanceDialogSpecialTalk(jsonType, dialogtreeModle,npc_dance);
				}
			} else {
				// Types 2 and 3 look up the special dialog id instead of the party tree id.
				DialogTreeModle dialogtreeModle = ModleJson<DialogTreeModle>.InitParty().GetItemObject(specialDialog);
				if (this.type == "npc_happy") 
				{
                    talk.DanceLoveNum++;
                    if (jsonType == 2) {
						string favorstr = npc_dance.PartyNpc.npc_hobby1;
						int x = Random.Range (0, 2);
						if (x == 1) {
							favorstr = npc_dance.PartyNpc.npc_hobby2;
						}
						talk.NpcGenFavorDanceDialog (npc_dance, favorstr);
					}
					if (jsonType == 3) {
						TaskTable taskModle = TaskManager.Instance.TaskInf (taskId);
						// The TaskTrees entry carries the task name, or an empty string if TaskInf
						// finds nothing.
						taskId =  taskModle != null ? taskModle.Name : string.Empty;
						DanceNPC.TaskTrees taskTree =new DanceNPC.TaskTrees (taskId,dialogtreeModle);
						npc_dance.questDialog =taskTree;
						if (npc_dance!= null && !npc_dance.isTaskDialog && taskTree != null) {
							npc_dance.isTaskDialog = true;
						}

					}
                    mDanceManage.SetNpcMainOption(npc_dance);
                }
				else if(this.type == "party_ear")
				{
                    // Maps 2 to 0 and 3 to 1, so DanceManage receives the same 0 or 1 meaning as
                    // in the party tree branch.
                    jsonType = jsonType == 2 ? 0 : 1;
					mDanceManage.DanceDialogSpecialEar(jsonType, dialogtreeModle);
				}
				else if(this.type == "party_begin")
				{
                    jsonType = jsonType == 2 ? 0 : 1;
					mDanceManage.DanceDialogSpecialStart(jsonType, dialogtreeModle);
				}
				else if(this.type == "party_end")
				{
                    jsonType = jsonType == 2 ? 0 : 1;
                    mDanceManage.DanceDialogSpecialEnd(jsonType, dialogtreeModle, mEndType);
				}
				else if(this.type == "npc_talk")
				{
					if(npc_dance != null)
					{
						npc_dance.mNpcDailog = dialogtreeModle;
						if (!npc_dance.isTalkDialog && dialogtreeModle != null) {
							npc_dance.isTalkDialog = true ;
						}
					}
					mDanceManage.DanceDialogSpecialTalk(jsonType, dialogtreeModle,npc_dance);
				}
			}


            
		}
        /// <summary>
        /// 派对
        /// </summary>
        public DanceManage danceManage
        {
            // Only the setter is public, so callers supply the DanceManage but only this class
            // reads it.
            set
            {
                mDanceManage = value;
            }
            private get
            {
                return mDanceManage;
            }
        }
	}
}
