/*
 * Sends card-draw and ticket-draw requests and turns each reply into a queue of rewards that the
 * player sees one at a time. A send method resets the per-draw state and records the draw type in
 * typeDraw. ReceiveMessage then routes the reply by m_TcpAdr to a handler that parses the reward
 * arrays into lotteryList and lotteryArray, updates points and costs, and fires effect events.
 * LotteryShow, entered from the Han_LotEggOpen event or a reward view's callback, pops one random
 * reward per call until the queue is empty. It then ends either in the ten-draw summary or in the
 * close events plus a coin award. NetMateria loads the player's material counts.
 */
using Lottery;
using Game.Award;
using Game.Sdk;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Manage;

namespace Game.Sockets
{
public class NetLottery : HttpCheck
{
	public const string ticket = "ticket";		//点券名称
	public const string diamondTenDiam = "diamond_ten_times";
	public const string Diamond = "diamond";
	public const string heart = "heart";
	public const string acrive_ten = "music_diamond_ten_times";	//主题抽卡十连抽
	public const string acrives = "music_diamond";					//主题抽卡单抽
	public const string love_ten = "heart_ten_times";				//好感卡池十连抽

	/// <summary>
	/// One queued reward: type is the 0 to 4 category code that AddLotteryReward assigns and
	/// LotteryShow switches on; num stays 1 unless ShowReward sets it.
	/// </summary>
	public class LotteryReward
	{
		public int type;
		public int id;
		public int num = 1;
	}
	
	/// <summary>
	/// 卡池奖励队列表
	/// </summary>
	private List<LotteryReward> lotteryList ;
	/// <summary>
	/// Ids of cloth rewards, and of material rewards outside the heart pool, for the current draw;
	/// shown by the ten-draw summary and, for ticket draws, counted to decide nTen.
	/// </summary>
	private List<int> lotteryArray;
	private GameObject lootsGame;
	private GameObject clothGame;
	private GameObject coinGame;
	private GameObject materiaGame;
	private LottreyTenDiamond jumpTen;
	private LotteryVersion lotVersion;
	
	/// <summary>
	/// Draw type of the request in flight; it picks the effect event, cost deduction and coin
	/// bonus, and is cleared when a sequence ends or fails.
	/// </summary>
	private string typeDraw;

	private int typeFree;
	private int nTen = 0; //钻石十连的个数   display + ten
	/// <summary>
	/// Bonus coins of the draw's lottery version, awarded once when the sequence ends and then
	/// reset to 0.
	/// </summary>
	private int cCoinNum = 0;
	public int clothEffOpen = 0;					//衣服是否附魔   0  否 1 是
	private UserPlayer userPalyer;

	public event Game.Tool.UnityDelegate.UnityLottery eventLottery;
	
