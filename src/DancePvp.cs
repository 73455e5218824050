/*
 * Dresses a character model from a clothing list and, for most scene codes, then builds a separate
 * clothing-effect object. nAddrSence is the shared switch: it picks the sort order, which default
 * top and bottom to add, which callback follows the dressing coroutine, and where the body and
 * effects are placed. The usual path runs EnemyCloth, then SetSuitShow, then the inherited
 * UpdataSuitShow coroutine, then EftInit, then the EffectInit coroutine, and ends with the aEftEnd
 * callback. Awake only starts this on its own when the serialized scene code is 1; every other
 * caller must call EnemyCloth.
 */
using UnityEngine;
using Game.Tool;
using Game.ModleMate;
using Game.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// 舞会_PVP模型
/// </summary>
public class DancePvp :SuitShow 
{
    /// <summary>
    /// 判定是否有shirt衣服是否有trousers裤子
    /// </summary>
    bool isShirt, isTrousers;
    /// <summary>
    /// 穿衣服特效基础
    /// </summary>
    private List<ClothModle> listCloth;
    /// <summary>
    /// 穿衣服完毕回调
    /// </summary>
    private System.Action<GameObject> aEftEnd;
    /// <summary>
    /// 直接穿衣服回调穿完销毁对象
    /// </summary>
    private System.Action aClothEnd;
    /// <summary>
    /// OJ自己身体用来保存身体
    /// </summary>
    private Transform mEnemyPlayer;
    /// <summary>
    /// 判定设置0:battle,1大厅,2.search,3.bake,4.SearchSingle,
    /// 10:GirlsRoomInitial男生进入查看girl穿戴,
    /// 11:select girl new room window select girl
    /// 12:select girl create,join
    /// 13:boys dance rank
    /// 14：服装管理
    /// </summary>
    [SerializeField]
    private int nAddrSence;
    /// <summary>
    /// 穿衣特效列表
    /// </summary>
    private List<ClothModle> eftlistcloth;
    /// <summary>
    /// 模型大小
    /// </summary>
    private float mSize = 1f;
    /// <summary>
    /// 设置eftlistcloth
    /// </summary>
    public void SetEftlistcloth(List<ClothModle> eft)
    {
        // Only read in EffectInit, and only when the scene code is 10; there it replaces ArraySuit
        // as the source of effects.
        this.eftlistcloth = eft;
    }
    /// <summary>
    /// 模型播放地址
    /// </summary>
    public int NAddrScene
    {
        // Set this before Awake runs, or before calling SetSuitShow directly, because nearly every
        // branch below reads the code.
        set
        {
            this.nAddrSence = value;
        }
        get
        {
            return this.nAddrSence;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
	{
        PlayerEnemyCloth();	
	}
    /// <summary>
    /// 设置自身衣服
    /// </summary>
    public void PlayerEnemyCloth()
    {
        // The hall scene (1) dresses the model with the local player's own outfit, with no
        // callbacks and size 1.
        if (nAddrSence == 1)
        {
            //设置小窗口地址
            EnemyCloth(UserPlayer.Instance.ClothFreeChangeList);
        }
    }
    /// <summary>
    /// 设置其他玩家
    /// </summary>
    public void EnemyCloth(List<ClothModle> lCloth = null,  System.Action<GameObject> eftEnd = null,float size = 1f, int AddrSence = 0, System.Action clothEnd = null)
    {
        // mSize is used later by EffectInit as the scale of every clothing effect.
        this.mSize = size;
        // An AddrSence of 0 keeps the code already stored, so callers that pass no code leave the
        // serialized value in place.
        if(AddrSence != 0)
        {
            this.nAddrSence = AddrSence;
        }
        // Inside the "GameFriend" scene the code is forced to 2, even over a value passed in.
        if(SceneManager.GetActiveScene().name == "GameFriend")
        {
            nAddrSence = 2;
        }
        // Stored before SetSuitShow runs, because scene 14 hands aClothEnd to the dressing
        // coroutine.
        this.aClothEnd = clothEnd;
        if (lCloth != null)
        {
            // Re-runs the base setup so that boby and the part lists exist before the order is
            // changed.
            base.Awake();
            // Scenes 0, 2, 3 and all codes of 10 or more use order 50. Codes 4 to 9 match neither
            // branch and keep the order set by the base class.
            if (nAddrSence == 0 || nAddrSence == 2 || nAddrSence == 3 || nAddrSence >= 10)
            {
                boby.pv.order = 50;
                boby.pv.SetOrder();
                this.nPartModleCell = 0;
                this.nPartModleMasterCell = 40;
            }
            else if (nAddrSence == 1)
            {
                // The hall draws the body at negative orders (-550, parts -600 to -560).
                boby.pv.order = -550;
                boby.pv.SetOrder();
                this.nPartModleCell = -600;
                this.nPartModleMasterCell = -560;
            }
            //设置衣服
            this.listCloth = lCloth;
            SetSuitShow();
        }
        else
        {
            // With no list, only the effect object is rebuilt. It uses the ArraySuit from the last
            // dressing, or eftlistcloth for scene 10.
            EftInit();
        }
        //穿衣完毕后回调函数
        this.aEftEnd = eftEnd;        
    }

    /// <summary>
    /// 穿衣服
    /// </summary>
    public override void SetSuitShow()
    {
        // Only scenes 2 and 10 or more reset the flags. In other scenes the flags carry over from
        // the previous dressing, because they are fields.
        if (nAddrSence == 2 || nAddrSence >= 10)
        {
            isShirt = false;
            isTrousers = false;
        }
        int nLen = listSuitPartModle.Count;
        // Hides every part model before the new outfit is applied.
        try
        {
            for (int i = 0; i < nLen; i++)
            {
                listSuitPartModle[i].gameObject.SetActive(false);
            }
        }
        catch
        {
            // If a destroyed part makes the loop throw, the list is rebuilt from the entries that
            // still exist. Unity compares destroyed objects equal to null.
            List<BodyItem> lTempBI = new List<BodyItem>();
            for (int i = 0; i < nLen; i++)
            {
                if(listSuitPartModle[i] != null)
                {
                    listSuitPartModle[i].gameObject.SetActive(false);
                    lTempBI.Add(listSuitPartModle[i]);
                }
            }
            listSuitPartModle = lTempBI;
        }
          
        nLen = listCloth.Count;
        for (int i = 0; i < nLen; i++)
        { //衣服类型 1其他2头饰3上衣4裙子,5上衣6裤子,7表情,8头套,9符号,11美甲,21背部装饰,22左手装饰,
          //23右手装饰,
          //31下装,32上衣,33上装（去掉上衣）,34无袖上衣（可以只需要裤子）,35连体装（去掉上，下装）,特效服装类型
           int nCloth = listCloth[i].CCDType;
            //上装去掉上衣
            if (nCloth == 3 || nCloth == 34)
            {
                isShirt = true;
                isTrousers = true;
            }
            if (!isTrousers)
            {
                if (nCloth == 6 || nCloth == 31 || nCloth == 33)
                {
                    isTrousers = true;
                }
            }
            if (!isShirt)
            {
                if (nCloth == 5 || nCloth == 32)
                {
                    isShirt = true;
                }
            }
            // The scan stops once both are covered.
            if (isShirt && isTrousers)
                break;
        }
        if (!isShirt)
        {
            // Scenes 1, 2, 3 and codes of 10 or more get the default top by ID. Scene 0 and codes
            // 4 to 9 get it through FindResetCCSV(32).
            if (nAddrSence == 1 || nAddrSence == 2 || nAddrSence == 3 || nAddrSence >= 10)
            {
                //当前没有衣服为默认衣服
                Debug.Log("默认衣服");
                listCloth.Add(Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(ClothModle.ID_2));
            }
            else
            {
                listCloth.Add(Singleton<ClothModleMgr>.Instance.FindResetCCSV(32));
            }
        }
            
        if (!isTrousers)
        {
            // The same rule applies to the bottom: ClothModle.ID_3, or FindResetCCSV(33).
            if (nAddrSence == 1 || nAddrSence == 2 || nAddrSence == 3 || nAddrSence >= 10)
            {
                //当前没有衣服为默认衣服
                Debug.Log("默认裤子");
                listCloth.Add(Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(ClothModle.ID_3));
            }
            else
            {
                listCloth.Add(Singleton<ClothModleMgr>.Instance.FindResetCCSV(33));
            }
        }
        // ArraySuit is a snapshot that includes the added defaults. The base coroutine and
        // EffectInit both read it.
        ArraySuit = new ClothModle[listCloth.Count];
        listCloth.CopyTo(ArraySuit, 0);
        // Stops a dressing coroutine that is still running, so two of them never apply clothes to
        // the same model at once.
        if (suitRoutine != null)
        {
            StopCoroutine(suitRoutine);
        }
        if (nAddrSence == 0)
        {
            suitRoutine = StartCoroutine(UpdataSuitShow(EftInit));
        }
        else if (nAddrSence == 1)
        {
            suitRoutine = StartCoroutine(UpdataSuitShow(null));
        }
        else if(nAddrSence == 14)
        {
            suitRoutine = StartCoroutine(UpdataSuitShow(aClothEnd));
        }
        else if (nAddrSence == 2 || nAddrSence == 3 || nAddrSence >= 10)
        {
            suitRoutine = StartCoroutine(UpdataSuitShow(EftInit));
        }
    }

    /// <summary>
    /// 初始化穿衣特效
    /// </summary>
    private void EftInit()
    {
        // Each scene code has a fixed screen position. Scene 3 keeps its position, and any code
        // without a case (0, 1, 4 to 9, 14) is turned 180° around Y and set to (0, -30, 0).
        RectTransform rT = this.gameObject.GetComponent<RectTransform>();
        switch (nAddrSence)
        {
            case 10://GirlsRoomInitial
                rT.anchoredPosition3D = new Vector3(-500, 101, 0);
                break;
            case 3://SearchSingle
                break;
            case 2://SearchSingle
                rT.anchoredPosition3D = new Vector3(-337, 174, 0);
                break;
            case 11:
                rT.anchoredPosition3D = new Vector3(-2000, 120, 0);
                break;
            case 12:
                rT.anchoredPosition3D = new Vector3(-2000, 120, 0);
                break;
            case 13:
                rT.anchoredPosition3D = new Vector3(3080, 120, 0);
                break;
            default:
                this.transform.localEulerAngles = new Vector3(0, 180, 0);
                rT.anchoredPosition3D = new Vector3(0, -30, 0);
                break;
        }
        // Sends the scene code so that listeners can hide their own body for this scene.
        Singleton<EventDispatch>.Instance.TriggerEvent<int>("activeFlaseBoby", nAddrSence);
        GameObject go = new GameObject("EffectObj");
        mEnemyPlayer = go.transform;
        mEnemyPlayer.position = Vector3.zero;
        EffectCloth eftCloth = go.AddComponent<EffectCloth>();
        // Kept inactive while the effects are added. EffectInit switches it on once everything is
        // placed.
        go.SetActive(false);
        if (nAddrSence == 10)
        {
            // Only scene 10 parents the effect object under this model. In other scenes it stays
            // at the scene root.
            go.transform.SetParent(this.transform);
        }
        Debug.Log(" StartCoroutine(EffectInit(eftCloth, mEnemyPlayer))");
        StartCoroutine(EffectInit(eftCloth,mEnemyPlayer));
    }
    /// <summary>
    /// 穿衣服特效设定
    /// </summary>
    /// <param name="eftCloth">传话衣服特性</param>
    /// <param name="trans">人物Transform</param>
    /// <returns></returns>
    private IEnumerator EffectInit(EffectCloth eftCloth, Transform trans)
    {
        if(NAddrScene == 10)
        {
            // Scene 10 builds its effects from eftlistcloth, which SetEftlistcloth must have set
            // first, not from the dressed outfit.
            ArraySuit = new ClothModle[eftlistcloth.Count];
            Debug.Log(ArraySuit.Length);
            eftlistcloth.CopyTo(ArraySuit, 0);
        }
        int nLen = ArraySuit.Length;
        eftCloth.ECtrans = eftCloth.transform;
        if (nAddrSence == 2)
        {
            // Scene 2 always uses 0.9, whatever size was passed to EnemyCloth.
            mSize = 0.9f;
        }
        for (int i = 0; i < nLen; i++)
        {
            // Adds one effect per clothing piece and yields HttpLoop.waitFDS after each, so the
            // effects are spread over several frames.
            eftCloth.AddClothEffect(ArraySuit[i].CCDid, mSize, true);
            yield return HttpLoop.waitFDS;
        }
        switch (nAddrSence)
        {
            case 2:
                eftCloth.gameObject.transform.position = new Vector3(0.735f, 0.568f, 315);

                break;
            case 3:
                // Places the object at (-0.592, 0.374, 90) and then sets each child's local z to
                // 0.
                eftCloth.gameObject.transform.position = new Vector3(-592 * 0.001f, 374 * 0.001f, 90);
                int nChildCount1 = eftCloth.transform.childCount;
                for (int i = 0; i < nChildCount1; i++)
                {
                    Vector3 v3 = eftCloth.transform.GetChild(i).localPosition;
                    v3.z = 0;
                    eftCloth.transform.GetChild(i).localPosition = v3;
                }
                break;
            case 0:
                // Scenes 0 and 10 turn the body and push its children to z 285 through BodyRatote.
                // Scene 10 then moves the body to z -600.
                BodyRatote(trans, new Vector3(0.91f, -0.42f, 0));
                break;
            case 10:
                BodyRatote(trans,new Vector3(0.89f, -0.38f, 0));
                trans.position = new Vector3(0, 0, -600);
                trans.localRotation = new Quaternion(0, 0, 0, 0);
                break;
            default:
                trans.position = new Vector3(0.69f, 0.59f, 315);
                break;
        }
        eftCloth.gameObject.SetActive(true); 
        // The callback fires once with the effect object and is then cleared, so a later
        // EffectInit does not fire it again.
        if (aEftEnd != null)
        {
            this.aEftEnd(trans.gameObject);
            aEftEnd = null;
        }
    }
    /// <summary>
    /// 旋转身体
    /// </summary>
    private void BodyRatote(Transform trans,Vector3 vpos)
    {
        // Turns the object 180° and moves it to vpos in world space. Each direct child's local z
        // is set to 285; x and y are kept.
        trans.localEulerAngles = new Vector3(0, 180, 0);
        trans.position = vpos;
        int nChildCount = trans.childCount;
        for (int i = 0; i < nChildCount; i++)
        {
            Transform t = trans.GetChild(i);
            Vector3 v3 = t.localPosition;
            v3.z = 285;
            t.localPosition = v3;
        }
    }
    /// <summary>
    /// 由于身体特性画图遇问题反转身体部位排序特性
    /// </summary>
    private void Sort180(Transform trans)
    {
        // Returns early when trans is null or has no Canvas below it.
        if(trans == null)
        {
            return;
        }
        Canvas[] cs = trans.GetComponentsInChildren<Canvas>();
        if (cs == null | cs.Length <= 0)
        {
            return;
        }
        // Swap sort into ascending sortingOrder.
        int nLen = cs.Length;
        for (int i = 0; i < nLen; i++)
        {
            Canvas temp = cs[i];
            for (int j = i + 1; j < nLen; j++)
            {
                if (temp.sortingOrder > cs[j].sortingOrder)
                {
                    cs[i] = cs[j];
                    cs[j] = temp;
                    temp = cs[i];
                }
            }
        }
        // Each canvas's parent gets z = -0.1 × its rank. Example: orders [5, 2, 9] sort to [2, 5,
        // 9], giving parent z values of 0, -0.1 and -0.2.
        for (int i = 0; i < nLen; i++)
        {
            RectTransform rT = cs[i].transform.parent.GetComponent<RectTransform>();
            Vector3 v3 = rT.anchoredPosition3D;
            v3.z = -0.1f * i;
            rT.anchoredPosition3D = v3;
        }
    }
}
