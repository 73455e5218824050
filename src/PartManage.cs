/*
 * Drives the dress-up screen: one UI image object per body part is kept in cPMPCPartModle, the
 * default outfit is laid down, and the saved outfit for the current mode is re-worn on start.
 * PartModleData raises PartModleDataUpdataEvent when an item is worn or removed.
 * PartModleMountPointUpdata turns that into layer changes through ChangeClothPart, which creates,
 * reorders, shows, hides or destroys master and annex part objects and loads their art with
 * SetSprite. The enter button validates the outfit, stores it and sends a request; the
 * ToChapterEvent answer either shows a message or hands the dressed character to the dance scene
 * and tears this screen down. Side features capture the screen for sharing and grant a reward once
 * per server flag, shift the view for a full look, and copy the worn list to the clipboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;
using Game.Tool;
using System.IO;
using Game.Sockets;
using Game.Award;
using Game.Logic;
using Game.UIView.Dances;
using Logic.Party;
using System;
using SimpleJSON;


public class PartManage : MonoBehaviour {

	private PartModleData PartModle_data;
	/// <summary>
	/// Keys follow one scheme: a positive kind k is the master layer, -k its first annex layer and
	/// -k-100 its second annex layer, while 26, -26 and -126 are background pieces and 35 is the
	/// partner. For kind 5 that gives keys 5, -5 and -105. Objects with keys below -100 are
	/// destroyed when cleared; the others are only hidden and reused.
	/// </summary>
	public Dictionary<int,GameObject> cPMPCPartModle;  //部位对象字典

    ClothModleMgr cloth_data;
    /// <summary>
    /// Remove events restore default layers only while this is non-null; it starts null and nothing
    /// in this class assigns it.
    /// </summary>
    public List<InitWear> initWear = null;
	bool PMPCisMove;
	float time = 0;
	[SerializeField]
	private Button m_enter;
	/// <summary>
	/// Mode copied from PartModle_data.plane in ModeStart. It decides what is destroyed at startup,
	/// whether the outfit is also copied to the free or dance list, and whether effects are forced
	/// to enchanted.
	/// </summary>
	private PanelEnum panel;
	public Title title;

	/// <summary>
	/// Base layer order of each part object, used by PartModleFloors when a cloth gives no layer of
	/// its own; annex objects created later take their master's entry.
	/// </summary>
	public Dictionary<GameObject,int> order;
	public GameObject interfaces;
	public GameObject ui_Root;
	[SerializeField]
	private EffectCloth PMPCeffect;
	GameStartLogic PSOstart;
    NetToChapter net_tochapter;
    public GameObject Effect;
	[SerializeField]
	private RectTransform prompt;
	[SerializeField]
	private Image m_back;

	/// <summary>
	/// Counts non-self removals so that unused assets are unloaded periodically instead of on every
	/// change.
	/// </summary>
	int PSOchangeCount = 0;
    public GameObject FriendClothImage;
    public GameObject FriendSuit;
    public GameObject FriendSuitBody;
    /// <summary>
    /// True while the share panel is open, so that returning from pause can close it.
    /// </summary>
    private bool isSharePlane;
    public GameObject friendpush;
	private static PartManage instance;
	/// <summary>
	/// Returns the instance registered in Awake, or searches the scene when that field is null or
	/// destroyed, since Unity's bool check treats a destroyed object as false.
	/// </summary>
	public static PartManage Instance
	{
		get
		{
			if (!instance)
			{
				instance =(PartManage)FindObjectOfType(typeof(PartManage));
			}
			return instance;
		}
	}

	// Use this for initialization
	void Awake () {
        // A second copy destroys only its own PartManage component, and the first instance stays
        // registered.
        if (instance != null && instance != this)
            Destroy(this);
        else
            instance = this;

        SetDebugActive();
        HttpLoop.Instance.SetCamera(0);
        rect_instance = GetComponent<RectTransform>();

		PartModle_data = PartModleData.instance;
        cloth_data = Singleton<ClothModleMgr>.Instance;

        cPMPCPartModle = new Dictionary<int, GameObject>();       
        order = new Dictionary<GameObject, int>();
		// The serialized PMPCeffect is replaced by the EffectCloth found on interfaces, so
		// interfaces must carry one.
		PMPCeffect = interfaces.GetComponent<EffectCloth>();
        PSOstart = GameStartLogic.Instance;

        m_back.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(string.Empty, "bg_44");
		// ModeStart runs in Awake, before Start builds the part objects, so the mode-specific
		// teardown happens while no outfit is drawn yet.
		ModeStart ();



    }

    // Use this for initialization
    private void Start () {
		// Current clothes are cleared first. The handler is then attached before AllPartReset, so
		// any PartModleDataUpdataEvent raised while the saved outfit is re-worn reaches
		// PartModleMountPointUpdata.
		PartModle_data.ClearCurrClothes ();
        net_tochapter = NetToChapter.Intance;
        PartModle_data.PartModleDataUpdataEvent += PartModleMountPointUpdata;	
		AllPartReset ();

	}
	#region 合成出对应模式
	/// <summary>
	/// 合成出对应模式
	/// </summary>
	private void ModeStart(){
		panel =  PartModle_data.plane;
		// The match mode shares the main mode setup; any other plane value gets no extra setup.
		switch (panel) {
		case PanelEnum.MianEnum :
			ModePartyMain();
			break;
		case PanelEnum.DressEnum :
			ModePartyDance();
			break;
		case PanelEnum.MatchEnum:
			ModePartyMain ();
			break;
		}



	}
    #endregion

    #region 当游戏在主界面时初始化额外部件
    /// <summary>
    /// 当游戏在主界面时，屏蔽额外部件
    /// </summary>
    private void ModePartyMain(){
        // The main and match modes have no current dance, so the title is set to -1 instead of a
        // dance title.
        PartModle_data.title = "-1";
        // Everything below runs in one try block with an empty catch, so if one step throws, the
        // remaining destroys are skipped without any error.
        try
        {
        if (TaskListSave.tasklistDic.ContainsKey("2020398") || TaskListSave.tasklistDic.ContainsKey("2020400"))
        {
            // The teaching image is created two levels above this transform, so it covers the
            // whole dress-up panel rather than only the character.
            GameObject m_NewPLs = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", transform.parent.parent, Vector3.zero,0);
            m_NewPLs.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_26");
        }

        #region 主线模式部分删除
        Debug.Log(111111);
        // The camera blur and the enter, title and friend widgets belong to the dance dress-up
        // flow, so they are removed in this mode.
        Destroy(ui_Root.GetComponent<PartyPlayerDont>().game_Camera.GetComponent<RapidBlurEffect>());
        Debug.Log(2222222);
        Destroy(m_enter.gameObject);
        Debug.Log(333333);
        Destroy(title.gameObject);
        Debug.Log(444444);
        Destroy(friendpush);
        Destroy(FriendSuit.gameObject);
        Debug.Log(55555);
        #endregion
        }
        catch
        {

        }
    }
    #endregion

    #region 当游戏在舞蹈模式时初始化额外部件
    /// <summary>
    /// 当游戏在舞蹈模式时初始化额外部件
    /// </summary>
    private void ModePartyDance() {

		// CurrDance must be set before this mode starts, since its title is read without a null
		// check.
		PartModle_data.title = DanceLogic.Instance.CurrDance.Title;

        // Only one teaching overlay is shown, and key 2020007 wins over the other two. When none
        // of the keys is pending, the task list is requested again for this user.
        if (TaskListSave.tasklistDic.ContainsKey("2020007"))
        {
            GameObject m_NewPL = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", transform.parent.parent, Vector3.zero, 0);
            m_NewPL.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_24");
        }
        else if (TaskListSave.tasklistDic.ContainsKey("2020398") || TaskListSave.tasklistDic.ContainsKey("2020400"))
        {
            GameObject m_NewPLs = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", transform.parent.parent, Vector3.zero, 0);
            m_NewPLs.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_26");
        }
        else
        {
            new GetTaskList(UserPlayer.Instance.uid);
        }



    }
    #endregion
    /// <summary>
    /// 舞蹈分享退出操作,关闭退出事件
    /// </summary>
    public void OnDestroyExit() {
		// Detaches the update handler so that a closed screen no longer receives wear changes;
		// ToChapter does the same on its own exit path.
		PartModle_data.PartModleDataUpdataEvent -= PartModleMountPointUpdata;

	}

	#region 截图到舞蹈或其他场景
	/// <summary>
	/// 截图到舞蹈或其他场景
	/// </summary>
	public void ScreenshotToChapter(){
        // Zoom is reset and the UI hidden before the effect transition, so the capture shows the
        // character at normal size.
        PinchZoom pinchzoom = this.GetComponent<PinchZoom>();
        pinchzoom.ExitBig();
        interfaces.SetActive (false);
		PMPCeffect.ECtransAction ();
		// Background pieces and the partner are destroyed so that only the dressed character
		// remains for the capture.
		if (cPMPCPartModle.ContainsKey (26)) {
			Destroy (cPMPCPartModle [26]);
		}
        if (cPMPCPartModle.ContainsKey(-26))
        {
            Destroy(cPMPCPartModle[-26]);
        }
        if (cPMPCPartModle.ContainsKey(-126))
        {
            Destroy(cPMPCPartModle[-126]);
        }
        if (cPMPCPartModle.ContainsKey(35))
        {
            Destroy(cPMPCPartModle[35]);
        }
        // ClothDanceSave must run before the copy below, because it rebuilds DicCurrClothes from
        // the worn list. ClearCurrClothes then empties that dictionary after the main mode has
        // taken its own copy.
        ClothDanceSave ();
        if(this.panel == PanelEnum.MianEnum)
        {
            UserPlayer.Instance.ClothFreeList.Clear();
            // The main mode keeps the outfit in ClothFreeList, and the previous list is replaced
            // as a whole.
            UserPlayer.Instance.ClothFreeList = new List<ClothModle>(PartModle_data.DicCurrClothes.Values);
        }
		PartModle_data.ClearCurrClothes ();

        HttpInitCreat.EffectOnClick();
        if (this.panel == PanelEnum.MianEnum)
        {
            // Only the main mode takes the screenshot here, and the PartyScreenshot component must
            // sit on the main camera.
            Camera.main.gameObject.GetComponent<PartyScreenshot>().ScreenShot();
        }
	}
	#endregion
	/// <summary>
	/// 开启点击对话中的右上角按钮，注意按钮的替换
	/// </summary>
	public void Set_Onclick_Enter(){
		// Re-enables the enter button, which onClick disables while a check or request is pending.
		m_enter.interactable = true;
	}
	#region 进入各场景按键
	/// <summary>
	/// 进入各场景按键
	/// </summary>
	public void  onClick(Button enter ){
        Debug.Log("<color=#00ff00>go_ball</color>");
        SDKBridge.TrackEvent("go_ball", "EVENT_TOKEN_PLACEHOLDER");
        // An active friend cloth image means the friend wardrobe is on screen, so the friend
        // branch below runs instead of checking the player's own outfit.
        if (FriendClothImage.activeInHierarchy==false)
        {
            #region 强迫症代码 错误的
            // The clicked button is used when no serialized one exists. It stays disabled until
            // the request answers with power, a message with no text is checked, or the
            // special-dance prompt re-enables it.
            if (m_enter == null)
                {
                    m_enter = enter;
                }
			m_enter.interactable = false;
            
			// 合成出错误描述字符串；
			string failText = string.Empty;
			// 检查上衣是否存在；
			if(PartModle_data.TypeValue(3)==null){
				if(PartModle_data.TypeValue(5) ==null){
					failText = Singleton<Language>.Instance.Get("21063");
				}
				//检查裙子裤子是否存在；
				if(PartModle_data.TypeValue(6) ==null&&PartModle_data.TypeValue(31) ==null){

					if(failText == string.Empty){
						failText+=Singleton<Language>.Instance.Get("21064");
					}else{
						failText+=Singleton<Language>.Instance.Get("21065");
					}
				}
                if(failText!= string.Empty){
					// Check_Display shows the text, and the button stays disabled while the popup
					// is up.
					Check_Display(failText);
					return;
				}
			}//合成错误
			#endregion
            // Saving first fills DicCurrClothes from the worn list, and the item count check below
            // relies on that.
            ClothDanceSave();
            // For these two dance ids the outfit needs more than three items. With three or fewer,
            // a prompt object is shown over a blurred camera, the button is re-enabled and no
            // request is sent.
            if (DanceLogic.Instance.CurrDance.Id == "3000130" || DanceLogic.Instance.CurrDance.Id == "3000131")
            {
                if (PartModle_data.DicCurrClothes.Count <= 3)
                {
                    GameObject m_ObjectToDance = GameObject.Instantiate(Resources.Load("Prefab/Party/Object_To_DanceNew") as GameObject);
                    m_ObjectToDance.transform.position = new Vector3(0, 0, 100);
                    m_ObjectToDance.transform.localScale = Vector3.one;
                    GameObject.Find("UI_Root").GetComponent<PartyPlayerDont>().game_Camera.GetComponent<RapidBlurEffect>().BlurIs = true;
                    enter.interactable = true;
                    return;
                }
            }
            if (panel == PanelEnum.DressEnum)
            {
                UserPlayer.Instance.ClothDanceList = new List<ClothModle>(PartModle_data.DicCurrClothes.Values);
            }
            // The handler is added just before sending, and ToChapter removes itself when the
            // answer arrives, so each click pairs one subscription with one reply.
            net_tochapter.ToChapterEvent += ToChapter;
            net_tochapter.SendMessage();
        }
        #region 好友服装
        else
        {
            // The friend outfit can only be taken while borrowtime is nonzero; otherwise the click
            // does nothing.
            if(SaveFriendsInformation.borrowtime !=0)
            { 
                if (m_enter == null)
                {
                    m_enter = enter;
                }
                m_enter.interactable = false;
                // FriendClothDanceSave replaces the current clothes with the friend wardrobe
                // before the same request is sent.
                FriendClothDanceSave();
                net_tochapter.ToChapterEvent += ToChapter;
                net_tochapter.SendMessage();
            }
          

            
        }
        #endregion
    }
	/// <summary>
	/// 根据网络请求反馈的结果进行跳转，或者错误显示
	/// </summary>
	/// <param name="is_macth">If set to <c>true</c> is_macth.</param>
	/// <param name="tag">Tag.</param>
	private void ToChapter(bool is_macth,string tag){
        // Unsubscribed first, so a later ToChapterEvent does not run this teardown a second time.
        net_tochapter.ToChapterEvent -= ToChapter;
        // A power tag only re-enables the button. Every other tag is passed through
        // FontTool.TagTool and shown as a message when is_macth is false.
        if (tag == "power")
        {
            m_enter.interactable = true;
        }
        else 
        {
            

            string _tag = FontTool.TagTool(tag);

            if (!is_macth)
            {
                Check_Display(_tag);
            }
            else
            {
                // Past this point the screen is being handed over, so the dance invitation list is
                // cleared and the UI hidden before the transition effect runs.
                PSOstart.Invitation.DanceUserListClear();

                interfaces.SetActive(false);
                PMPCeffect.ECtransAction();
                // Keys are copied to an array first, because removing from a Dictionary while
                // enumerating its keys throws InvalidOperationException.
                Dictionary<int, GameObject>.KeyCollection keyColl = cPMPCPartModle.Keys;
                int[] keys = new int[keyColl.Count];
                keyColl.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    int key = keys[i];
                    GameObject obj = cPMPCPartModle[key];
                    BodyItem b = obj.GetComponent<BodyItem>();
                    // Parts whose wear flag is 0 are hidden and carry nothing, so they are removed
                    // and destroyed; worn parts stay in the dictionary.
                    if (b.wear == 0)
                    {

                        cPMPCPartModle.Remove(key);
                        Destroy(obj);
                    }
                }
                // Background pieces are destroyed even when worn, so only body layers and the
                // partner go on with the character.
                if (cPMPCPartModle.ContainsKey(26))
                {
                    Destroy(cPMPCPartModle[26]);
                }
                if (cPMPCPartModle.ContainsKey(-26))
                {
                    Destroy(cPMPCPartModle[-26]);
                }
                if (cPMPCPartModle.ContainsKey(-126))
                {
                    Destroy(cPMPCPartModle[-126]);
                }

                //将角色，舞伴骨骼，造型信息传输到舞蹈中
                PartyPlayerDont pppd = ui_Root.GetComponent<PartyPlayerDont>();
                // The partner object goes to PartyPlayerDont when present; otherwise that field is
                // reset to null.
                if (cPMPCPartModle.ContainsKey(35))
                {
                    pppd.danceBoy = cPMPCPartModle[35];
                }
                else
                {
                    pppd.danceBoy = null;
                }

                // The effect container is found by child position, so the hierarchy under ui_Root
                // must keep child 1 and its child 3 in place.
                pppd.effectCloth = ui_Root.transform.GetChild(1).GetChild(3);
                PinchZoom pinchzoom = this.GetComponent<PinchZoom>();
                pinchzoom.ExitBig();
                // ui_Root is kept alive through the scene load, while this screen's own interface,
                // this component and the zoom helper are destroyed.
                GameObjectDont.GDInstance.PartModleDontDestroy(ui_Root);

                Destroy(interfaces);
                Destroy(GetComponent<PartManage>());
                Destroy(pinchzoom);
                gameObject.SetActive(false);
                // The handler is detached before LoadScence, so wear changes during loading do not
                // reach this disabled component.
                PartModle_data.PartModleDataUpdataEvent -= PartModleMountPointUpdata;
                DanceTarget.RemoveTarget();
                PSOstart.LoadScence("GameDebut");
                PSOstart.loadOverDo();
            }
        }
	}
	/// <summary>
	/// 卡宝石以后，处理提示内容显示；
	/// </summary>
	/// <param name="tag1">Tag1.</param>
	private void Check_Display(string tag1){
		string i = tag1;
		// A null or empty message means there is nothing to show, so the button is simply
		// re-enabled.
		if(string.IsNullOrEmpty(tag1)){
			m_enter.interactable = true;
			return;
		}else{
			// The popup is created with no parent and receives the game camera. The enter button
			// stays disabled while it is shown.
			GameObject PSOPartDemand = HttpInitCreat.InitHttpInitCreat("Prefab/Party/Object_To_Dance",null,Vector3.zero,1);
			PSOPartDemand.GetComponent<PartDemand> ().Set_Demand (i,ui_Root.GetComponent<PartyPlayerDont>().game_Camera);
		}
	}
    #endregion
    #region 分享按键
    /// <summary>
    /// 分享按键
    /// </summary>
    public void OnClickShare(int type)
    {
        // The share panel replaces the exit and foreground controls, and OnClickAll moves the
        // character to the full-look position before the screen is captured.
        isSharePlane = true;
        interfaces.transform.Find("AllGroundExit").gameObject.SetActive(false);
        interfaces.transform.Find("Fore").gameObject.SetActive(false);
        interfaces.transform.Find("UI_Object/ShareBack").gameObject.SetActive(true);
        OnClickAll();

        try
        {
            // Any earlier share image is deleted first. File errors are ignored, so sharing still
            // goes ahead.
            FileInfo t = new FileInfo(Application.persistentDataPath + "/ShareClothing.jpg");
            if (t.Exists)
            {
                t.Delete();
            }
        }
        catch
        {
        }
        // SetPhoto is a coroutine because the capture has to wait for frames that show the changed
        // panel.
        StartCoroutine(SetPhoto(type));

    }
    #endregion

    #region 退出分享按键
    /// <summary>
    /// 退出分享按键
    /// </summary>
    public void OcClickShareExit()
    {
        isSharePlane = false;
        interfaces.transform.Find("AllGroundExit").gameObject.SetActive(true);
        interfaces.transform.Find("Fore").gameObject.SetActive(true);
        interfaces.transform.Find("UI_Object/ShareBack").gameObject.SetActive(false);
        OnClickAllExit();


    }
    #endregion

    #region 分享截图
    /// <summary>
    /// 截图代替完成分享的全过程
    /// </summary>
    /// <returns>The photo.</returns>
    IEnumerator SetPhoto(int type)
    {
        // Yielding a plain value resumes the coroutine on the next frame in Unity, so this waits
        // one frame for the panel change; it also sets time to 0.5.
        yield return time = 0.5f;
        string path = Application.persistentDataPath + "/ShareClothing.jpg";
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D texture = null;
        if (texture == null)
        {
            // The texture matches the full screen in RGB24 without mipmaps, so the JPG is the
            // whole screen at native size.
            texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        }
        // ReadPixels reads the back buffer, so it has to run after WaitForEndOfFrame, when the
        // frame has been fully rendered.
        yield return new WaitForEndOfFrame();
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        byte[] _jpg = texture.EncodeToJPG();

        File.WriteAllBytes(path, _jpg);
        yield return new WaitForEndOfFrame();
        Debug.Log("开始调用分享接口");
        switch (type)
        {
            case 0:
                {
                    SDKBridge.ShareWithFb(null, path, null);
                    break;
                }
            case 1:
                {
                    SDKBridge.ShareWithKakao("KAKAO_TEMPLATE_ID", null, (result) => {
                        SDKBridge.UbLog("游戏调用ShareWithKakao结果" + result);
                    });
                    break;
                }
        }

       // The reward request is sent right after the SDK call returns, without waiting for any
       // share result.
       ShareHttp();

    }
    /// <summary>
    /// 分享接口
    /// </summary>
    public void ShareHttp()
    {
        // IsShare equal to 1 marks an unclaimed share reward. EventGetAward sets it to 0, so the
        // request is made once per flag.
        if (UserPlayer.Instance.IsShare == 1)
        {
            new HttpPublishClient(JsonUtility.ToJson(new PlayInfo() { uid = UserPlayer.Instance.uid }), "share_clothing", GetShareAward, 1);
        }

    }
    /// <summary>
    /// 返回分享接口值
    /// </summary>
    /// <param name="smg">Smg.</param>
    /// <param name="error">Error.</param>
    private void GetShareAward(string smg, int error)
    {
        // A reply whose data.success is 1 grants the reward; any other reply is only logged
        // together with the error code.
        JSONNode test = JSONNode.Parse(smg);
        if (test["data"]["success"].AsInt == 1)
        {
            EventGetAward();
        }
        Debug.Log("success " + (string)test["data"]["success"]);
        Debug.Log("分享结果错误值：" + error);
        Debug.Log("分享结果数值：" + smg);

    }

    /// <summary>
    /// 进行弹窗奖励显示
    /// </summary>
    private void EventGetAward()
    {
        //获得分享奖励


        Transform parent = transform.parent.parent.Find("UI_Interface").Find("UI_Object");
        // The diamond count defaults to 100 and is replaced by the share_clothing_diamond variable
        // when that is set. int.TryParse writes 0 on failure, so a value such as abc gives an
        // award of 0.
        int baseValue = 100;
        if (!string.IsNullOrEmpty(ZhLanguage.GetVariable("share_clothing_diamond")))
        {
            int.TryParse(ZhLanguage.GetVariable("share_clothing_diamond"), out baseValue);
        }
        AwardMgr.Get(eAwardType.eDiamond).AwardShow(0, parent, EmptyMethod, baseValue);
        UserPlayer.Instance.IsShare = 0;
    }
    private void EmptyMethod() { }
    private void OnApplicationPause(bool pause)
    {
        // When the app returns from the background with the share panel open, the panel is closed
        // and the view that OnClickShare changed is restored.
        if (!pause && isSharePlane)
        {
            OcClickShareExit();
        }
    }
    #endregion
    #region 查询按键
    /// <summary>
    /// 查询按键
    /// </summary>
    public void OnClickAll()
    {
        // The prompt is pushed 2048 units to the right, out of view, and the zoom helper switches
        // to its full-look mode. Background pieces are moved to the parent at unit scale.
        prompt.anchoredPosition3D = new Vector3(2048, 0, 0);
        int selectEffet = 0;
        gameObject.GetComponent<PinchZoom>().BenginBigChangeOrgion();
        if (cPMPCPartModle.ContainsKey(-26))
        {
            cPMPCPartModle[-26].transform.SetParent(transform.parent);
            cPMPCPartModle[-26].transform.localScale = Vector3.one;
        }
        if (cPMPCPartModle.ContainsKey(-126))
        {
            cPMPCPartModle[-126].transform.SetParent(transform.parent);
            cPMPCPartModle[-126].transform.localScale = Vector3.one;
        }
        // With a visible partner the character goes to x -425 and effect preset 2 is used;
        // otherwise it goes to x -330 with preset 0.
        if (cPMPCPartModle.ContainsKey(35) && cPMPCPartModle[35].activeSelf)
        {
            rect_instance.anchoredPosition3D = new Vector3(-425, 101, 0);
            selectEffet = 2;
        }
        else
        {
            rect_instance.anchoredPosition3D = new Vector3(-330, 101, 0);
        }
        PMPCeffect.EffectMovePosX(selectEffet);

    }
    /// <summary>
    /// 查询按键
    /// </summary>
    public void OnClickAllExit()
    {
        // Undoes OnClickAll: the prompt returns to the origin, the character moves to x -500, and
        // effect preset 1 is used, or 3 when a visible partner is present.
        prompt.anchoredPosition3D = Vector3.zero;
        int selectEffet = 1;
        if (cPMPCPartModle.ContainsKey(35) && cPMPCPartModle[35].activeSelf)
        {
            selectEffet = 3;
        }
        rect_instance.anchoredPosition3D = new Vector3(-500, 101, 0);
        gameObject.GetComponent<PinchZoom>().BenginBigChangeAll();
        PMPCeffect.EffectMovePosX(selectEffet);
    }
    #endregion
    /// <summary>
    /// Character RectTransform cached in Awake; OnClickAll and OnClickAllExit set its anchored
    /// position.
    /// </summary>
    private RectTransform rect_instance;
    #region 全部重置
    /// <summary>
    /// 清除所有部位，包括部位的对象
    /// </summary>
    public void ClearPMPC(){
        // Every part object is hidden and its sprite cleared, but it stays in the dictionary. The
        // worn list is then cleared and the default outfit laid back down.
        foreach (var item in cPMPCPartModle)
        {
            item.Value.SetActive(false);
            item.Value.GetComponent<BodyItem>().pv.PartModleIgm.sprite = null;
        }
        if(title != null)
		    title.SetText (0);
		PartModle_data.ClearWear ();
		ClearPartCloth ();
		IconManger.instance.ClearHideClothIcon ();
		PartModle_data.title_f = 0;
	}
	/// <summary>
	/// 根据PartModleMgr获得所有的部位对象
	/// </summary>
	private void AllPartGameObjectGet(){
		// One object per part definition is created from Prefab/Object under this transform, with
		// its sibling index and layer order both set to Hierarchy. The partner (35) is skipped and
		// created on demand by ChangeClothPart. Add throws on a repeated HierarchyId, so this runs
		// once, from AllPartReset in Start.
		List<PartModle>  pmpc_data = Singleton<PartModleMgr>.Instance.Container;
		int length = pmpc_data.Count;
		string path = "Prefab/Object";
		GameObject prefab = Resources.Load (path) as GameObject;
		for (int i = 0; i < length; i++) {
			PartModle temp = pmpc_data[i];
            if(temp.HierarchyId == 35)
            {
                continue;
            }
			GameObject pmpc = Instantiate(prefab) as GameObject;
			Transform  pmpc_trans = pmpc.transform;

			pmpc_trans.SetParent (transform);
			pmpc_trans.localScale = Vector3.one;

			RectTransform pmpc_rectT = pmpc.GetComponent<RectTransform> ();
			pmpc_rectT.SetSiblingIndex (temp.Hierarchy);

			BodyCloth temp_Pv = pmpc.GetComponent<BodyItem> ().pv;
			temp_Pv.hierarchyId = temp.HierarchyId;
			temp_Pv.order = temp.Hierarchy;
			temp_Pv.SetOrder ();

			// New parts start hidden with wear 0 until a cloth is applied.
			ShowOrHideBody (pmpc.GetComponent<BodyItem> (), false);
			order.Add (pmpc,temp.Hierarchy);
			cPMPCPartModle.Add (temp_Pv.hierarchyId, pmpc);
		}//for循环结束
	}


    /// <summary>
    /// 部位完全复位
    /// </summary>
    private void AllPartReset()
    {
        // Objects come first, then defaults, then the saved outfit, and each step needs the one
        // before it. The match mode keeps the empty list, so only defaults are shown there.
        AllPartGameObjectGet();
        ClearPartCloth();
        List<ClothModle> clothList = new List<ClothModle>();
        if (PartModle_data.plane == PanelEnum.MianEnum)
            clothList = UserPlayer.Instance.ClothFreeChangeList;
        else if (PartModle_data.plane == PanelEnum.DressEnum)
            clothList = UserPlayer.Instance.ClothDanceList;

        AllPartResetSet(clothList);

    }
    /// <summary>
    /// 根据挂载列表更换部位
    /// </summary>
    /// <param name="mClothList">M cloth list.</param>
    private void AllPartResetSet(List<ClothModle> mClothList)
    {
        int length = mClothList.Count;
        Debug.Log("length : " + length);
        for (int i = 0; i < length; i++)
        {
            IconModle icon = IconModleMgr.Intante.FindIconId(mClothList[i].CCDid);
            // Items are re-worn only while still owned (Num above 0), except in match mode, where
            // ownership is not checked. Ids without an icon are skipped.
            if (icon != null && (icon.Num > 0 || PartModle_data.plane == PanelEnum.MatchEnum))
            {
                icon.clothWear = true;
                PartModleData.instance.AddWear(icon);
            }
        }
    }
    /// <summary>
    /// 部位重置，将衣物还原 。
    /// </summary>
    private void ClearPartCloth(){
        // Applies each default cloth to its own kind and skips entries of type -100. Only layers
        // change here; the worn list is left as it is.
        List<ClothModle> clothmdl_list = cloth_data.cCCSVreset;//默认服装
        for (int i = 0; i < clothmdl_list.Count; i++)
        {
            int temp = clothmdl_list[i].CCDType;
            if (temp != -100)
            {
                ChangeClothPart(temp, clothmdl_list[i], false);
            }
        }
        
    }
    #endregion
    #region 部位显示
    /// <summary>
    /// 当部位被损坏或服装穿上脱下后的轻量级清除，只含隐藏。
    /// </summary>
    /// <param name="val">Value.</param>
    private void PartGameObjectDestroy(int val){
        // The indexer throws when val is missing, so callers check ContainsKey first.
        GameObject pmpc =  cPMPCPartModle[val];
        if(pmpc==null)
        {
            return ;
        }
        BodyItem bi = pmpc.GetComponent<BodyItem>();
        bi.pv.PartModleIgm.sprite = null;
        
        // Second annex layers (keys below -100) are removed and destroyed. Master and first annex
        // layers are only hidden, because they are reused.
        if(val<-100){
            //删除部位
            cPMPCPartModle.Remove(val);
            Destroy(pmpc);
        }else{
            //不删除部位
            ShowOrHideBody(bi);
        }
	}
	
	/// <summary>
	/// 小工具：显示或者隐藏对象；
	/// </summary>
	/// <param name="spr">Spr.</param>
	/// <param name="isWear">If set to <c>true</c> is wear.</param>
	private void ShowOrHideBody(BodyItem spr, bool isWear  = false){
        
        // wear mirrors the active state, and ToChapter reads it to drop unworn parts.
        if (isWear)
        {
            spr.wear =1;
		}else
        {
            spr.wear =0;
		}
        spr.gameObject.SetActive(isWear);
	}

    /// <summary>
    /// 为图层复写Sprite；
    /// </summary>
    /// <param name="_path">_path.</param>
    /// <param name="str">String.</param>
    /// <param name="img">Img.</param>
    private void SetSprite(string _path,int str, Image img = null,string name=null){

        // Id 0 and non-bundle mode both go to the Resources path below, where a null name (the
        // partner's stand) is not body_00.
        if ( HttpPublishClient.loadMode == eLoadMode.Abundle && str != 0 )
        {
            if (str != -9999 && str != 9999)
            {
                if (img != null)
                {
                    Material _mtl = Singleton<AssetsBundleManage>.Instance.LoadAbundleCloth(_path, name);
                    if (_mtl == null)
                    {
                        //这个为0  代表衣服丢了 但是服务器端没刷
                        img.gameObject.SetActive(false);
                    }
                    else
                    {
                        img.gameObject.SetActive(true);
                    }
                    img.material = _mtl;
                }
            }
            else if (str == -9999)
            {
                if (img != null)
                {
                    img.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(_path, name);
                }
            }
            else if(str == 9999)
            {
                if (img != null)
                {
                    img.material = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(_path, name);
                }
            }
            
        }
        else
        {
            Debug.Log(name);
            // Outside bundle mode img is used without a check, so it must not be null. body_00
            // gets the TestMate material, and any other name gets a sprite from Abundlecloth.
            if (name == "body_00")
            {
                img.sprite = null;
                img.material = Resources.Load<Material>("TestMate");
            }
            else
            {
                img.material = null;
                img.sprite = HttpInitCreat.LoadSprite("Abundlecloth/" + name);
            }
            img.gameObject.SetActive(true);
        }
	
	}
	/// <summary>
	/// 图层调整，适用于master和annex；
	/// </summary>
	/// <param name="val">Value.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="spr">Spr.</param>
	private void  PartModleFloors(int val,int id,GameObject spr){
        // The layer order comes from the cloth's floors value when that is nonzero, and from the
        // order stored for this object otherwise. For kind -5 with floors 0, the annex uses the
        // order it copied from master 5 when it was created.
        BodyCloth pv = cPMPCPartModle[val].GetComponent<BodyItem>().pv;
        if (id != 0 )
        {
            if(pv != null)
            {
			    pv.order = id;
                pv.hierarchyId = val;
                pv.SetOrder ();
			}
		}else
        {
            if (pv != null)
            {
                pv.order = order[spr];
				pv.hierarchyId = val;
				pv.SetOrder ();
			}
		}
	}

	/// <summary>
	/// 当需要更改对象决定是否需要重置部位物体操作；
	/// </summary>
	/// <param name="val"></param>部位ＩＤ
	/// <param name="str1"></param>部位数据
	/// <param name="isDannex"></param>是否隐藏部位；
    private void ChangeClothPart(int val ,ClothModle str1,bool isDannex=false)
    {
        GameObject _gameObject;

        int value = val;
		// A missing layer is created on demand, and its stored order is derived from the key. For
		// -105, -val is 105, minus 100 gives 5, and if master 5 exists its order is used; without
		// a master the derived number itself is stored. The partner (35) uses the NPC prefab
		// placed at x 600.
		if (!cPMPCPartModle.ContainsKey(val)) {
				value = -val;
            if (value > 100)
            {
                value -=100;
            }
				if (cPMPCPartModle.ContainsKey (value)) {
					value = order [cPMPCPartModle [value]];
				}
				if (val == 35) {
                    _gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/NpcObject", transform, new Vector3(600,0,0));
				} else {
                    _gameObject = HttpInitCreat.InitHttpInitCreat("Prefab/Object", transform);
				}
				cPMPCPartModle.Add (val, _gameObject);
				order.Add (_gameObject, value);
		}
        _gameObject = cPMPCPartModle[val];
        // A null cloth only hides the layer; the remove handlers pass null to empty a kind.
        if (str1 == null ) {
			_gameObject.gameObject.SetActive (false);
			return;
		}
        // Background pieces are brought under this transform at unit scale while they change, and
        // moved back to the parent afterwards.
        if (val == 26 || val == -26 || val == -126)
        {
            _gameObject.transform.SetParent(transform);
			_gameObject.transform.localScale = Vector3.one;
		}
        // With isDannex the annex is being dropped. Its second annex, keyed val-100 or else
        // -val-100, is destroyed and this layer hidden; for -5 that is -105.
        if (isDannex)//不显示附属装备
        {
            int temp = val - 100;
            if (! cPMPCPartModle.ContainsKey(temp))
            {
                temp = -val - 100;
            }
			if (cPMPCPartModle.ContainsKey (temp)) {
				GameObject gO = cPMPCPartModle [temp];
				cPMPCPartModle.Remove (temp);
				Destroy (gO);
			}
			ShowOrHideBody(_gameObject.GetComponent<BodyItem>());
            return;
        }
        string _string;
        // The cloth field depends on the layer. Keys below -100 use the second annex id and
        // floors, keys from -100 up to 0 use the first annex, and positive keys use the master id
        // and keep their layer order.
        if (val < -100)
        {
            int pmfloors1 = str1.CCDannexPartModleFloors1;
            PartModleFloors(val, pmfloors1, _gameObject);
            _string = str1.CCDannexPartModleId1;
        }else if(val < 0)
        {
            int pmfloors = str1.CCDannexPartModleFloors;
            PartModleFloors(val, pmfloors, _gameObject);
            _string = str1.CCDannexPartModleId;
        }else
        {
            _string = str1.CCDmasterPartModleId;
        }

		if (_gameObject == null) {
			return;
		}
	    BodyItem im = null;

        im = _gameObject.GetComponent<BodyItem>();

        if (im == null)
            return;
		
        // A null id keeps the current art but still shows the layer, while Perfume leaves the
        // layer hidden.
        if (_string != null && _string != "Perfume")
        {
            Image _Image = im.pv.PartModleIgm;
            // Background layers load by bundle name with marker 9999. The partner loads the same
            // id into its stand image and into child 1 under the name _0. Other layers pass the
            // cloth id, so id 0 takes the Resources path.
            if(val == 26 || val == -26 || val == -126)
            {
                SetSprite(str1.AbundleName, 9999, _Image, _string);
            }else if(val == 35)
            {
                SetSprite(_string, -9999, _Image);
                Image _Image1 = _gameObject.transform.GetChild(1).GetComponent<Image>();
                SetSprite(_string, -9999, _Image1,"_0");
                
            }else
                SetSprite(str1.AbundleName, str1.CCDid, _Image, _string);
        }
        _gameObject.GetComponent<RectTransform>().sizeDelta = str1.CCDsize;
        // Position comes from the cloth unless the cloth is marked movable, and key -100 never
        // gets a position.
        if (val != -100)
		{
            if (!str1.CCDisMove)
                _gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(str1.CCDposition.x, str1.CCDposition.y);
        }
        ShowOrHideBody(_gameObject.GetComponent<BodyItem>(),_string != "Perfume");

        //当改变后将非滚动背景和尖叫框调整到panel层级下；
        if (val == 26 || val == -26 || val == -126)
        {
            _gameObject.transform.SetParent(transform.parent);
			_gameObject.transform.localScale = Vector3.one;

		}

		#region 判断是否需要额外部件调整,卡宝石也ok了

		#region 大于零图层服装处理
		// Changing a master cascades down. If the cloth has a first annex id that is neither empty
		// nor 0, layer -val is drawn; otherwise an existing one is dropped through isDannex. For
		// kind 5, key 5 leads to -5, and -5 leads to -105.
		if (val > 0)
        {
            if (!string.IsNullOrEmpty(str1.CCDannexPartModleId) && str1.CCDannexPartModleId != "0")
            {
                ChangeClothPart(-val, str1, false);
            }
            else
            { 
                if (cPMPCPartModle.ContainsKey(-val) )
                {
                    ChangeClothPart(-val, str1, true);
                }
            }

        }
		#endregion
		#region 图层小于0重置
		else if (val  > -100)
        {
            if (!string.IsNullOrEmpty(str1.CCDannexPartModleId1) && str1.CCDannexPartModleId1 != "0")
            {
                ChangeClothPart(val - 100, str1, false);

            }
            else
            {
                // Without a second annex id, the old second annex is destroyed directly here
                // rather than through isDannex.
                int verify = val - 100;
                if (cPMPCPartModle.ContainsKey(verify))
                {
                    GameObject gO = cPMPCPartModle[verify];
                    cPMPCPartModle.Remove(verify);
                    Destroy(gO);
                }
            }
        }

		#endregion
		#endregion

	}

    /// <summary>
    /// 隐藏所有的Master 销毁所有的附属属性
    /// </summary>
    /// <param name="val"></param>
    private void HideMasterAnnexOneDestroyTwo(int val){
        // Acts only when the master exists: the master is hidden, the first annex hidden, and the
        // second annex destroyed. For 33 that means 33, -33 and -133.
        if (cPMPCPartModle.ContainsKey(val))
        {
            PartGameObjectDestroy(val);
            if (cPMPCPartModle.ContainsKey(-val))
            {
                PartGameObjectDestroy(-val);
            }

            if (cPMPCPartModle.ContainsKey(-val - 100))
            {

                PartGameObjectDestroy(-val - 100);
            }
        }

    }
	/// <summary>
	/// 数据更新后，重置衣服数据
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void HodeUpdata(int kind){
		// kind is a slot whose worn item conflicts with the new one. If something is worn there it
		// goes to MathKind; an empty slot does nothing.
		IconModle temp = PartModleData.instance.TypeValue (kind);
		if (temp != null) {
			PartModleData.instance.MathKind(temp);
		}

	}

    /// <summary>
    /// 穿脱附属装备选项
    /// </summary>
    /// <param name="id">Identifier.</param>
    private void RemoveMasterAnnexOneDestroyTwo(int id)//删除附属装备
    {
        // Unlike HideMasterAnnexOneDestroyTwo, this does not require the master. Each of -id and
        // id is hidden when present, and -id-100 is destroyed; for 32 that means -32, 32 and -132.
        if (cPMPCPartModle.ContainsKey(-id))
        {
            GameObject ob = cPMPCPartModle[-id];
            if (ob != null)
                ShowOrHideBody(ob.GetComponent<BodyItem>());
        }
        if (cPMPCPartModle.ContainsKey(id))
        {
            GameObject ob1 = cPMPCPartModle[id];
            if (ob1 != null)
                ShowOrHideBody(ob1.GetComponent<BodyItem>());
        }
        int Ispecial =  -id - 100;
        if ( cPMPCPartModle.ContainsKey(Ispecial))
        {
            GameObject ob1 =   cPMPCPartModle[Ispecial];
             if (ob1 != null)
            cPMPCPartModle.Remove(Ispecial);
            Destroy(ob1);
        }

    }
    #endregion
    #region 特效显示名称改变
    private void ChangeEffectShow(){
		// Turning Effect off and on again restarts it, so the effect plays again on each wear.
		if (Effect != null) {
			Effect.SetActive (false);
			Effect.SetActive (true);
		}
        if (title != null)
            title.SetText (PartModle_data.title_f);
	}
    /// <summary>
    /// 特效操作函数封装 增加 
    /// </summary>
    /// <param name="mCloth">M cloth.</param>
    private void EffectShow(IconModle mCloth)
    {
		//清空后会出现一段错误显示，所以合并
		PMPCeffect.AddClothEffect(mCloth.id,1,panel == PanelEnum.MatchEnum? true: mCloth.IsEnchant);
	}
    /// <summary>
    /// 特效操作函数封装 减
    /// </summary>
    /// <param name="mCloth">M cloth.</param>
    private void EffectRemove(IconModle mCloth)
    {
        // The effect is removed by item id, the same id EffectShow added it with.
        PMPCeffect.RemoveEffectCloth(mCloth.id);
	}
    #endregion
    #region 部位挂载
    /// <summary>
    /// 根据穿上或脱下的服装更新部位显示；
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="str">Str.</param>
    /// <param name="self">Self.</param>
    public void PartModleMountPointUpdata(IconModle obj, string str, bool self)
    {
        //切换完隐藏某些部位

        //当类型为穿衣服
        ClothModle cData = cloth_data.DicClothes[obj.id];//当前视角;

        // There are three cases. Add wears obj, Remove with self set restores what lies
        // underneath, and anything else only removes the effect. cData is read with the indexer
        // before any case, so obj.id must be in DicClothes.
        if (str == "Add")
        {
            ChangeEffectShow();
            int value = obj.kindId;
            // Before the new layer is drawn, slots that conflict with its kind go to HodeUpdata,
            // and slots 32 and 33 also have their layers hidden when nothing is worn there. A
            // dress, for instance, clears 6, 31 and 5. Kinds not listed have no conflicts.
            switch (value)
            {
                //判断左右手
                case (int)InitKindEnum.LeftHold:
                    {
                        HodeUpdata(20);
                        break;
                    }
                case (int)InitKindEnum.RightHode:
                    {
                        HodeUpdata(20);
                        break;
                    }
                case (int)InitKindEnum.handHode:
                    {
                        HodeUpdata(18);
                        HodeUpdata(19);
                        break;
                    }
                case (int)InitKindEnum.trousers1:
                    {
                        HodeUpdata(31);
                        HodeUpdata(3);
                        if (PartModle_data.TypeValue(33) == null)
                        {
                            HodeUpdata(33);
                            HideMasterAnnexOneDestroyTwo(33);
                        }
                        HodeUpdata(34);

                        break;
                    }
                    //裤子
                case (int)InitKindEnum.trousers2:
                    {
                        HodeUpdata(6);
                        HodeUpdata(3);
                        if (PartModle_data.TypeValue(33) == null)
                        {
                            HodeUpdata(33);
                            HideMasterAnnexOneDestroyTwo(33);
                        }
                        if (PartModle_data.TypeValue(34) == null)
                        {
                            HodeUpdata(34);

                        }
                        break;
                    }
                case (int)InitKindEnum.shirt:
                    {
                        HodeUpdata(3);
                        if (PartModle_data.TypeValue(32) == null)
                        {
                            HodeUpdata(32);
                            HideMasterAnnexOneDestroyTwo(32);
                        }
                        if (PartModle_data.TypeValue(34) == null)
                        {
                            HodeUpdata(34);

                        }
                        break;
                    }
                //连衣裙
                case (int)InitKindEnum.dress:
                    {
                        HodeUpdata(6);
                        HodeUpdata(31);
                        HodeUpdata(5);
                        if (PartModle_data.TypeValue(32) == null)
                        {
                            HodeUpdata(32);
                            HideMasterAnnexOneDestroyTwo(32);
                        }
                        if (PartModle_data.TypeValue(33) == null)
                        {
                            HodeUpdata(33);
                            HideMasterAnnexOneDestroyTwo(33);
                        }
                        if (PartModle_data.TypeValue(34) == null)
                        {
                            HodeUpdata(34);

                        }
                        break;
                    }
                    //胸罩 
                case (int)InitKindEnum.bra:
                    {

                        HodeUpdata(34);
                        break;
                    }
                //内裤 
                case (int)InitKindEnum.underpants:
                    {
                        HodeUpdata(34);
                        break;
                    }
                //内衣
                case (int)InitKindEnum.underdress:

                    {

                        // Kind 34 replaces both 32 and 33. They are removed from the worn list,
                        // the title is refreshed, and their layers are hidden with the second
                        // annexes destroyed.
                        PartModleData.instance.RemoveWear(32);
                        PartModleData.instance.RemoveWear(33);

                        if (title != null)
                            title.SetText(PartModle_data.title_f);
                        if (cPMPCPartModle != null)
                        {
                            int deltetebra = 32;
                            RemoveMasterAnnexOneDestroyTwo(deltetebra);
                            int deltetethings = 33;
                            RemoveMasterAnnexOneDestroyTwo(deltetethings);

                        }

                        break;
                    }
                default:
                    {
                        break;
                    }

            }
            // The effect and the new layer are applied only after the conflicting slots have been
            // handled.
            EffectShow(obj);
            ChangeClothPart(value, cData, false);
        }
        else if (str == "Remove" && self)
        {
            if (title != null)
                title.SetText(PartModleData.instance.title_f);
            // Nothing is restored unless initWear is set; the title still updates.
            if (initWear != null)
            {
                EffectRemove(obj);
                int value = obj.kindId;
                #region 判断
                // Each kind falls back to its default cloth or to an empty layer, depending on
                // what still covers it. Kinds 1 and 2 always return to their default. Kind 32 gets
                // its default only when neither 5 nor 3 is worn and is emptied otherwise; 33
                // checks 6, 3 and 31 the same way.
                switch (value)
                {
                    case 1:
                        ChangeClothPart(value, cloth_data.FindResetCCSV(value), false);
                        break;
                    case 2:
                        ChangeClothPart(value, cloth_data.FindResetCCSV(value), false);
                        break;
                    case 32:
                        if (PartModle_data.TypeValue(5) == null && PartModle_data.TypeValue(3) == null)
                        {
                            ChangeClothPart(value, cloth_data.FindResetCCSV(value), false);

                        }
                        else
                        {
                            ChangeClothPart(value, null, false);


                        }
                        break;
                    case 33:

                        if (PartModle_data.TypeValue(6) == null && PartModle_data.TypeValue(3) == null && PartModle_data.TypeValue(31) == null)
                        {

                            ChangeClothPart(value, cloth_data.FindResetCCSV(value), false);
                        }
                        else
                        {
                            ChangeClothPart(value, null, false);
                        }

                        break;
                    case 34:

                        // Removing 34 clears its layers and brings back default 32 and 33 wherever
                        // nothing covers them. With only 5 worn, for example, 33 gets its default
                        // and 32 is left as it is.
                        HideMasterAnnexOneDestroyTwo(value);

                        if (PartModle_data.TypeValue(5) == null && PartModle_data.TypeValue(3) == null)
                        {
                            ChangeClothPart(32, cloth_data.FindResetCCSV(32), false);

                        }
                        if (PartModle_data.TypeValue(6) == null && PartModle_data.TypeValue(3) == null && PartModle_data.TypeValue(31) == null)
                        {
                            ChangeClothPart(33, cloth_data.FindResetCCSV(33), false);
                        }

                        break;
                    case 3:

                        // Defaults under 3 come back only when 34 is not worn and the slot itself
                        // is empty.
                        if (PartModle_data.TypeValue(34) == null)
                        {
                            if (PartModle_data.TypeValue(32) == null)
                            {

                                ChangeClothPart(32, cloth_data.FindResetCCSV(32), false);
                            }
                            if (PartModle_data.TypeValue(33) == null)
                            {

                                ChangeClothPart(33, cloth_data.FindResetCCSV(33), false);

                            }
                        }

                        HideMasterAnnexOneDestroyTwo(value);
                        break;
                    case 5:

                        // Kind 5 restores default 32, and kinds 6 and 31 restore default 33, in
                        // each case only when neither that slot nor 34 is worn.
                        if (PartModle_data.TypeValue(32) == null && PartModle_data.TypeValue(34) == null)
                        {

                            ChangeClothPart(32, cloth_data.FindResetCCSV(32), false);
                        }

                        HideMasterAnnexOneDestroyTwo(value);
                        break;
                    case 6:

                        if (PartModle_data.TypeValue(33) == null && PartModle_data.TypeValue(34) == null)
                        {
                            ChangeClothPart(33, cloth_data.FindResetCCSV(33), false);
                        }
                        HideMasterAnnexOneDestroyTwo(value);
                        break;
                    case 31:
                        if (PartModle_data.TypeValue(33) == null && PartModle_data.TypeValue(34) == null)
                        {
                            ChangeClothPart(33, cloth_data.FindResetCCSV(33), false);
                        }
                        HideMasterAnnexOneDestroyTwo(value);
                        break;
                    // Other kinds clear their layers and get no default.
                    default:

                        HideMasterAnnexOneDestroyTwo(value);

                        break;
                }
                #endregion
            }

        }
        else
        {
            // The check comes before the increment. Counts 0 to 10 pass, so the first unload
            // happens on the 12th such call; the reset is followed by ++ to 1, so after that an
            // unload comes every 11 calls.
            if (PSOchangeCount > 10)
            {
                Resources.UnloadUnusedAssets();
                PSOchangeCount = 0;
            }
            PSOchangeCount++;
            EffectRemove(obj);
        }



    }
    /// <summary>
    /// 舞蹈穿搭部位保存;
    /// </summary>
	public void ClothDanceSave()
    {

        // DicCurrClothes is cleared in place, so every holder of that dictionary sees the rebuilt
        // contents. Duplicate worn ids and ids missing from DicClothes are skipped.
        List<IconModle> clist =  PartModle_data.cWDlist;
        Dictionary<int, ClothModle> temp_dictionary = PartModle_data.DicCurrClothes;
        temp_dictionary.Clear();
        for (int i = 0; i < clist.Count; i++)
        {
            int temp_id = clist[i].id;
            if (!temp_dictionary.ContainsKey(temp_id))
            {
                if (cloth_data.DicClothes.ContainsKey(temp_id))
                {
                    ClothModle temp_mdl = cloth_data.DicClothes[temp_id];
                    temp_dictionary.Add(temp_id, temp_mdl);
                }
               
            }
        }
        // SaveCurrDontAbundle receives a new list holding the same items.
        Singleton<AssetsBundleManage>.Instance.SaveCurrDontAbundle( new List<ClothModle>(temp_dictionary.Values));
    }
    #endregion

    #region DebugLog相关
    /// <summary>
    /// 获取存储信息相关
    /// </summary>
    public GameObject debugObj;
 
    public Text clothLogText;
    /// <summary>
    /// 开发阶段开关 上线关闭  
    /// </summary>
    void SetDebugActive()
    {
    }
    /// <summary>
    /// Debug用 
    /// </summary>
    Dictionary<int, ClothModle> savedic = new Dictionary<int, ClothModle>();
    /// <summary>
    /// 将服装更穿搭部位进行 整理存储显示拷贝功能 ：1 玩家服装 2好友衣柜服装
    /// </summary>
    /// <param name="ctrl">控制1 玩家服装  2 好友衣柜</param>
    public void DebugClothSave(int ctrl)
    {
        List<IconModle> clist;
        int temp_id;
       
        // ctrl 1 lists the worn items and ctrl 2 the friend wardrobe. Any other value copies the
        // current text unchanged.
        if (ctrl == 1)
        {
            clist = PartModle_data.cWDlist;
            savedic.Clear();
            clothLogText.text = string.Empty;
            for (int i = 0; i < clist.Count; i++)
            {
                temp_id = clist[i].id;
                if (!savedic.ContainsKey(temp_id))
                {
                    if (cloth_data.DicClothes.ContainsKey(temp_id))
                    {
                        ClothModle temp_mdl = cloth_data.DicClothes[temp_id];
                        savedic.Add(temp_id, temp_mdl);
                        clothLogText.text += "id：" + temp_id.ToString() + ",";
                        clothLogText.text += Singleton<Language>.Instance.Get("21067") + temp_mdl.CCDname + ",";
                        clothLogText.text += Singleton<Language>.Instance.Get("21068") + temp_mdl.CCDrarity + ",";
                        //颜色 类型
                        clothLogText.text += Singleton<Language>.Instance.Get("21069");
                        for (int j = 0; j < temp_mdl.CCDcolor.Count; j++)
                        {
                            clothLogText.text += temp_mdl.CCDcolor[j] + ",";
                        }
                        clothLogText.text += Singleton<Language>.Instance.Get("21070") + TypeParse(temp_mdl.CCDType) + " ";
                        clothLogText.text += "\n";
                        clothLogText.text += "\n";
                        // Height grows by 180 per row from 372 and is indexed by position in
                        // cWDlist, skipped entries included: the third entry gives 372 + 360 =
                        // 732.
                        clothLogText.GetComponent<RectTransform>().sizeDelta = new Vector2(543, (372 + 180 * i));

                    }
                }
            }//for结束
        }else if (ctrl == 2)
        {
            savedic.Clear();
             //测试好友衣柜
            int sum = 0;
            clothLogText.text = string.Empty;
            foreach (var item in SaveFriendsInformation.ClothModleDic)
            {
                temp_id = item.Value.CCDid;
               
                ClothModle temp_mdl = item.Value;
               
                        clothLogText.text += "id：" + temp_id.ToString() + ",";
                        clothLogText.text += Singleton<Language>.Instance.Get("21067") + temp_mdl.CCDname + ",";
                        clothLogText.text += Singleton<Language>.Instance.Get("21068") + temp_mdl.CCDrarity + ",";
                        //颜色 类型
                        clothLogText.text += Singleton<Language>.Instance.Get("21069");
                        for (int j = 0; j < temp_mdl.CCDcolor.Count; j++)
                        {
                            clothLogText.text += temp_mdl.CCDcolor[j] + ",";
                        }
                        clothLogText.text += Singleton<Language>.Instance.Get("21070") + TypeParse(temp_mdl.CCDType) + " ";
                        clothLogText.text += "\n";
                        clothLogText.text += "\n";
                        // Here sum counts only listed entries, so the third one also gives 732.
                        clothLogText.GetComponent<RectTransform>().sizeDelta = new Vector2(543, (372 + 180 * sum));
                        sum++;
                    
            }
        }

        // A temporary TextEditor with Copy is a common Unity way to put text on the system
        // clipboard.
        TextEditor _tev = new TextEditor();
        _tev.text = clothLogText.text;
        _tev.OnFocus();
        _tev.Copy();
    }
    /// <summary>
    /// 显示部位类型
    /// </summary>
    /// <returns>The parse.</returns>
    /// <param name="value">Value.</param>
    public string TypeParse(int value)
    {
        // Maps a kind number to a lowercase part label for the debug text; unknown numbers give
        // error part.
        string str = string.Empty;
        switch (value)
        {
            case 25:
                {
                    str = "front";
                    break;
                }
            case 47:
                {
                    str = "perfume";
                    break;
                }
            case 9:
                {
                    str = "hat";
                    break;
                }
            case 10:
                {
                    str = "mask";
                    break;
                }
            case 11:
                {
                    str = "hairpin";
                    break;
                }
            case 12:
                {
                    str = "earrings";
                    break;
                }
            case 1:
                {
                    str = "hair";
                    break;
                }
            case 13:
                {
                    str = "scarf";
                    break;
                }
            case 22:
                {
                    str = "glass";
                    break;
                }
            case 24:
                {
                    str = "tattoo";
                    break;
                }
            case 2:
                {
                    str = "face";
                    break;
                }
            case 4:
                {
                    str = "coat";
                    break;
                }
            case 15:
                {
                    str = "leftglove";
                    break;
                }
            case 16:
                {
                    str = "rightglove";
                    break;
                }
            case 17:
                {
                    str = "bothhand";
                    break;
                }
            case 14:
                {
                    str = "necklace";
                    break;
                }
            case 21:
                {
                    str = "belt";
                    break;
                }
            case 3:
                {
                    str = "dress";
                    break;
                }
            case 5:
                {
                    str = "shirt";
                    break;
                }
            case 6:
                {
                    str = "trousers1";
                    break;
                }
            case 31:
                {
                    str = "trousers2";
                    break;
                }
            case 30:
                {
                    str = "ass";
                    break;
                }
            case 8:
                {
                    str = "shoes";
                    break;
                }
            case 7:
                {
                    str = "socks";
                    break;
                }
            case 28:
                {
                    str = "skin";
                    break;
                }
            case 18:
                {
                    str = "lefthold";
                    break;
                }
            case 19:
                {
                    str = "righthold";
                    break;
                }
            case 20:
                {
                    str = "bothhold";
                    break;
                }
            case 29:
                {
                    str = "back";
                    break;
                }
            case 26:
                {
                    str = "background";
                    break;
                }
            case 23:
                {
                    str = "bag";
                    break;
                }
            case 32:
                {
                    str = "bra";
                    break;
                }
            case 33:
                {
                    str = "underpants";
                    break;
                }
            case 34:
                {
                    str = "underdress";
                    break;
                }
            case 35:
                {
                    str = "partner";
                    break;
                }
            case 36:
                {
                    str = "pet_front";
                    break;
                }
            case 37:
                {
                    str = "pet_back";
                    break;
                }
            case 38:
                {
                    str = "furnishing_front";
                    break;
                }
            case 39:
                {
                    str = "furnishing_back";
                    break;
                }
            default:
                {
                    str = "error part";
                    break;
                }
        }

        return str;
    }
    #endregion
    #region 好友衣柜功能

    /// <summary>
    /// 选取好友件入跳舞场景  舞蹈保存
    /// </summary>
    public void FriendClothDanceSave()
    {
        // Rebuilds the current clothes from the friend wardrobe, keyed by CCDid, and Add throws if
        // two entries share a CCDid. The result also becomes ClothDanceList and the bundle list,
        // the same two places onClick fills for the player's own outfit in dance mode.
        Dictionary<int, ClothModle> temp_dictionary = PartModle_data.DicCurrClothes;
        temp_dictionary.Clear();
        foreach (var item in SaveFriendsInformation.ClothModleDic)
        {
            int temp_id = item.Value.CCDid;
            temp_dictionary.Add(temp_id, item.Value);
        }
        UserPlayer.Instance.ClothDanceList = new List<ClothModle>(temp_dictionary.Values);
        Singleton<AssetsBundleManage>.Instance.SaveCurrDontAbundle(new List<ClothModle>(temp_dictionary.Values));


    }
    #endregion
}
