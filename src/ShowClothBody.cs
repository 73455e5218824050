/*
 * Renders the preview of a created creature from a ClothModle. A "CreatCloth" event sets the name
 * label, rebuilds the effects and fills up to four layered Canvases. Slot 0 is always shown, and
 * slots 1 to 3 take the master part and two annex part materials, each with its own sorting order;
 * type 35 uses child 5 with two stand Images instead. Effects sit under one parent created on
 * first use: slot 0 holds the clothing effect and slot 1 the transform effect, which
 * "ChangeEffect" can show or hide. After each build the Canvas array is broadcast as "AmpleBody".
 */
using Game.ModleMate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔物展示
/// </summary>
public class ShowClothBody : MonoBehaviour
{
    /// <summary>
    /// 魔物名称
    /// </summary>
    Text mNameTex;
    /// <summary>
    /// 二级canvas
    /// </summary>
    protected Canvas[] mCanvas;
    protected GameObject[] mShowCloth;
    PartModleMgr mPartModleMgr;

    int nClothId;
    EffectFile mEffectFile;
    GameObject eEftParent;
    GameObject[] EftList;
    public Vector3 eftPos = new Vector3(0.6147817f, 0.2631164f, 0);

    // Use this for initialization
    void Awake()
    {
        Singleton<EventDispatch>.Instance.AddEvent<ClothModle, string,bool>("CreatCloth", ShowCloth);
        Singleton<EventDispatch>.Instance.AddEvent<bool>("ChangeEffect", ShowChangeEffect);
        mPartModleMgr = Singleton<PartModleMgr>.Instance;
        mEffectFile = Singleton<EffectFile>.Instance;
        EftList = new GameObject[2];
        // Inactive Canvases are included. The first four become the display slots, and OnEnable
        // assumes all four exist.
        mCanvas = gameObject.GetComponentsInChildren<Canvas>(true);
        mShowCloth = new GameObject[4];

        for (int i = 0; i < mCanvas.Length && i < 4; i++)
        {
            Debug.Log(i);
            mShowCloth[i] = mCanvas[i].gameObject;
        }
     

        mNameTex = gameObject.GetComponentInChildren<Text>();
        // In effect-creation mode the child 5 stand is hidden from the start.
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatEft)
            transform.GetChild(5).gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        mShowCloth[0].SetActive(true);
        mShowCloth[1].SetActive(false);
        mShowCloth[2].SetActive(false);
        mShowCloth[3].SetActive(false);

