/*
 * Runs a shop panel that lists mall items as cards and lets the player buy them. Each time the
 * panel is enabled it asks the server for each item's current state and merges that into the
 * static MallVersion table loaded from CSV. It then lays out one pooled card per visible item and
 * sizes the scroll content in rows of three. A card's buy button opens a confirm prompt;
 * confirming checks the balance and posts a purchase, and the reply deducts the price, refreshes
 * that card and queues the bundle's rewards for GetRewardShow. Only one purchase can await its
 * reply at a time, tracked in currMallBuy.
 */
using UnityEngine;
using Game.Award;
using System;
using Game.Tool;
using Game.UserData;
using Game.ModleMate;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.Sockets;
using SimpleJSON;

public class LotShopUIForm : MonoBehaviour {
	/// <summary>
	/// Server time taken when mall data arrives; every sale and open-window check in MallShow
	/// compares against this snapshot.
	/// </summary>
	DateTime currDay;
	/// <summary>
	/// Pool of card instances, indexed by slot; cards are reused across refreshes, and one is
	/// appended only when a slot index reaches the pool size.
	/// </summary>
	List<Transform> currGame;
	GameObject buyPrompt;
	/// <summary>
	/// Scroll-content size computed from the visible card count; PostGetMgs adds
	/// payUIForm.lotPayPos to it.
	/// </summary>
	public Vector3 lotShopPos = Vector3.zero;
	/// <summary>
	/// Added as a component on the first successful reply and reused afterwards.
	/// </summary>
	LotPayUIForm payUIForm;

	/// <summary>
	/// Number of cards currently shown, which is also the next free slot in currGame.
	/// </summary>
	int indexer;

	void Awake(){
		currGame = new List<Transform>();
		// Each table loads from CSV only once; later calls return at once because the static
		// dictionary is already set.
		BigBagVersion.ReadBigBagVersion();
		MallVersion.ReadBigBagVersion();
		// Child 1 is the info popup opened by a card's first button; clicking it closes it.
		transform.GetChild(1).GetComponent<Button>().onClick.AddListener (delegate() {
			transform.GetChild(1).gameObject.SetActive(false);
		});
	}

	void OnEnable(){
		SerializeMode mode = new SerializeMode ();
		mode.Set ();
		// Sends a fresh request on every enable, so stock and sale data are refetched before the
		// cards are drawn.
		new HttpPublishClient (JsonUtility.ToJson (mode), "get_mall_data", PostGetMallInfo);
		// Resets the content position to zero so the list opens at its start.
		transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
	}

