/*
 * Runs the enchant screen. EnchantMode is the request body. EnchantMgr is a singleton that loads
 * ingot prices per cloth kind from EnchantPrice.csv on first access. CreatClothEnchant lists the
 * player's owned clothes, shows the selected item's price and posts cloth_enchant. HttpCreatSend
 * checks ingots, disables the button and routes the reply to HttpCreatRevier. On success that
 * handler deducts ingots, marks the icon enchanted, moves it to the end of its tab list and plays
 * an effect; on failure it re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Sockets;
using Game.ModleMate;
using SimpleJSON;
using Logic.Stars;
using Game.Tool;
using Logic.Party;

/// <summary>
/// 升级附魔所需数据模型
/// </summary>
[Serializable]//序列化升级附魔所需参数
public class EnchantMode : SerializeMode
{
    /// <summary>
    /// Serialized under this field name next to the common fields that Set fills.
    /// </summary>
    public int cloth_id;

    /// <summary>
    /// Set runs first so the base fields are filled for every request; then the cloth id is stored.
    /// </summary>
    public EnchantMode(int clothId)
    {
        Set();
        cloth_id = clothId;
    }
}
/// <summary>
/// 升级附魔服装类型价格模型
/// </summary>
public class EnchantMgr : Singleton<EnchantMgr>{

    private List<int> mDicEnchant; 

    /// <summary>
    /// Ingot price keyed by cloth kind; when several CSV rows share a kind, the first row is kept.
    /// </summary>
    private Dictionary<int, int> mDicEnchantCost;

    /// <summary>
    /// Runs once, on the first access to Singleton&lt;EnchantMgr&gt;.Instance, so the CSV is read a
    /// single time.
    /// </summary>
    public EnchantMgr()
    {
        mDicEnchant = new List<int>();
        mDicEnchantCost = new Dictionary<int, int>();
        ReadEnchantCost();
    }

    public List<int> DicEnchant 
    {
        get { return mDicEnchant; }
    }


    /// <summary>
    /// 读取附魔材料
    /// </summary>
    private void ReadEnchantCost()
    {
        // Rows 0 and 1 are headers, so data starts at row 2. Column 0 holds the kind, parsed by
        // FontTool.TypeParse. Column 4 holds the price; its last character is removed before
        // parsing, and a failed parse stores 0.
        string[] strLoggins = StreamTool.LoadStreamingText("EnchantPrice.csv");

        // With no file, or fewer than two lines, the table stays empty and every lookup returns
        // the fallback price.
        if (strLoggins == null || strLoggins.Length < 2)
        {
            return;
        }

        int costNum = 0;
        string costStr = string.Empty;

        for (int i = 2, count = strLoggins.Length; i < count; i++)
        {

            string[] rowChar = strLoggins[i].Split(',');

            if (rowChar == null || rowChar.Length <= 1)
            {
                continue;
            }
            int costType = FontTool.TypeParse(rowChar[0]);

            costStr = rowChar[4];

            costStr = costStr.Remove(costStr.Length - 1, 1);
            int.TryParse(costStr, out costNum);

            if (!mDicEnchantCost.ContainsKey(costType))
            {
                mDicEnchantCost.Add(costType, costNum);
            }
        }
    }

    /// <summary>
    /// Weapon2 is priced as Weapon. A kind with no row returns 999999, so the ingot check in
    /// HttpCreatSend compares the player's ingots against that amount.
    /// </summary>
    public int CostEnchantGet(int clothType)
    {
        int costNum = 0;

        if (clothType == (int)eCreatIconType.Weapon2)
        {
            clothType = (int)eCreatIconType.Weapon;
        }

        if (!mDicEnchantCost.TryGetValue(clothType, out costNum))
        {
            costNum = 999999;
        }

        return costNum;
    }





}

public class CreatClothEnchant : MonoBehaviour, IHttpCreat {


    /// <summary>
    /// 套装附魔
    /// </summary>
    private EnchantMgr mEnchantMgr;

    /// <summary>
    /// 选择图标
    /// </summary>
    private CreatIconMgr mCreatIconMgr;

    /// <summary>
    /// 上层界面
    /// </summary>
    private CreatChangeMgr mCreatChangeMgr;

    /// <summary>
    /// 标题
    /// </summary>
    private Image mTitleImg;

    /// <summary>
    /// 存放背景边框
    /// </summary>
    private Transform mParent;

    /// <summary>
    /// 当前选中的套装
    /// </summary>
    private IconModle mCurrIcon;
    /// <summary>
    /// Enchant button on child 1. It is disabled for already-enchanted selections and while a
    /// request is pending.
    /// </summary>
    private Button mCreatEnchant;

    private HttpCheckClient mHttpClient;

    /// <summary>
    /// 祝贺 效果
    /// </summary>
    private GameObject eEfftctPaly;

    //npc头像
    private Image mNpcPic;

    //npc对话框
    private Text mNpcDialog;

    /// <summary>
    /// Kept so HttpCreatRevier can reorder the same lists that were handed to CreatIconMgr.
    /// </summary>
    private Dictionary<int, List<IconModle>> mDicIconModle;


    /// <summary>
    /// Unlike the design screen, this builds the menu immediately from the player's owned list and
    /// shows an ingot cost of 0 until an item is selected.
    /// </summary>
    void Awake()
    {
        mEnchantMgr = Singleton<EnchantMgr>.Instance;

        mCreatIconMgr = GetComponentInChildren<CreatIconMgr>();
        mCreatEnchant = transform.GetChild(1).GetComponent<Button>();
        transform.GetChild(3).gameObject.SetActive(false);

        transform.GetChild(1).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UICreat/4_anniu_1");

        mTitleImg = transform.GetChild(2).GetComponent<Image>();

        mTitleImg.sprite = HttpInitCreat.LoadSprite("UI/UICreat/1_zi_1"); ;
        mTitleImg.SetNativeSize();

        mCreatIconMgr.ClothMenuName("13_xuanzeyifu_1", ClothColorIcon());

        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostIngot, 0);

        Singleton<EventDispatch>.Instance.AddEvent<IconModle>(Game.Tool.HandlerID.H_CreatIconSel, SelIconModle);

        StartCoroutine(InitAwake());
    }

    void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<IconModle>(Game.Tool.HandlerID.H_CreatIconSel, SelIconModle);

    }

    /// <summary>
    /// The button is enabled only for items not yet enchanted. The price is looked up by kind, with
    /// Weapon2 folded into Weapon, and sent as an ingot cost. The preview always receives true in
    /// the flag that the design screen fills from IsEnchant.
    /// </summary>
    private void SelIconModle(IconModle mIcon)
    {
        mCurrIcon = mIcon;

        if (mCurrIcon.IsEnchant)
        {
            mCreatEnchant.interactable = false;
        }
        else {
            mCreatEnchant.interactable = true;
        }


        int mIconType = mCurrIcon.kindId;
        if (mIconType == (int)eCreatIconType.Weapon2)
        {
            mIconType = (int)eCreatIconType.Weapon;
        }

        int costNum = mEnchantMgr.CostEnchantGet(mIconType);

        Singleton<EventDispatch>.Instance.TriggerEvent<eCostType, int>("CreatCostMoney", eCostType.CostIngot, costNum);


        ClothModle mClothModle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(mIcon.id);

        Singleton<EventDispatch>.Instance.TriggerEvent<ClothModle, string,bool>("CreatCloth", mClothModle, mClothModle.CCDname,true);
    }

    /// <summary>
    /// Uses the same kind-to-tab mapping as the design screen, but over UserPlayer.ClothPlayerList,
    /// and skips kinds 25–27 and 32–34. The result is both stored in mDicIconModle and returned.
    /// </summary>
    private Dictionary<int, List<IconModle>> ClothColorIcon()
    {
        mDicIconModle = new Dictionary<int, List<IconModle>>();
        IconModleMgr mIconRead = IconModleMgr.Intante;

        IconModle mIconModle = null;

        List<int> lisColorId = UserPlayer.Instance.ClothPlayerList;

        for (int i = 0, count = lisColorId.Count; i < count; i++)
        {
            mIconModle = mIconRead.FindIconId(lisColorId[i]);

            if (mIconModle != null)
            {
                int mIconType = mIconModle.kindId;

                // && binds tighter than ||, so this tests whether the kind is in 25..27 or in
                // 32..34.
                if (mIconType >= 25 && mIconType <= 27 || mIconType >= 32 && mIconType <= 34 )
                {
                    continue;
                }

                switch (mIconType)
                {
                    case 1:
                        DicIconModle(mDicIconModle, mIconModle, 1);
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
    /// Unenchanted items are inserted at the front and enchanted ones appended. Unenchanted items
    /// therefore come first, in reverse input order: inputs A (no), B (yes), C (no) give C, A, B.
    /// </summary>
    private void DicIconModle(Dictionary<int, List<IconModle>> mDicIconModle, IconModle mIconModle, int type)
    {
        List<IconModle> mListIcon = null;

        if (!mDicIconModle.TryGetValue(type, out mListIcon))
        {
            mListIcon = new List<IconModle>();

            mDicIconModle.Add(type, mListIcon);
        }

        mIconModle.clothWear = false;

        if (!mIconModle.IsEnchant)
        {
            mListIcon.Insert(0, mIconModle);
        }
        else {
            mListIcon.Add(mIconModle);
        }

    }



    /// <summary>
    /// Shows the first node of enchant dialog tree 1: its text, plus the left NPC picture, or the
    /// right one when the left is empty. A fixed sprite is used when loading returns null. It
    /// depends on mNpcPic and mNpcDialog, which InitAwake assigns.
    /// </summary>
    private void SetEnchantDialog()
    {
        DialogTreeModle mEnchantTree = LovePools.initPools().EnchantTree(1);

        if (mEnchantTree != null)
        {
            Trees mTree = mEnchantTree.trees_Dic[mEnchantTree.First_id];

            mNpcDialog.text = mTree.Word;

            string spr = mTree.Left_NPC_Stand;

            spr = string.IsNullOrEmpty(spr) ? mTree.Right_NPC_Stand : spr;

            Sprite mSprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(spr);

            if (mSprite == null)
            {
                mSprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic("special npc_2");
            }

            mNpcPic.sprite = mSprite;
        }
    }

    /// <summary>
    /// The lines before the first yield run synchronously inside StartCoroutine, so mCreatChangeMgr
    /// and mParent are set before Awake returns. The overlay is hidden after both prefabs are
    /// created.
    /// </summary>
    IEnumerator InitAwake() {

        mCreatChangeMgr = GetComponent<CreatChangeMgr>();
        mParent = mCreatChangeMgr.TransParent;

        SoundMusic.Get(eSoundMusic.BackMusic).Play(string.Empty);

        yield return HttpLoop.waitFDS;
        HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatEnchantEftOpen", mParent, new Vector3(0f, -700f, 0f), 0);

        yield return HttpLoop.waitFDS;
        GameObject games = HttpInitCreat.InitHttpInitCreat("Prefab/Creat/CreatEnchantDialog", mParent, new Vector3(0f, 826f, 0f), 0);

        mNpcPic = games.transform.GetChild(0).GetComponent<Image>();

        // Finds the dialog Text through a scene object named Instantiate and a fixed child path,
        // not through the games object spawned above.
        mNpcDialog = GameObject.Find("Instantiate").transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>();



        SetEnchantDialog();

        mCreatChangeMgr.GameFore.SetActive(false);
    }

    /// <summary>
    /// Same kind-to-tab mapping as ClothColorIcon; it finds the tab holding an item after
    /// enchanting, for example kind 31 maps to 5.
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
            case 8://武器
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
    /// A null result from HttpJsonParse.RivalPvp counts as failure: the button is re-enabled and
    /// nothing is deducted. Otherwise ingots are deducted locally at the same price that was
    /// checked before sending.
    /// </summary>
    private void HttpCreatRevier(string content)
    {
       Debug.Log(content);

        if (HttpJsonParse.RivalPvp(content, mHttpClient) == null) {
            mCreatEnchant.interactable = true;
            return;
        }

        UserPlayer.Instance.Ingot -= mEnchantMgr.CostEnchantGet(mCurrIcon.kindId);

        mCurrIcon.IsEnchant = true;

        int dicType = DicIconModleTypeGet(mCurrIcon.kindId);

        List<IconModle> mListIcon = null;


        if (mDicIconModle.TryGetValue(dicType, out mListIcon))
        {
           
            // Moves the enchanted item to the end of its tab, matching the order DicIconModle
            // builds. Because count stays fixed, the moved item is met again at the last index and
            // is re-appended in the same place.
            for (int i = 0, count = mListIcon.Count; i < count; i++)
            {
                if (mListIcon[i].id == mCurrIcon.id)
                {
                    mListIcon.Remove(mListIcon[i]);

                    mListIcon.Add(mCurrIcon);
                }
            }
        }

        // The effect is created once; later enchants restart it by toggling it inactive and then
        // active.
        if (eEfftctPaly == null)
        {
            eEfftctPaly = HttpInitCreat.InitHttpInitCreat("Effect/Eft_Par/Cloth/Eft_Cloth_Refresh_ShangZhuang_01", null, Vector3.zero);
            eEfftctPaly.transform.position = Vector3.zero;
        }
        else
        {
            eEfftctPaly.SetActive(false);
            eEfftctPaly.SetActive(true);
        }

        // Code 0 with a message shows the item's name followed by localized text 21002.
        HttpLoop.Instance.ErrorSmgPrompt(0, null,mCurrIcon.clothName + Singleton<Language>.Instance.Get("21002"));


        mCreatChangeMgr.GameFore.SetActive(false);
    }


    /// <summary>
    /// Refreshes the dialog and compares ingots against the item's price. With enough ingots it
    /// plays a 2-second UI effect, disables the button and sends cloth_enchant for the item id,
    /// with the reply routed to HttpCreatRevier. In the short branch, both paths show error 20012,
    /// and the overlay is hidden only when NetErrorInfomation(Clone) already exists.
    /// </summary>
    public void HttpCreatSend() {

        SetEnchantDialog();

        if (UserPlayer.Instance.Ingot < mEnchantMgr.CostEnchantGet(mCurrIcon.kindId))
        {
            if (GameObject.Find("NetErrorInfomation(Clone)") != null)
            {
                mCreatChangeMgr.GameFore.SetActive(false);
                HttpLoop.Instance.ErrorSmgPrompt(20012, null);
            }
            else
                HttpLoop.Instance.ErrorSmgPrompt(20012, null);

            return;
        }


        GameObject successInfo = GameObject.Instantiate(Resources.Load("Effect/Eft_Par/UI/Eft_UI_GetEffect_01") as GameObject);
        successInfo.transform.position = Vector3.zero;


        GameObject.Destroy(successInfo, 2f);
        mCreatEnchant.interactable = false;
         
        mHttpClient = HttpCheckClient.Intance;

        if (mHttpClient == null) {
           mHttpClient =  gameObject.AddComponent<HttpCheckClient>();
        }
        mHttpClient.delNetGoodsList = HttpCreatRevier;
    

        EnchantMode mEnchant = new EnchantMode(mCurrIcon.id);

        string strJson = JsonUtility.ToJson(mEnchant);

        Debug.Log(strJson);

        mHttpClient.SendMessage(strJson, (int)eMessageType.ClothesEnchant, "cloth_enchant");
    }

}