        // The try block allows a prefab without a child 5, since GetChild throws when the index is
        // out of range.
        try
        {
            transform.GetChild(5).gameObject.SetActive(false);
        }
        catch
        {

        }
    }

    private void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<ClothModle, string, bool>("CreatCloth", ShowCloth);
        Singleton<EventDispatch>.Instance.RemoveEvent<bool>("ChangeEffect", ShowChangeEffect);

    }


    /// <summary>
    /// 关闭特效
    /// </summary>
    public void CloseEffect(bool isOpen = false)
    {
        if (eEftParent != null)
        {
            eEftParent.SetActive(isOpen);
        }
    }

    /// <summary>
    /// 展示服装
    /// </summary>
    /// <param name="data"></param>
    private void ShowCloth(ClothModle data, string Name,bool isEftShow)
    {
        // A null model keeps the previous clothing id and effects, but still clears the layers
        // below.
        if (data != null)
        {
            nClothId = data.CCDid;
            ShowEffect(isEftShow);
        }

        ShowClothName(Name);
        ShowCloth(data);
        //合并Canvas
        Singleton<EventDispatch>.Instance.TriggerEvent("AmpleBody", mCanvas);
    }

    /// <summary>
    /// 显示展示特效
    /// </summary>
    /// <param name="isEft"></param>
    private void ShowChangeEffect(bool isEft)
    {
        // Only the transform effect in slot 1 follows the toggle; the clothing effect in slot 0 is
        // left alone.
        if(EftList[1] != null)
            EftList[1].SetActive(isEft);
    }


    /// <summary>
    /// 展示特效
    /// </summary>
    /// <param name="isEftShow"></param>
    private void ShowEffect(bool isEftShow)
    {
        float[] pos;
        string eEftId = string.Empty;
        // The parent is created once, as a sibling of this object under the same parent, scaled by
        // 153.6 and placed at eftPos. Later calls reuse it.
        if (eEftParent == null)
        {
            eEftParent = new GameObject();
            eEftParent.transform.SetParent(transform.parent);
            eEftParent.transform.localScale = new Vector3(153.6f, 153.6f, 153.6f);
            eEftParent.transform.position = eftPos;
        }

        // Slot 0 is replaced by the clothing effect and slot 1 is always cleared. A transform
        // effect is then loaded into slot 1 only when requested. EFEftPartyPos supplies the effect
        // id and its position.
        eEftId = mEffectFile.EFEftPartyPos(nClothId,out pos);
        DestoryEft(eEftId,pos);
        DestoryEft(string.Empty, pos,1);// 变换特效
        if (isEftShow)
        {
            eEftId = mEffectFile.EFEftPartyPos(nClothId, out pos,1); //变化特效
            DestoryEft(eEftId, pos,1);
        }

        
    }
    
    /// <summary>
    /// 销毁特效再生成
    /// </summary>
    /// <param name="eEftId"></param>
    /// <param name="pos"></param>
    private void DestoryEft(string eEftId,float[] pos,int index=0)
    {
        // The old effect in the slot is destroyed even when no new id is given, which is how an
        // empty id clears a slot.
        if (EftList[index] != null)
        {
            GameObject.Destroy(EftList[index]);
        }

        if (!string.IsNullOrEmpty(eEftId))
        {
            // pos must hold at least three values: x, y and z, used as a local position under the
            // effect parent.
            Vector3 vPos = new Vector3(pos[0], pos[1], pos[2]);
            Debug.Log(string.Format("当前特效名：{0}\n位置：{1}", eEftId, vPos));
            var eftPrefab = EffectCloth.CreatEftInit(eEftId);
            if(eftPrefab != null)
                EftList[index] = eftPrefab;
            else
                return;
            eftPrefab.transform.SetParent(eEftParent.transform);
            eftPrefab.transform.localScale = Vector3.one;
            EftList[index] = eftPrefab;

            if(EftList[index] != null)
                EftList[index].transform.localPosition = vPos;
        }

    }
    /// <summary>
    /// 魔物名称展示
    /// </summary>
    /// <param name="Name"></param>
    private void ShowClothName(string Name)
    {
        if (mNameTex != null)
        {
            mNameTex.text = Name;
        }
    }
    /// <summary>
    /// 展示魔物
    /// </summary>
    private void ShowCloth(ClothModle data)
    {
        //打开魔物外
        Transform tsf = null;
        try
        {
            tsf = transform.GetChild(5);
        }
        catch { }

        if (data == null)
        {
            
            if (tsf != null)
            {
                tsf.gameObject.SetActive(false);
            }
            mShowCloth[1].SetActive(false);
            mShowCloth[2].SetActive(false);
            mShowCloth[3].SetActive(false);
            return;
        }
        ClothModle cModle = data;

        if (tsf!=null)
        {
            // Child 5 is shown only for type 35, which skips the Canvas layers.
            tsf.gameObject.SetActive(cModle.CCDType == 35);
        }

        if (cModle.CCDType == 35)
        {
            for (int i = 0; i < 4; i++)
            {
                mShowCloth[i].SetActive(false);
            }
            Debug.Log(cModle.CCDmasterPartModleId + "  " + cModle.CCDannexPartModleId + "   " + cModle.CCDannexPartModleId1);
            // Child 5 needs two Image children. The first gets the master material. The second is
            // loaded with the master id plus the suffix "_" and the annex id, or "_0" when there
            // is no annex; for example, annex "2" gives "_2".
            tsf.GetChild(0).GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(cModle.CCDmasterPartModleId, null);
            string mOutName = cModle.CCDannexPartModleId;
            if (string.IsNullOrEmpty(mOutName))
                mOutName = "_0";
            else
                mOutName = "_" + mOutName;

            tsf.GetChild(1).GetComponent<Image>().material = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcMateStand(cModle.CCDmasterPartModleId, mOutName);
            return;
        }

        string masterName = cModle.CCDmasterPartModleId;
        string annexName = cModle.CCDannexPartModleId;
        string annexMaterName = cModle.CCDannexPartModleId1;
        int nType = cModle.CCDType;  //类型

        int annfoor = cModle.CCDannexPartModleFloors;

        // Types 1 and 3 get default annex sorting orders of 40 and 20 when the model gives 0.
        // Other types with 0 fall back to the master order inside SetFloorPartModle. Example: type
        // 1 with a master order of 50 and both annex floors at 0 gives slot 1 order 50, slot 2
        // order 40 and slot 3 order 50.
        if (nType == 1 || nType == 3)
        {
            if (annfoor == 0)
            {
                if (nType == 1)
                {
                    annfoor = 40;
                }
                else
                {
                    annfoor = 20;
                }
            }
        }
        int annfoor1 = cModle.CCDannexPartModleFloors1;

        //动态改变类型层级不再直接读表
        int mFloor = mPartModleMgr.GetPartModleHierarchyId(cModle.CCDType);

        Vector2 position = cModle.CCDposition;

        Vector2 vsize = cModle.CCDsize;

        // Slot 0 is always flagged as shown. The other slots take the return values below, where 1
        // means shown and 0 means hidden.
        int[] list = new int[4] { 1, 0, 0, 0 };
        string mBundleName = cModle.AbundleName;
        // Type 66 loads its parts from a bundle named by the clothing id instead of AbundleName.
        if(nType == 66)
        {
            mBundleName = data.CCDid.ToString();
        }


        list[1] = SetFloorPartModle(mBundleName, masterName, mFloor, 1, mFloor, position, vsize,nType);
       
        list[2] = SetFloorPartModle(mBundleName, annexName, annfoor, 2, mFloor, position, vsize,nType);
      


        list[3] = SetFloorPartModle(mBundleName, annexMaterName, annfoor1, 3, mFloor, position, vsize,nType);

        int length = mShowCloth.Length;
        for (int i = 0; i < 4; i++)
        {
                mShowCloth[i].SetActive(list[i] == 1);
        }
	}

    /// <summary>
    /// 魔物显示效果
    /// </summary>
    /// <param name="PartModleid"></param>
    /// <param name="floor1"></param>
    /// <param name="index"></param>
    /// <param name="floor"></param>
    /// <param name="position"></param>
    /// <param name="size"></param>
    /// <returns></returns>

    virtual protected int SetFloorPartModle(string clothId, string PartModleid, int floor1, int index, int floor, Vector2 position, Vector2 size, int types = 0)
    {
        // Returns 1 after applying a part's material, size and position to Canvas slot index.
        // Returns 0 when the part id is empty or "0", or when no material loads. A zero floor1
        // takes the type's floor instead. Because the method is virtual, a subclass can replace
        // how a slot is filled.
        if (!string.IsNullOrEmpty(PartModleid) && PartModleid != "0")
        {
            Debug.Log(string.Format("当前资源包名：{0}\n当服装部件：{1}", clothId, PartModleid));
            if (floor1 == 0)
                floor1 = floor;
            mCanvas[index].sortingOrder = floor1;

            Image image = mCanvas[index].GetComponent<Image>();
            Material mate = null;
            // Type 26 reads its material through LoadAbundleMateBack; every other type uses
            // LoadAbundleCloth.
            if (types != 26)
            {
                mate = Singleton<AssetsBundleManage>.Instance.LoadAbundleCloth(clothId, PartModleid);
            }
            else if(types == 26)
            {
                mate = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(clothId, PartModleid);
            }
            if (mate == null)
                return 0;
            image.material = mate;
            RectTransform rect = image.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector3(size.x, size.y, 0);

            rect.anchoredPosition3D = position;
            mShowCloth[index].SetActive(true);
        }
        else
            return 0;
        return 1;
    }

    

}
