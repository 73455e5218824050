/*
 * Binds data to a recycled list of icon cells for the creation screens. CreatClothIcon passes in a
 * list and sets the row count on NpcManage, which calls updateChildrenCallbackItem for each cell
 * to bind data, per-mode decorations and a click handler. A click clears the previous item's
 * clothWear flag and highlight, marks the new item and raises H_CreatIconSel for the screen
 * components. The current item's flag is also cleared when a new list arrives or the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Logic.Party;
using Game.Tool;

/// <summary>
/// 套装部件
/// </summary>
public class CreatClothPart : MonoBehaviour {

    /// <summary>
    /// 滚动列表
    /// </summary>
    NpcManage mCreatGroup;

    /// <summary>
    /// 当前选中物体位置
    /// </summary>
    private IconView mCurrentTrans;

    /// <summary>
    /// 服装图标
    /// </summary>
    private List<IconModle> lisIconModle;

    /// <summary>
    /// 服装
    /// </summary>
    private IconModle mClothIcon;
    /// <summary>
    /// 服装操作类型
    /// </summary>
    private eCreatType eCreat;
    /// <summary>
    /// Removes IconOnPress from the iconFrame of the 12 cells under child 0; clicks are then
    /// handled by the Button listener added per cell. The mode is cached here for HaveClotheCreat,
    /// while the cell callback rereads it on every call.
    /// </summary>
    void Awake() {
        IconView[] mIconViews = new IconView[12];
        Transform mTransform = transform.GetChild(0);

        for (int i = 0; i < 12; i++)
        {
            mIconViews[i] = mTransform.GetChild(i).GetComponent<IconView>();
            Destroy(mIconViews[i].iconFrame.GetComponent<IconOnPress>());
        }
   
        mCreatGroup = gameObject.GetComponentInChildren<NpcManage>();
        mCreatGroup.updateChildrenCallback += updateChildrenCallbackItem;

        lisIconModle = new List<IconModle>();

        eCreat = Singleton<CreatLogic>.Instance.CreatType;

    }

    void OnDestroy() {
        if (mClothIcon != null)
        {
            mClothIcon.clothWear = false;
        }
    }

  
    /// <summary>
    /// 套装图标回调
    /// </summary>
    /// <param name="index"></param>
    /// <param name="trans"></param>
    private void updateChildrenCallbackItem(int index, Transform trans)
    {

        // An index past the end of the list, or a null list after ResetClear, leaves the cell
        // untouched.
        if (lisIconModle == null || index >= lisIconModle.Count)
        {
            return;
        }

        // In CreatColor mode, while task 2020398 has value 0, item 1001237 is moved to the front;
        // in CreatBlue mode, item 1000777 is always moved to the front. This reordering runs on
        // every cell refresh, before index is read.
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatColor)
        {
            foreach (string keys in TaskListSave.tasklistDic.Keys)
            {
                if (keys == "2020398" && TaskListSave.tasklistDic["2020398"] == 0)
                {
                    for (int i = 0; i < lisIconModle.Count; i++)
                    {
                        if (lisIconModle[i].id == 1001237)
                        {
                            List<IconModle> templiseffect = new List<IconModle>();

                            templiseffect.Add(lisIconModle[i]);
                            lisIconModle.RemoveAt(i);
                            lisIconModle.Insert(0, templiseffect[0]);
                        }
                    }
                }
            }
        }
        else if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatBlue)
        {
            Debug.Log("abcde");
            for (int i = 0; i < lisIconModle.Count; i++)
            {

                if (lisIconModle[i].id == 1000777)
                {
                    List<IconModle> templistpart = new List<IconModle>();
                    templistpart.Add(lisIconModle[i]);

                    lisIconModle.RemoveAt(i);
                    lisIconModle.Insert(0, templistpart[0]);

                }
            }
        }
      


        IconView mView = trans.GetComponent<IconView>();

        Button mButton = mView.iconFrame.GetComponent<Button>();
        mButton.onClick.RemoveAllListeners();

        IconModle mData = lisIconModle[index];

        Material mMaterial = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(
                mData.loadAbundle, mData.clothSprName, mData.kindId);

        mView.SetText(index, mData.rarity, mData.id, mData.clothName,mMaterial, null,mData.clothWear);

        // Recover mode shows one less than the owned count.
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatRecover)
        {
            mView.SetNum(mData.Num - 1);
        }

        HaveClotheCreat(mView,mData);

        // Blueprint mode shows an extra badge sprite on cell child 6; any exception while doing so
        // is ignored.
        if (Singleton<CreatLogic>.Instance.CreatType == eCreatType.CreatBlue)
        {
            try
            {
                Image mZC = mView.transform.GetChild(6).GetComponent<Image>();
                mZC.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/Shop/1_shejitu_2");
                mZC.SetNativeSize();
                mZC.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(130f,15f,0f);
                mZC.gameObject.SetActive(true);
            }
            catch
            {
 
            }
        }

        // Listeners were removed above because cells are reused for different indexes; otherwise
        // clicks would stack handlers.
        mButton.onClick.AddListener(() => { CreatSelectPartModle(mData, mView); });
    }

    /// <summary>
    /// 状态是否是附魔
    /// </summary>
    /// <param name="mView"></param>
    /// <param name="mIcon"></param>
    private void HaveClotheCreat(IconView mView, IconModle mIcon)
    {
        if(eCreat == eCreatType.CreatEft)
            mView.ShowEnchanted(mIcon.IsEnchant);

    }

    /// <summary>
    /// 设定选择的图标
    /// </summary>
    /// <param name="mIcon"></param>
    /// <param name="mView"></param>
    private void CreatSelectPartModle(IconModle mIcon, IconView mView)
    {

        // Keeps exactly one item with clothWear set and exactly one highlighted view.
        if (mClothIcon != null)
        {
            mClothIcon.clothWear = false;
        }


        if (mCurrentTrans != null)
        {

            mCurrentTrans.SetText(false);
        }

        mIcon.clothWear = true;
        mClothIcon = mIcon;

        mView.SetText(true);

        mCurrentTrans = mView;

        Singleton<EventDispatch>.Instance.TriggerEvent<IconModle>(HandlerID.H_CreatIconSel, mIcon);

    }

    private void ClearLisIconModle()
    {

        if (mClothIcon != null)
        {
            mClothIcon.clothWear = false;
        }

    }

    /// <summary>
    /// Rebinds the current list; after ResetClear this sets zero rows.
    /// </summary>
    public void ResetShow() {
        CreatClothIcon(lisIconModle);
    }

    public void ResetClear()
    {
        lisIconModle = null;
    }

    /// <summary>
    /// A null list gives zero rows. The previous item's flag is cleared, but mClothIcon and
    /// mCurrentTrans keep their references.
    /// </summary>
    public void CreatClothIcon(List<IconModle> lIconModle)
    {

        ClearLisIconModle();
        lisIconModle = lIconModle;

        int mAmount = 0;

        if (lisIconModle != null)
        {
            mAmount = lisIconModle.Count;
        }

        mCreatGroup.SetAmount(mAmount);


    }


}
