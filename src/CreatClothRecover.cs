/*
 * Runs the cloth-decomposition screen. Awake groups the player's spare clothes into kind tabs and
 * subscribes to H_CreatIconSel so that picking an item shows its gold price and a preview. The
 * InitAwake coroutine then builds the recover panel, the NPC dialog and the reward panel, one
 * frame apart. A decompose request is either single ("take_apart") or bulk ("take_apart_all"); the
 * fields isRecover and cost are set before sending and are read and reset in HttpCreatRevier. On
 * success, HttpCreatRevier charges the coins, updates item counts and the shared mDicIconModle,
 * and shows the rewards.
 */
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UIViewWindows;

//服装分解
public class CreatClothRecover:MonoBehaviour,IHttpCreat
{
    /// <summary>
    /// RecoverMgr singleton that supplies prices per kind, material lists and the isClothHave group
    /// check.
    /// </summary>
    private RecoverMgr mEnchantMgr;
    private CreatIconMgr mCreatIconMgr;//数据获取
    private CreatChangeMgr mCreatChangeMgr;
    private Image mTitleImg;
    private Transform mParent;
    /// <summary>
    /// Item picked through H_CreatIconSel; it stays null until the first selection, and
    /// OnClickShowMaterial returns early while it is null.
    /// </summary>
    private IconModle mCurrIcon;

    private Button mCreatEnchant;
    private Button mCreatRecoverAll;
    private HttpCheckClient mHttpClient;
    private GameObject eRecoverGame;
    private GameObject eRecoverGet;

    private Image mNpcPic;
    private Text mNpcDialog;

    /// <summary>
    /// Material ids for the selected item's kind; UpdateChildrenCallbackDel reads them by row
    /// index.
    /// </summary>
    private List<int> mMaterial;
    /// <summary>
    /// Filled from the server reply's keys (material ids) and values (counts); list index matches
    /// the reward panel's row index.
    /// </summary>
    private List<RecoverReward> mGetMaterial;//本次获得材料
    /// <summary>
    /// Tab number (1-8) mapped to owned items with more than one copy; the lists are edited in
    /// place after a successful decomposition.
    /// </summary>
    private Dictionary<int, List<IconModle>> mDicIconModle;
    /// <summary>
    /// Gold for the pending request: set in HttpCreatSend for a single item or in VersionUpdataUI
    /// for bulk, then subtracted from Coin when the reply succeeds.
    /// </summary>
    private int cost;
    /// <summary>
    /// Request mode: 0 none pending, 1 single item, 2 bulk; it also chooses how HttpCreatRevier
    /// parses the reply.
    /// </summary>
    private int isRecover;//分解

    /// <summary>
    /// Child indices refer to the fixed prefab layout; changing the prefab order breaks these
    /// lookups.
    /// </summary>
    private void Awake() //初始化函数
    {
              
        mEnchantMgr = Singleton<RecoverMgr>.Instance;
        mCreatIconMgr = GetComponentInChildren<CreatIconMgr>();

        //button
        mCreatEnchant = this.transform.GetChild(1).GetComponent<Button>();
        this.transform.GetChild(3).gameObject.SetActive(false);
        this.transform.GetChild(1).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_fenjie_5"); 

        //status
        mTitleImg = this.transform.GetChild(2).GetComponent<Image>();
        mTitleImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_fenjie_3");
        mTitleImg.SetNativeSize();

        // ClothColorIcon also stores mDicIconModle, so this must run before InitAwake's
        // SetRecoverNum reads it.
        mCreatIconMgr.ClothMenuName("1_fenjie_4",ClothColorIcon(), 0);
        // Shows a price of 0 until an item is selected.
        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostGold, 0);

        // Removed again in OnDestroy so the singleton dispatcher keeps no handler for a destroyed
        // object.
        Singleton<EventDispatch>.Instance.AddEvent<IconModle>(HandlerID.H_CreatIconSel, SelIconModle);

