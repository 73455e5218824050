/*
 * Runs a limited-time offers window. Awake fetches offer data through an "enter_recharge" request,
 * and for players at level 8 or above it may first show a banner built from the offers' banner
 * pictures. Clicking this object opens the window. Enter sorts the shared offer list and lays out
 * one pooled item per offer. A purchase goes through several stages in order: a server goods id,
 * an SDK payment, verification with up to five retries, and then a chain of reward popups. The
 * isSpecialGood flag blocks a second purchase while a request is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Game.Sdk.SdkManage;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
using Game.ModleMate;
using SimpleJSON;

namespace _OffersFrame
{
	public class _SpecialOffersView : UIBaseMono
	{
		/// <summary>
		/// The window instance. It is null until the first open and is destroyed again by
		/// MateriaExit.
		/// </summary>
		private GameObject _specialOffersViewGameObject;

		public static readonly UIContent content = new UIContent(null);

		/// <summary>
		/// Item objects reused across calls to Enter, indexed by sorted offer position. They live
		/// inside the window, so they must be cleared whenever the window is destroyed.
		/// </summary>
		private List<GameObject> _specialOffersLsitGameObject;
		/// <summary>
		/// Position in bigReward of the next reward to show. It is reset to 0 before each reward
		/// chain.
		/// </summary>
		private int nRewardIndex = -1;
		/// <summary>
		/// Every asset under the Offers resource folder. LoadPackerSprite looks up banner, item and
		/// button pictures in it by name.
		/// </summary>
		private Object[] AllPacker = null;

		/// <summary>
		/// Loads pay info and the offer pictures, wires this object's own button to open the
		/// window, and starts the offer request whose reply arrives in _SpecialOffersInfoCallSmg.
		/// </summary>
		void Awake()
		{
			LotPayUIForm.ReadPayInfo();
			AllPacker = Resources.LoadAll("UI/UIPartyMain/Offers");
			Debug.Log("图集 ： " + AllPacker.Length);

			_specialOffersLsitGameObject = new List<GameObject>();

			bigReward = new List<RewardTask>();

			bannerIcon = new List<string>();

			// A click always opens on the activity tab (index 0).
			GetComponent<Button>().onClick.AddListener(delegate
			{
				InitSpecialOffers();
			});

			SerializeMode clientmsg = new SerializeMode();
			clientmsg.Set();
			new HttpPublishClient(JsonUtility.ToJson(clientmsg), "enter_recharge", _SpecialOffersInfoCallSmg, 1);
		}

		//特惠礼包活动开启 index  0打开给 1 打开包
		private void InitSpecialOffers(int index = 0)
		{
			// These are assigned in both branches below, so the tab switch after the branch can
			// use them whether the window was just created or reused.
			Button activeBtn;
			Button offerBtn;
			GameObject activeGame;
			GameObject offerGame;
			// On first open, or after MateriaExit destroyed the window, the window is built and
			// its listeners are wired. Otherwise the existing window is only shown again.
			if (_specialOffersViewGameObject == null)
			{
				bannerIndex = 0;
				_specialOffersLsitGameObject.Clear();
                // Fixed child indices: 5 and 6 are the activity and offers tab buttons, 7 is the
                // activity panel and 1 is the offers panel. InitSpecialOffersItem also parents
                // items under child 1.
                _specialOffersViewGameObject = UIViewWindows.ShowWindows("Prefab/MainMenu/_SpecialOffersView", Vector3.zero, 100012, UIViewWindows.IWindowsLayer.WinLevel1, BackMainManage.Instance.parentPlane, true, false);
				//更改按钮状态
				activeBtn = _specialOffersViewGameObject.transform.GetChild(5).GetComponent<Button>();
				offerBtn = _specialOffersViewGameObject.transform.GetChild(6).GetComponent<Button>();
				activeGame = _specialOffersViewGameObject.transform.GetChild(7).gameObject;
				offerGame = _specialOffersViewGameObject.transform.GetChild(1).gameObject;

				// The listeners are cleared before they are added, so a button keeps only one
				// handler.
				activeBtn.onClick.RemoveAllListeners();
				offerBtn.onClick.RemoveAllListeners();

				activeBtn.onClick.AddListener(delegate {
					activeBtn.interactable = false;
					offerBtn.interactable = true;

					activeGame.SetActive(true);
					offerGame.SetActive(false);
				});

				offerBtn.onClick.AddListener(delegate {
					offerBtn.interactable = false;
					activeBtn.interactable = true;

					activeGame.SetActive(false);
					offerGame.SetActive(true);
					Enter(content);

				});



                Button MateriaExitButten = GetObject<Button>("MateriaExit", _specialOffersViewGameObject);
                MateriaExitButten.onClick.RemoveAllListeners();
                MateriaExitButten.onClick.AddListener(MateriaExit);
            }
			else
			{
				_specialOffersViewGameObject.SetActive(true);
				//更改按钮状态
				activeBtn = _specialOffersViewGameObject.transform.GetChild(5).GetComponent<Button>();
				offerBtn = _specialOffersViewGameObject.transform.GetChild(6).GetComponent<Button>();
				activeGame = _specialOffersViewGameObject.transform.GetChild(7).gameObject;
				offerGame = _specialOffersViewGameObject.transform.GetChild(1).gameObject;

			}

			// The background blur is turned on here and turned off again in MateriaExit.
			Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", true, false);

			// Index 0 shows the activity tab. Any other value shows the offers tab and fills it
			// through Enter.
			if (index == 0)
			{
				offerBtn.interactable = true;
				activeBtn.interactable = false;

				activeGame.SetActive(true);
				offerGame.SetActive(false);
			}
			else
			{
				offerBtn.interactable = false;
				activeBtn.interactable = true;

				activeGame.SetActive(false);
				offerGame.SetActive(true);

				Enter(content);
			}




		}

		//退出
		private void MateriaExit()
		{
			Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, true);
			// Destroying the window also destroys the pooled items, so the pool is cleared here.
			// Otherwise Enter would reuse destroyed objects.
			Destroy(_specialOffersViewGameObject);

			bannerIndex = 0;
			_specialOffersLsitGameObject.Clear();


		}

		//循环请求回调
		private void _SpecialOffersInfoCallSmg(string smg, int error)
		{
			// Any exception while reading the reply ends the handler without showing anything.
			try
			{
				Debug.Log("_SpecialOffersInfoCallSmg:" + smg);
				JSONNode JsonData = JSONNode.Parse(smg);
				JSONClass dataClass = JsonData[HttpKeys.Key_data] as JSONClass;

				// Each key under data names one offer. Its buy limit, gift time and discount are
				// stored per key, and the key list is then passed to SetListLotPay along with the
				// server time.
				string[] mtring = dataClass.Keys();
				int nCount = mtring == null ? 0 : mtring.Length;
				for (int i = 0; i < nCount; i++)
				{
					LotPayUIForm.SetDataLotPay("RMB_limit", JsonData[HttpKeys.Key_data][mtring[i]]["buy_limit"].AsInt, mtring[i]);
					LotPayUIForm.SetDataLotPay("RMB_gift_time", JsonData[HttpKeys.Key_data][mtring[i]]["gift_time"].AsInt, mtring[i]);
					LotPayUIForm.SetDataLotPay("RMB_sale", JsonData[HttpKeys.Key_data][mtring[i]]["discount"].AsInt, mtring[i]);

				}

				LotPayUIForm.SetListLotPay(mtring, ServerTime.Now);
				// The offer data is stored for every player, but players below level 8 never get
				// the banner.
				if (UserPlayer.Instance.Level < 8)
				{
					return;
				}

				// Collects the distinct, non-empty banner picture names. Duplicates are skipped by
				// a linear scan.
				if (!_SpecialOffersFirst)
				{
					int nSpecialOffer = LotPayUIForm.mListSpecialOffers.Count;
					for (int i = 0; i < nSpecialOffer; i++)
					{
						string src = LotPayUIForm.mListSpecialOffers[i].payBanner;
						if (string.IsNullOrEmpty(src))
						{
							continue;
						}
						bool isEquals = false;
						for (int j = 0; j < bannerIcon.Count; j++)
						{
							if (bannerIcon[j] == src)
							{
								isEquals = true;
								break;
							}
						}
						if (!isEquals)
						{
							bannerIcon.Add(src);
						}

					}
				}

				// The banner is built at most once while _SpecialOffersFirst stays true, and only
				// when there are offers and at least one banner picture.
				if (!_SpecialOffersFirst && LotPayUIForm.mListSpecialOffers.Count != 0 && bannerIcon.Count > 0)
				{
					_SpecialOffersFirst = true;
					bannerIconGmaeObject = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/_SpecialOffersBannerView", BackMainManage.Instance.parentPlane, Vector3.zero, 0);
					SpecialOffersBannerIcon();
				}

			}
			catch { }
		}

		//海报图
		private void SpecialOffersBannerIcon()
		{
			// With no banner pictures there is nothing to show.
			if (bannerIcon.Count - 1 < 0)
			{
				return;
			}

			Button exitBtn = GetObject<Button>("_SpecialOffersBannerExit", bannerIconGmaeObject);
			exitBtn.onClick.AddListener(SpecialOffersBannerExit);

			Button checkBtn = GetObject<Button>("_SpecialOffersBannerCheck", bannerIconGmaeObject);

			checkBtn.onClick.AddListener(SpecialOffersBannerEnter);
			Image tur = GetObject<Image>("_SpecialOffersBannerTur", bannerIconGmaeObject);
			// The banner always shows the last name in bannerIcon. SpecialOffersBannerExit removes
			// entries from that same end.
			tur.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Offers/" + bannerIcon[bannerIcon.Count - 1]);

			try
			{
				// The banner's time range always comes from the first offer. Both open and close
				// strings must split on '_' into at least three parts to fill the six
				// placeholders. A missing string is ignored through the catch.
				string[] timeStart = LotPayUIForm.mListSpecialOffers[0].payShopOpen.Split('_');
				string[] timeClose = LotPayUIForm.mListSpecialOffers[0].payShopClose.Split('_');

				if (timeStart.Length >= 3 && timeClose.Length >= 3)
				{
					Text timerText = GetObject<Text>("_SpecialOffersBannerTimer", bannerIconGmaeObject);
					timerText.text = string.Format(Singleton<Language>.Instance.Get("21371"), timeStart[0], timeStart[1], timeStart[2], timeClose[0], timeClose[1], timeClose[2]);
				}
			}
			catch { }



		}

		//退出海报
		private void SpecialOffersBannerExit()
		{
			// Dismisses the current (last) banner picture. The next one is shown in the same
			// object, and the object is destroyed once the list is empty. For example, with
			// ["a","b"] the first exit shows "a" and the second exit destroys the banner.
			bannerIndex = bannerIcon.Count - 1;

			if (bannerIndex >= 0)
			{
				bannerIcon.Remove(bannerIcon[bannerIndex]);
			}

			if (bannerIcon.Count > 0)
			{
				bannerIconGmaeObject.SetActive(true);
				Image tur = GetObject<Image>("_SpecialOffersBannerTur", bannerIconGmaeObject);
				tur.sprite = HttpInitCreat.LoadPackerSprite(AllPacker, bannerIcon[bannerIcon.Count - 1]);
			}
			else
			{
				bannerIndex = -1;
				Destroy(bannerIconGmaeObject);
			}
		}

		private void SpecialOffersBannerEnter()
		{
			// Any remaining pictures stay in bannerIcon. The banner object is only hidden, and the
			// window opens directly on the offers tab.
			bannerIndex = bannerIcon.Count - 1;
			if (bannerIndex >= 0)
			{
				bannerIconGmaeObject.gameObject.SetActive(false);
			}
			else
			{
				bannerIndex = -1;
				Destroy(bannerIconGmaeObject);
			}
			InitSpecialOffers(1);
		}








		/// <summary>
		/// Rebuilds the offers tab from LotPayUIForm.mListSpecialOffers. It is called when the tab
		/// opens and again after each reward so that spent offers disappear.
		/// </summary>
		public override void Enter(UIContent content)
		{
			int specialOffersCount = LotPayUIForm.mListSpecialOffers.Count;




			//按照排序字段排序
			List<LotPayUIForm.LotPayModle> mLisBox = new List<LotPayUIForm.LotPayModle>();
			// Comparing every pair (i, j) and swapping when item i orders lower than item j leaves
			// the shared list in ascending pay_ShopOrder, in place. The buy-button indices
			// therefore refer to this sorted order.
			for (int i = 0; i < specialOffersCount; i++)
			{
				for (int j = 0; j < specialOffersCount; j++)
				{
					if (LotPayUIForm.mListSpecialOffers[i].pay_ShopOrder < LotPayUIForm.mListSpecialOffers[j].pay_ShopOrder)
					{
						LotPayUIForm.LotPayModle t = LotPayUIForm.mListSpecialOffers[i];
						LotPayUIForm.mListSpecialOffers[i] = LotPayUIForm.mListSpecialOffers[j];
						LotPayUIForm.mListSpecialOffers[j] = t;

					}
				}
			}

			for (int i = 0; i < specialOffersCount; i++)
			{
				LotPayUIForm.LotPayModle mSpecialOffers = LotPayUIForm.mListSpecialOffers[i];
				InitSpecialOffersItem(i, mSpecialOffers);
				Debug.Log(string.Format("特惠商品：名称：{0}，类型：{1}，说明：{2}", mSpecialOffers.payName, mSpecialOffers.payType, mSpecialOffers.payText));
			}
			// Pooled items beyond the current offer count are hidden rather than destroyed, so
			// they can be reused later.
			for (int i = specialOffersCount; i < _specialOffersLsitGameObject.Count; i++)
			{
				_specialOffersLsitGameObject[i].SetActive(false);
			}

			RectTransform specialOffersContentTransform = GetObject<RectTransform>("_SpecialOffersContent", _specialOffersViewGameObject);

			// The scroll content height grows by 454 per offer plus 9. For example, 3 offers give
			// 1371.
			specialOffersContentTransform.sizeDelta = new Vector3(0, 454 * specialOffersCount + 9);

			// Payment results from LotPayUIForm.PayType go to OnPaymentCall.
			LotPayUIForm.PayType.RegisterCall(OnPaymentCall);
		}

		//创建礼包
		private void InitSpecialOffersItem(int index, LotPayUIForm.LotPayModle mSpecialOffers)
		{
			// A new item is created only when the pool has no object at this index yet.
			if (index >= _specialOffersLsitGameObject.Count)
			{
				GameObject item = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/_SpecialOffersItem", _specialOffersViewGameObject.transform.GetChild(1).GetChild(0).GetChild(0), Vector3.zero, 0);
				_specialOffersLsitGameObject.Add(item);
			}
			GameObject offerItem = _specialOffersLsitGameObject[index];

			// Items are stacked downward 428 apart, starting at -9. For example, index 2 sits at y
			// = -865.
			offerItem.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -9 + index * -428, 0);

			Text _SpecialOffersOne = GetObject<Text>("_SpecialOffersOne", offerItem);
			_SpecialOffersOne.text = string.Format(Singleton<Language>.Instance.Get("21372"), mSpecialOffers.payShopCount);

			try
			{
				// The open and close strings must each split on '_' into at least three parts.
				// Otherwise the time text is blanked, and the catch blanks it as well.
				string[] timeStart = mSpecialOffers.payShopOpen.Split('_');
				string[] timeClose = mSpecialOffers.payShopClose.Split('_');

				if (timeStart.Length >= 3 && timeClose.Length >= 3)
				{
					Text timerText = GetObject<Text>("_SpecialOffersTime", offerItem);
					timerText.text = string.Format(Singleton<Language>.Instance.Get("21371"), timeStart[0], timeStart[1], timeStart[2], timeClose[0], timeClose[1], timeClose[2]);
				}
				else
				{
					Text timerText = GetObject<Text>("_SpecialOffersTime", offerItem);
					timerText.text = string.Empty;
				}
			}
			catch
			{
				Text timerText = GetObject<Text>("_SpecialOffersTime", offerItem);
				timerText.text = string.Empty;
			}



			//页面图片展示
			string[] pic = mSpecialOffers.payIcon.Split('#');
			// payIcon holds '#'-separated picture names: part 0 is the item picture and part 1 is
			// the button picture. A missing part loads with an empty name.
			string picUrl = string.Empty;
			if (pic != null && pic.Length >= 1)
			{
				picUrl = pic[0];
			}
			Debug.Log("!!!!!!!:" + picUrl);
			Image tur = GetObject<Image>("_SpecialOffersTur", offerItem);
			tur.sprite = HttpInitCreat.LoadPackerSprite(AllPacker, picUrl);
			tur.SetNativeSize();

			Button btn = GetObject<Button>("_SpecialOffersOneBtn", offerItem);

			//按钮图
			picUrl = string.Empty;
			if (pic != null && pic.Length >= 2)
			{
				picUrl = pic[1];
			}
			Debug.Log("!!!!!!!:" + picUrl);

			Image image = btn.GetComponent<Image>();
			image.sprite = HttpInitCreat.LoadPackerSprite(AllPacker, picUrl);
			image.SetNativeSize();

			btn.onClick.RemoveAllListeners();
			// The index is copied so the click handler keeps this item's position.
			int _index = index;
			btn.onClick.AddListener(delegate {

				SetSpecialOffersGood(_index);


            });

		}

		//购买商品
		private void SetSpecialOffersGood(int value)
		{
			// The purchase is ignored while another one is pending, or when the index no longer
			// fits the list, for example after an offer was removed.
			if (!isSpecialGood && value >= 0 && value < LotPayUIForm.mListSpecialOffers.Count)
			{
				isSpecialGood = true;
				specialGoodIndex = value;

				specialGood = LotPayUIForm.mListSpecialOffers[specialGoodIndex];
				CreatSpecialOffersGoodID();
			}
		}

		private void CreatSpecialOffersGoodID()
		{
			// Asks the server for a goods id for this offer's PayID. The reply is handled in
			// OpenSpecialOffersCall.
			PayGood payGood = new PayGood(LotPayUIForm.mListSpecialOffers[specialGoodIndex].PayID.ToString(), SdkBridgeSame.getDevJson());
			new HttpPublishClient(JsonUtility.ToJson(payGood), "create_goods_id", OpenSpecialOffersCall, 1);
		}

		private void OpenSpecialOffersCall(string smg, int error)
		{
			// The pending flag is cleared before the error check, so a failed request allows a new
			// purchase.
			isSpecialGood = false;
			if (error != 0)
			{
				HttpLoop.Instance.ErrorSmgPrompt(error, transform.parent, null);
				return;
			}

			JSONNode JsonData = JSONNode.Parse(smg);

			specialGoodID = JsonData[HttpKeys.Key_data]["goods_id"];




			Debug.Log("进行付款:" + specialGoodID + ":" + specialGood.PayRmb * (specialGood.payShopSale == 0 ? 1 : specialGood.payShopSale / 100.0f));

			long appId = 0;
			long UID = 0;
			long.TryParse(UserPlayer.Instance.uid, out UID);
			// The price is scaled by the discount percentage, and a discount of 0 means full
			// price. For example, PayRmb 30 with payShopSale 80 gives 24, and with payShopSale 0
			// it gives 30. If the uid does not parse, UID stays 0.
			float money = specialGood.PayRmb * (specialGood.payShopSale == 0 ? 1 : specialGood.payShopSale / 100.0f);
			SdkBridgeSame.Pay(appId, UID, money, specialGoodID, 1000142, specialGood.PayID, specialGood.payType, specialGood.payName, specialGood.ubPayGoodsId);
		}

		private void OnPaymentCall(bool value)
		{
			// A successful payment sends the stored goods id for verification. The flag is raised
			// again while verification is pending.
			if (value)
			{
				isSpecialGood = true;
				Debug.Log("特惠支付回调");

				PayGood payGood = new PayGood(specialGoodID, SdkBridgeSame.getDevJson());
				new HttpPublishClient(JsonUtility.ToJson(payGood), "verify_good_id", PayReveicCall, 1);
			}
			else
			{

				HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21175"));
			}
		}

		private void PayReveicCall(string smg, int error)
		{
			isSpecialGood = false;
			// A failed or unconfirmed verification (code 0) is retried through IPayCall while
			// fewer than five retries have run. After that, the attempt is dropped and the counter
			// is reset.
			if (error != 0 && nTimeSecend < 5)
			{
				StartCoroutine(IPayCall());
				return;
			}

			JSONNode JsonData = JSONNode.Parse(smg);
			int code = JsonData[HttpKeys.Key_data].AsInt;


			if (code == 0 && nTimeSecend < 5)
			{
				StartCoroutine(IPayCall());
				return;
			}

			// Reached only after the retries are used up: the payment is given up without granting
			// rewards.
			if (error != 0 || code == 0)
			{
				nTimeSecend = 0;

				specialGoodID = string.Empty;
				Debug.Log("支付验证回调失败");
				return;
			}
			nTimeSecend = 0;
			// Success: the reward chain restarts from index 0 on an empty list.
			nRewardIndex = 0;
			bigReward.Clear();
			RewardList();
			Debug.Log("支付验证回调成功");
			specialGoodID = string.Empty;
		}

		//验证回调计时
		private IEnumerator IPayCall()
		{
			// Waits half a second, counts the retry and resends verification through
			// OnPaymentCall. Five retries add about 2.5 seconds at most.
			if (nTimeSecend < 5)
			{
				Debug.LogFormat("支付验证回调第{0}次", nTimeSecend);
				yield return new WaitForSeconds(0.5f);
				nTimeSecend++;
				OnPaymentCall(true);
			}
		}

		//创建奖励
		private RewardTask CreatRewardTask(string id, string num, string type)
		{
			RewardTask rewardTask = new RewardTask();
			rewardTask.rewardId = id;
			rewardTask.RewardNum = num;
			rewardTask.Rewardtype = type;
			return rewardTask;
		}
		private void RewardList()
		{
			// Set when the repeat reward is folded into the first grant, so that it is not granted
			// twice below.
			bool isTime = false;
			// The big bag table is read lazily on first use, before either grant below needs it.
			if (BigBagVersion.mDicBigBag == null)
			{
				BigBagVersion.ReadBigBagVersion();
			}
			//首次赠送
			if (specialGood.payType != "bigbag")
			{
				// If the repeat reward has the same type and id as the first grant, the two
				// amounts are merged into one task. For example, payMansony 100 plus pay_ShopNum
				// 50 gives one reward of 150.
				int num = specialGood.payMansony;
				if (specialGood.pay_ShopTime > 0 && specialGood.payType == specialGood.pay_Type && specialGood.payShopId == specialGood.pay_ShopId)
				{
					specialGood.pay_ShopTime--;
					isTime = true;
					num += specialGood.pay_ShopNum;
				}
				RewardTask rewardTask = CreatRewardTask(specialGood.payShopId, num.ToString(), specialGood.payType);
				bigReward.Add(rewardTask);
			}
			else
			{
				//大礼包
				int bigBagId = FontTool.tryParse(specialGood.payShopId);
				// A bigbag grant adds every task listed under its id in the big bag table. An
				// unknown id adds nothing.
				List<RewardTask> data = null;
				BigBagVersion o = null;
				if (BigBagVersion.mDicBigBag.TryGetValue(bigBagId, out o))
				{
					data = o.mLisBigBag;
				}
				int nCout = data == null ? 0 : data.Count;
				for (int i = 0; i < nCout; i++)
				{
					bigReward.Add(data[i]);
				}
			}
			//再次奖励
			if (specialGood.pay_ShopTime > 0 && !isTime)
			{
				// The repeat reward is granted when gift uses remain and it was not already merged
				// above. Each grant uses up one.
				specialGood.pay_ShopTime--;

				if (specialGood.pay_Type != "bigbag")
				{
					RewardTask rewardTask = CreatRewardTask(specialGood.pay_ShopId, specialGood.pay_ShopNum.ToString(), specialGood.pay_Type);
					bigReward.Add(rewardTask);
				}
				else
				{
					//大礼包
					int bigBagId = FontTool.tryParse(specialGood.pay_ShopId);
					List<RewardTask> data = null;
					BigBagVersion o = null;
					if (BigBagVersion.mDicBigBag.TryGetValue(bigBagId, out o))
					{
						data = o.mLisBigBag;
					}
					int nCout = data == null ? 0 : data.Count;
					for (int i = 0; i < nCout; i++)
					{
						bigReward.Add(data[i]);
					}
				}
			}

			//可购买次数
			if (specialGood.payShopCount > 0)
			{
				// Each purchase uses one buy. The offer is removed from the shared list when the
				// count reaches 0, and the Enter call below then drops its item.
				specialGood.payShopCount--;
				if (specialGood.payShopCount == 0)
				{
					LotPayUIForm.mListSpecialOffers.Remove(specialGood);
				}
			}
			Enter(content);

			for (int i = 0; i < bigReward.Count; i++)
			{
				Debug.Log(string.Format("ID:{0},类型：{1},数量：{2}", bigReward[i].rewardId, bigReward[i].Rewardtype, bigReward[i].RewardNum));
			}

			RewardShow();

		}

		private void RewardShow()
		{
			// Stops once every reward in bigReward has been shown.
			if (bigReward.Count <= nRewardIndex)
			{
				return;
			}
			string awardType = bigReward[nRewardIndex].Rewardtype;
			Debug.Log(awardType);
			Game.Award.eAwardType type = Game.Award.eAwardType.eNone;
			//cloth 衣服 material 配料 blueprint 蓝图 money_enchant 金币 money_battle 钻石

			switch (awardType)
			{
				case "cloth":
					type = Game.Award.eAwardType.eCloth;
					break;
				case "material":
					type = Game.Award.eAwardType.eMetaril;
					break;
				case "blueprint":
					type = Game.Award.eAwardType.eDegian;
					break;
				case "diamond":
					type = Game.Award.eAwardType.eDiamond;
					break;
				case "coin":
					type = Game.Award.eAwardType.eCoin;
					break;
				case "heart":
					type = Game.Award.eAwardType.eLove;
					break;
				case "money_enchant":
					type = Game.Award.eAwardType.eIgold;
					break;
				case "money_battle":
					type = Game.Award.eAwardType.eDiamond;
					break;
				default:
					if (awardType.Contains("ticket"))
					{
						IconModleMgr.Intante.SetClothIconNum(FontTool.tryParse(specialGood.payShopId), 1, 2);
						type = Game.Award.eAwardType.eLottery;
					}
					break;
			}
			Debug.Log(type);
			// Reward types with no mapping are skipped, and the next one is tried immediately.
			if (type == Game.Award.eAwardType.eNone)
			{
				nRewardIndex++;
				RewardShow();
				return;
			}
			// RewardShow is passed as the callback, so each popup leads to the next reward.
			Game.Award.AwardMgr.Get(type).AwardShow(FontTool.tryParse(bigReward[nRewardIndex].rewardId), BackMainManage.Instance.parentPlane, RewardShow, FontTool.tryParse(bigReward[nRewardIndex].RewardNum));

			nRewardIndex++;
		}

		/// <summary>
		/// The goods id from create_goods_id. It is kept through verification retries and cleared
		/// on success or final failure.
		/// </summary>
		private string specialGoodID;
		//特惠
		private int specialGoodIndex;
		/// <summary>
		/// Verification retries used so far, from 0 to 5. It is reset whenever verification ends.
		/// </summary>
		private int nTimeSecend;
		/// <summary>
		/// True while a goods-id or verification request is pending. It blocks new purchases in
		/// SetSpecialOffersGood.
		/// </summary>
		private bool isSpecialGood;

		/// <summary>
		/// Once true, _SpecialOffersInfoCallSmg no longer collects banner pictures or builds the
		/// banner.
		/// </summary>
		public static bool _SpecialOffersFirst = false;

		//奖励列表
		private List<RewardTask> bigReward;

		//商品信息对象
		private LotPayUIForm.LotPayModle specialGood;

		//海报图片
		private List<string> bannerIcon;

		/// <summary>
		/// The banner object, created in _SpecialOffersInfoCallSmg and destroyed when its last
		/// picture is dismissed.
		/// </summary>
		private GameObject bannerIconGmaeObject;

		private int bannerIndex;
	}
}
