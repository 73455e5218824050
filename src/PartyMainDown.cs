/*
 * Drives the main menu scene as a single instance found through Instance. Awake localizes the menu
 * texts, shows or hides each button in PMDbutton by the MianMenu.mMainShow flags and level checks,
 * and sends requests for month card info, the event entry and the desk posters. Start plays the
 * background music and requests push flags, and those flags turn the red-point badges on and off.
 * Server responses land in callbacks that update shared state (pushInfo, MonthCardDic, mMainShow,
 * UserPlayer fields) and then the UI. Most clicks either open a window through OnClickSameListen,
 * which blurs the camera, or load another scene. The Blurback event clears the blur and refreshes
 * the badges.
 */
using UnityEngine;
using Game.Sockets;
using Game.Tool;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Lottery;
using Game.Task;
using Game.Award;
using TaskDialog;
using Game.ModleMate;

//挂载到当前场景总节点
public class PartyMainDown : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake with every Button under this object, in hierarchy order. Each numeric index
    /// used in this class depends on that child order (7 event drawer, 9 shop, 13, 14 month card),
    /// so reordering the children in the scene changes which button an index reaches.
    /// </summary>
    Button[] PMDbutton;
    [SerializeField]
    Transform parent;
    [SerializeField]
    RectTransform bobyGame;//当前canvas底部画布

    /// <summary>
    /// True while the static blur camera is blurred. OnClickSameListen sets this when it opens a
    /// window, and Blurback sets it from the event argument.
    /// </summary>
    public bool IsPlaneShow
    {
        get { return backCamera.BlurIs; }
    }

    public RectTransform BobyGame
    {
        get { return bobyGame; }
    }

    Canvas[] canvas;
    /// <summary>
    /// 允许被调整排序图层的画布
    /// </summary>
    List<int> lisCanvas;
    /// <summary>
    /// On the first call this caches every Canvas under bobyGame with its original sortingOrder,
    /// sorted together in ascending order. With isDialog true, all canvases get order 600 with
    /// override off, and each canvas's parent is moved to sibling index i, so hierarchy order
    /// follows the original sort order. With isDialog false, the original orders are restored, and
    /// bobyGame is moved under the second child of this object's parent, shown and positioned.
    /// </summary>
    public void SetBobyGame(bool isDialog = true)
    {
        int len = 0;
        // Filled only once. Later calls reuse these arrays, so a canvas added under bobyGame after
        // the first call is not included.
        if (canvas == null){
            canvas = bobyGame.GetComponentsInChildren<Canvas>();
            len = canvas.Length;
            lisCanvas = new List<int>();
            int tempi = 0;
            Canvas tempcanvas;
            for (int i = 0; i < len; i++)
            {
                tempi = canvas[i].sortingOrder;
                lisCanvas.Add(tempi);
            }
            // The canvases and their orders are swapped in lockstep so lisCanvas[i] stays the
            // original order of canvas[i]. Example with orders [5,2,3]: at i=0, 5>2 swaps to
            // [2,5,3], then 2>3 does not. At i=1, 5>3 swaps to [2,3,5].
            for (int i = 0; i < len; i++)
            {
                tempi = lisCanvas[i];
                tempcanvas = canvas[i];
                for (int j = i + 1; j < len; j++)
                {
                    if (tempi > lisCanvas[j])
                    {
                        lisCanvas[i] = lisCanvas[j];
                        canvas[i] = canvas[j];
                        lisCanvas[j] = tempi;
                        canvas[j] = tempcanvas;
                        tempi = lisCanvas[i];
                        tempcanvas = canvas[i];
                    }
                }
            }
        }
        len = canvas.Length;
        if (isDialog)
        {
            for (int i = 0; i < len; i++)
            {
                canvas[i].sortingOrder = 600;
                canvas[i].overrideSorting = false;
                // The sibling index is set on the canvas's parent. With override off, the
                // hierarchy decides draw order, so a lower original order ends up drawn further
                // back.
                canvas[i].transform.parent.SetSiblingIndex(i);
            }
        }
        else
        {
            for (int i = 0; i < len; i++)
            {
                canvas[i].overrideSorting = true;
                canvas[i].sortingOrder = lisCanvas[i];
            }
            // This reparenting needs this object's parent to have at least two children.
            bobyGame.SetParent(base.transform.parent.GetChild(1));
            bobyGame.gameObject.SetActive(true);
            bobyGame.anchoredPosition3D = new Vector3(-325, 5, 0);
        }
    }
    /// <summary>
    /// Created in Awake. The push handler fills it, and the card handlers write cardss.
    /// </summary>
    public PushInfo pushInfo;
    public GameObject[] effect;//点击主菜单后特效组
    private UserPlayer m_userPalyer;//用户信息
    private BackMainManage backMainManage;
    private GameObject LoadScok;//等待动画

    /// <summary>
    /// Static, so it is shared across instances and set from Camera.main in Awake.
    /// </summary>
    private static RapidBlurEffect backCamera;
    public static RapidBlurEffect BackCamera
    {
        get { return backCamera; }
    }

    private static PartyMainDown instance;
    /// <summary>
    /// 唯一实例
    /// </summary>
    public static PartyMainDown Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// One entry per card key in the server's card data. Assigning Icon maps the card key to a pay
    /// model id and copies that model's name, icon and text. The getter then returns the model's
    /// payIcon, not the key that was assigned. For a key outside the four cases, tName stays empty
    /// and fields change only if a model is found for it.
    /// </summary>
    public class MonthCardUI
    {
        public int Alive;
        public string Time;
        public int usere;
        private string icon;
        public string Icon
        {
            get { return icon; }
            set
            {
                string tName = string.Empty;
                switch (value)
                {
                    case "4060001":
                        tName = "4050011";
                        break;
                    case "4060002":
                        tName = "4050012";
                        break;
                    case "4060003":
                        tName = "4050013";
                        break;
                    case "4060004":
                        tName = "4050014";
                        break;
                }
                LotPayUIForm.LotPayModle model = LotPayUIForm.GetLotPayModle(tName);
                if (model != null)
                {
                    Name = model.payName;
                    icon = model.payIcon;
                    Info = model.payText;
                }
            }
        }
        public string Info;
        public string Name;
    }
    private string[] monthCard;
    /// <summary>
    /// Keyed by card id from the server. Entries are added or updated but never removed.
    /// </summary>
    Dictionary<string, MonthCardUI> MonthCardDic = new Dictionary<string, MonthCardUI>();
    string diamondget = string.Empty;
    string coinget = string.Empty;
    /// <summary>
    /// Scans MoonCard.csv and stops at the first row whose first column is "4060002". Columns 14
    /// and 15 are kept as strings and later parsed as the diamond and power award amounts. If no
    /// row matches, both stay empty.
    /// </summary>
    private void ReadMonthCard()
    {
        monthCard = StreamTool.LoadStreamingText("MoonCard.csv");
        for (int i = 0; i < monthCard.Length; i++)
        {
            if (String.IsNullOrEmpty(monthCard[i]))
                continue;
            string[] sArray = monthCard[i].Split(',');
            if (sArray[0] == "4060002")
            {
                diamondget = sArray[14];
                coinget = sArray[15];
                break;
            }
        }
    }

    public List<Poster> deskPosterList = new List<Poster>();
    public List<Poster> mallPosterList = new List<Poster>();
    /// <summary>
    /// Only the first instance sets itself as Instance. A later one destroys just this component,
    /// yet still runs the get_event request and the poster steps after the if/else.
    /// </summary>
    void Awake()
    {
        SerializeMode mode = new SerializeMode();
        mode.Set();
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            ReadMonthCard();
            instance = this;
            pushInfo = new PushInfo();
            PMDbutton = base.GetComponentsInChildren<Button>();
            backCamera = Camera.main.GetComponent<RapidBlurEffect>();
            Text[] text = base.gameObject.GetComponentsInChildren<Text>();
            for (int i = 0; i < text.Length; i++)
            {
                // Texts 12 and 13 are skipped. Every other Text i gets language key 20135+i, so
                // text 0 gets "20135" and text 14 gets "20149". Text 13 is set separately.
                if (i!=12 && i!=13)
                {
                    text[i].text = Language.Instance.Get((20135 + i).ToString());
                }
            }
            text[13].text = Language.Instance.Get("21071");
            // Sets startIndex to 1 so the get_user_card_info response opens the month card panel.
            // The request sent later in Awake leaves startIndex at 0, so that response only
            // updates the data and the badge.
            PMDbutton[14].onClick.AddListener(() =>
            {
                startIndex = 1;
                mode.Set();
                HttpPublishClient get = new HttpPublishClient(JsonUtility.ToJson(mode), "get_user_card_info",
                   GetPlayerCardsSmg, 1);
            });
            // Flag 10 is only ever raised here, never cleared. Flag 15 is set either way from the
            // level.
            if (UserPlayer.Instance.Level >= FontTool.tryParse(ZhLanguage.GetVariable("sale_open_level")))
            {
                MianMenu.mMainShow[10] = 1;
            }
            MianMenu.mMainShow[15] = UserPlayer.Instance.Level >= FontTool.tryParse(ZhLanguage.GetVariable("growing_bag_open")) ? 1: 0;
            if (PMDbutton != null)
            {
                int len = PMDbutton.Length;
                int[] isOpen = MianMenu.mMainShow;
                Debug.Log("pmdlength:" + PMDbutton.Length);
                // mMainShow needs at least as many entries as there are buttons. Button 7's parent
                // is hidden until OpenEvent decides, and 12 and 13 are handled separately.
                for (int i = 0; i < len; i++)
                {
                    if (i != 12 && i != 13)
                    {
                        if (i == 7)
                            PMDbutton[i].transform.parent.gameObject.SetActive(false);
                        else
                            PMDbutton[i].gameObject.SetActive(isOpen[i] == 1);
                    }
                }
                mode.Set();
                HttpPublishClient get = new HttpPublishClient(JsonUtility.ToJson(mode), "get_user_card_info",
               GetPlayerCardsSmg, 1);
            }
            // Button 14 is forced visible whatever its flag says. GetPlayerCardsSmg hides it again
            // if the card request fails.
            PMDbutton[14].gameObject.SetActive(true);
            PMDbutton[14].interactable = true;
            // Strict comparison: a level equal to competition_join_lv keeps button 13 hidden.
            PMDbutton[13].gameObject.SetActive(UserPlayer.Instance.Level > FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")));
            HttpLoop.Instance.SetCamera(1);
            // Both spellings call the same handler. PMDclear removes both.
            Singleton<EventDispatch>.Instance.AddEvent<bool, bool>("BlurBack", Blurback);
            Singleton<EventDispatch>.Instance.AddEvent<bool, bool>("Blurback", Blurback);
            PMDeventOnClick();
            Button posterbutton = base.transform.Find("MainMenu_12_Navercafe").GetComponent<Button>();
            if (posterbutton != null)
                posterbutton.gameObject.SetActive(true);
            posterbutton.onClick.AddListener(() => { Load_Forum(); });
        }
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(mode), "get_event",
                   OpenEvent, 1);//获取活动入口
        // The static flag lets only the first Awake that reaches here load posters and show the
        // desk poster chain. Later ones return with empty poster lists.
        if (QuestCsvSave.isPost)
            return;
        QuestCsvSave.isPost = true;
        LoadPoster();
        if (deskPosterList.Count > 0)
        {
            goodimage = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/ActiveClothImage", GameObject.Find("ForeCanvas").transform.GetChild(0),
                                                          Vector3.zero);
            // The chain starts at the last desk poster and walks down with each close click.
            OnClickPosterChange(deskPosterList.Count - 1, deskPosterList);
        }
    }
    /// <summary>
    /// 0 means card responses only refresh data. Button 14 and a successful claim set it to 1,
    /// after which MonthcardShow builds the panel. Nothing here resets it.
    /// </summary>
    int startIndex = 0;
    GameObject gameObj;//月卡大界面
    /// <summary>
    /// The panel is created when gameObj is null. Its close button destroys it, so the next call
    /// builds it again. Child 3 is an info popup that hides when clicked. Grid rows are reused, and
    /// child 0 is cloned for each entry beyond the existing row count.
    /// </summary>
    void MonthcardShow()
    {
        if (startIndex == 0)
            return;
        GameObject gameInfo=null;
        if (gameObj == null)
        {
            gameObj = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/MonthCardShow", backMainManage.parentPlane, Vector3.zero);
            gameObj.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
                  {
                      Destroy(gameObj);
                  });
            gameInfo = gameObj.transform.GetChild(3).gameObject;
            gameInfo.GetComponent<Button>().onClick.AddListener(() =>
            {
                gameInfo.SetActive(false);
            });
        }
        else
        {
            gameInfo = gameObj.transform.GetChild(3).gameObject;
        }
        GridLayoutGroup grid = gameObj.GetComponentInChildren<GridLayoutGroup>();
        Transform gridTran = grid.transform;
        Transform child = gridTran.GetChild(0);
        int tranCount = gridTran.childCount;
        int index = 0;
        // Each dictionary entry fills one row in enumeration order. Rows beyond the entry count
        // keep whatever state they had.
        foreach (var item in MonthCardDic)
        {
            Transform cardGameObj = null;
            if (index < tranCount)
            {
                cardGameObj = gridTran.GetChild(index);
                cardGameObj.gameObject.SetActive(false);
            }
            else
            {
                cardGameObj = Instantiate(child);
            }
            index++;
            cardGameObj.gameObject.SetActive(true);
            cardGameObj.SetParent(gridTran);
            cardGameObj.localPosition = Vector3.zero;
            cardGameObj.localScale = Vector3.one;
            MonthCardUI mCardData = item.Value;
            Debug.Log(mCardData.Name);
            Debug.Log(mCardData.Icon);
            cardGameObj.GetChild(1).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/" + mCardData.Icon);
            cardGameObj.GetChild(4).GetComponent<Text>().text = mCardData.Name;
            cardGameObj.GetChild(5).GetComponent<Text>().text = String.Format(Language.Instance.Get("21465"), mCardData.Time);
            // Only this card gets a claim button (child 2), shown when today_can_use was 1. Its
            // child 6 shows only when that flag is 0. For the other cards, child 6 is always
            // shown.
            if(item.Key=="4060002")
            {
                cardGameObj.GetChild(2).gameObject.SetActive(mCardData.usere==1);
                cardGameObj.GetChild(6).gameObject.SetActive(mCardData.usere == 0);
                Button getbutton = cardGameObj.GetChild(2).GetComponent<Button>();
                getbutton.onClick.RemoveAllListeners();
                getbutton.onClick.AddListener(() =>
                {
                    GetMonthcardDiamond();
                });
            }
            else
            {
                cardGameObj.GetChild(6).gameObject.SetActive(true);
            }
            Button button = cardGameObj.GetChild(6).GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            // The buy action is attached only for inactive cards. For active cards the listeners
            // were just removed, so the button does nothing. When flag 9 is 0, a prompt shows
            // instead of the shop.
            if (mCardData.Alive == 0)
            {
                button.onClick.AddListener(() =>
                {
                    if (MianMenu.mMainShow[9] == 0)
                    {
                        HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Language.Instance.Get("21076"));
                    }
                    else if (mCardData.Alive == 0)
                    {
                        Destroy(gameObj);
                        LoadShopView(1);
                    }
                });
            }
            // Suffix 2 for an inactive card and 1 for an active one.
            cardGameObj.GetChild(6).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Lottery/1_yuekajiangli_" + (mCardData.Alive == 0 ? 2 : 1));
            Button showinfo= cardGameObj.GetChild(3).GetComponent<Button>();
            showinfo.onClick.RemoveAllListeners();
            showinfo.onClick.AddListener(() =>
            {
                gameInfo.transform.GetChild(1).GetComponent<Text>().text = mCardData.Info;
                gameInfo.SetActive(true);
            });
        }
        // Three rows fit in 595, and each further row adds 195. Four entries give 790, and two
        // entries give 400.
        grid.GetComponent<RectTransform>().sizeDelta = new Vector2(890, 595 + 195 * (index - 3));
    }
    /// <summary>
    /// The response goes to GetMonthcardDiamondSmg.
    /// </summary>
    void GetMonthcardDiamond()
    {
        SerializeMode mode = new SerializeMode();
        mode.Set();
        HttpPublishClient m_Sign = new HttpPublishClient(JsonUtility.ToJson(mode),
              "use_mooncard_moneybag", GetMonthcardDiamondSmg, 1);
    }
    /// <summary>
    /// On success this clears the button 14 badge and marks today's claim as used. It re-requests
    /// card info with startIndex 1 so the open panel refreshes, then plays the diamond award, and
    /// the power award after it through the callback.
    /// </summary>
    void GetMonthcardDiamondSmg(string smg,int error)
    {
        Debug.Log(smg);
        if (error != 0)
            return;
        pushInfo.cardss = 0;
        ShowRedPoint(14, pushInfo.cardss == 1);
        // The key exists here because the claim button is only wired for this card.
        MonthCardDic["4060002"].usere = 0;
        startIndex = 1;
        SerializeMode mode = new SerializeMode();
        mode.Set();
        HttpPublishClient get = new HttpPublishClient(JsonUtility.ToJson(mode), "get_user_card_info",
           GetPlayerCardsSmg, 1);
        LoaddiamondIcon();
    }
    void LoaddiamondIcon()
    {
        AwardMgr.Get(eAwardType.eDiamond).AwardShow(0, backMainManage.parentPlane, ()=> { LoadPowerIcon(); }, int.Parse(diamondget));
    }
    void LoadPowerIcon()
    {
        AwardMgr.Get(eAwardType.ePower).AwardShow(0, backMainManage.parentPlane, null, int.Parse(coinget));
        // Runs after the last award, as the end of the claim flow.
        SingetonMono<NetRefresh>.Instance.MsgSendCheak();
    }
    /// <summary>
    /// An error, or a player that is not initialized, hides button 14. Otherwise each key under
    /// data creates or updates its MonthCardUI, copies is_alive and today_can_use, and formats
    /// days_left. Setting Icon fills the name, icon and info. Each card's alive flag is also copied
    /// to a UserPlayer field.
    /// </summary>
    void GetPlayerCardsSmg(string smg, int error)
    {
        Debug.Log("<color=#00ff00>获取月卡信息：</color>" + smg);
        if (error!=0 || !UserPlayer.IsInitialized)
        {
            PMDbutton[14].gameObject.SetActive(false);
            PMDbutton[14].interactable = false;
            return;
        }
        SimpleJSON.JSONNode dataNode = SimpleJSON.JSONNode.Parse(smg);
        SimpleJSON.JSONNode meddel = dataNode["data"];
        SimpleJSON.JSONClass json = meddel as SimpleJSON.JSONClass;
        string[] mkeys = json.Keys();
        foreach (string key in mkeys)
        {
            MonthCardUI mCardUI;
            if (!MonthCardDic.TryGetValue(key, out mCardUI))
            {
                mCardUI = new MonthCardUI();
                MonthCardDic.Add(key, mCardUI);
            }
            mCardUI.Alive = meddel[key]["is_alive"].AsInt;
            mCardUI.usere= meddel[key]["today_can_use"].AsInt;
            mCardUI.Time = string.Format(Language.Instance.Get("21464"), meddel[key]["days_left"].ToString(false));
            mCardUI.Icon = key;
            switch (key)
            {
                case "4060001":
                    UserPlayer.Instance.Passport = meddel[key]["is_alive"].AsInt;
                    break;
                case "4060002":
                    UserPlayer.Instance.MoneyBag = meddel[key]["is_alive"].AsInt;
                    pushInfo.cardss = mCardUI.usere;
                    ShowRedPoint(14, pushInfo.cardss == 1);
                    break;
                case "4060003":
                    UserPlayer.Instance.Expcard = meddel[key]["is_alive"].AsInt;
                    break;
                case "4060004":
                    UserPlayer.Instance.Fan = meddel[key]["is_alive"].AsInt;
                    break;
            }
            // Called once per key, so the panel is rebuilt after each key is processed. With
            // startIndex 0 it returns at once.
            MonthcardShow();
        }
    }

    /// <summary>
    /// Flag 7 controls the event drawer. Empty data or no keys hides it. Otherwise the first key's
    /// asset bundle supplies the drawer sprites. Any exception is only logged and skips the final
    /// SetActive.
    /// </summary>
    void OpenEvent(string smg, int error)
    {
        try
        {
            Debug.Log(smg);
            if (error != 0)
            {
                MianMenu.mMainShow[7] = 0;
                PMDbutton[7].transform.parent.gameObject.SetActive(MianMenu.mMainShow[7] == 1);
                return;
            }
            SimpleJSON.JSONNode dataNode = SimpleJSON.JSONNode.Parse(smg);
            SimpleJSON.JSONNode meddel = dataNode[HttpKeys.Key_data];
            string temp = meddel.ToString();
            if (string.IsNullOrEmpty(temp))
            {
                MianMenu.mMainShow[7] = 0;
            }
            else
            {
                SimpleJSON.JSONClass json = meddel as SimpleJSON.JSONClass;
                string[] mkeys = json.Keys();
                if (mkeys != null && mkeys.Length > 0)
                {
                    MianMenu.mMainShow[7] = 1;
                    string Key = mkeys[0].ToString();
                    AssetBundle ab = MenuActiveUIForm.pkEventBundleLoad(mkeys[0]);
                    // For any key other than "3005001", the fourth child of effect[3] is hidden.
                    if (Key != "3005001")
                        effect[3].transform.GetChild(3).gameObject.SetActive(false);
                    Transform parent = PMDbutton[7].transform.parent;
                    parent.GetComponent<Image>().sprite = ab.LoadAsset<Sprite>("1_chouti_1");
                    parent.GetChild(0).GetComponent<Image>().sprite = ab.LoadAsset<Sprite>("1_chouti_2");
                }
                else
                {
                    MianMenu.mMainShow[7] = 0;
                }
            }
            PMDbutton[7].transform.parent.gameObject.SetActive(MianMenu.mMainShow[7] == 1);
        }
        catch
        {
            Debug.Log("OpenEvent 错误");
        }
    }

    /// <summary>
    /// Desk posters need position "tabletop" and an id in the user's deskposterlist. Mall posters
    /// need only position "mall". Both lists are appended to, never cleared.
    /// </summary>
    void LoadPoster()
    {
        ActiveCenter.GetActiveCenter(0);
        Dictionary<int, ActiveCenter> table = table = ActiveCenter.ActiveCenterDic;

        foreach (var item in table)
        {
            Poster poster = new Poster();
            poster.posterNum = item.Value.Id;
            poster.posterPos = item.Value.Position;
            poster.posterName = item.Value.PosterIcon;
            poster.posterGoto = item.Value.GotoScene;
            poster.posterLevelmin = item.Value.LevelMin;
            if (poster.posterPos == "tabletop" && UserPlayer.Instance.deskposterlist.Contains(poster.posterNum))
            {
                deskPosterList.Add(poster);
                UnityEngine.Debug.Log(deskPosterList.Count);
            }
            else if (poster.posterPos == "mall")
            {
                mallPosterList.Add(poster);
            }
        }
        UnityEngine.Debug.Log("桌面" + deskPosterList.Count);
        UnityEngine.Debug.Log("商城" + mallPosterList.Count);
    }


    /// <summary>
    /// 点击活动海报时候播放的
    /// </summary>
    public void OnClickLoadImage()
    {
        if (SaveTeachInfo.TeachInfoDic["step8"] != 1)
        {
            return;
        }
        if (mallPosterList.Count == 0)
        {
            return;
        }
        goodimage = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/ActiveClothImage", GameObject.Find("ForeCanvas").transform.GetChild(0),
                                                          Vector3.zero);
        OnClickPosterChange(mallPosterList.Count - 1, mallPosterList);
    }

    GameObject goodimage;
    /// <summary>
    /// Walks the list backwards. Each close click shows index num-1, and -1 destroys the poster
    /// object. Posters above the player's level or without a sprite are skipped by invoking close
    /// at once, which recurses. Example with 3 posters where index 1 is level-locked: 2 is shown;
    /// close skips 1 and shows 0; close again destroys.
    /// </summary>
    void OnClickPosterChange(int num, List<Poster> posterlist)
    {
        if (num == -1)
        {
            Destroy(goodimage);
            return;
        }
        Button closebutton = goodimage.transform.GetChild(1).GetComponent<Button>();
        if (posterlist[num].posterPos == "tabletop")
        {
            closebutton.transform.localPosition = new Vector3(448, 827, 0);
        }
        else
        {
            closebutton.transform.localPosition = new Vector3(440, 752, 0);
        }
        Image image = goodimage.transform.GetChild(0).GetComponent<Image>();
        // Listeners are replaced at each step so one click moves back exactly one poster.
        closebutton.onClick.RemoveAllListeners();


        closebutton.onClick.AddListener(() =>
        {
            OnClickPosterChange(num - 1, posterlist);
        });
        if (UserPlayer.Instance.Level < posterlist[num].posterLevelmin)
        {
            closebutton.onClick.Invoke();
            return;
        }
        Sprite sp = Singleton<AssetsBundleManage>.Instance.LoadAbundleShopImage(posterlist[num].posterName);
        if (sp != null)
        {
            image.sprite = sp;
        }
        else
        {
            closebutton.onClick.Invoke();
            return;
        }
        Button goodbutton = goodimage.transform.GetChild(0).GetComponent<Button>();
        goodbutton.onClick.RemoveAllListeners();
        goodbutton.onClick.AddListener(() =>
        {
            ClickLoadImageButton(posterlist[num].posterGoto);
        });
        Debug.Log("goto:" + posterlist[num].posterGoto + ";" + posterlist[num].posterGoto.Length);
        string oooo= posterlist[num].posterGoto;
    }
    /// <summary>
    /// Shop targets destroy the poster before opening. "active" and "competition" press buttons 7
    /// and 13, which load scenes, without destroying it. Unknown values do nothing.
    /// </summary>
    void ClickLoadImageButton(string gotosposition)
    {
        switch (gotosposition)
        {
            case "mall_bag":
                Destroy(goodimage);
                LoadShopView(3);
                break;
            case "mall_diamond":
                Destroy(goodimage);
                LoadShopView(1);
                break;
            case "mall":
                Destroy(goodimage);
                PMDbutton[9].onClick.Invoke();
                break;
            case "active":
                PMDbutton[7].onClick.Invoke();
                break;
            case "competition":
                PMDbutton[13].onClick.Invoke();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs after Awake. It caches BackMainManage for the response handlers, and the push request
    /// goes out last.
    /// </summary>
    void Start()
    {
        backMainManage = BackMainManage.Instance;
        m_userPalyer = UserPlayer.Instance;
        SingetonMono<TaskAccpet>.Instance.SendTaskAccpet(RefreshMain);

        Transform parent = GameObjectDont.GDInstance.transform;
        BackMusic musicPlay = (BackMusic)(SoundMusic.Get(eSoundMusic.BackMusic));
        musicPlay.SetParent(parent);
        musicPlay.Play("Sans Toi (a)_03-34");
        GetPushInfoSmg();
    }

    void GetPushInfoSmg()
    {
        SerializeMode mode = new SerializeMode();
        mode.Set();
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(mode), "get_push",
                 GetPushInfo, 1);//获取推送情况
        Debug.Log("push:get_push");
    }

    /// <summary>
    /// Clearing the blur means a window closed, so push info is requested again to refresh the
    /// badges. Then the menu is moved and the effects are toggled.
    /// </summary>
    private void Blurback(bool isBlur, bool isEft)
    {
        if (!isBlur)
            GetPushInfoSmg();
        base.transform.parent.GetComponent<MoveMainMenu>().MovePosition(isBlur);
        BackCamera.BlurIs = isBlur;
        EffectAction(isEft);
    }
        
    /// <summary>
    /// Badge mapping: 0 liveness or timing gift, 1 friend, 4 mail, 5 task, 11 checkin or daycheckin
    /// (daycheckin is not set here), 10 active center or announcement. The badge on button 14 comes
    /// from the card responses.
    /// </summary>
    void GetPushInfo(string content, int error)
    {
        Debug.Log("push:" + content);
        if (LoadScok != null)
        {
            Destroy(LoadScok);
        }
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, backMainManage.parentPlane);
            return;
        }
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(content);
        SimpleJSON.JSONNode meddel = node[HttpKeys.Key_data];
        pushInfo.task = meddel["task"].AsInt;
        pushInfo.mail = meddel["mail"].AsInt;
        pushInfo.checkin = meddel["checkin"].AsInt;
        pushInfo.liveness = meddel["liveness"].AsInt;
        pushInfo.friend = meddel["friend"].AsInt;
        pushInfo.power = meddel["timing_gift"].AsInt;

        pushInfo.activeNotice = meddel["active_center"].AsInt;
        pushInfo.activeAnn = meddel["active_ann"].AsInt;
        ShowRedPoint(0, pushInfo.liveness == 1|| pushInfo.power == 1);
        ShowRedPoint(1, pushInfo.friend == 1);
        ShowRedPoint(4, pushInfo.mail == 1);
        ShowRedPoint(5, pushInfo.task == 1);
        ShowRedPoint(11, pushInfo.checkin == 1 || pushInfo.daycheckin == 1);
        ShowRedPoint(10, pushInfo.activeNotice == 1 || pushInfo.activeAnn == 1);
    }

    /// <summary>
    /// The badge is the button's second child. A bad index or a missing child is caught and only
    /// logged.
    /// </summary>
    void ShowRedPoint(int index, bool isShow)
    {
        try
        {
            PMDbutton[index].transform.GetChild(1).gameObject.SetActive(isShow);
        }
        catch
        {
            Debug.Log(string.Format("Exception: ShowRedPoint{0},  {1}", index, isShow));
        }
    }

    void RefreshMain()
    {
        SingetonMono<NetRefresh>.Instance.MsgSendCheak();
    }

    /// <summary>
    /// Buttons 10, 12 and 15 get no listener in this class, and 14 is wired in Awake.
    /// </summary>
    void PMDeventOnClick()
    {
        PMDbutton[9].onClick.AddListener(() => { LoadShopView(0); });//商店

        PMDbutton[8].onClick.AddListener(() =>
            OnClickSameListen("MainMenu/Gen_Plane", ViewWindows.Windows_10004));//星球

        PMDbutton[7].onClick.AddListener(Load_Active_Scence);//活动
        PMDbutton[6].onClick.AddListener(PMDoutDoor);//外出

        PMDbutton[5].onClick.AddListener(() =>
            OnClickSameListen("MainMenu/Task_Plane", ViewWindows.Windows_10005));//任务

        PMDbutton[3].onClick.AddListener(() =>
            OnClickSameListen("MainMenu/MateriaSuit", ViewWindows.Windows_10006));//材料

        PMDbutton[2].onClick.AddListener
            (() => OnClickSameListen("MainMenu/Shop", ViewWindows.Windows_10007, true));//商城

        PMDbutton[4].onClick.AddListener
            (() => OnClickSameListen("MailBox/MailBoxPlane", ViewWindows.Windows_10008, true));//邮件

        PMDbutton[1].onClick.AddListener(SceneChangeFriend);//好友

        PMDbutton[0].onClick.AddListener(() =>
            OnClickSameListen("TaskView/ActiveUIForm", ViewWindows.Windows_10009, true));//活动
        PMDbutton[11].onClick.AddListener(OnClickSign);//签到

        PMDbutton[13].onClick.AddListener(() => { Load_Match_Scence(); });/*舞池*/
    }

    /// <summary>
    /// If the friend push flag is set, it is cleared on the server with no callback. The scene then
    /// loads directly, not through GameStartLogic.
    /// </summary>
    private void SceneChangeFriend()
    {
        if (Instance.pushInfo.friend == 1)
        {
            HttpPublishClient m_hpc = new HttpPublishClient(JsonUtility.ToJson(
                new SetPushMode("friend")), "set_push", null);
        }
        SceneManager.LoadScene("GameFriend");
    }

    private void OnClickSign()
    {
        SerializeMode getMode = new SerializeMode();
        getMode.Set();

        HttpPublishClient m_Sign = new HttpPublishClient(JsonUtility.ToJson(getMode),
             "enter_checkin", SignRecieiveStateGet,1);
    }

    /// <summary>
    /// If is_can_checkin is present, the daily sign window opens. Otherwise, if login_seven_days is
    /// present, the seven-day window opens, and with neither nothing opens. The checks rely on a
    /// missing key comparing equal to null.
    /// </summary>
    private void SignRecieiveStateGet(string content, int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, backMainManage.parentPlane);
            return;
        }
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(content);
        SimpleJSON.JSONNode meddel = node[HttpKeys.Key_data];
        Debug.Log(content);
        SimpleJSON.JSONNode day_num = meddel["is_can_checkin"];
        if (day_num != null)
        {
            SignUIForm signUI = OnClickSameListen("MainMenu/SignUIForm", ViewWindows.Windows_10001, true)
                .GetComponent<SignUIForm>();
            signUI.SignRecieiveStateGet(meddel);
        }
        else
        {
            day_num = meddel["login_seven_days"];
            if (day_num != null)
            {
                SevenUIForm sevenUI = OnClickSameListen("MainMenu/WeekSignUIForm",
                    ViewWindows.Windows_10002, true).GetComponent<SevenUIForm>();
                sevenUI.SevenRecieiveStateGet(day_num);
            }
        }
    }

    /// <summary>
    /// Shared window opener: prefixes "Prefab/", opens at level 1 under parentPlane, moves the main
    /// menu aside except for window 10007, hides the effects and blurs the camera. The blur is
    /// cleared later through the Blurback event.
    /// </summary>
    private GameObject OnClickSameListen(string path, int key, bool isDestroy = false)
    {
        string prefabName = "Prefab/" + path;
        GameObject menu = UIViewWindows.ShowWindows(prefabName, Vector3.zero, key,
            UIViewWindows.IWindowsLayer.WinLevel1, backMainManage.parentPlane,
            isDestroy);
        transform.parent.GetComponent<MoveMainMenu>().MovePosition(key != ViewWindows.Windows_10007);
        EffectAction(false);
        backCamera.BlurIs = true;
        return menu;
    }

    public void EffectAction(bool isActive)
    {

        Debug.Log("EffectAction:    " + isActive);
        for (int i = 0, len = effect.Length; i < len; i++)
        {
            effect[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// Unregisters both event names, strips all listeners, and destroys the Button components (not
    /// their game objects).
    /// </summary>
    void PMDclear()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<bool, bool>("BlurBack", Blurback);
        Singleton<EventDispatch>.Instance.RemoveEvent<bool, bool>("Blurback", Blurback);
        int len = PMDbutton.Length;
        for (int i = 0; i < len; i++)
        {
            PMDbutton[i].onClick.RemoveAllListeners();
            Destroy(PMDbutton[i]);
        }
        PMDbutton = null;
        StopAllCoroutines();
    }

    private void OnDestroy()
    {

        PMDclear();
    }

    public void Load_Active_Scence()
    {
        GameStartLogic.Instance.LoadScence("GameActive");
        GameStartLogic.Instance.loadOverDo();
    }

    /// <summary>
    /// Sets the loading count and clears the task dance before the scene load.
    /// </summary>
    private void PMDoutDoor()//外出
    {
        LoadingBackground.Instance.Count = 1;
        DanceMgr.Instance.TaskDance = null;

        GameStartLogic.Instance.LoadScence("GameInvi");
        GameStartLogic.Instance.loadOverDo();
    }

    public void Load_Change_Scence()
    {
        LoadingBackground.Instance.Count = 3;

        GameStartLogic.Instance.LoadScence("GameCloth");
        PartModleData.instance.plane = PanelEnum.MianEnum;
        GameStartLogic.Instance.loadOverDo();
    }

    public void Load_Match_Scence()
    {
        LoadingBackground.Instance.Count = 2;

        GameStartLogic.Instance.LoadScence("GameMatch");
        GameStartLogic.Instance.loadOverDo();
    }

    /// <summary>
    /// 加载论坛界面
    /// </summary>
    public void Load_Forum()
    {
        SDKBridge.OpenForumWidget();
    }
    /// <summary>
    /// 0 gives no jump and tab 0, 1 gives a jump and tab 1, and 3 gives no jump and tab 1. Any
    /// other value jumps and opens that tab. LotteryManage is added if the window lacks it.
    /// </summary>
    public void LoadShopView(int value)
    {
        LotPayUIForm.isJump = (value != 0);
        if(value==3)
        {
            LotPayUIForm.isJump = false;
            value = 1;
        }
        GameObject plane = OnClickSameListen("MainMenu/FrameBackPlane", ViewWindows.Windows_10003);
        LotteryManage glm = plane.GetComponent<LotteryManage>();
        if (glm == null)
        {
            plane.AddComponent<LotteryManage>();
        }
        plane.GetComponentInChildren<UguiButtonChange>().OnclickShow(value);
    }
}