	/// <summary>
	/// Callback for the mall request; a nonzero error only shows a prompt and leaves the cards as
	/// they were.
	/// </summary>
	void PostGetMallInfo(string content,int error){
		if(error != 0){
			HttpLoop.Instance.ErrorSmgPrompt(error,transform.parent);
			return;
		}
		// Layout restarts at slot 0, and all pooled cards are hidden first, so slots left over
		// from a longer earlier list stay hidden.
		indexer = 0;
		currDay = ServerTime.Now;
		// data.mall_id_dict is keyed by mall ID as a string and is looked up for each item in the
		// CSV table.
		JSONNode jsonNode = JSONNode.Parse(content) [HttpKeys.Key_data] ["mall_id_dict"];
		Debug.Log(content);

		for (int j = 0;j<currGame.Count;j++)
		{
			currGame[j].gameObject.SetActive(false);
		}

		foreach(var kv in MallVersion.mDicMall)
		{
			Debug.Log(kv.Key);
			JSONNode jConnent = jsonNode[kv.Key.ToString()];
			int num = jConnent["mall_item_num"].AsInt;

			int giftTime = jsonNode[kv.Key.ToString()]["gift_time"].AsInt;
			kv.Value.GiftTime = giftTime;

			int sale = jConnent["discount"].AsInt;
			// The server discount replaces the CSV sale switch: any positive discount turns the
			// sale on.
			kv.Value.saleOpen = sale > 0 ? 1 : 0;
			kv.Value.sale = sale;
			DateTime.TryParse(jConnent ["mall_sale_open_time"],out kv.Value.saleDay);
			DateTime.TryParse(jConnent ["mall_sale_off_time"],out kv.Value.saleclose);

			if (kv.Value.baseNum != -1)
			{
				// Purchases left are the CSV base plus the VIP bonus minus the server count,
				// floored at 0; e.g. base 5, VIP 2, server 3 gives 4. A base of -1 marks unlimited
				// stock and stays -1.
				kv.Value.numBuy = kv.Value.baseNum + UserVip.Instance.GetVipMallCount(kv.Value.ID) - num;
				if(kv.Value.numBuy < 0)
					kv.Value.numBuy = 0;
			}
			else
				kv.Value.numBuy = -1;
			// indexer advances only when the card was shown, so visible cards fill consecutive
			// slots.
			if(MallShow(kv.Value, indexer))
				indexer++;
		}
		// Height is 163 plus 595 per row of three, rounded up; e.g. 4 cards make 2 rows, giving
		// 1353, while 3 cards give 758 and none give 163.
		lotShopPos = new Vector3 (1040, 163+595 * (indexer % 3 == 0 ? indexer / 3 : (indexer /3 +1)),0);
		transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ().sizeDelta = lotShopPos;
		transform.GetChild (0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = lotShopPos;
		
		// The pay form is added once; later replies ask the existing one to resize instead.
		if (payUIForm == null)
			payUIForm = gameObject.AddComponent<LotPayUIForm>();
		else
			payUIForm.SetUIFormSize();
	}

	/// <summary>
	/// Fills the card at slot time from mall and returns true when it is shown. It returns false
	/// for a closed item, one whose sale or open window has ended, or one with no purchases left.
	/// time must not exceed currGame.Count, since at most one card is appended.
	/// </summary>
	bool MallShow(MallVersion mall, int time = 0)
	{
		if (mall.open != 1)
			return false;
		int limitedTime =0;
		int openTime = 0;

		// Hides the slot before the date checks, so a card that fails them stays hidden.
		if (time < currGame.Count)
			currGame [time].gameObject.SetActive (false);
		if(mall.saleOpen == 1)
		{
			if(currDay >= mall.saleDay && currDay <= mall.saleclose )
			{
				// Days left including today; e.g. a close exactly two days ahead gives Days 2,
				// shown as 3.
				limitedTime = (mall.saleclose - currDay).Days + 1;
			}
			if(mall.saleDay != mall.saleclose)
			{
				// The item ends only once it is more than a whole day past the close. When open
				// and close dates are equal, e.g. both left at default by empty CSV cells, the
				// check is skipped and it never expires.
				if((currDay - mall.saleclose).Days > 0)
				{
					return false;
				}
			}
		}

		if(currDay >= mall.startDay && currDay <= mall.endDay)
		{
			openTime = (mall.endDay - currDay).Days+1;
		}
		// Same expiry rule as the sale window, applied to startDay and endDay.
		if(mall.startDay != mall.endDay)
		{
			if((currDay - mall.endDay).Days > 0)
			{
				return false;
			}
		}
		if (time + 1 > currGame.Count)
			currGame.Add (HttpInitCreat.InitHttpInitCreat ("Prefab/Shop/LotShopItem", transform.GetChild (0).GetChild(0).GetChild (2), Vector3.zero).transform);
		Transform tran = currGame [time];
		// A numBuy of -1 or above 0 keeps the card; 0 hides it and counts as not shown.
		if (mall.numBuy != 0)
			tran.gameObject.SetActive(true);
		else
		{
			tran.gameObject.SetActive (false);
			return false;
		}
		// Resets the optional parts: stock marker 2 and text 11, discount marker 3 and countdown
		// text 12, gift label 9; the blocks below turn on only what applies.
		tran.GetChild (2).gameObject.SetActive (false);
		// 折扣信息
		tran.GetChild (3).gameObject.SetActive (false);
		tran.GetChild (9).gameObject.SetActive (false);
		// 库存信息
		tran.GetChild (11).gameObject.SetActive (false);
		tran.GetChild (12).gameObject.SetActive (false);

		time++;
		Button[] Buttons = tran.GetComponentsInChildren<Button> ();
		Buttons [0].onClick.RemoveAllListeners ();
		Buttons [0].onClick.AddListener (delegate() {
			if(mall.type != "bigbag")
			{
				transform.GetChild(1).gameObject.SetActive(true);
				transform.GetChild(1).GetChild(1).GetComponent<Text>().text = mall.info;
			}
			else
			{
				transform.GetChild(2).gameObject.SetActive(true);
				transform.GetChild(2).GetChild(1).GetComponent<Text>().text = mall.info;
				transform.GetComponentInChildren<GiftController>().CreatGift( mall.bigID);
			}
		});

		Buttons [1].onClick.RemoveAllListeners ();
		// Captures the slot for the buy closure; time was advanced just above, so this is the
		// original slot.
		int index = time-1;
		Buttons[1].onClick.AddListener(delegate() {
			// The discounted price is sale percent of price, truncated; e.g. sale 80 on price 150
			// gives 120, and sale 0 means full price.
			MallRecover(mall, mall.sale == 0 ? mall.price : (int)(mall.sale/100f*mall.price) , index);
		});

		// The sale countdown appears only for a non-zero discount inside its window.
		if (mall.saleclose == mall.saleDay || limitedTime > 0) {
			if (mall.sale != 0) {
				if (limitedTime > 0) {
					tran.GetChild (12).GetComponent<Text> ().text = Singleton<Language>.Instance.Get ("21178") + limitedTime + Singleton<Language>.Instance.Get ("21179");
					tran.GetChild (12).gameObject.SetActive (true);
					// 折扣信息
					tran.GetChild (3).gameObject.SetActive (true);
				}
			} else {
				tran.GetChild (13).gameObject.SetActive (false);
			}
		} else {
			tran.GetChild (13).gameObject.SetActive (false);
		}

		if(mall.GiftTime > 0)
		{
			tran.GetChild (9).gameObject.SetActive (true);
			string value = Singleton<Language>.Instance.Get("21456");
			if(mall.GiftType == "diamond")
				value = string.Format("{0}{1}{2}",Singleton<Language>.Instance.Get("21173"), mall.GiftNum ,Singleton<Language>.Instance.Get("21174"));
			tran.GetChild(9).GetChild(0).GetComponent<Text>().text = 	value;
		}
		else
			tran.GetChild (9).gameObject.SetActive (false);

		// The open-window countdown uses the same text and shows only when no sale countdown runs,
		// so the sale countdown wins.
		if (mall.startDay != mall.endDay || openTime > 0) {
			if (limitedTime <= 0) {
				tran.GetChild (12).GetComponent<Text> ().text = Singleton<Language>.Instance.Get ("21180") + openTime + Singleton<Language>.Instance.Get ("21179");
				tran.GetChild (12).gameObject.SetActive (true);
				// 折扣信息
				tran.GetChild (3).gameObject.SetActive (true);
			}
		}

		// Stock text is shown only for a positive count; unlimited items (-1) show none.
		if(mall.numBuy > 0)
		{
			tran.GetChild(11).GetComponent<Text>().text = Singleton<Language>.Instance.Get("21171") +  mall.numBuy + Singleton<Language>.Instance.Get("21172");

			tran.GetChild (11).gameObject.SetActive (true);
			// 库存信息
			tran.GetChild (2).gameObject.SetActive (true);
		}



		tran.GetChild (10).GetComponent<Text>().text = mall.name;
		// Shows the undiscounted price.
		tran.GetChild (8).GetComponent<Text>().text = "x" + mall.price;
		tran.GetChild (7).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + mall.icon);
		return true;
	}

