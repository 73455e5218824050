/*
 * Runs a shop hub panel with four NPC buttons and an exit button. Awake caches a dialog overlay
 * and its choice buttons, hides the overlay and wires each NPC button to a handler. Once that
 * NPC's tutorial step is done, the handler opens the overlay with the NPC's dialog and assigns
 * actions to the choices. A choice either opens a shop panel and raises a show-shop event with an
 * id, loads the enchant scene with a creation type, or asks the server for discount data before
 * opening an exchange store. ExitShopSelect clears every choice listener and hides the overlay,
 * and the exit button closes the overlay first, then the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.UIView.Dances;
using Game.Sockets;
using Game.Tool;

public class PartyMainShop : MonoBehaviour {

	/// <summary>
	/// Buttons under this object in hierarchy order; SetAddListen treats indexes 0 to 3 as the NPC
	/// buttons and index 4 as exit.
	/// </summary>
	Button[] bShop;
	//流程用
	private GameObject shopSelect;
	/// <summary>
	/// Choice buttons inside the overlay; the handlers index 0 to 2, so at least three must exist.
	/// </summary>
	private Button[] Select;
	//头处理
	public GameObject TagTitleTops;
	public GameObject TagTitleButtons;
	/// <summary>
	/// Created lazily under the parent and kept so they can be shown again later and destroyed
	/// along with this panel.
	/// </summary>
	private GameObject shopSpecial;
	private GameObject storeSpecial;
	private StoreExchange storeGoods;
	BackMusic backMusic = (BackMusic)SoundMusic.Get (eSoundMusic.BackMusic);
	/// <summary>
	/// Hides TagTitleButtons when y is above 458 and TagTitleTops when y is below 1, and shows both
	/// in between; for example y = 500 hides only TagTitleButtons and leaves TagTitleTops as it
	/// was.
	/// </summary>
	public void TagTitleTop(RectTransform trans)
	{
		if (trans.anchoredPosition3D.y > 458f) {
			TagTitleButtons.SetActive (false);
		} 
		else if (trans.anchoredPosition3D.y < 1f) {
			TagTitleTops.SetActive (false);
		} 
		else {
			TagTitleButtons.SetActive (true);
			TagTitleTops.SetActive (true);
		}
	}
	void Awake () {
		// Child index 4 is taken as the overlay, so reordering this object's children changes what
		// is found here.
		shopSelect = this.transform.GetChild(4).gameObject;//挡板
		shopSelect.transform.GetChild(1).GetChild(1).GetComponent<RectTransform>().sizeDelta = new Vector2(1024, 2048);
		Select = shopSelect.transform.GetChild(3).GetComponentsInChildren<Button>();//挡板里的选择项
		shopSelect.SetActive (false);
		// Runs after the overlay is deactivated, so the inactive overlay's choice buttons are left
		// out of bShop and indexes 0 to 4 stay the hub buttons.
		bShop = this.gameObject.GetComponentsInChildren<Button> ();
		SetAddListen ();
	}
	void Start()
	{
		//关闭主界面的弹窗
		if (this.transform.parent.Find ("FrameBackPlane(Clone)") != null) {
			Destroy (this.transform.parent.Find ("FrameBackPlane(Clone)").gameObject);
		}
	}
	void OnDestroy()
	{
		if(shopSpecial!=null)
			Destroy (shopSpecial);
		if(storeSpecial!=null)
			Destroy (storeSpecial);
	}	
	void SetAddListen()
	{
		// NPC buttons map to ShopNpcYLL, ShopNpcLBK, ShopNpcJD and ShopNpcZWE in index order;
		// index 4 exits.
		bShop[0].onClick.AddListener(ShopNpcYLL);
		bShop[1].onClick.AddListener(ShopNpcLBK);
		bShop[2].onClick.AddListener(ShopNpcJD);
		bShop[3].onClick.AddListener(ShopNpcZWE);
		bShop[4].onClick.AddListener(ExitShop);
		//重载Npc图片
		bShop[0].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("4000038");
		bShop[1].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("4000050");
		bShop[2].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("4000049");
		bShop[3].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("4000057");
	}
	void ShopNpcLBK()
	{
		backMusic.Play("2090028");
		// While the tutorial entry is 0, the click only plays the voice line, mutes and returns
		// without opening the overlay; the public wrappers at the end unmute before calling in.
		if (SaveTeachInfo.TeachInfoDic["step14"] == 0)
		{
			GameObjectDont.GDInstance.Mute(true);
			return;
		}
		if (PartyMainDown.Instance != null)
		{
			// Moves the main menu with true; ExitShopSelect passes false on a plain close and true
			// when a shop or store replaces the overlay.
			PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
		}
		shopSelect.SetActive(true);
		Select[0].gameObject.SetActive(true);
		Select[1].gameObject.SetActive(true);
		shopSelect.GetComponentInChildren<PartyDialogPlayer>().Facial_Name_Stand(null, Singleton<Language>.Instance.Get("21374"), "4000050");
		shopSelect.GetComponentInChildren<TalkWord>().SetWord(Singleton<Language>.Instance.Get("21375"), 1);
		Select[1].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20238");
		Select[2].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21376");
		// Choice 0 is shown and then hidden again, leaving choices 1 and 2 for this NPC.
		Select[0].gameObject.SetActive(false);
		// Listeners are added on each open; ExitShopSelect removes all of them when the overlay
		// closes, so the next NPC wires the choices from scratch.
		Select[1].onClick.AddListener(() => { ShopNpcShow(4010003); });
		Select[2].onClick.AddListener(() =>
			{
				backMusic.Play("Sans Toi (a)_03-34");
				GameStartLogic.Instance.LoadScence("GameEnchant");
				Singleton<CreatLogic>.Instance.CreatType = eCreatType.CreatBlue;
				GameStartLogic.Instance.loadOverDo();
			});
	}
	void ShopNpcZWE()
	{
		backMusic.Play("2090005");
		if (SaveTeachInfo.TeachInfoDic["step15"] == 0)
		{
			GameObjectDont.GDInstance.Mute(true);
			return;
		}
		if (PartyMainDown.Instance != null)
		{
			PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
		}
		shopSelect.SetActive(true);
		Select[0].gameObject.SetActive(true);
		Select[1].gameObject.SetActive(true);
		shopSelect.GetComponentInChildren<PartyDialogPlayer>().Facial_Name_Stand(null, Singleton<Language>.Instance.Get("21377"), "4000057");
		shopSelect.GetComponentInChildren<TalkWord>().SetWord(Singleton<Language>.Instance.Get("21375"), 1);
		Select[1].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21378");
		Select[2].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21379");
		Select[0].gameObject.SetActive(false);
		Select[1].onClick.AddListener(() =>
			{
				backMusic.Play("Sans Toi (a)_03-34");
				GameStartLogic.Instance.LoadScence("GameEnchant");
				Singleton<CreatLogic>.Instance.CreatType = eCreatType.CreatEft;
				GameStartLogic.Instance.loadOverDo();
			});
		Select[2].onClick.AddListener(() =>
			{
				backMusic.Play("Sans Toi (a)_03-34");
				GameStartLogic.Instance.LoadScence("GameEnchant");
				Singleton<CreatLogic>.Instance.CreatType = eCreatType.CreatRecover;
				GameStartLogic.Instance.loadOverDo();
			});
	}
	void ShopNpcYLL()
	{
		backMusic.Play("2090021");
		if (SaveTeachInfo.TeachInfoDic["step13"] == 0)
		{
			GameObjectDont.GDInstance.Mute(true);
			return;
		}
		if (PartyMainDown.Instance != null)
		{
			PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
		}
		shopSelect.SetActive(true);
		Select[0].gameObject.SetActive(true);
		Select[1].gameObject.SetActive(true);
		shopSelect.GetComponentInChildren<PartyDialogPlayer>().Facial_Name_Stand(null, Singleton<Language>.Instance.Get("21377"), "4000038");
		shopSelect.GetComponentInChildren<TalkWord>().SetWord(Singleton<Language>.Instance.Get("21375"), 1);
		Select[0].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20238");
		Select[1].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20239");
		Select[2].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20240");
		// Choice 0 opens the exchange store, and the other two load the enchant scene with
		// different creation types.
		Select[0].onClick.AddListener(StoreShow);
		Select[1].onClick.AddListener(() =>
			{
				backMusic.Play("Sans Toi (a)_03-34");
				GameStartLogic.Instance.LoadScence("GameEnchant");
				Singleton<CreatLogic>.Instance.CreatType = eCreatType.CreatPart;
				GameStartLogic.Instance.loadOverDo();
			});
		Select[2].onClick.AddListener(() =>
			{
				backMusic.Play("Sans Toi (a)_03-34");
				GameStartLogic.Instance.LoadScence("GameEnchant");
				Singleton<CreatLogic>.Instance.CreatType = eCreatType.CreatColor;
				GameStartLogic.Instance.loadOverDo();
			});
	}
	void ShopNpcJD()
	{
		backMusic.Play("2090007");
		if (SaveTeachInfo.TeachInfoDic["step15"] == 0)
		{
			GameObjectDont.GDInstance.Mute(true);
			return;
		}
		if (PartyMainDown.Instance != null)
		{
			PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
		}
        shopSelect.SetActive(true);
		shopSelect.GetComponentInChildren<PartyDialogPlayer>().Facial_Name_Stand(null, Singleton<Language>.Instance.Get("21380"),"4000049");
		shopSelect.GetComponentInChildren<TalkWord>().SetWord(Singleton<Language>.Instance.Get("21375"), 1);
		// Only choice 2 stays in use for this NPC; it opens the shop with id 4010001.
		Select[0].gameObject.SetActive(false);
		Select[1].gameObject.SetActive(false);
		Select[2].GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20238");
		Select[2].onClick.AddListener(() => { ShopNpcShow(4010001); });
	}
	/// <summary>
	/// Creates the shop panel on first use and only reactivates it afterwards.
	/// </summary>
	void ShopCreat()
	{
		if (shopSpecial == null)
			shopSpecial = HttpInitCreat.InitHttpInitCreat("Prefab/System/ShopSystem", this.transform.parent, Vector3.zero);
		else
			shopSpecial.SetActive(true);
	}
	/// <summary>
	/// Closes the overlay with the menu moved as for a shown panel, makes sure the shop panel
	/// exists, then raises Handl_ShowShop with the shop id.
	/// </summary>
	void ShopNpcShow(int id)
	{
		this.ExitShopSelect(isShow:true);
		ShopCreat();
		Singleton<EventDispatch>.Instance.TriggerEvent<int>(HandlerID.Handl_ShowShop,id);
	}
	void ExitShopSelect(bool isShow = false)
	{
		// Clears all three choices, whichever NPC wired them, so handlers never carry over to
		// another NPC's dialog.
		Select[0].onClick.RemoveAllListeners();
		Select[1].onClick.RemoveAllListeners();
		Select[2].onClick.RemoveAllListeners();
		shopSelect.SetActive(false);
		if (PartyMainDown.Instance != null)
		{
			PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(isShow);
		}
	}
	/// <summary>
	/// First press with the overlay open only closes it; otherwise plays music, destroys both
	/// panels and this one, and raises BlurBack with false and true.
	/// </summary>
	void ExitShop()
	{
		if (this.shopSelect.activeSelf)
		{
			ExitShopSelect();
		}
		else {
			backMusic.Play("Sans Toi (a)_03-34");
			Destroy(shopSpecial);
			Destroy(storeSpecial);
			Destroy(this.gameObject);
			Singleton<EventDispatch>.Instance.TriggerEvent<bool,bool>("BlurBack", false,true);
		}
	}

	void StoreShow()
	{
		// First use sends a request and JsonDeal builds the store when the reply arrives; later
		// uses reshow the kept store and re-enter it.
		if (storeSpecial == null)
		{
			ShowShopMasonry ();
		}
		else
		{
			ExitShopSelect(isShow:true);
			this.gameObject.SetActive(false);
			storeSpecial.SetActive(true);
			storeGoods.Enter(null);
		}
	}

//	请求商店打折信息
	private void ShowShopMasonry ()
	{
		// Sends ShopLottery for store 4010002 as JSON to get_store_data, with JsonDeal as the
		// reply callback.
		ShopLottery a = new ShopLottery(4010002);
		string b = JsonUtility.ToJson(a);
		HttpPublishClient c = new HttpPublishClient(b, "get_store_data", this.JsonDeal, 1);
	}

	private void JsonDeal(string content, int error)
	{
		// A reply of "-1" opens nothing, and the overlay stays as it was.
		if (content == "-1")
			return;
		Debug.Log ("黛咪的商店的打折信息：" + content);

		SimpleJSON.JSONNode jb = SimpleJSON.JSONNode.Parse(content);

		SimpleJSON.JSONNode jstr = jb[HttpKeys.Key_data];

		// fix_percent is read from the data node and turned into PrecentNum = 100 - num; for
		// example 20 gives 80.
		int num = jstr["fix_percent"].AsInt;

		ExitShopSelect(isShow:true);
		// Hides this hub while the store is shown; StoreShow brings the same store back on later
		// uses.
		this.gameObject.SetActive(false);
		storeSpecial = HttpInitCreat.InitHttpInitCreat("Prefab/System/StoreExchange", this.transform.parent, Vector3.zero);
		storeGoods = storeSpecial.GetComponent<StoreExchange>();
		storeGoods.PrecentNum = 100 - num;
		storeGoods.Enter(null);

	}

	//教学点击调用
	public void YLL()
	{
		GameObjectDont.GDInstance.Mute(false);
		ShopNpcYLL();
	}

	public void LBK()
	{
		GameObjectDont.GDInstance.Mute(false);
		ShopNpcLBK();
	}
	public void JD()
	{
		GameObjectDont.GDInstance.Mute(false);
		ShopNpcJD();
	}
	public void ZWE()
	{
		GameObjectDont.GDInstance.Mute(false);
		ShopNpcZWE();
    }
}
