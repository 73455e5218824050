/*
 * Runs the screen on which a chosen cloth is turned into another cloth, either by recoloring or by
 * swapping a part. CreatLogic.CreatType, read in Awake, decides which IPartColorMgr singleton,
 * sprites and switch target are used. Picking an icon (H_CreatIconSel) sets the source cloth in
 * mClothColor, publishes its costs and nature stars, and fills four team slots. Picking a target
 * ("MakeDesignSel") replaces mClothId with the target and publishes its costs and its up/down
 * comparison against the source. HttpCreatSend checks materials and coin and sends a JSON request,
 * and on a reply HttpCreatReveire updates local counts, materials and coin. All contact with the
 * rest of the UI goes through EventDispatch events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Game.Sockets;
using Game.Tool;
using Game.ModleMate;
using Game.Award;

public class CreatClothColor : MonoBehaviour, IHttpCreat{

    private CreatChangeMgr mCreatChangeMgr;
    private CreatIconMgr mCreatIconMgr;
    private MateriaStream mMateriaStream;
    /// <summary>
    /// Assigned in Awake from the mode; every later lookup of recipes and teams goes through it.
    /// </summary>
    private IPartColorMgr mClothColorMgr;
    /// <summary>
    /// The source cloth's entry, set only by SelIconModle; SelIItemMake and HttpCreatSend rely on
    /// it having been set first.
    /// </summary>
    private ClothColor mClothColor;
    private Image mTitleImg;//标题图
    /// <summary>
    /// Holds the icon id after SelIconModle and the target id after SelIItemMake; 0 means nothing
    /// is selected, and HttpCreatSend refuses to send in that case.
    /// </summary>
    private int mClothId;
    /// <summary>
    /// Not null while a prompt is on screen, which blocks further prompts.
    /// </summary>
    private GameObject promptGame;

    /// <summary>
    /// Expects child 2 to be the title Image and child 3 to be the switch Button, with child 0 of
    /// that button as its Image.
    /// </summary>
    void Awake()
    {
        mTitleImg = transform.GetChild(2).GetComponent<Image>();
        mCreatIconMgr = GetComponentInChildren<CreatIconMgr>();
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatColor)
        {//上色
            mClothColorMgr = Singleton<ClothColorMgr<ColorMgr>>.Instance;
            transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite
                ("UI/UICreat/4_qiehuan_2");
            // The listener is a lambda, which cannot be removed on its own, so OnDestroy clears
            // every listener on the button instead.
            transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() => { OnClickChange(eCreatType.CreatPart); } );
            mCreatIconMgr.ClothMenuName("13_xuanzeyifu_16", ClothColorIcon(), 0);
            mTitleImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_dinglan_3");
        }
        else if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatPart)
        {//更换部位
            mClothColorMgr = Singleton<ClothColorMgr<PartMgr>>.Instance;
            mTitleImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_dinglan_2");
            transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite
                ("UI/UICreat/4_qiehuan_3");
            transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() => { OnClickChange(eCreatType.CreatColor);});
            mCreatIconMgr.ClothMenuName("13_xuanzeyifu_1", ClothColorIcon(), 0);
        }
        mMateriaStream = Singleton<MateriaStream>.Instance;
        Singleton<EventDispatch>.Instance.AddEvent<IconModle>(HandlerID.H_CreatIconSel, SelIconModle);
        Singleton<EventDispatch>.Instance.AddEvent<int, int>("MakeDesignSel", SelIItemMake);
        // StartCoroutine runs InitAwake up to its first yield straight away, so mCreatChangeMgr is
        // already set when Awake returns.
        StartCoroutine(InitAwake());
    }

    void HttpCallBack()
    {
        mCreatChangeMgr.GameFore.SetActive(false);
    }

    void OnDestroy()
    {
        transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
        Singleton<EventDispatch>.Instance.RemoveEvent<IconModle>(HandlerID.H_CreatIconSel, SelIconModle);
        Singleton<EventDispatch>.Instance.RemoveEvent<int, int>("MakeDesignSel", SelIItemMake);
    }

    /// <summary>
    /// CreatType is set before the scene reloads, so that the Awake of the new instance takes the
    /// other branch.
    /// </summary>
    void OnClickChange(eCreatType eCreat)
    {
        GameStartLogic.Instance.LoadScence("GameEnchant");
        Singleton<CreatLogic>.Instance.CreatType = eCreat;
        SceneManager.LoadScene("GameEnchant");
    }

    /// <summary>
    /// idTh 0 turns the create button off and any other value turns it on; mClothId then becomes
    /// the target, while mClothColor still describes the source.
    /// </summary>
    void SelIItemMake(int idTh, int clothid)
    {
        if (idTh == 0)
        {
            mCreatChangeMgr.GameCreat.interactable = false;
        }
        else
        {
            mCreatChangeMgr.GameCreat.interactable = true;
        }
        mClothId = clothid;

        int id = mClothColor.ClothID;
        ClothModle mCloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mClothId);
        ClothModle mCloth2 = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(id);
        // Shows the target's recipe and cost.
        CostClothMateria(mClothId, mCloth);
        eNatureValue eNatureV = eNatureValue.eNatureNone;
        // Each of the five sorted natures is compared with the same nature on the source item: a
        // higher star count wins, and on equal stars the score breaks the tie. If star and score
        // are both equal, the value is eNatureNone, because eNatureV is reset for each nature.
        for (int i = 0; i < 5; ++i)
        {
            eNatureV = eNatureValue.eNatureNone;
            Nature mNature = mCloth.GetNatureSort(i);

            int star = mCloth2.GetNatureStar(mNature.EnumNature);
            if (mNature.Star > star)
            {
                eNatureV = eNatureValue.eNatureUp;
            }
            else if (mNature.Star < star)
            {
                eNatureV = eNatureValue.eNatureDown;
            }
            else if (mNature.Star == star)
            {
                if (mNature.Score > mCloth2.CCDnature[mNature.EnumNature])
                {
                    eNatureV = eNatureValue.eNatureUp;
                }
                else if (mNature.Score < mCloth2.CCDnature[mNature.EnumNature])
                {
                    eNatureV = eNatureValue.eNatureDown;
                }
            }
            // The event carries the slot index, the nature name from NpcAttribute1Tool, the
            // target's star count and the comparison result.
            Singleton<EventDispatch>.Instance.TriggerEvent("ClothStar", i, mNature.EnumNature.NpcAttribute1Tool(),
                mNature.Star, eNatureV);
        }
    }

    /// <summary>
    /// Resets team slot index with the cloth's colour name, the owned count (0 when there is no
    /// ClothModle) and the id.
    /// </summary>
    void CreatClothTeamItem(int index, int clothId)
    {
        ClothColor mClothColor = mClothColorMgr.ClothColorIdGet(clothId);
        ClothModle mCloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(clothId);
        Singleton<EventDispatch>.Instance.TriggerEvent<int, string, int, int>("MakeDesignReset", index,
            mClothColor.Name, mCloth == null ? 0:mCloth.Num, clothId);
    }

    /// <summary>
    /// Fills four slots from the source's team. A member equal to mClothId is swapped into slot 0.
    /// For example, with team [10, 11, 12] and mClothId 11: slot 0 gets 10; at i=1 slot 0 is sent
    /// again with 11 and slot 1 gets 10; slot 2 gets 12; and slot 3, past the end of the list, is
    /// sent empty.
    /// </summary>
    void CreatClothTeam()
    {
        mCreatChangeMgr.GameCreat.interactable = false;
        // idTeam[0] is read with no count check, so the team needs at least one id.
        CreatGlod creatGlod = mClothColorMgr.CreatGlodIdGet(mClothColor.Team);
        List<int> idTeam = creatGlod.LisClothId;
        CreatClothTeamItem(0, idTeam[0]);
        for (int i = 1; i < 4; ++i)
        {
            if (i < idTeam.Count)
            {
                if (idTeam[i] != mClothId)
                {
                    CreatClothTeamItem(i, idTeam[i]);
                }
                else
                {
                    CreatClothTeamItem(0, idTeam[i]);
                    CreatClothTeamItem(i, idTeam[0]);
                }
            }
            else
            {
                Singleton<EventDispatch>.Instance.TriggerEvent<int, string, int, int>
                    ("MakeDesignReset", i, string.Empty, 0, 0);
            }
        }
    }


    /// <summary>
    /// Selecting an icon makes it both the source and mClothId, so CreatClothTeam keeps it in slot
    /// 0 and the natures are shown with no comparison.
    /// </summary>
    void SelIconModle(IconModle mIcon)
    {
        mClothId = mIcon.id;
        ClothModle mCloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mClothId);
        mClothColor = mClothColorMgr.ClothColorIdGet(mClothId);
        CostClothMateria(mClothId, mCloth);
        for (int i = 0; i < 5; ++i)
        {
            Nature mNature = mCloth.GetNatureSort(i);
            Singleton<EventDispatch>.Instance.TriggerEvent<int, string, int, eNatureValue>("ClothStar", i, mNature.EnumNature.NpcAttribute1Tool(),
                mNature.Star, eNatureValue.eNatureNone);
        }
        CreatClothTeam();
    }

    /// <summary>
    /// Publishes six material slots, the cloth model with its CCDname, and the gold cost, all taken
    /// from the recipe for clothId.
    /// </summary>
    void CostClothMateria(int clothId, ClothModle model)
    {
        // This local hides the field of the same name; the field is left unchanged.
        ClothColor mClothColor = mClothColorMgr.ClothColorIdGet(clothId);//获取涂装信息
        string color = model.CCDname;

        stuMaterail[] mMaterail = mClothColor.StuMaterail;
        for (int i = 0; i < 6; ++i)
        {
            Materia mMateria = mMateriaStream.GetMateria(mMaterail[i].Id);
            Singleton<EventDispatch>.Instance.TriggerEvent<int, Materia, int>("CreatMateril", i, mMateria, mMaterail[i].Num);
        }
        Singleton<EventDispatch>.Instance.TriggerEvent("CreatCloth", model, color, false);
        Singleton<EventDispatch>.Instance.TriggerEvent("CreatCostMoney", eCostType.CostGold, mClothColor.Gold);
    }
        
    /// <summary>
    /// Puts every cloth the manager can transform into menu tabs by icon kindId, skipping ids that
    /// have no icon. Most kinds get their own tab, but kindId 31 shares tab 5 with kindId 6, and
    /// any unlisted kindId goes to tab 8.
    /// </summary>
    Dictionary<int, List<IconModle>> ClothColorIcon()
    {
        Dictionary<int, List<IconModle>> mDicIconModle = new Dictionary<int, List<IconModle>>();
        IconModleMgr mIconModleMgr = IconModleMgr.Intante;
        IconModle mIcon = null;

        List<int> mList = mClothColorMgr.ClothColorAllIdGet();
        int mCount = mList.Count;
        for (int i = 0; i < mCount; ++i)
        {
            mIcon = mIconModleMgr.FindIconId(mList[i]);
            if (mIcon != null)
            {//展示全部可以上色的衣服
                switch (mIcon.kindId)
                {
                    case 1://上衣
                        DicIconModle(mDicIconModle, mIcon, 1);
                        break;
                    case 3://裤子
                        DicIconModle(mDicIconModle, mIcon, 2);
                        break;
                    case 4://手
                        DicIconModle(mDicIconModle, mIcon, 3);
                        break;
                    case 5://鞋子
                        DicIconModle(mDicIconModle, mIcon, 4);
                        break;
                    case 6://头饰
                        DicIconModle(mDicIconModle, mIcon, 5);
                        break;
                    case 7://状态
                        DicIconModle(mDicIconModle, mIcon, 6);
                        break;
                    case 8://特殊
                        DicIconModle(mDicIconModle, mIcon, 7);
                        break;

                    case 31://状态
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
    /// Creates the list for a tab the first time that tab is used, then appends the icon.
    /// </summary>
    void DicIconModle(Dictionary<int, List<IconModle>> mDicIconModle, IconModle mIconModle, int type)
    {
        List<IconModle> mList = null;
        if (!mDicIconModle.TryGetValue(type, out mList))
        {
            mList = new List<IconModle>();
            mDicIconModle.Add(type, mList);
        }
        mList.Add(mIconModle);
    }

    /// <summary>
    /// The steps before the first yield run inside Awake. The two prefabs are placed under
    /// TransParent with a HttpLoop.waitFDS wait before each one, and the overlay is then hidden.
    /// </summary>
    IEnumerator InitAwake()
    {
        mCreatChangeMgr = GetComponent<CreatChangeMgr>();
        // HttpCallBack is given to NetMateria so that the overlay is hidden when its check
        // finishes.
        gameObject.AddComponent<NetMateria>().MsgSendCheak(HttpCallBack);
        Transform mParent = mCreatChangeMgr.TransParent;

        SoundMusic.Get(eSoundMusic.BackMusic).Play(string.Empty);
        yield return HttpLoop.waitFDS;
        HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatClothMakeDisign", mParent, new Vector3(0, -640));
        yield return HttpLoop.waitFDS;
        HttpInitCreat.InitHttpInitCreat("Prefab/Creat/ShowClothStar", mParent, new Vector3(0, 720));
        mCreatChangeMgr.GameFore.SetActive(false);
    }

    public void HttpCreatSend()
	{
        // The overlay goes up first; each early return below goes through ShowPrompt, whose
        // coroutine takes it down again after 1.5 seconds.
        mCreatChangeMgr.GameFore.SetActive(true);
        if (mClothId == 0)
        {
            ShowPrompt(Singleton<Language>.Instance.Get("20149"));
            return;
        }

        //检查消耗
        ClothColor costColor = mClothColorMgr.ClothColorIdGet(mClothId);
        stuMaterail[] mArrstu = costColor.StuMaterail;
        // Only slots with a nonzero item id are checked against what the player holds.
        for (int i = 0; i < 6; ++i)
        {
            int id = mArrstu[i].Id;
            if (id != 0)
            {
                if (UserPlayer.Instance.IsMateriaNum(id, mArrstu[i].Num) == false)
                {
                    ShowPrompt(Singleton<Language>.Instance.Get("20147"));
                    return;
                }
            }
        }

        if (costColor.Gold > UserPlayer.Instance.Coin)
        {
            ShowPrompt(Singleton<Language>.Instance.Get("20148"));
            return;
        }

        // Adds a HttpCheckClient when no static instance exists; the second check adds one more
        // component if the instance is still null afterwards.
        if (HttpCheckClient.Intance == null)
        {
            gameObject.AddComponent<HttpCheckClient>();
            HttpCheckClient.Intance.SetParent(transform);
        }
        HttpCheckClient mHttp = HttpCheckClient.Intance;
        if (mHttp == null)
        {
            mHttp = gameObject.AddComponent<HttpCheckClient>();
        }
        // Source cloth id first, then target id.
        CreatStyleMode mCreatStyleMode = new CreatStyleMode(mClothColor.ClothID, mClothId);
        mHttp.delNetGoodsList = HttpCreatReveire;
        string str = JsonUtility.ToJson(mCreatStyleMode);
        // Message id, name and button sound depend on the mode.
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatColor)
        {
            mHttp.SendMessage(str, (int)MessageID.ChangeColor, "transform_color", null);
            PlaySounds.Instance.PlayBtnSounds(9);
        }
        else if(Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatPart)
        {
            mHttp.SendMessage(str, (int)MessageID.ChangeStyle, "transform_style", null);
            PlaySounds.Instance.PlayBtnSounds(8);
        }
    }

	/// <summary>
	/// Takes the overlay down, then stops with no local change if RivalPvp returns null. Otherwise
	/// it adds one to the target's count and removes one from the source's, shows the loot prefab,
	/// publishes both counts, deducts the materials and gold, and republishes the target's costs.
	/// </summary>
	void HttpCreatReveire(string content)
	{
        mCreatChangeMgr.GameFore.SetActive(false);
        SimpleJSON.JSONNode mNode = HttpJsonParse.RivalPvp(content, HttpCheckClient.Intance);
        if (mNode == null)
        {
            return;
        }
        ClothModle mCloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mClothId);
        ClothModle mCloth2 = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mClothColor.ClothID);
        UserPlayer.Instance.listClothesUpdata(mClothId, mCloth.Num + 1, false, false, false);
        //创建的目标是颜色的话就返回id，不是颜色的话就会-1,但是不会影响逻辑
        UserPlayer.Instance.listClothesUpdata(mClothColor.ClothID, mCloth2.Num - 1, false, false, false);
        string prefabLoots = "Prefab/Award/Loots_Cloth";
        GameObject pref_loots = HttpInitCreat.InitHttpInitCreat(prefabLoots, mCreatChangeMgr.TransParent, Vector3.zero);
        TaskClothReward job_loots = pref_loots.GetComponent<TaskClothReward>();
        string userId = mClothId.ToString();
        Debug.Log(userId);
        job_loots.Cloth_Loots(userId, 1, false, false, null, false);
        Singleton<EventDispatch>.Instance.TriggerEvent<int, int>("MakeDesignNum", mCloth.CCDid, mCloth.Num);
        Singleton<EventDispatch>.Instance.TriggerEvent<int, int>("MakeDesignNum", mCloth2.CCDid, mCloth2.Num);


        ClothColor costColor = mClothColorMgr.ClothColorIdGet(mClothId);//获取涂装信息
        stuMaterail[] mMaterail = costColor.StuMaterail;
        for (int i = 0; i < 6; ++i)
        {
            Materia mMateria = mMateriaStream.GetMateria(mMaterail[i].Id);
            // Slots with no Materia entry, such as an item id of 0, are skipped.
            if (mMateria != null)
            {
                mMateria.HoldNum -= mMaterail[i].Num;
            }
        }
        UserPlayer.Instance.Coin -= costColor.Gold;

        CostClothMateria(mClothId, mCloth);
	}

    /// <summary>
    /// While a prompt is visible, further messages are dropped rather than queued.
    /// </summary>
    void ShowPrompt(string content)
    {
        if (promptGame != null)
        {
            return;
        }
        promptGame = HttpInitCreat.InitHttpInitCreat(HttpInitCreat.prefabPrompt, transform.parent, Vector3.zero);
        promptGame.GetComponentInChildren<Text>().text = content;
        StartCoroutine(PromptInfomation(promptGame));
    }

    /// <summary>
    /// After the prompt is destroyed, Unity's overloaded == makes promptGame compare equal to null,
    /// so the next ShowPrompt can run.
    /// </summary>
    IEnumerator PromptInfomation(GameObject game)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(game);
        mCreatChangeMgr.GameFore.SetActive(false);
    }
}

/// <summary>
/// Header names that map CSV columns to fields: const strings for the colour and transform tables,
/// and static readonly strings for the blueprint table.
/// </summary>
public class CreatReadHelp
{
    public const string id = "cloth_id";
    public const string cname = "cloth_name";
    public const string coin = "coin";
    //先换色然后更换星
    public const string rname = "color_name";
    public const string ritem1 = "color_item1";
    public const string rnum1 = "color_item1_num";
    public const string ritem2 = "color_item2";
    public const string rnum2 = "color_item2_num";
    public const string ritem3 = "color_item3";
    public const string rnum3 = "color_item3_num";
    public const string ritem4 = "color_item4";
    public const string rnum4 = "color_item4_num";
    public const string ritem5 = "color_item5";
    public const string rnum5 = "color_item5_num";
    public const string ritem6 = "color_item6";
    public const string rnum6 = "color_item6_num";
    public const string team = "color_team";//涂装套装

    //替换服装
    public const string tname = "transform_name";
    public const string titem1 = "transform_item1";
    public const string tnum1 = "transform_item1_num";
    public const string titem2 = "transform_item2";
    public const string tnum2 = "transform_item2_num";
    public const string titem3 = "transform_item3";
    public const string tnum3 = "transform_item3_num";
    public const string titem4 = "transform_item4";
    public const string tnum4 = "transform_item4_num";
    public const string titem5 = "transform_item5";
    public const string tnum5 = "transform_item5_num";
    public const string titem6 = "transform_item6";
    public const string tnum6 = "transform_item6_num";
    public const string tteam = "transform_team";//涂装套装


    //蓝图
    public static readonly string blueId = "blueprint_id";
    public static readonly string blueName = "blueprint_name";
    /// <summary>
    /// Same header text as id, so both tables read their cloth id from a column named cloth_id.
    /// </summary>
    public static readonly string blueClot = "cloth_id";
    public static readonly string blueItem1 = "blueprint_item1";
    public static readonly string blueNum1 = "blueprint_item1_num";
    public static readonly string blueItem2 = "blueprint_item2";
    public static readonly string blueNum2 = "blueprint_item2_num";
    public static readonly string blueItem3 = "blueprint_item3";
    public static readonly string blueNum3 = "blueprint_item3_num";
    public static readonly string blueItem4 = "blueprint_item4";
    public static readonly string blueNum4 = "blueprint_item4_num";
    public static readonly string blueItem5 = "blueprint_item5";
    public static readonly string blueNum5 = "blueprint_item5_num";
    public static readonly string blueItem6 = "blueprint_item6";
    public static readonly string blueNum6 = "blueprint_item6_num";
}
