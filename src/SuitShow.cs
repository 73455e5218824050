/*
 * Dresses a body model with the clothing of the selected suit, using one BodyItem part per
 * clothing sprite. SetSuitShow hides each pooled part, clears its material, unloads unused assets
 * and restarts UpdataSuitShow, stopping any run still in progress. The coroutine places each piece
 * a frame apart through SetBodyItem, and adds a default type 1 and type 2 piece from ClothModleMgr
 * when the suit has none of that type. It then shows only the parts used in this pass and calls
 * the optional action. Parts come from the listSuitPartModle pool, and nLength counts how many the
 * current pass has taken.
 */
using Game.ModleMate;
using Main.SuitSpace;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuitShow : MonoBehaviour
{
    private GameObject norAction;

    private string clothPath = "AbundleCloth/ClothPart/";
    private string PartModlePath = "Prefab/Object";
    /// <summary>
    /// Offset added to hierarchy ids and annex floors to get a part's sort order.
    /// nPartModleMasterCell is the fallback for a type 1 piece's first annex when it has no floor.
    /// </summary>
    protected int nPartModleCell = 235;
    protected int nPartModleMasterCell = 275;

    /// <summary>
    /// Record whether the suit supplied a type 1 or type 2 piece during the current pass.
    /// </summary>
    private bool ResetClothTop, ResetCloth;
    private PartModleMgr PartModle;
    private int nLength;

    protected BodyItem boby;
    protected List<BodyItem> listSuitPartModle;
    protected ClothModle[] ArraySuit;

    /// <summary>
    /// Child indexes tie this to the prefab: child 1 is shown only while parts are rebuilt, and
    /// child 0's first child provides the BodyCloth when none is assigned.
    /// </summary>
    protected void Awake()
    {
        boby = gameObject.GetComponentInChildren<BodyItem>();
        norAction = transform.GetChild(1).gameObject;
        if (listSuitPartModle == null)
        {
            listSuitPartModle = new List<BodyItem>();
        }
        this.PartModle = Singleton<PartModleMgr>.Instance;
        if (boby.pv == null)
        {
            boby.pv = transform.GetChild(0).GetChild(0).GetComponent<BodyCloth>();
        }
        boby.pv.order = 285;
        boby.pv.SetOrder();
    }

    /// <summary>
    /// 设置盒子信息
    /// </summary>
    public virtual void SetSuitShow()
    {
        ArraySuit = SuitLogic.Instance.GetSuitClothes();
        int count = listSuitPartModle.Count;
        for (int i = 0; i < count; i++)
        {
            listSuitPartModle[i].gameObject.SetActive(false);
            var mat = listSuitPartModle[i].pv.PartModleIgm.material;

            listSuitPartModle[i].pv.PartModleIgm.material = null;
        }
        // Runs after every material reference is cleared, so textures used only by pooled parts
        // can be unloaded.
        Resources.UnloadUnusedAssets();
        // The previous pass is stopped first because both passes would share nLength and the pool.
        if (suitRoutine != null)
        {
            StopCoroutine(suitRoutine);
        }
        suitRoutine = StartCoroutine(UpdataSuitShow(null));
    }
    public void SetSuitShow(Action action)
    {
        ArraySuit = SuitLogic.Instance.GetSuitClothes();
        int count = listSuitPartModle.Count;
        for (int i = 0; i < count; i++)
        {
            listSuitPartModle[i].gameObject.SetActive(false);
            var mat = listSuitPartModle[i].pv.PartModleIgm.material;

            listSuitPartModle[i].pv.PartModleIgm.material = null;
        }
        Resources.UnloadUnusedAssets();
        if (suitRoutine != null)
        {
            StopCoroutine(suitRoutine);
        }
        suitRoutine = StartCoroutine(UpdataSuitShow(action));
    }
    private static WaitForEndOfFrame frame = new WaitForEndOfFrame();
    protected Coroutine suitRoutine;
    protected IEnumerator UpdataSuitShow(Action action = null)
    {
        // Per-pass state is reset here because a stopped pass can leave it part-way.
        nLength = 0;
        ResetClothTop = false;
        ResetCloth = false;
        if(ArraySuit == null)
        {
            // A null suit hides the whole object, and the action is not called.
            gameObject.SetActive(false);
            yield break;
        }
        boby.gameObject.SetActive(false);
        norAction.SetActive(true);
        int length = ArraySuit.Length;
        for (int i = 0; i < length; i++)
        {
            ClothModle data = ArraySuit[i];
            if (data == null)
            {
                continue;
            }
            if (data.CCDType == 1)
            {
                if (!ResetClothTop)
                {
                    ResetClothTop = true;
                }
            }
            else if (data.CCDType == 2)
            {
                if (!ResetCloth)
                {
                    ResetCloth = true;
                }
            }
            // Types 35 and 26 still count toward the type flags above but place no part.
            if (data.CCDType == 35 || data.CCDType == 26)
                continue;
            yield return frame;

            SetBodyItem(data);
        }

        // Fills a missing type 1 or type 2 with a default piece from ClothModleMgr, so those types
        // are always laid out.
        if (!ResetClothTop)
        {
            ClothModle data = Singleton<ClothModleMgr>.Instance.FindResetCCSV(1);
            yield return frame;

            SetBodyItem(data);
        }
        if (!ResetCloth)
        {
            ClothModle data = Singleton<ClothModleMgr>.Instance.FindResetCCSV(2);
            yield return frame;
            SetBodyItem(data);
            
        }
        // Parts left over from a larger earlier suit are hidden. SetPartModleMaster leaves every
        // new part inactive, so all of them appear here together.
        for (int i = 0; i < listSuitPartModle.Count; i++)
        {
            listSuitPartModle[i].gameObject.SetActive(i < nLength);
        }
        boby.gameObject.SetActive(true);
        norAction.SetActive(false);
        Debug.Log(1000010001);
        if (action != null)
        {
            Debug.Log(1000010002);
            action.Invoke();
        }
    }


   
    /// <summary>
    /// Places the main sprite, then up to two annex sprites named by CCDannexPartModleId and
    /// CCDannexPartModleId1, skipping empty or "0" names. All three share the piece's size,
    /// position and bundle path. The main order is the hierarchy id for the type plus 235. An annex
    /// floor of 5 gives 240, and a floor of 0 gives 235, which falls back to 275 for a type 1
    /// piece's first annex and to the main order otherwise.
    /// </summary>
    private void SetBodyItem(ClothModle data)
    {
        if (data == null)
        {
            return;
        }
        int SortOrder = data.CCDType;
        int HirtarchyID = this.PartModle.GetPartModleHierarchyId(SortOrder) + nPartModleCell;//PartModle层级
        int nAnnexFloor = 0;//附属ID
        string root = data.CCDmasterPartModleId;//PartModle文件名
        Vector2 size = data.CCDsize;
        Vector3 position = data.CCDposition;
        int clothId = data.CCDid;
        string path = string.Empty;
        path = data.AbundleName;
      

        SetPartModleMaster(size, position, HirtarchyID, path, root);
        root = data.CCDannexPartModleId;
        if (!string.IsNullOrEmpty(root) && root != "0")
        {
            nAnnexFloor = data.CCDannexPartModleFloors + this.nPartModleCell;
            if (nAnnexFloor == nPartModleCell)
            {
                if (SortOrder == 1)
                {
                    nAnnexFloor = nPartModleMasterCell;
                }
                else
                {
                    nAnnexFloor = HirtarchyID;
                }
            }
            SetPartModleMaster(size, position, nAnnexFloor, path, root);
        }
        root = data.CCDannexPartModleId1;
        if (!string.IsNullOrEmpty(root) && root != "0")
        {
            nAnnexFloor = data.CCDannexPartModleFloors1 + this.nPartModleCell;
            if (nAnnexFloor == nPartModleCell)
            {
                nAnnexFloor = HirtarchyID;
            }
            SetPartModleMaster(size, position, nAnnexFloor, path, root);
        }
    }
    /// <summary>
    /// The part is enabled while it is positioned, sized and given its sprite, then disabled again,
    /// and it stays hidden until UpdataSuitShow shows it.
    /// </summary>
    private void SetPartModleMaster(Vector2 size,Vector3 position,int hirtarchy,string path,string name = null)
    {
        BodyItem mPartModle = ResetBodyItem();
        mPartModle.gameObject.SetActive(true);
        mPartModle.SetPositon(position);
        mPartModle.SetSize(size);
        mPartModle.SetOrderSprite(hirtarchy, path, name);
        mPartModle.gameObject.SetActive(false);
    }

    /// <summary>
    /// 不够重新创建，够重新初始化
    /// </summary>
    /// <returns></returns>
    private BodyItem ResetBodyItem()
    {
        // When this pass has used the whole pool (Count <= nLength), a new part is instantiated
        // and appended; otherwise slot nLength is reused. In both cases nLength then grows by one.
        int length = listSuitPartModle.Count;
        BodyItem partModle = null;
        if (length <= nLength)
        {
            GameObject gSuitPartModle = Game.Tool.HttpInitCreat.InitHttpInitCreat(PartModlePath, this.transform, Vector3.zero, 0);
            partModle = gSuitPartModle.GetComponent<BodyItem>();
            listSuitPartModle.Add(partModle);
        }
        else
        {
            partModle = listSuitPartModle[nLength];
        }
        nLength++;
        return partModle;
    }
}