        StartCoroutine(InitAwake());
    }
    
    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<IconModle>(HandlerID.H_CreatIconSel, SelIconModle);
    }
    /// <summary>
    /// Stores the selection, re-enables the single-decompose button that HttpCreatSend disables,
    /// shows the price and raises CreatCloth so the item is previewed.
    /// </summary>
    private void SelIconModle(IconModle mIcon)
    {
        mCurrIcon = mIcon;
        mCreatEnchant.interactable = true;
        // CostEnchantGet maps kind 31 to 6 and HttpCreatSend passes the raw kind, so the shown price
        // is looked up with the raw kind and matches the amount charged.
        int cost = mEnchantMgr.CostEnchantGet(mIcon.kindId);
        // This local cost shadows the field; the field stays unchanged until HttpCreatSend.
        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostGold, cost);

        Game.ModleMate.ClothModle mCloth = Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(mIcon.id);
        Singleton<EventDispatch>.Instance.TriggerEvent<Game.ModleMate.ClothModle, string, bool>("CreatCloth", mCloth, mCloth.CCDname, true);
    }
    /// <summary>
    /// Maps each owned cloth id's kind to a tab: 1→1, 3→2, 4→3, 5→4, 6 and 31→5, 7→6, 8→7, anything
    /// else→8. For example, kind 31 shares tab 5 with kind 6. Ids without an icon are skipped.
    /// </summary>
    private Dictionary<int, List<IconModle>> ClothColorIcon()
    {
        mDicIconModle = new Dictionary<int, List<IconModle>>();
        IconModleMgr mIconRead = IconModleMgr.Intante;
        IconModle mIcon = null;
        List<int> mList = UserPlayer.Instance.ClothPlayerList;
        int count = mList.Count;
        for (int i = 0; i < count; i++)
        {
            mIcon = mIconRead.FindIconId(mList[i]);
            if (mIcon != null)
            {
                // This mapping must match DicIconModleTypeGet, or HttpCreatRevier removes a
                // used-up item from the wrong tab list.
                switch (mIcon.kindId)
                {
                    case 1:
                        DicIconModle(mDicIconModle, mIcon, 1);
                        break;
                    case 3:
                        DicIconModle(mDicIconModle, mIcon, 2);
                        break;
                    case 4:
                        DicIconModle(mDicIconModle, mIcon, 3);
                        break;
                    case 5:
                        DicIconModle(mDicIconModle, mIcon, 4);
                        break;
                    case 6:
                        DicIconModle(mDicIconModle, mIcon, 5);
                        break;
                    case 7:
                        DicIconModle(mDicIconModle, mIcon, 6);
                        break;
                    case 8:
                        DicIconModle(mDicIconModle, mIcon, 7);
                        break;
                    case 31:
                        DicIconModle(mDicIconModle, mIcon, 5);
                        break;
                    default:
                            DicIconModle(mDicIconModle, mIcon, 8);
                        break;
                }
            }
        }
        return mDicIconModle;
    }
    /// <summary>
    /// Creates the tab list even when the item is not added, so every tab reached has an entry.
    /// Only items with Num &gt; 1 are listed, because one copy is kept; an item with Num 3 is
    /// listed with 2 spare copies.
    /// </summary>
    private void DicIconModle(Dictionary<int, List<IconModle>> mDicIconModle, IconModle mIconModle, int type)
    {
        List<IconModle> mDic = null;
        if (!mDicIconModle.TryGetValue(type, out mDic))
        {
            mDic = new List<IconModle>();
            mDicIconModle.Add(type, mDic);
        }
        mIconModle.clothWear = false;
        if (mIconModle.Num > 1)
        {
            mDic.Add(mIconModle);
        }

    }
    /// <summary>
    /// Shows the first node of dialog tree 2 and loads an NPC sprite, with a fixed fallback sprite
    /// when the load returns null. mNpcPic and mNpcDialog must already be set by InitAwake.
    /// </summary>
    private void SetEnchantDialog()
    {
        DialogTreeModle mDialogTree = LovePools.initPools().EnchantTree(2);
        if (mDialogTree != null)
        {
            Trees mTrees = mDialogTree.trees_Dic[mDialogTree.First_id];
            mNpcDialog.text = mTrees.Word;
            string npcName = mTrees.Left_NPC_Stand;
            npcName = string.IsNullOrEmpty(npcName) ? mTrees.Right_NPC_Stand : npcName;
            Sprite npcSprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(mDialogTree.trees_Dic[mDialogTree.First_id].Left_NPC_Stand);
            if (npcSprite == null)
            {
                npcSprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("special npc_2");
            }
            mNpcPic.sprite = npcSprite;
        }
    }
    /// <summary>
    /// Child 4 shows the total spare copies across all tabs; child 5 shows only the cost of the
    /// copies that pass isClothHave. The returned count is not used here.
    /// </summary>
    private void SetRecoverNum(GameObject game)
    {
        int num = 0, totalNum = 0;
        int cost = GetCurrRecoverNumAndCost(out num, out totalNum);
        game.transform.GetChild(4).GetComponent<Text>().text = Singleton<Language>.Instance.Get("60001") + totalNum;
        game.transform.GetChild(5).GetComponent<Text>().text = Singleton<Language>.Instance.Get("60002") + cost;
    }
    /// <summary>
    /// Each waitFDS yield spreads the instantiation over frames: first the recover panel, then the
    /// dialog, then the reward panel.
    /// </summary>
    private IEnumerator InitAwake()
    {
        mCreatChangeMgr = GetComponent<CreatChangeMgr>();
        mParent = mCreatChangeMgr.TransParent; //通过脚本类的变量得到对应对象的方式

        SoundMusic.Get(eSoundMusic.BackMusic).Play(string.Empty);//播放背景音乐
        yield return HttpLoop.waitFDS;
        
        // On the recover panel, child 1 shows the selected item's materials and child 0 is the
        // decompose-all button.
        GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatRevover", mParent, new Vector3(0f,-700f,0f), 0);

        game.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(OnClickShowMaterial); 
        mCreatRecoverAll = game.transform.GetChild(0).GetComponent<Button>();
        SetRecoverNum(mCreatRecoverAll.transform.parent.gameObject);
        mCreatRecoverAll.onClick.AddListener(VersionUpdataUI);

        yield return HttpLoop.waitFDS;
        GameObject games = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatEnchantDialog", mParent, new Vector3(0,826,0), 0);
        mNpcPic = games.transform.GetChild(0).GetComponent<Image>();
        // Found by name in the scene, so the text depends on that object's child path.
        mNpcDialog = GameObject.Find("Instantiate").transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>();
        SetEnchantDialog();
        // GameFore is the overlay that HttpCreatSend shows while a request is out and
        // HttpCreatRevier hides again.
        mCreatChangeMgr.GameFore.SetActive(false);


        yield return HttpLoop.waitFDS;
        // The reward panel stays hidden until a reply arrives. Its close button deactivates every
        // row, because UpdateChildrenCallGetbackDel activates only the rows that have a reward.
        eRecoverGet = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/RecoverGetUIForm", mParent.parent, Vector3.zero, 0);
        NpcManage trans = eRecoverGet.GetComponentInChildren<NpcManage>();
        trans.updateChildrenCallback += UpdateChildrenCallGetbackDel;
        eRecoverGet.transform.GetChild(0).GetChild(3).GetComponent<Button>().onClick.AddListener(() => {
            int count = trans.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                trans.transform.GetChild(i).gameObject.SetActive(false);
            }
            eRecoverGet.SetActive(false);
        });
        eRecoverGet.SetActive(false);
    }
    /// <summary>
    /// Called by NpcManage for each row; a row past the reward list or with an unknown material id
    /// is left as it was.
    /// </summary>
    private void UpdateChildrenCallGetbackDel(int index, Transform trans)
    {
        if (index >= mGetMaterial.Count)
        {
            return;
        }
        int id = mGetMaterial[index].id;
        Materia mMateria = Singleton<MateriaStream>.Instance.GetMateria(id);
        if (mMateria == null)
        {
            return;
        }
        trans.gameObject.SetActive(true);
        trans.GetChild(1).GetComponent<RawImage>().texture = Resources.Load<Texture>("UI/UIPartyMain/Materia/" + mMateria.Icon);
        trans.GetChild(2).GetComponent<Text>().text = " x " + mGetMaterial[index].num;
        trans.GetChild(3).GetComponent<Text>().text = mMateria.MateriaName;

    }
    /// <summary>
    /// The material panel is created on the first click and reused afterwards; SetAmount with the
    /// material count drives UpdateChildrenCallbackDel for each row, and closing the panel sets the
    /// amount back to 0.
    /// </summary>
    private void OnClickShowMaterial()
    {
        if(mCurrIcon == null)
        {
            return;
        }
        Debug.Log(mCurrIcon.kindId);
        mMaterial = mEnchantMgr.ShowMaterialGet(mCurrIcon.kindId);

        if (eRecoverGame == null)
        {
            eRecoverGame = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/RecoverUIForm", mParent.parent, Vector3.zero, 0);
            NpcManage manage = eRecoverGame.GetComponentInChildren<NpcManage>();
            eRecoverGame.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() => {
                Transform childTransform = manage.transform;
                manage.SetAmount(0);
                eRecoverGame.SetActive(false);
            });
            // Registered only when the panel is created, so the callback is not added twice.
            manage.updateChildrenCallback += UpdateChildrenCallbackDel;
        }
        else
        {
            eRecoverGame.SetActive(true);
        }
        eRecoverGame.GetComponentInChildren<NpcManage>().SetAmount(mMaterial.Count);
    }
    /// <summary>
    /// The guard blocks a bulk request while another request is still pending.
    /// </summary>
    private void OnClickShowAllMaterial()
    {
        if (isRecover == 0)
        {
            isRecover = 2;
            HttpCreatSend();
        }
    }
    /// <summary>
    /// Every listed item adds Num-1 to _totalNum, but only items passing isClothHave add to the
    /// returned count and to _cost. Example: Num 4 at price 50 that passes adds 3 pieces and 150
    /// gold; if it fails, _totalNum still grows by 3.
    /// </summary>
    public int GetCurrRecoverNumAndCost(out int _cost, out int _totalNum)
    {
        int num = 0;
        _cost = 0;
        _totalNum = 0;
        List<IconModle> mList = null;
        foreach (var item in mDicIconModle)
        {
            mList = item.Value;
            for (int i = 0, max = mList.Count; i < max; i++)
            {
                int id = mList[i].id;
                // Clamped so that an item whose count has dropped to 1 or below adds nothing.
                int ___num = mList[i].Num - 1;
                ___num = ___num > 0 ? ___num : 0;
                _totalNum = _totalNum + ___num;
                if (!Singleton<RecoverMgr>.Instance.isClothHave(id))
                {
                    continue;
                }
                _cost = _cost + mEnchantMgr.CostEnchantGet(mList[i].kindId) * ___num;
                num += ___num;
            }
        }
        return num;
    }
    /// <summary>
    /// Shows prompt 21003 when nothing can be decomposed. Otherwise it opens a confirm prompt whose
    /// own canvas at sorting order 700 draws it on top. The cost field set here is what the bulk
    /// path of HttpCreatSend checks and what HttpCreatRevier charges.
    /// </summary>
    private void VersionUpdataUI()
    {
        cost = 0;
        int toatlNum = 0;
        int sum = GetCurrRecoverNumAndCost(out cost, out toatlNum);
        if (sum == 0 || cost == 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21003"));
            return;
        }
        transform.GetChild(5).gameObject.SetActive(false);
        GameObject exitGame = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform, Vector3.zero, 0);
        exitGame.layer = 5;
        Canvas cav = exitGame.AddComponent<Canvas>();
        cav.overrideSorting = true;
        cav.sortingOrder = 700;
        exitGame.AddComponent<GraphicRaycaster>();
        Transform mTransform = exitGame.transform;
        mTransform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        Text mText = mTransform.GetChild(0).GetChild(2).GetComponent<Text>();
        // Message text: 21004, total gold, 21005, piece count, 21006.
        mText.text = Singleton<Language>.Instance.Get("21004") +
            cost +
            Singleton<Language>.Instance.Get("21005") +
            sum +
            Singleton<Language>.Instance.Get("21006");

        Transform mFormTrans = mTransform.GetChild(1);
        mFormTrans.GetChild(0).gameObject.SetActive(false);
        mFormTrans.GetChild(1).gameObject.SetActive(false);
        mFormTrans.GetChild(2).gameObject.SetActive(false);
        mFormTrans.GetChild(3).GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("20008");
        // Both buttons clear their listeners and destroy the prompt; only confirm starts the bulk
        // request.
        mFormTrans.GetChild(3).GetComponent<Button>().onClick.AddListener(() => {
            OnClickShowAllMaterial();
            mTransform.GetChild(1).GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            mTransform.GetChild(1).GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
            Destroy(exitGame);
        });
        mFormTrans.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            mTransform.GetChild(1).GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            mTransform.GetChild(1).GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();
            Destroy(exitGame);
        });
    }

    /// <summary>
    /// Rows past the material list are left unchanged.
    /// </summary>
    private void UpdateChildrenCallbackDel(int index, Transform trans)
    {
        if (index >= mMaterial.Count)
        {
            return;
        }
        int id = mMaterial[index];

        trans.gameObject.SetActive(true);
        Materia mMateria = Singleton<MateriaStream>.Instance.GetMateria(id);
        trans.GetChild(1).GetComponent<RawImage>().texture = Resources.Load<Texture>("UI/UIPartyMain/Materia/" + mMateria.Icon);
        trans.GetChild(3).GetComponent<Text>().text = mMateria.MateriaName;
    }
    /// <summary>
    /// Same kind-to-tab mapping as ClothColorIcon; used to find the list from which a used-up item
    /// is removed.
    /// </summary>
    private int DicIconModleTypeGet(int mType)
    {
        int type = 0;       
        switch (mType)
        {
            case 1:
                type = 1;
                break;
            case 3:
                type = 2;
                break;
            case 4:
                type = 3;
                break;
            case 5:
                type = 4;
                break;
            case 6:
                type = 5;
                break;
            case 7:
                type = 6;
                break;
            case 8:
                type = 7;
                break;
            case 31:
                type = 5;
                break;
            default:
                type = 8;
                break;
        }
        return type;
    }
    /// <summary>
    /// Handles both reply types. A null result from RivalPvp, or an empty reward map, resets the
    /// state without charging. A bulk reply carries its map under "materials"; a single reply is
    /// the map itself. Keys are material ids and values are counts.
    /// </summary>
    private void HttpCreatRevier(string content)
    {
        mCreatChangeMgr.GameFore.SetActive(false);
        if (HttpJsonParse.RivalPvp(content, mHttpClient) == null)
        {
            cost = 0;
            isRecover = 0;
            return;
        }

        Debug.Log("分解服装：" + content);
        JSONNode jnode = JSONNode.Parse(content);
        if (isRecover == 2)
        {
            jnode = jnode["materials"];
        }

        JSONClass jClass = (JSONClass)jnode;

        string[] keys = jClass.Keys();

        if (keys == null || keys.Length <= 0)
        {
            cost = 0;
            isRecover = 0;
            return;
        }

        // Coins are deducted locally, using the cost worked out before the request.
        UserPlayer.Instance.Coin -= cost;

        cost = 0;

        if (isRecover == 1)
        {
            // One copy is used up; at Num 1 only the kept copy remains, so the item leaves its
            // tab. Example: Num 2 becomes 1 and the item is removed.
            mCurrIcon.Num--;
            if (mCurrIcon.Num <= 1)
            {
                int type = DicIconModleTypeGet(mCurrIcon.kindId);

                List<IconModle> mList = null;
                if (mDicIconModle.TryGetValue(type, out mList))
                {
                    mList.Remove(mCurrIcon);
                }
            }
        }
        else if (isRecover == 2)
        {

            // Walks backwards so removals do not skip entries. Each eligible item drops to its one
            // kept copy; items failing isClothHave stay listed, as the bulk cost did not include
            // them.
            foreach (var item in mDicIconModle)
            {
                List<IconModle> mList = item.Value;
                int max = mList.Count;
                for (int i = max - 1; i >= 0; i--)
                {
                    int id = mList[i].id;
                    if (Singleton<RecoverMgr>.Instance.isClothHave(id))
                    {
                        mList[i].Num = 1;
                        mList.Remove(mList[i]);
                    }
                }
            }
            mCreatIconMgr.OpenSelMenu();
        }
        SetRecoverNum(mCreatRecoverAll.transform.parent.gameObject);
        

        // Rebuilt on each reply; material HoldNum is raised locally only for ids that
        // MateriaStream knows.
        mGetMaterial = new List<RecoverReward>();
        for (int i = 0; i < keys.Length; i++)
        {
            RecoverReward mRecover = new RecoverReward();
            mRecover.id = FontTool.tryParse(keys[i]);
            mRecover.num = jClass[keys[i]].AsInt;
            mGetMaterial.Add(mRecover);
            Materia mMateria = Singleton<MateriaStream>.Instance.GetMateria(mRecover.id);
            if (mMateria != null)
            {
                mMateria.HoldNum += mRecover.num;
            }

        }
        eRecoverGet.SetActive(true);
        eRecoverGet.GetComponentInChildren<NpcManage>().SetAmount(mGetMaterial.Count);

        // Reset only after a full success, so a new request can start.
        isRecover = 0;
    }
    /// <summary>
    /// The single path prices the selected item, while the bulk path keeps the cost set by
    /// VersionUpdataUI. Too little gold shows error 20001 and aborts. Otherwise the overlay appears
    /// and the reply delegate is set. A single item that fails isClothHave goes through the
    /// OneRecoverPrompt warning instead of being sent directly.
    /// </summary>
    public void HttpCreatSend()
    {

        // The single path needs mCurrIcon to be set.
        if (isRecover != 2)
        {
            isRecover = 1;
            cost = mEnchantMgr.CostEnchantGet(mCurrIcon.kindId);
        }
        SetEnchantDialog();
        Debug.Log("分解花费金币 ： " + cost);
        if (UserPlayer.Instance.Coin < cost)
        {
            HttpLoop.Instance.ErrorSmgPrompt(20001, GameObject.Find("Canvas").transform, null);
            isRecover = 0;
            return;
        }

        mCreatChangeMgr.GameFore.SetActive(true);
        mHttpClient = HttpCheckClient.Intance;
        if (mHttpClient == null)
        {
            mHttpClient = gameObject.AddComponent<HttpCheckClient>();
        }
        // Replaced on every send so that the reply reaches HttpCreatRevier.
        mHttpClient.delNetGoodsList = HttpCreatRevier;

        if (isRecover == 1)
        {
            if(mEnchantMgr.isClothHave(mCurrIcon.id))
            {
                // Stays disabled until the next SelIconModle.
                mCreatEnchant.interactable = false;
                RecoverMode mode = new RecoverMode(mCurrIcon.id, 1);
                string data = JsonUtility.ToJson(mode);
                mHttpClient.SendMessage(data, 64, "take_apart");
            }
            else
            {
                OneRecoverPrompt();
            }
            
            
        }
        else if (isRecover == 2)
        {
            SerializeMode mode = new SerializeMode();
            mode.Set();
            mHttpClient.SendMessage(JsonUtility.ToJson(mode), 64, "take_apart_all");
        }
    }
    /// <summary>
    /// Warning prompt 60003, shown when a single item fails isClothHave. Confirm sends the request
    /// anyway through OneRecover(true), and the overlay stays up until the reply arrives.
    /// </summary>
    private void OneRecoverPrompt()
    {
        

        GameObject game = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero,
            10012, IWindowsLayer.WinLevel1, transform.parent, true, false);
        Transform mFormTrans = game.transform;
        mFormTrans.GetChild(0).GetChild(1).gameObject.SetActive(false);
        mFormTrans.GetChild(1).GetChild(0).gameObject.SetActive(false);
        mFormTrans.GetChild(1).GetChild(2).gameObject.SetActive(false);
        mFormTrans.GetChild(1).GetChild(1).gameObject.SetActive(false);

        Text mText = mFormTrans.GetChild(0).GetChild(2).GetComponent<Text>();
        mText.fontSize = 45;
        mText.text = Singleton<Language>.Instance.Get("60003");
        mText.GetComponent<RectTransform>().sizeDelta = new Vector2(650, 190);
        Button buy1 = mFormTrans.GetChild(1).GetChild(3).GetComponent<Button>();
        Button buy2 = mFormTrans.GetChild(1).GetChild(4).GetComponent<Button>();
        buy1.onClick.AddListener(() => {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(game);
            OneRecover(true);
        });
        // Cancelling resets isRecover to 0, so OnClickShowAllMaterial can start a bulk request.
        buy2.onClick.AddListener(() => {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(game);
            mCreatChangeMgr.GameFore.SetActive(false);
            isRecover = 0;
        });
    }
    /// <summary>
    /// The parameter shadows the isRecover field; true sends the same single-item payload as
    /// HttpCreatSend.
    /// </summary>
    private void OneRecover(bool isRecover)
    {
        if (isRecover)
        {
            mCreatEnchant.interactable = false;
            RecoverMode mode = new RecoverMode(mCurrIcon.id, 1);
            string data = JsonUtility.ToJson(mode);
            mHttpClient.SendMessage(data, 64, "take_apart");
        }
        else
        {
            OneRecoverPrompt();
        }
    }
    /// <summary>
    /// One reward row: material id and count from the reply.
    /// </summary>
    public class RecoverReward
    {
        public int id;
        public int num;

    }
}
