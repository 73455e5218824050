/*
 * Lists the player's lottery tickets as clickable slots and sends a draw request when one is
 * clicked. Each time the object is enabled it requests ticket data over HTTP; the reply comes back
 * through JsonToData and is laid out one ticket per frame by ResetTickeItem and SetTicket. Slots
 * are kept in mListStu and reused by index across refreshes. A click stores the ticket and its
 * slot in mTicket and stackStu and locks further clicks through isCanSend. The Han_OpenEggEft
 * event then updates that slot, may spawn the opening animation, and releases the lock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Game.Tool;
using Game.ModleMate;
using Game.Sockets;
using SimpleJSON;

namespace Lottery
{
	/// <summary>
	/// 显示抽奖券
	/// </summary>
	public class LotteryTicketShow : MonoBehaviour
	{
		/// <summary>
		/// 抽奖券排列网格
		/// </summary>
		private GridLayoutGroup ticketGrid;
		/// <summary>
		/// 用于货币存储的结构
		/// </summary>
		private List<StackStu> mListStu;
		/// <summary>
		/// 是否可以发送抽奖信息
		/// </summary>
		private bool isCanSend;
		/// <summary>
		/// 存储选中的道具
		/// </summary>
		private StackStu stackStu;
		/// <summary>
		/// Ticket of the draw in progress. It is set by OnClickTicket and read and cleared by
		/// OpenEggEftPlay; SetTicket declares a local of the same name, so it never touches this
		/// field.
		/// </summary>
		private Ticket mTicket;
		/// <summary>
		/// 加载预设路径
		/// </summary>
		private string path = "Prefab/Shop/TicketItem";
		/// <summary>
		/// 道具数量
		/// </summary>
		private int ticketNum = 3;

		/// <summary>
		/// 类初始化
		/// </summary>
		void Awake()
		{
			// The ticket table is loaded before its length is read and before SetTicket looks
			// tickets up by id.
			Tickets.TicketsIO ();
			ticketNum = Tickets.TicketLength ();

			ticketGrid = gameObject.GetComponent<GridLayoutGroup>();

			mListStu = new List<StackStu>();

			// Matched by the RemoveEvent in OnDestroy, so the dispatcher keeps no handler for a
			// destroyed object.
			Singleton<EventDispatch>.Instance.AddEvent<int>(HandlerID.Han_OpenEggEft,OpenEggEftPlay);
		}

		/// <summary>
		/// 类显示
		/// </summary>
		void OnEnable()
		{
			// The request repeats on every enable, so counts are refreshed each time the panel is
			// shown.
			GetTicketData();
		}

		/// <summary>
		/// 类消毁
		/// </summary>
		void OnDestroy()
		{
			Singleton<EventDispatch>.Instance.RemoveEvent<int>(HandlerID.Han_OpenEggEft,OpenEggEftPlay);
		}

		/// <summary>
		/// 获取抽奖券信息
		/// </summary>
		void GetTicketData()
		{
			SerializeMode serialize = new SerializeMode ();
			serialize.Set ();
			string sendJson = JsonUtility.ToJson (serialize);

			// JsonToData is set as the delegate on the shared client before the request is sent.
			HttpCheckClient.Intance.delNetGoodsList = JsonToData;
			HttpCheckClient.Intance.SendMessage (sendJson, 53, "get_lottery_ticket_data", null);
		}

		/// <summary>
		/// 信息返回后的回调函数
		/// </summary>
		/// <param name="content">返回的信息</param>
		void JsonToData(string content)
		{
			Debug.Log (content);
			// A reply of "-1" leaves the current slots unchanged.
			if (content == "-1") {
				return;
			}
			StartCoroutine (ResetTickeItem (content));
		}

		/// <summary>
		/// 重置道具显示
		/// </summary>
		/// <param name="content">JSON数据信息</param>
		/// <returns>The tickets item.</returns>
		IEnumerator ResetTickeItem(string content)
		{
			JSONNode node = JSONNode.Parse (content);
			JSONNode ticket_list = node ["data"];
			// "data" must be a JSON object keyed by ticket id, because of the JSONClass cast. For
			// example {"data":{"5":{"num":2}}} gives key "5", which leads to SetTicket(0, 5, 2).
			string[] ticket_keys = ((JSONClass)ticket_list).Keys ();

			int count = ticket_keys.Length;

			// The prompt is shown first and hidden by SetTicket once a ticket is actually
			// displayed. If every ticket has zero count or an unknown id, or the list is empty,
			// the prompt stays visible.
			transform.parent.parent.Find ("Prompt").gameObject.SetActive (true);

			for(int i = 0; i < count; i++)
			{
				// The wait before each item spreads the slot instantiation over several frames.
				yield return HttpLoop.waitFDS;

				string key = ticket_keys [i];
				int ticket_id = int.Parse (key);

				SetTicket (i, ticket_id, ticket_list [key] ["num"].AsInt);
			}
		}

		/// <summary>
		/// 播放打开彩蛋后的特效
		/// </summary>
		/// <param name="value">int 参数值 11抽奖券，13钻石</param>
		void OpenEggEftPlay(int value)
		{
			if (value == 11 || value == 13) {
				UnityEngine.Debug.Log ("Ticket:" + value);
				// The count was already decremented in OnClickTicket, so reaching zero hides the
				// clicked slot instead of showing "0".
				int num = mTicket.Num;
				if (num == 0) {
					stackStu.game.SetActive (false);
				} else {
					stackStu.Num [2].text = num.ToString ();
				}

				if(value == 13)
				{
					LotteryVersion.ReadVersion ();
					LotteryVersion ver = LotteryVersion.GetLotteryVersion (mTicket.Lottery_Id);
					string openName = ver.type == "diamond" ? 
						HandlerID.Ha_LotteryAnim :
						"OnceLotteryAnim";

					Singleton<EventDispatch>.Instance.TriggerEvent(HandlerID.Hand_CreatInit,LoadEnumPath.Shop,transform.parent.parent.parent,openName,Vector3.zero);
				}

				// Clearing the lock here is the only place that lets OnClickTicket accept another
				// click.
				isCanSend = false;
				mTicket = null;
			}
		}

		/// <summary>
		/// 当点击抽奖券后
		/// </summary>
		/// <param name="value">抽奖券信息</param>
		/// <param name="game">GameObject物件信息</param>
		void OnClickTicket(Ticket value,StackStu game)
		{
			// isCanSend stays true from the click until OpenEggEftPlay gets 11 or 13, so clicks in
			// between are ignored.
			if (!isCanSend) {
				isCanSend = true;
				stackStu = game;
				mTicket = value;

				int id = value.Id;
				// The local count drops before the request is sent, and OpenEggEftPlay later
				// displays this decremented value.
				mTicket.Num--;

				TicketPush (id);
			}
		}

		/// <summary>
		/// 发送抽奖信息
		/// </summary>
		/// <param name="ticket_id">票ID</param>
		void TicketPush(int ticket_id)
		{
			NetLottery.Instate.SendDrawTicket (ticket_id);
		}

		/// <summary>
		/// 设置道具的显示信息
		/// </summary>
		/// <param name="index">item序号</param>
		/// <param name="id">道具ID</param>
		/// <param name="num">道具数量</param>
		void SetTicket(int index,int id,int num)
		{
			StackStu stu;

			Ticket mTicket = Tickets.GetTicketToID (id);
			if (mTicket != null) {
				mTicket.Num = num;
			}

			GameObject game;

			// Items arrive in order 0, 1, 2…, so an index equal to the list size means a new slot
			// is needed. Slots beyond the current reply's count keep whatever state they had
			// before.
			if (mListStu.Count == index) {
				stu = new StackStu ();
				game = HttpInitCreat.InitHttpInitCreat (path, transform, Vector3.zero, 0);

				stu.game = game;
				Button btn = game.GetComponentInChildren<Button> ();
				stu.useBtn = btn;
				stu.Num = game.GetComponentsInChildren<Text> ();

				if (mTicket != null) {
					game.transform.GetChild (1).GetComponent<Image> ().sprite = 
						HttpInitCreat.LoadSprite ("UI/UIPartyMain/Lottery/" + mTicket.TextureId);
				}
				mListStu.Add (stu);
			} else {
				stu = mListStu [index];

				game = stu.game;
				// Old listeners are removed from a reused slot so one click does not fire the
				// handler of a previous refresh too.
				stu.useBtn.onClick.RemoveAllListeners ();
				if (mTicket != null) {
					game.transform.GetChild (1).GetComponent<Image> ().sprite = 
						HttpInitCreat.LoadSprite ("UI/UIPartyMain/Lottery/" + mTicket.TextureId);
				}
				game.SetActive (true);
			}
				
			if (mTicket == null || num == 0) {
				game.SetActive (false);
				return;
			}
			if (transform.parent.parent.Find("Prompt").gameObject.activeInHierarchy) {
				transform.parent.parent.Find ("Prompt").gameObject.SetActive (false);
			}
			// Text order follows GetComponentsInChildren on the prefab: name, brief, then count.
			stu.Num [0].text = mTicket.Name;
			stu.Num [1].text = mTicket.Brief;
			stu.Num [2].text = num.ToString();
			// The delegate captures this call's ticket and slot copy, so each button draws its own
			// ticket.
			stu.useBtn.onClick.AddListener (delegate {
				OnClickTicket (mTicket,stu);
			});
		}

		/// <summary>
		/// 货币显示的存储结构
		/// </summary>
		public struct StackStu
		{
			/// <summary>
			/// 显示货币的三个数字
			/// </summary>
			public Text[] Num;
			/// <summary>
			/// 货币显示的GameObject
			/// </summary>
			public GameObject game;
			/// <summary>
			/// 货币使用的按钮
			/// </summary>
			public Button useBtn;
		}
	}
}
