/*
 * Drives the blueprint-crafting screen. On wake it subscribes to icon selection, asks the server
 * for the player's blueprints, and fills the icon menu with those whose count is above zero,
 * grouped into tabs by kind. Selecting an icon sends the gold cost, outfit preview, five attribute
 * star rows and six material rows to listeners through EventDispatch. HttpCreatSend checks
 * materials and coin locally before posting a dress_make request. A successful reply shows the
 * reward prefab and deducts materials and gold on the client. GameFore is shown while work is
 * pending and hidden when replies arrive or prompts close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Game.Sockets;
using Game.ModleMate;
using SimpleJSON;
using Logic.Stars;
using Game.Tool;
using Game.Award;
using Logic.Party;

public class CreatClothDesign : MonoBehaviour, IHttpCreat {

    /// <summary>
    /// 套装配制manage
    /// </summary>
    private ClothDesignMgr mDesignMgr; 

    /// <summary>
    /// 选择图标
    /// </summary>
    private CreatIconMgr mCreatIconMgr;

    /// <summary>
    /// 上层界面
    /// </summary>
    private CreatChangeMgr mCreatChangeMgr;

    /// <summary>
    /// 拥有套装数量
    /// </summary>
    private CreatDesignHave mCreatDesignHave;

    /// <summary>
    /// 标题
    /// </summary>
    private Image mTitleImg;

    /// <summary>
    /// 存放位置
    /// </summary>
    private Transform mParent;

    /// <summary>
    /// 当前选中的套装
    /// </summary>
    private IconModle mCurrIcon;
    /// <summary>
    /// Enchant button taken from child 1; it is made interactable as soon as any icon is selected.
    /// </summary>
    private Button mCreatEnchant;

    private HttpCheckClient mHttpClient;


    /// <summary>
    /// Child lookups by index rely on the prefab layout: child 1 is the button, child 2 the title,
    /// and child 3 is hidden. The menu is first built with a null dictionary and is rebuilt with
    /// real entries in GetBlueprintsmg. The gold cost shows 0 until a selection is made.
    /// </summary>
    void Awake()
    {
        mDesignMgr = Singleton<ClothDesignMgr>.Instance;

        
        mCreatChangeMgr = GetComponent<CreatChangeMgr>();
        // Blocks input until the NetMateria check below calls HttpCallBack.
        mCreatChangeMgr.GameFore.SetActive(true);

        
        mCreatIconMgr = GetComponentInChildren<CreatIconMgr>();
        mCreatEnchant = transform.GetChild(1).GetComponent<Button>();

        mTitleImg = transform.GetChild(2).GetComponent<Image>();
        transform.GetChild(3).gameObject.SetActive(false);

        mTitleImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_dinglan_4");
        mTitleImg.SetNativeSize();

        mCreatIconMgr.ClothMenuName("5_xuanze_2", null);

        Singleton<EventDispatch>.Instance.AddEvent<IconModle>(Game.Tool.HandlerID.H_CreatIconSel, SelIconModle);

        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostGold, 0);

        // HttpCallBack hides the GameFore overlay once this check completes.
        gameObject.AddComponent<NetMateria>().MsgSendCheak(HttpCallBack);


        GetBlueprint();
    }


    /// <summary>
    /// Sends get_blueprint with the common SerializeMode fields filled by Set; the reply arrives in
    /// GetBlueprintsmg, so the client object does not need to be kept.
    /// </summary>
    private void GetBlueprint()
    {
        SerializeMode mSet = new SerializeMode();
        mSet.Set();

        HttpPublishClient mPublishClient = new HttpPublishClient(JsonUtility.ToJson(mSet),"get_blueprint", GetBlueprintsmg,1);

    }

    /// <summary>
    /// On a non-zero error it shows the error prompt and returns, so the menu stays empty and
    /// InitAwake never starts. Otherwise data.get_blueprint is read as an object keyed by id:
    /// {"501":{"num":2},"502":{"num":0}} yields [501], and keys that fail to parse or parse to 0
    /// are dropped.
    /// </summary>
    private void GetBlueprintsmg(string smg, int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, transform);
            return;
        }
            

        Debug.Log(smg);

        JSONNode mNode = JSONNode.Parse(smg)[HttpKeys.Key_data];

        JSONNode mGetBlueprint = mNode["get_blueprint"];
        // The cast requires get_blueprint to be a JSON object; Keys() returns its member names,
        // which are the blueprint ids.
        JSONClass jsonSlot = (JSONClass)mGetBlueprint; 

        string[] arysNum = jsonSlot.Keys();
        List<int> mlist = new List<int>();

        if (arysNum != null && arysNum.Length > 0)
        {
            for (int i = 0, count = arysNum.Length; i < count; i++)
            {
                if (mGetBlueprint[arysNum[i]]["num"].AsInt > 0)
                {
                    int mId = 0;
                    int.TryParse(arysNum[i],out mId);

                    if (mId != 0)
                    {
                        mlist.Add(mId);
                    }
                }
            }
        }


        // Replaces the empty menu from Awake with the filtered ids grouped by tab, then loads the
        // sub-panels.
        mCreatIconMgr.ClothMenuName("5_xuanze_2", ClothColorIcon(mlist), 1);

        StartCoroutine(InitAwake());
    }


    /// <summary>
    /// Unsubscribes so the dispatcher no longer calls SelIconModle on this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<IconModle>(Game.Tool.HandlerID.H_CreatIconSel, SelIconModle);

    }


    private void HttpCallBack()
    {
        mCreatChangeMgr.GameFore.SetActive(false);
    }

    /// <summary>
    /// Handles H_CreatIconSel by storing the icon and broadcasting everything the panels display
    /// for it. It expects a design for the id with at least six material entries, and a cloth model
    /// with five sorted natures.
    /// </summary>
    private void SelIconModle(IconModle mIcon)
    {

        mCurrIcon = mIcon;

        mCreatEnchant.interactable = true ;

        ClothDesign modle = mDesignMgr.ClothDesignGet(mIcon.id);

        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostGold,modle.Gold);

        ClothModle mClothModle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mIcon.id);

        Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string,bool>("CreatCloth", mClothModle, mClothModle.CCDname,mIcon.IsEnchant);
        //ShowClothStar

        for (int i = 0; i < 5; i++)
        {
            // One ClothStar event per attribute slot 0–4, carrying the display name and star
            // count.
            Nature mNature = mClothModle.GetNatureSort(i);
            string mNatureName = FontTool.NpcAttribute1Tool(mNature.EnumNature);

            Singleton<EventDispatch>.Instance.TriggerEvent<int, string, int, eNatureValue>("ClothStar", i, mNatureName, mNature.Star, eNatureValue.eNatureNone);
        }

        stuMaterail[] mStuMaterial = modle.StuMaterail;

        for (int i = 0; i < 6; i++)
        {
            
            // All six slots are sent, including id 0, which HttpCreatSend treats as "no material
            // needed".
            int materiaId = mStuMaterial[i].Id;

            Materia mMateria = Singleton<MateriaStream>.Instance.GetMateria(materiaId) as Materia;

            Singleton<EventDispatch>.Instance.TriggerEvent<int, Materia, int>("CreatMateril", i, mMateria, mStuMaterial[i].Num);
        }

        // True when the id has an entry in the colour table or the part table; both flags go to
        // the owned-count panel.
        bool isEft = Singleton<ClothColorMgr<ColorMgr>>.Instance.ClothColorIdGet(mIcon.id) == null ? false : true;
        bool isPart = Singleton<ClothColorMgr<PartMgr>>.Instance.ClothColorIdGet(mIcon.id) == null ? false : true;
        Debug.Log("mIcon Num = " + mIcon.Num);

        // The panel exists only after InitAwake creates it; a selection made earlier is replayed
        // there.
        if (mCreatDesignHave != null)
        {
            mCreatDesignHave.ResetHaveClothNum(mIcon.Num.ToString(),isEft,isPart);
        }

    }

    /// <summary>
    /// Looks up each id's IconModle and groups the results by tab. Kinds 1, 3, 4, 5, 6, 7 and 8 map
    /// to tabs 1–7, kind 31 shares tab 5 with kind 6, and any other kind goes to tab 8. Ids with no
    /// IconModle are skipped.
    /// </summary>
    private Dictionary<int, List<IconModle>> ClothColorIcon( List<int> lisColorId)
    {
        Dictionary<int, List<IconModle>> mDicIconModle = new Dictionary<int,List<IconModle>>();
        IconRead mIconRead = IconRead.Intante;

        IconModle mIconModle = null;

        for (int i = 0 ,count = lisColorId.Count; i < count; i++)
        {
            Debug.Log(lisColorId[i]);
            mIconModle = mIconRead.FindIconId(lisColorId[i]);

            if (mIconModle != null)
            {
                Debug.Log(mIconModle.id);
                int mType = mIconModle.kindId;
                Debug.Log(mType);

                switch (mType)
                {
                    case 1:
                        DicIconModle(mDicIconModle,mIconModle,1);
                        break;
                    case 3:
                        DicIconModle(mDicIconModle, mIconModle, 2);
                        break;
                    case 4:
                        DicIconModle(mDicIconModle, mIconModle, 3);
                        break;
                    case 5:
                        DicIconModle(mDicIconModle, mIconModle, 4);
                        break;
                    case 6:
                        DicIconModle(mDicIconModle, mIconModle, 5);
                        break;
                    case 7:
                        DicIconModle(mDicIconModle, mIconModle, 6);
                        break;
                    case 8://武器
                        DicIconModle(mDicIconModle, mIconModle, 7);
                        break;
                    case 31:
                        DicIconModle(mDicIconModle, mIconModle, 5);
                        break;
                    default:
                        DicIconModle(mDicIconModle, mIconModle, 8);
                        break;

                }
            }
        }

        return mDicIconModle;

    }

    /// <summary>
    /// Creates the tab list on first use and appends to it, so order within a tab follows input
    /// order. It clears clothWear so no entry starts out marked as selected.
    /// </summary>
    private void DicIconModle(Dictionary<int, List<IconModle>> mDicIconModle, IconModle mIconModle,int type)
    {
        List<IconModle> mListIcon = null;

        if (!mDicIconModle.TryGetValue(type, out mListIcon))
        {
            mListIcon = new List<IconModle>();

            mDicIconModle.Add(type, mListIcon);
        }

        mIconModle.clothWear = false;

        mListIcon.Add(mIconModle);

    }

    /// <summary>
    /// Creates panels one wait of HttpLoop.waitFDS apart: first the owned-count panel, then the
    /// star panel at y 720. If an icon was selected before the count panel existed, SelIconModle is
    /// rerun so the panel receives that icon's count.
    /// </summary>
    IEnumerator InitAwake() {

        SoundMusic.Get(eSoundMusic.BackMusic).Play(string.Empty);

        mParent = GetComponent<CreatChangeMgr>().TransParent;

        yield return HttpLoop.waitFDS;
        GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatClothDesign", mParent, Vector3.zero, 0);
        mCreatDesignHave = game.GetComponent<CreatDesignHave>();
        if (mCurrIcon != null)
        {
            SelIconModle(mCurrIcon);
        }

        yield return HttpLoop.waitFDS;
        HttpInitCreat.InitHttpInitCreat("Prefab/Creat/ShowClothStar", mParent, new Vector3(0f, 720f, 0f), 0);

       
    }

    /// <summary>
    /// Checks run in order: a selection exists, each non-zero material slot is covered by the
    /// player's holdings, then gold is enough. Each failure shows a localized prompt, and the
    /// prompt coroutine hides the overlay after 1.5 s.
    /// </summary>
    public void HttpCreatSend() {

        mCreatChangeMgr.GameFore.SetActive(true);

        if (mCurrIcon == null)
        {
            ShowPrompt(Singleton<Language>.Instance.Get("20149"));
            return;
        }

        ClothDesign modle = mDesignMgr.ClothDesignGet(mCurrIcon.id);

        stuMaterail[] mStuMaterial = modle.StuMaterail;

        for (int i = 0; i < 6; i++)
        {
            int materiaId = mStuMaterial[i].Id;

            if (materiaId != 0 && !UserPlayer.Instance.IsMateriaNum(materiaId, mStuMaterial[i].Num))
            {
                ShowPrompt(Singleton<Language>.Instance.Get("20147"));
                return;
            }
        }


        if (modle.Gold > UserPlayer.Instance.Coin)
        {
            ShowPrompt(Singleton<Language>.Instance.Get("20148"));
            return;
        }
        // Creates the shared HttpCheckClient on this object when none exists, and parents it here.
        if (HttpCheckClient.Intance == null)
        {
            gameObject.AddComponent<HttpCheckClient>();
            HttpCheckClient.Intance.SetParent(transform);
        }

        // Builds the dress_make body for the selected id; delNetGoodsList is set just before
        // sending so the reply reaches CreatClothSmg.
        CreatClothStyle mCreat = new CreatClothStyle(-1, mCurrIcon.id, "blueprint");

        string strJson = JsonUtility.ToJson(mCreat);

        Debug.Log(strJson);
        HttpCheckClient.Intance.delNetGoodsList = CreatClothSmg;
        HttpCheckClient.Intance.SendMessage(strJson, (int)eMessageType.Clothes, "dress_make");
    }

    /// <summary>
    /// A content of "-1" is reported to ReceiveSucces as code 10001 and processing stops. Otherwise
    /// ReceiveSucces must accept the result field. Only type 1 with result 0 raises the owned count
    /// to Num+1, shows Loots_Cloth and deducts the costs locally.
    /// </summary>
    private void CreatClothSmg(string content)
    {
        HttpCheckClient mClient = HttpCheckClient.Intance;
        mClient.SetParent(transform);

        mCreatChangeMgr.GameFore.SetActive(false);

        if (content == "-1")
        {
            mClient.ReceiveSucces(10001);
            return;
        }


        JSONNode mJson = JSONNode.Parse(content);

        int curResult = mJson[HttpKeys.Key_result].AsInt;

        if (!mClient.ReceiveSucces(curResult))
        {
            return;
        }

        int curType = mJson[HttpKeys.Key_type].AsInt;

        if (curType == 1)
        {
            if (mJson[HttpKeys.Key_result].AsInt == 0)
            {
                string prefabName = "Prefab/Award/Loots_Cloth";
                GameObject mObject = HttpInitCreat.InitHttpInitCreat(prefabName, transform, Vector3.zero, 0);

                TaskClothReward mClothReward = mObject.GetComponent<TaskClothReward>();
                string strName = mCurrIcon.id.ToString();

                UserPlayer.Instance.listClothesUpdata(mCurrIcon.id, mCurrIcon.Num+1,false);

                mClothReward.Cloth_Loots(strName, 1,false, true, null,false);
                SetUpdateNumShow();
            }
        }
    }

    /// <summary>
    /// Applies the spend on the client. It subtracts each slot's Num from HoldNum (HoldNum 5 with
    /// need 2 leaves 3) and resends the material rows so they refresh. It then subtracts the
    /// design's gold from Coin and updates the owned-count panel. Slots whose material lookup
    /// returns null are skipped.
    /// </summary>
    private void SetUpdateNumShow() {
        ClothDesign modle = mDesignMgr.ClothDesignGet(mCurrIcon.id);

        stuMaterail[] mStuMaterial = modle.StuMaterail;

        for (int i = 0; i < 6; i++)
        {
            int materiaId = mStuMaterial[i].Id;

            Materia mMateria = Singleton<MateriaStream>.Instance.GetMateria(materiaId) as Materia;

            if (mMateria != null)
            {
                //扣除素材
                mMateria.HoldNum -= mStuMaterial[i].Num;

                Singleton<EventDispatch>.Instance.TriggerEvent<int, Materia, int>("CreatMateril", i, mMateria, mStuMaterial[i].Num);
            }
        }

        //金币数量根新
        UserPlayer.Instance.Coin -= modle.Gold;

        //刷新数量
        mCreatDesignHave.UpDateHaveClothNum(mCurrIcon.Num.ToString());
    }


    /// <summary>
    /// Spawns the prompt prefab under this object's parent and removes it 1.5 s later through
    /// PromptInfomation.
    /// </summary>
    private void ShowPrompt(string content)
    {
        GameObject game = HttpInitCreat.InitHttpInitCreat(HttpInitCreat.prefabPrompt, transform.parent, Vector3.zero, 0);

        game.GetComponentInChildren<Text>().text = content;
        StartCoroutine(PromptInfomation(game));
    }

    /// <summary>
    /// Besides removing the prompt, this hides the overlay that HttpCreatSend showed before its
    /// check failed.
    /// </summary>
    IEnumerator PromptInfomation(GameObject game)
    {
        yield return new WaitForSeconds(1.5f);

        Destroy(game);

        mCreatChangeMgr.GameFore.SetActive(false);
    }
}