	/// <summary>
	/// Opens the buy confirmation for mall at the given display price; index is the card slot to
	/// refresh after a successful purchase.
	/// </summary>
	public void MallRecover(MallVersion mall, int price, int index)
	{
		// The prompt prefab is created once and reactivated later.
		if(buyPrompt == null)
			buyPrompt = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform, Vector3.zero);
		else
			buyPrompt.SetActive(true);
		buyPrompt.name = "MallRecover";
		Text[] arr = buyPrompt.GetComponentsInChildren<Text> ();
		
		arr [0].text = Singleton<Language>.Instance.Get("20152");
		arr [1].text = mall.name;
		Debug.Log(mall.name);
		arr [2].text = price.ToString();
		arr [3].text = Singleton<Language>.Instance.Get("20027");
		arr [4].text = Singleton<Language>.Instance.Get("20028");
		// Confirm and cancel are the parents of the fourth and fifth texts; either click clears
		// both buttons' listeners, so reopening the prompt does not stack handlers.
		Button buy1 = arr [3].transform.parent.GetComponent<Button> ();
		Button buy2 = arr [4].transform.parent.GetComponent<Button> ();
		
		buy1.onClick.AddListener (delegate {

			buy1.onClick.RemoveAllListeners ();
			buy2.onClick.RemoveAllListeners ();
			buyPrompt.SetActive (false);
			// Stores the slot for PostGetMgs, which redraws it after the purchase.
			bigIndex  = index;
			GetReward (mall);
			
		});
		
