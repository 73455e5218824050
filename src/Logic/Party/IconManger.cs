using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using _SetFrame;

namespace Logic.Party
{
    /// <summary>
    /// 衣柜图标列表
    /// Icon grid of the dressing room: MenuId picks the clothing category, a click puts the
    /// cloth on or takes it off. Owned clothes come from IconModleMgr, in match mode the
    /// server's match lists are shown instead.
    /// </summary>
    public class IconManger : MonoBehaviour
    {
        public static IconManger instance;
        /// <summary>
        /// Filter slots written by SearouUIPanle (UIMenu 0): slots 0-3 title tags, slot 4 name,
        /// slots 5-7 natures. Same layout as LotteryGoodsLogic.mTagNatureNameSelect.
        /// </summary>
        public static string[] mTagNatureNameSelect = new string[8];

        private NpcManage listIconShow;
        private List<IconModle> currentList = new List<IconModle>();
        /// <summary>
        /// 点击穿上的图标, cleared by ClearHideClothIcon
        /// </summary>
        private List<IconModle> mWearIconList = new List<IconModle>();
        private int menuId;
        private bool isTagNatureNameSelect;
        private bool isBig;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 设置菜单 ID: a clothing type, a grouped type of IconModleMgr.OrnamentsDic, or 302 for
        /// the saved outfits. Face (2), hats (104) and earrings (12) zoom the body in.
        /// </summary>
        public int MenuId
        {
            set
            {
                menuId = value;
                if (menuId == 2 || menuId == 104 || menuId == 12)
                {
                    if (!isBig)
                    {
                        isBig = true;
                        PartManage.Instance.GetComponent<PinchZoom>().BenginBig();
                    }
                }
                else
                {
                    Narrow();
                }
                // The Cover menu hides child 0, so the grid is shown again here.
                transform.GetChild(0).gameObject.SetActive(true);
                ChangeClothesType();
            }
        }

        /// <summary>
        /// 缩小: zooms the body back out when a head menu zoomed it in.
        /// </summary>
        public void Narrow()
        {
            if (isBig)
            {
                isBig = false;
                PartManage.Instance.GetComponent<PinchZoom>().BenginBig();
            }
        }

        /// <summary>
        /// Called after the filter panel changed the slots. Filtering is on while any slot is
        /// filled.
        /// </summary>
        public void SourouSelectIconManger()
        {
            isTagNatureNameSelect = false;
            for (int i = 0; i < 8; i++)
            {
                if (!string.IsNullOrEmpty(mTagNatureNameSelect[i]))
                {
                    isTagNatureNameSelect = true;
                }
            }
            ChangeClothesType();
        }

        /// <summary>
        /// The body was stripped (PartManage.ClearPMPC), so the icons put on here lose their worn
        /// mark.
        /// </summary>
        public void ClearHideClothIcon()
        {
            for (int i = 0; i < mWearIconList.Count; i++)
            {
                mWearIconList[i].clothWear = false;
            }
            mWearIconList.Clear();
            ChangeClothesType();
        }

        /// <summary>
        /// 比赛搭配列表更新后刷新
        /// </summary>
        public void UpdataMatch()
        {
            ChangeClothesType();
        }

        /// <summary>
        /// 选择衣服类型: rebuilds the shown list for menuId; nothing before a menu was opened.
        /// </summary>
        private void ChangeClothesType()
        {
            if (menuId == 0)
            {
                return;
            }
            if (listIconShow == null)
            {
                listIconShow = GetComponentInChildren<NpcManage>();
                listIconShow.updateChildrenCallback += UpdateIconShow;
            }
            currentList = new List<IconModle>();
            List<int> kinds;
            if (menuId == 302)
            {
                AddIconList(PlayerSet.mListSet);
            }
            else if (IconModleMgr.Intante.OrnamentsDic.TryGetValue(menuId, out kinds))
            {
                for (int i = 0; i < kinds.Count; i++)
                {
                    AddIconList(FindListIcon(kinds[i]));
                }
            }
            else
            {
                AddIconList(FindListIcon(menuId));
            }
            listIconShow.SetAmount(currentList.Count);
        }

        private List<IconModle> FindListIcon(int kind)
        {
            if (PartModleData.instance.plane == PanelEnum.MatchEnum)
            {
                return IconModleMgr.Intante.FindIconListFromMatchClothList(kind);
            }
            return IconModleMgr.Intante.FindListIconModle(kind);
        }

        /// <summary>
        /// Copies the icons into currentList (the managers' own lists stay untouched), only the
        /// ones the filter keeps. A kind without a list adds nothing.
        /// </summary>
        private void AddIconList(List<IconModle> list)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (!isTagNatureNameSelect || TagNatureNameSelect(list[i]))
                {
                    currentList.Add(list[i]);
                }
            }
        }

        /// <summary>
        /// The slots are ORed like in LotteryGoodsLogic: a title tag equal to slots 0-3, a name
        /// containing slot 4, or a nature of slots 5-7 among the cloth's first two.
        /// </summary>
        private bool TagNatureNameSelect(IconModle icon)
        {
            for (int i = 0; i < 8; i++)
            {
                string tagstr = mTagNatureNameSelect[i];
                if (string.IsNullOrEmpty(tagstr))
                {
                    continue;
                }
                if (i < 4)
                {
                    if (icon.listTitle != null && icon.listTitle.Contains(tagstr))
                    {
                        return true;
                    }
                }
                else if (i == 4)
                {
                    if (icon.clothName != null && icon.clothName.Contains(tagstr))
                    {
                        return true;
                    }
                }
                else if (icon.Cloth != null && icon.Cloth.ForenTwoIsHaveNature(FontTool.NatureStringToEnum(tagstr)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 滚动链表回调: fills a reused cell, its frame button puts on / takes off the cloth.
        /// </summary>
        private void UpdateIconShow(int index, Transform trans)
        {
            if (index >= currentList.Count)
            {
                return;
            }
            IconModle mData = currentList[index];
            trans.gameObject.SetActive(true);
            IconView mView = trans.GetComponent<IconView>();
            Material mMaterial = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(mData.loadAbundle, mData.clothSprName, mData.kindId);
            mView.SetText(index, mData.rarity, mData.id, mData.clothName, mMaterial, HttpInitCreat.LoadSprite(mData.UiFrame), mData.clothWear);
            Button mButton = mView.iconFrame.GetComponent<Button>();
            mButton.onClick.RemoveAllListeners();
            mButton.onClick.AddListener(() => { NormalIcon(mData); });
        }

        /// <summary>
        /// 点击衣服图标: PartModleData raises the event PartManage mounts the cloth from.
        /// </summary>
        private void NormalIcon(IconModle mData)
        {
            PartModleData data = PartModleData.instance;
            if (mData.clothWear)
            {
                mData.clothWear = false;
                mWearIconList.Remove(mData);
                data.RemoveWear(mData.kindId);
            }
            else
            {
                // 同类只能穿一件
                IconModle mWear = data.TypeValue(mData.kindId);
                if (mWear != null)
                {
                    mWear.clothWear = false;
                }
                mData.clothWear = true;
                mWearIconList.Add(mData);
                data.AddWear(mData);
            }
            listIconShow.SetAmount(currentList.Count);
        }
    }
}