	/// <summary>
	/// A second NetLottery destroys only its own component and keeps the first as instance, so the
	/// two event handlers are registered only for the kept one.
	/// </summary>
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this);
			return;
		}
		instance = this;
		
		lotteryList = new List<LotteryReward>();
		lotteryArray = new List<int>();

		userPalyer = UserPlayer.Instance;
		m_TcpAdr = "draw_lottery";
		
		EventDispatch.Instance.AddEvent<bool>(Tool.HandlerID.Han_LotEggOpen, DiamondTenOpenEgg);
		EventDispatch.Instance.AddEvent<bool>(Tool.HandlerID.Han_LotTenJump, JumpRewardTen);
		
	}

	/// <summary>
	/// Unregisters the handlers added in Awake and drops eventLottery subscribers, so nothing calls
	/// into a destroyed component.
	/// </summary>
	private void OnDestroy()
	{
		EventDispatch.Instance.RemoveEvent<bool>(Tool.HandlerID.Han_LotEggOpen, DiamondTenOpenEgg);
		EventDispatch.Instance.RemoveEvent<bool>(Tool.HandlerID.Han_LotTenJump, JumpRewardTen);
	    eventLottery = null;
	    
		if (coinGame != null)
		{
			coinGame.GetComponent<Button>().onClick.RemoveAllListeners();
		}
		
		if (materiaGame != null)
		{
			materiaGame.GetComponent<Button>().onClick.RemoveAllListeners();	
		}
	}
	
	private static NetLottery instance;
	public static NetLottery Instate { get { return instance; } }

	/// <summary>
	/// 普通抽卡  十连抽
	/// </summary>
	/// <param name="type_Draw">抽卡类型</param>
	/// <param name="freeDraw">是否免费  1免费   2不免费</param>
	/// <param name="ver">抽卡版本</param>
	public void SendDrawLottery(string type_Draw,int freeDraw = 0,LotteryVersion ver = null)
	{
		Debug.Log("isAcceptSever : " + isAcceptSever);
		// Does nothing while isAcceptSever is set, so a second draw cannot overwrite the state of
		// one still awaiting its reply.
		if (!isAcceptSever)
		{
			m_TcpAdr = "draw_lottery";
			lotVersion = ver;
			// Clearing the queues and counters here means the reply handler only adds this draw's
			// rewards.
			lotteryList.Clear();
			lotteryArray.Clear();
			
			typeDraw = type_Draw;
			typeFree = freeDraw;
			
			clothEffOpen = cCoinNum = 0;
			
			DrawLottery dl = new DrawLottery (typeDraw, freeDraw);
			m_MsgSend = JsonUtility.ToJson (dl);
			Debug.Log (m_MsgSend);
			AddListenerNetHttp ();
			
			SdkManage.SdkBridgeSame.DrawLotter(type_Draw);
		}

	}
	/// <summary>
	/// 点券抽卡 
	/// </summary>
	/// <param name="ticket_id">服饰点券关联id</param>
	public void SendDrawTicket(int ticket_id)
	{
		Debug.Log ("isAcceptServer : " + isAcceptSever);
		if (!isAcceptSever)
		{
			m_TcpAdr = "draw_ticket";
			lotVersion = null;
			lotteryList.Clear ();
			lotteryArray.Clear ();

			// Stored as typeDraw so that AddLotteryReward, which only leaves materials out for the
			// heart pool, keeps material ids in lotteryArray.
			typeDraw = ticket;
			typeFree = 1;
			
			clothEffOpen = cCoinNum = 0;
			
			DrawTicket dt = new DrawTicket (ticket_id);
			m_MsgSend = JsonUtility.ToJson (dt);
			Debug.Log (m_MsgSend);
			AddListenerNetHttp ();
		}
	}


	/// <summary>
	/// Both send methods share this component, so m_TcpAdr, set by whichever sent last, selects the
	/// handler; any other address is ignored.
	/// </summary>
	protected override void ReceiveMessage(string smg, int type)
	{
		if (m_TcpAdr == "draw_lottery")
		{
			HandleDrawLotteryMessage(smg, type);
		}
		else if (m_TcpAdr == "draw_ticket")
		{
			HandleDrawTicketMessage(smg, type);
		}
	}

	private void HandleDrawLotteryMessage(string smg, int type)
	{		
		IsAcceptSever = false;

		Debug.Log(smg);
		// A nonzero type is an error code: the draw state is cleared, Han_OpenEggEft gets 12, and
		// the prompt goes under t_TransParent's grandparent when BackMainManage exists, else under
		// this object.
		if (type != 0)
		{
			isAcceptSever = false;
			typeDraw = string.Empty;
			EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 12);
			if (BackMainManage.Instance != null)
			{
				HttpLoop.Instance.ErrorSmgPrompt(type, t_TransParent.parent.parent);
			}
			else
			{
				HttpLoop.Instance.ErrorSmgPrompt(type, transform);
			}
			return;
		}

		// Marks tutorial step8 done after a successful draw; the empty catch ignores any exception
		// raised here.
		try
		{
			if (SaveTeachInfo.TeachInfoDic["step8"] == 0)
			{
				new HttpTeachInfoSet(UserPlayer.Instance.uid, "step8", 1);
			}
		}
		catch { }

		nTen = 0;
		
		string getSmg = FontTool.ChangeSmgTool(smg);
		JSONNode _data = JSONNode.Parse(getSmg)[HttpKeys.Key_data];
		// Read before the arrays are added, because AddLotteryReward checks clothEffOpen to mark
		// each cloth icon as enchanted.
		clothEffOpen = _data["is_enchanted"].AsInt;
		Debug.Log("clothEffOpen : " + clothEffOpen);

		userPalyer.LoveAmple      = _data["lottery_point"]["points_heart"].AsInt;
		userPalyer.MasonryAmple   = _data["lottery_point"]["points_diamond"].AsInt;
		userPalyer.MusicAmple     = _data["lottery_point"]["points_music"].AsInt;

		JSONArray _cloth          = (JSONArray)_data["cloth"];
		JSONArray _intellArr      = (JSONArray)_data["intelligence"];
		JSONArray _materiaArr     = (JSONArray)_data["material"];
		JSONArray _diamondArr     = (JSONArray)_data[Diamond];
		JSONArray _coinArr        = (JSONArray)_data["coin"];
		
		// Needs typeDraw from the send call and sets cCoinNum for the end of the sequence. The
		// second argument of each AddLotteryReward call below is the category code LotteryShow
		// dispatches on.
		ShowCoinBuy();
		
		//服装
		AddLotteryReward(_cloth, 0);
		//行动点
		AddLotteryReward(_intellArr, 1);
		//素材
		AddLotteryReward(_materiaArr, 2);
		//钻石
		AddLotteryReward(_diamondArr, 3);
		//金币
		AddLotteryReward(_coinArr, 4);

		int endEggEff = 0;
		// The four diamond and heart pool types deduct their cost through SetLoveDiamond; ten-draw
		// types set nTen to 10; types not listed fire no effect here.
		switch (typeDraw)
		{
			case diamondTenDiam://钻石卡池十连
				SetLoveDiamond();
				nTen = 10;
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 10);
			break;
			case Diamond://钻石卡池单抽
				SetLoveDiamond();
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 10);
			break;
			case heart://好感度卡池单抽
				SetLoveDiamond();
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenOneEft);
			break;
			case love_ten://好感卡池十连抽
				SetLoveDiamond();
				nTen = 10;
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenOneEft);
				break;
			case "2060004":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060005":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060006":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060007":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060008":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060009":
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060010":
				nTen = 10;
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case "2060011":
				nTen = 10;
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 11);
				break;
			case acrives://活动
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 10);
				break;
			case acrive_ten:
				nTen = 10;
				EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 10);
				break;
			default:
				break;
		}
		
		// Raised after SetLoveDiamond has changed Masonry or Love.
		GetLoveDiamond();
	
		// DiamondAmp is refreshed only when a LotteryManage sits on the same object.
		LotteryManage manage = GetComponent<LotteryManage>();
		if (manage != null)
		{
			manage.DiamondAmp();
		}
		
		if (endEggEff == 13)
		{
			EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, endEggEff);
		}
	}
	
	/// <summary>
	/// Same error path and reward parsing as the lottery handler, but with no tutorial step,
	/// points, cost deduction or coin bonus.
	/// </summary>
	private void HandleDrawTicketMessage(string smg, int type)
	{
		IsAcceptSever = false;
		Debug.Log(smg);
		
		if (type != 0)
		{
			isAcceptSever = false;
			typeDraw = string.Empty;
			EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, 12);
			if (BackMainManage.Instance != null)
			{
				HttpLoop.Instance.ErrorSmgPrompt(type, t_TransParent.parent.parent);
			}
			else
			{
				HttpLoop.Instance.ErrorSmgPrompt(type, transform);
			}
			return;
		}
		
		nTen = 0;
		string getSmg = FontTool.ChangeSmgTool(smg);
		JSONNode _data = JSONNode.Parse(getSmg)[HttpKeys.Key_data];

		JSONArray _cloth          = (JSONArray)_data["cloth"];
		JSONArray _intellArr      = (JSONArray)_data["intelligence"];
		JSONArray _materiaArr     = (JSONArray)_data["material"];
		JSONArray _diamondArr     = (JSONArray)_data[Diamond];
		JSONArray _coinArr        = (JSONArray)_data["coin"];
		
		//服装
		AddLotteryReward(_cloth, 0);
		//行动点
		AddLotteryReward(_intellArr, 1);
		//素材
		AddLotteryReward(_materiaArr, 2);
		//钻石
		AddLotteryReward(_diamondArr, 3);
		//金币
		AddLotteryReward(_coinArr, 4);

		// A ticket draw counts as a ten-draw when more than one cloth or material id came back:
		// three cloth ids give Count 3 and nTen 10, a single one gives 0.
		nTen = (lotteryArray.Count > 1 ? 10 : 0);//十连

		int endEggEff = 13;
		EventDispatch.Instance.TriggerEvent(HandlerID.Han_OpenEggEft, endEggEff);

		if (endEggEff != 13)
		{
			nTen = 0;
			LotteryShow();
		}
	}
	
	/// <summary>
	/// Maps the six named draw types to lottery version ids and stores that version's giveCoin; any
	/// other typeDraw leaves the id at 0 before the lookup.
	/// </summary>
	private void ShowCoinBuy()
	{
		int typeDraw_id = 0;
		switch (typeDraw)
		{
			case diamondTenDiam:								//钻石十 							 
				typeDraw_id = 2060003;							
				break;
			case Diamond:										//钻石
				typeDraw_id = 2060002;							
				break;
			case heart:											//好感度
				typeDraw_id = 2060001;							
				break;
			case love_ten:										//好感度十
				typeDraw_id = 2060014;							
				break;
			case acrives:										//主题活动单抽
				typeDraw_id = 2060012;							
				break;
			case acrive_ten:									//主题活动十连
				typeDraw_id = 2060013;							
				break;
		}
		
		
		cCoinNum = LotteryVersion.GetLotteryVersion ( typeDraw_id ).giveCoin;
		Debug.Log ("cCoinNum = " + cCoinNum);
	}
	/// <summary>
	/// 排卡奖励显示
	/// </summary>
	public void ShowReward(int id, int type, int num)
	{
		// Shows one reward outside a draw. Clearing typeDraw and nTen makes ClothShow pass isSet
		// false, and makes LotteryShow call JumpRewardTen(true) once the item is dismissed, with
		// no coin award.
		if (isAcceptSever) return;

		lotteryList.Clear();
		
		IconModleMgr.Intante.SetClothIconNum(id,1,2);
		clothEffOpen = cCoinNum = nTen = 0;
		typeDraw = string.Empty;
		
		LotteryReward lr = new LotteryReward ();
		lr.type = type;
		lr.id = id;
		lr.num = num;
		
		lotteryList.Add (lr);
		
		LotteryShow ();
	}
	
	private void AddLotteryReward(JSONArray array, int type)
	{
		// Each id above 0 becomes one reward with num 1. Example: cloth [105, 0] queues one cloth
		// reward, sets its icon count and, when clothEffOpen is 1, marks it enchanted.
		int num = array.Count;
		
		for (int i = 0; i < num; ++i)
		{
			int id = array[i].AsInt;
			if(id <= 0) continue;

			LotteryReward lr = new LotteryReward();		
			lr.type = type;
			lr.id = id;
			lotteryList.Add(lr);
	
			//衣物
			if (type == 0)
			{
				IconModleMgr.Intante.SetClothIconNum(id, 1, 2);
				if (clothEffOpen == 1)
				{//附魔
					var iconz = IconRead.Intante.FindIconId(id);
					if (iconz != null)
					{
						iconz.IsEnchant = true;
					}
				}
			}
			
			// Cloth ids always, and material ids unless the pool is heart, go to lotteryArray for
			// the summary view.
			if (type == 0 || (type == 2 && typeDraw != NetLottery.heart) )
			{
				lotteryArray.Add(id);
			}
		}
	}
	
	/// <summary>
	/// 抛出钻石 爱心信号
	/// </summary>
	private void GetLoveDiamond()
	{
		// Computes the kind passed to eventLottery with typeFree: 2 by default, 0 for a paid draw
		// whose version type is neither diamond nor heart, and 1 whenever typeDraw is heart, which
		// overrides the rest.
		int lotType = 2;
		
		if (typeFree == 0 && lotVersion != null)
		{
			switch(lotVersion.type)
			{
				case Diamond:
					break;
				case heart:
					break;
				default:
					lotType = 0;
					break;
			}
		}
		
		if (typeDraw == heart)
		{
			lotType = 1;
		}
		
		if (eventLottery != null)
		{
		    eventLottery(typeFree, lotType);
		}
	}
	
	private void SetLoveDiamond()
	{
		// Only paid draws (typeFree 0) with a version deduct monery, from Masonry or Love; the
		// heart case also refreshes the LoveShow label when it exists.
		if (typeFree == 0 && lotVersion != null)
		{
			switch (lotVersion.type)
			{
				case Diamond:
					userPalyer.Masonry -= lotVersion.monery;
					break;
				case heart:
					userPalyer.Love -= lotVersion.monery;
					if (LotteryManage.LoveShow != null)
					{
						LotteryManage.LoveShow.text = userPalyer.Love.ToString();
					}
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Han_LotEggOpen handler: true starts the reward sequence, false is ignored.
	/// </summary>
	private void DiamondTenOpenEgg(bool pangm)
	{
		if (pangm)
		{
			LotteryShow();
		}
	}
	
	private void LotteryInvoke()
	{
		LotteryShow();
	}

	/// <summary>
	/// Shows one reward per call. A random entry is removed and handed to the view of its type; the
	/// cloth, material and coin or diamond views call LotteryInvoke when dismissed, so the queue
	/// drains one click at a time.
	/// </summary>
	private void LotteryShow()
	{
		// On an empty queue, nTen 10 opens the summary and 0 fires the close events; typeDraw ends
		// up cleared either way.
		if (lotteryList.Count == 0)
		{
			if (nTen == 10)
			{
				JumpRewardTen(false);
				return;
			}
			else if (nTen == 0)
			{
				JumpRewardTen(true);
			}

			typeDraw = string.Empty;
			return;
		}

		int randon		 = Random.Range(0, lotteryList.Count);
		LotteryReward lr = lotteryList[randon];
		int type		 = lr.type;
		lotteryList.Remove(lr);
		
		switch (type)
		{
			case 0://衣服
				ClothShow(lr);
				break;
			case 1://行动点
				IntelligenceShow(lr);
				break;
			case 2://素材
				MateriaShow(lr);
				break;
			case 3://钻石
				CoinDiamondShow(lr);
				break;
			case 4://金币
				CoinDiamondShow(lr);
				break;
			default:
				LotteryInvoke();
				break;
		}
	}
	/// <summary>
	/// 跳转显示
	/// </summary>
	private void JumpRewardTen(bool args)
	{
		// Also the Han_LotTenJump handler. With true, it fires the close events and awards the
		// pending coins once, since cCoinNum is zeroed afterwards. With false, it releases the
		// draw state and shows lotteryArray in the summary view.
		if (args)
		{
			EventDispatch.Instance.TriggerEvent(HandlerID.Han_LoTenClose, false);
			EventDispatch.Instance.TriggerEvent(HandlerID.Hand_OpenClose, 12);

			if (cCoinNum > 0)
			{
				AwardMgr.Get(eAwardType.eCoin).AwardShow(0, transform, null, cCoinNum);
				cCoinNum = 0;
			}
			return;
		}

		// Destroying the single-reward views makes the next draw recreate them with fresh click
		// listeners.
		if (materiaGame != null)
		{
			Destroy(materiaGame);
		}
		if (coinGame != null)
		{
			Destroy(coinGame);
		}
		if (lootsGame != null)
		{
			Destroy(lootsGame);
		}
		isAcceptSever = false;
		typeDraw = string.Empty;

		// Created once; its exit button awards whatever cCoinNum holds when clicked.
		if (jumpTen == null)
		{
			GameObject jumpGame = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/LotteryJumpTen", transform);
			jumpTen = jumpGame.AddComponent<LottreyTenDiamond>();
			jumpTen.BtnExit.onClick.AddListener(() =>
			{
				if (cCoinNum > 0)
				{
					AwardMgr.Get(eAwardType.eCoin).AwardShow(0, transform, null, cCoinNum);
					cCoinNum = 0;
				}
			});
		}
		jumpTen.transform.SetParent(transform.parent);
		jumpTen.gameObject.SetActive(true);
		jumpTen.ShowClothTen(lotteryArray);
	}
	
	private void ClothShow(LotteryReward lootery)
	{
		// An id with no icon entry is skipped to the next reward. The view is created once with
		// LotteryInvoke subscribed once. isCloth follows nTen 10, and isSet is false when typeDraw
		// is empty, as after ShowReward.
		int id	= lootery.id;
		
		//初始化服饰图标
		IconModle _sign = IconRead.Intante.FindIconId(id);
		if (_sign == null)
		{
			LotteryInvoke();
			
			return;
		}
		
		TaskClothReward clothRew = null;

		if (clothGame == null)
		{
			clothGame = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Award/Loots_Cloth", CurrParent());
			clothRew = clothGame.GetComponent<TaskClothReward>();
			clothRew.ClothRewardEvent += LotteryInvoke;
		}
		else
		{
			clothGame.SetActive(true);
			clothRew = clothGame.GetComponent<TaskClothReward>();
		}
		
		//判断不是抽卡十连
		bool isCloth = false;
		if (nTen == 10)
		{
			isCloth = true;
		}

		bool isSet = false;
		if (!string.IsNullOrEmpty(typeDraw))
		{
			isSet = true;
		}

		clothRew.Cloth_Loots(id.ToString(), lootery.num, isCloth, false, null, isSet);
	}
	/// <summary>
	/// 行动点掉落
	/// </summary>
	/// <param name="lootery"></param>
	private void IntelligenceShow(LotteryReward lootery)
	{
	}

	private Transform CurrParent()
	{
		// Reward views go under BackMainManage's parentPlane when that manager exists, otherwise
		// under this object.
		if (BackMainManage.Instance != null)
		{
			return BackMainManage.Instance.parentPlane;
		}
		return transform;
	}

	private void MateriaShow(LotteryReward lootery)
	{
		// Adds num to the held material count, then shows the material, with empty icon and name
		// text when the id is unknown; the view and its hide-and-advance listener are created
		// once.
		int id	= lootery.id;
		
		MateriaReward materiaRew	  = null;

		string _icon = string.Empty;
		string _name = string.Empty;
		Game.ModleMate.Materia matria = Game.ModleMate.MateriaStream.Instance.GetMateria(id);
		if (matria != null)
		{
			_icon = matria.Icon.ToString();
			_name = matria.MateriaName;
			matria.HoldNum += lootery.num;
		}
		if (materiaGame == null)
		{
			materiaGame  = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Award/Loots_Materia", CurrParent());
			materiaRew	 = materiaGame.AddComponent<MateriaReward>();
			UnityEngine.UI.Button _mbtn  = materiaGame.GetComponent<Button>();
			_mbtn.onClick.AddListener(() =>
			{
				materiaGame.SetActive(false);
				LotteryInvoke();
			});
		}
		materiaRew	 =  materiaGame.GetComponent<MateriaReward>();

		materiaGame.SetActive(true);
		materiaRew.SetMateriaShow(_icon, _name, lootery.num, null, (nTen == 10));
	}
	
	private void CoinDiamondShow(LotteryReward lootery)
	{
		// The stored value is passed as text to Coin_Diamond, with 0 for coin (type 4) and 1 for
		// diamond (type 3).
		int id	 = lootery.id;
		
		//金钻显示
		if (id <= 0)
		{
			LotteryInvoke();
			return;
		}
			
		//是否创建
		if (coinGame == null)
		{
			coinGame	= Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/Award/Loots_diamond_coin", CurrParent());
		}
		else
		{
			coinGame.SetActive(true);
		}
		LootsIcon loot	   = coinGame.GetComponent<LootsIcon>();
		
		//是金币
		if (lootery.type == 4)
		{
			loot.Coin_Diamond(0, id.ToString(), null);
		}
		//钻石
		else if (lootery.type == 3)
		{
			loot.Coin_Diamond(1, id.ToString(), null);
		}
		// A listener is added on each show and removes all listeners when clicked, so one click
		// advances exactly once.
		Button coinBtn	   = coinGame.GetComponent<Button>();
		coinBtn.onClick.AddListener(() => {
			coinBtn.onClick.RemoveAllListeners();
			coinGame.SetActive(false);
			LotteryInvoke ();
		});
	}
}


/// <summary>
/// 普通物品掉落控制
/// </summary>
public class NetMateria : HttpCheck
{
	void Awake()
	{
		// The address is fixed at creation; MsgSendCheak then stores the callback and sends the
		// uid.
		m_TcpAdr = "get_material_list";
	}
	/// <summary>
	/// 检查更新
	/// </summary>
	public void MsgSendCheak (System.Action backCall)
	{
		d_HttpBackCall = backCall;
		SerializeMode sm = new SerializeMode ();
		sm.Uid = Player_Uid ();

		m_MsgSend = JsonUtility.ToJson(sm);
		
		Debug.Log(m_MsgSend);
		AddListenerNetHttp();
	}
	
	protected override void ReceiveMessage (string smg, int type)
	{
		// A reply of -1 is dropped without calling the callback. Each material key is an id whose
		// num replaces HoldNum; a key or num that does not parse becomes 0, and a positive count
		// also adds the id to the player's materials.
		Debug.Log (smg);
		IsAcceptSever = false;
		if (smg == "-1") return;
		
		JSONNode _data = JSONNode.Parse(smg) [HttpKeys.Key_data];
		//物品
		JSONNode _item = _data ["material"];
		string[] _materia = ((JSONClass)_item).Keys();
		if (_materia == null) return;

		Game.ModleMate.MateriaStream _mat = Game.ModleMate.MateriaStream.Instance;
		int id = 0, num = 0;
		for (int i = 0, max = _materia.Length; i < max; i++)
		{
			int.TryParse(_materia[i], out id);
			Game.ModleMate.Materia find_mat = _mat.GetMateria(id);
			int.TryParse(_item[_materia[i]]["num"], out num);
			if (find_mat != null)
			{
				find_mat.HoldNum = num;
			}
			if (find_mat != null && find_mat.HoldNum > 0)
			{
				UserPlayer.Instance.AddMateria(id); //有素材 添加到玩家素材容器
			}
		}

		if (null != d_HttpBackCall)
		{
			d_HttpBackCall();
		}
	}
}
}