		buy2.onClick.AddListener (delegate {
			buy1.onClick.RemoveAllListeners()	;
			buy2.onClick.RemoveAllListeners ()	;
			buyPrompt.SetActive (false);
			
		});
		
	}
	
	/// <summary>
	/// Checks the Masonry balance against the discounted price, then posts the purchase; while
	/// another purchase awaits its reply, it returns without sending.
	/// </summary>
	private void GetReward(MallVersion mall)
	{
		int price =  mall.sale == 0 ? mall.price : (int)(mall.sale/100f*mall.price);
		if (UserPlayer.Instance.Masonry < price)
		{
			HttpLoop.Instance.ErrorSmgPrompt(20002,transform.parent);
			return;
		}

		if (currMallBuy != null)
			return;
		// Set before the request so PostGetMgs knows which item was bought.
		currMallBuy = mall;

		new HttpPublishClient (JsonUtility.ToJson (new MallDataMode (mall.ID)), "buy_bigbag", PostGetMgs);
	}

	MallVersion currMallBuy;
	/// <summary>
	/// Purchase reply: on success it deducts the same discounted price locally, updates stock and
	/// layout, then builds the reward list and starts showing it.
	/// </summary>
	private void PostGetMgs(string content,int error)
	{
		Debug.Log(content);
		if(error != 0)
		{
			// Cleared on error so a later purchase can be sent.
			currMallBuy = null;
			HttpLoop.Instance.ErrorSmgPrompt (error, transform.parent);
			return;
		}

		UserPlayer.Instance.Masonry -= currMallBuy.sale == 0 ? currMallBuy.price : (int)(currMallBuy.sale/100f*currMallBuy.price) ;
		bigcurrIndex = 0;
		bigReward = null;
		// Only limited items change stock; if the card is now empty, MallShow hides it and the
		// visible count drops, shrinking the content.
		if(currMallBuy.numBuy != -1)
		{
			currMallBuy.numBuy --;
			Debug.Log(indexer);
			if(!MallShow(currMallBuy, bigIndex))
				indexer--;
			lotShopPos = new Vector3 (1040, 163+595 * (indexer % 3 == 0 ? indexer / 3 : (indexer /3 +1)),0);

			// When the pay form exists, its lotPayPos is added so the content covers both
			// sections.
			if(payUIForm != null)
			{
				transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ().sizeDelta = lotShopPos + payUIForm.lotPayPos;
				transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = lotShopPos + payUIForm.lotPayPos;
			}
			else
			{
				transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ().sizeDelta = lotShopPos;
				transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta = lotShopPos;
			}

			bigIndex = 0;
		}

		// Throws KeyNotFoundException if bigID has no BigBag.csv row.
		BigBagVersion bbv = BigBagVersion.mDicBigBag[currMallBuy.bigID];
		bigReward = bbv.mLisBigBag;

		// While gift uses remain, gift rewards are appended to a new list, so the shared table
		// entry is not altered.
		if (currMallBuy.GiftTime > 0)
		{
			currMallBuy.GiftTime--;
			List<RewardTask> lisGift = GetGiftList(currMallBuy.GiftType, currMallBuy.GiftId,currMallBuy.GiftNum);
			List<RewardTask> lis = new List<RewardTask>();
			for (int i = 0; i < bigReward.Count; i++)
			{
				lis.Add(bigReward[i]);
			}

			for(int i = 0; i < lisGift.Count;i++)
			{
				lis.Add (lisGift[i]);
			}
			bigReward = lis;
		}
		// Cleared only after GetGiftList, which reads currMallBuy.GiftId.
		currMallBuy = null;
		GetRewardShow();
	}

	RewardTask GetRewardTask(string type, int id, int num)
	{
		return new RewardTask (){ rewardId = id.ToString(), Rewardtype = type, RewardNum = num.ToString()};
	}

	/// <summary>
	/// Wraps a non-bundle gift as one reward; a "bigbag" gift returns that bundle's list, looked up
	/// by currMallBuy.GiftId rather than id.
	/// </summary>
	private List<RewardTask> GetGiftList(string type, int id, int num){
		List<RewardTask> lis = new List<RewardTask> ();
		if (type != "bigbag") {
			lis.Add (GetRewardTask(type, id, num));
		} else {
			lis = BigBagVersion.mDicBigBag [currMallBuy.GiftId].mLisBigBag;
		}
		return lis;
	}

	/// <summary>
	/// Slot of the item being bought, set on confirm and reset to 0 after the redraw.
	/// </summary>
	int bigIndex;
	/// <summary>
	/// Cursor into bigReward, the list GetRewardShow walks through.
	/// </summary>
	int bigcurrIndex;
	List<RewardTask> bigReward;
	/// <summary>
	/// Shows rewards one at a time: each AwardShow gets this method as its callback, so closing one
	/// shows the next, and the chain stops once the cursor passes the end.
	/// </summary>
	private void GetRewardShow()
	{
		if (bigReward.Count <= bigcurrIndex)
			return;
		eAwardType awType = eAwardType.eNone;
		switch (bigReward [bigcurrIndex].Rewardtype)
		{
		case "coin":
			awType = eAwardType.eCoin;
			break;
		case "diamond":
			awType = eAwardType.eDiamond;
			break;
		case "heart":
			awType = eAwardType.eLove;
			break;
		case "igone":
			awType = eAwardType.eIgold;
			break;
		case "power":
			awType = eAwardType.ePower;
			break;
		case "material":
			awType = eAwardType.eMetaril;
			break;
		case "info":
			awType = eAwardType.eGen;
			break;
		case "money_battle":
			awType = eAwardType.eBattle;
			break;
		case "lottery":
			awType = eAwardType.eLottery;
			break;
		case "money_enchant":
			awType = eAwardType.eIgold;
			break;
		case "cloth":
			IconModleMgr.Intante.SetClothIconNum(FontTool.tryParse(bigReward [bigcurrIndex].rewardId), 1,2);
			awType = eAwardType.eCloth;
			break;
		case "blueprint":
			awType = eAwardType.eDegian;
			break;
		}
		// Any type containing "ticket" maps to lottery, overriding the switch.
		if (bigReward [bigcurrIndex].Rewardtype.Contains ("ticket"))
			awType = eAwardType.eLottery;

		// Unmapped types are skipped by recursing to the next entry.
		if (awType == eAwardType.eNone)
		{
			bigcurrIndex++;
			GetRewardShow ();
			return;
		}



		// Reward id and amount are parsed with FontTool.tryParse; the cursor then moves past this
		// entry.
		AwardMgr.Get(awType).AwardShow(FontTool.tryParse(bigReward [bigcurrIndex].rewardId), transform,GetRewardShow, FontTool.tryParse(bigReward [bigcurrIndex].RewardNum));
		bigcurrIndex++;
		
	}

}
