/*
 * Keeps a scrolling grid of NPC portrait entries that are added as NPCs are found and updated as
 * their state changes. Entries live in TLOnpcIdList, a pool kept across disable, and nFindNpc
 * counts how many of its leading entries are in use. OnEnable resets that count, and OnDisable
 * hides every entry and restores the grid size. Lookups by NPC id scan only the in-use entries,
 * and clicking an entry sends its id through the global "CheckNpc" event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Game.ModleMate;
using Game.Logic;


namespace Game.UIView.Dances
{
	public class TalkLookOption : MonoBehaviour
	{
		public Button TLOnoBtn;

		public Scrollbar TLOscrBar;

		public RectTransform TLOgridRect;

		public Text TLETexPromt;

		private GameObject TLOscrGobj;

		private GameObject TLOgridGobj;

		private Transform TLOgridTran;

		private ScrollRect TLOscrRect;

		private List<TalkLookFor> TLOnpcIdList;

		private Sprite[] TLOstate;

		private Vector2 TLOgridSizeV2 = Vector2.zero;

		private Vector2 TLOconstSizeV2 = new Vector2(0, 265);

		private int nFindNpc;

		private string currId;

		private int TLOnpcNum = 8;

		private bool is_Active = true;

		private string TLOCloth_Infomation = "Talk_Find_Item";

		private string TLOspritePath = @"Find/";

		void Awake()
		{ 
			TLOscrGobj = TLOscrBar.gameObject;
			TLOgridGobj = TLOgridRect.gameObject;
			TLOgridTran = TLOgridGobj.transform;
			TLOscrRect = TLOgridGobj.transform.parent.GetComponent<ScrollRect>();
			TLOgridSizeV2 = TLOgridRect.sizeDelta;
			TLOnpcIdList = new List<TalkLookFor> ();

			TLOstate = new Sprite[2];

			TLOscrGobj.SetActive(false);
			SetTLOstate();
		}

		void OnEnable()
		{
			TLOnpcNum = 8;
			nFindNpc = 0;
			is_Active = true;
		}

		void OnDisable()
		{
			is_Active = false;

			for (int i = 0, j = TLOnpcIdList.Count; i < j; i++)
			{
				TLOnpcIdList[i].gameObject.SetActive(false);
			}

			TLOgridRect.sizeDelta = TLOgridSizeV2;

		}
		/// <summary>
		/// Returns the index of the in-use entry with this id and sets isHave to true. If none of
		/// the first nFindNpc entries match, it returns -1 and sets isHave to false.
		/// </summary>
		private int IsHaveNpc(string sNpcId ,out bool isHave )
		{
			for (int i = 0; i < nFindNpc; i++)
			{
				if (TLOnpcIdList[i].TLFnpcTopID == sNpcId)
				{
					isHave = true;
					return i;
				}
			}
			isHave= false;
			return -1;
		}

		//npc 初始化方法调用初始化方法
		public void TLOlookForAddOption(DanceNPC danceNpc ,NpcState stateNS)
		{
			//关闭时或NPC为空时不添加
			if (!is_Active||null == danceNpc)
			{
				return;
			}

			bool isHaveNpc ;

			IsHaveNpc(danceNpc.NPCId, out isHaveNpc);

			if (isHaveNpc)
			{
				return;
			}

			// The new entry takes slot nFindNpc-1. A hidden pooled entry there is reused;
			// otherwise a new one is created. The click listener and the list add happen only for
			// new entries, so reused ones are not wired twice.
			nFindNpc++;
			GameObject gobj = null;
			bool isInitMethod = false;
			if (nFindNpc <= TLOnpcIdList.Count)
			{
				gobj = TLOnpcIdList[nFindNpc -1].gameObject;
				gobj.SetActive(true);
				isInitMethod = true;
			}
			Sprite TLOnpcStateSQ = null;
			string nameStr = string.Empty;
            // When DanceLogic.IsGrilToDanceType() is false, every entry shows the same localized
            // string instead of the NPC's family name.
            if (!DanceLogic.IsGrilToDanceType())
			{
				nameStr = Singleton<Language>.Instance.Get("21357");
			}
			else
			{
				nameStr = danceNpc.PartyNpc.npc_familyname;
			}
			string DanceNPCId = danceNpc.NPCId;
			switch (stateNS)
			{
			case NpcState.NoneNS:
				break;
			case NpcState.StarNS:
				TLOnpcStateSQ = TLOstate[0];
				break;
			case NpcState.TaskNS:
				TLOnpcStateSQ = TLOstate[1];
				break;
			default:
				break;
			}
			if (null == gobj)
			{
				gobj = TLOInitance ();
			}
			TalkLookFor TLFobj = gobj.GetComponent<TalkLookFor>();
			 TLFobj.SetTLFitem(danceNpc.PartyNpc.npc_npc_head, nameStr,TLOnpcStateSQ,stateNS,danceNpc.NPCId);
			//do the init job
			if (!isInitMethod)
			{
				TLFobj.TLFnpcTopBtn.onClick.AddListener(() => SetTLOcurrID(TLFobj));
				TLOnpcIdList.Add(TLFobj);
			}
			// Each time the count passes the capacity, which starts at 8, the capacity grows by 4
			// and the grid is enlarged; for example, the 9th NPC raises it to 12.
			if (nFindNpc > TLOnpcNum)
			{
				TLOnpcNum = TLOnpcNum+ 4;
				SetTLOscrBar();
			}
		}
		public void TLOlookForOption(string danceNpcId, NpcState stateNS)
		{
			bool isHaveNpc;

			int index = IsHaveNpc(danceNpcId, out isHaveNpc);

			if (!isHaveNpc||index == -1)
			{
				return;
			}

			TalkLookFor TLFgobj = TLOnpcIdList[index];

			int enumValue = (int)stateNS;
			// State only moves up. The new state is applied only when its integer value exceeds
			// the current one, and value n uses sprite TLOstate[n-1].
			if (enumValue > (int)TLFgobj.TLFnpcSTate)
			{
				TLFgobj.SetTLFstate(stateNS ,TLOstate[enumValue -1]);
			}
		}

		public void TLOlookForTask(string danceNpcId, NpcState stateNS)
		{
			bool isHaveNpc;

			int index = IsHaveNpc(danceNpcId, out isHaveNpc);

			if (!isHaveNpc||index == -1)
			{
				return;
			}

			TalkLookFor TLFgobj = TLOnpcIdList[index];

			int enumValue = (int)stateNS;
			// Unlike TLOlookForOption, this sets the state whatever the current one is; value 0
			// hides the icon.
			if (enumValue == 0)
			{
				TLFgobj.SetTLFstate(stateNS ,null);
				return;
			}
			TLFgobj.SetTLFstate(stateNS ,TLOstate[enumValue -1]);

		}

		private GameObject TLOInitance()
		{
			GameObject gobj = Instantiate(Resources.Load("Prefab/Talk/" + TLOCloth_Infomation) as GameObject)as GameObject;
			gobj.transform.SetParent (TLOgridTran);
			gobj.transform.localScale = Vector3.one;
			gobj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			return gobj;
		}
		private void SetTLOscrBar()
		{
			TLOscrGobj.SetActive(true);

			// The grid gains 265 units of height for each 4 slots beyond 8. A capacity of 12 gives
			// 1 step, and 16 gives 2 steps, or 530 extra units.
			int enumValue = (int)((TLOnpcNum - 8) * 0.25f) ;

			TLOgridRect.sizeDelta = TLOgridSizeV2 + enumValue * TLOconstSizeV2;
			TLOscrRect.movementType = ScrollRect.MovementType.Clamped;
		}
		private void SetTLOstate()
		{
			TLOstate[0] = Resources.Load ("UI/Dance/" + TLOspritePath + "28_touxiang_2", typeof(Sprite)) as Sprite;
			TLOstate[1] = Resources.Load ("UI/Dance/" + TLOspritePath + "28_touxiang_3", typeof(Sprite)) as Sprite;
		}

		private void SetTLOcurrID(TalkLookFor TLFobj)
		{
			Singleton<EventDispatch>.Instance.TriggerEvent<string>("CheckNpc", TLFobj.TLFnpcTopID);
		}
	}
}
