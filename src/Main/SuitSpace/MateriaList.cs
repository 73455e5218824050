/*  \时装库存界面
 */

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;

namespace Main.SuitSpace
{
    public class MateriaList : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Inspector; Awake takes its transform as the parent for new items and its
        /// RectTransform for sizing.
        /// </summary>
        [SerializeField]
        private GridLayoutGroup mGirdLayoutGroud;
        [SerializeField]
        private Image mTilte;
        RectTransform mGirdRectTransform;

        private Transform mItemParent;
        private UserPlayer userPlayer;

        /// <summary>
        /// Pool of created items, reused by index across refreshes and never shrunk.
        /// </summary>
        private List<MateriaItem> mMateriaList;
        private UguiButtonChange bMateriaSuit;

        /// <summary>
        /// The crystal panel, taken from child 4 on the first switch to that view and null until
        /// then.
        /// </summary>
        private GameObject gMateria;
        private SuitList gSuit;

        private string gameName = "MainMenu/MateriaSuit";

        //-- 初始化时直接调用

        void Awake()
        {
            mItemParent = mGirdLayoutGroud.transform;
            mGirdRectTransform = mGirdLayoutGroud.GetComponent<RectTransform>();
            userPlayer = UserPlayer.Instance;
            mMateriaList = new List<MateriaItem>();

            // The first UguiButtonChange among the children drives the switch between the two
            // views.
            bMateriaSuit = this.gameObject.GetComponentInChildren<UguiButtonChange>();
            bMateriaSuit.OnclickEvent += EventMateriaSuit;

            // The suit view is shown first, which also guarantees gSuit exists before any switch
            // to the crystal view.
            SetSuit();
        }
        
        /// <summary>
        /// 用于时装与魔晶的切换
        /// </summary>
        private void EventMateriaSuit()
        {
            Debug.Log(bMateriaSuit.IndexCurr);
            // Index 1 shows crystals and 0 shows suits; any other index changes nothing.
            if (bMateriaSuit.IndexCurr == 1)
            {
                SetMateriaItem();
            }
            else if (bMateriaSuit.IndexCurr == 0)
            {
                SetSuit();
            }

        }

        /// <summary>
        /// 创建时装 MateriaItem
        /// </summary>
        MateriaItem MateriaInstantiate()
        {
            GameObject a = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/MateriaItem", mItemParent, Vector3.zero, 0);
            MateriaItem it = a.GetComponent<MateriaItem>();
            // The component is added when the prefab lacks it.
            if (it == null)
            {
                it = a.AddComponent<MateriaItem>();
            }
            // Registering the item lets later refreshes reuse it instead of creating another.
            mMateriaList.Add(it);
            return it;
        }

        /// <summary>
        /// 设置 衣服
        /// </summary>
        void SetSuit()
        {
            // Null until the crystal view has been opened once.
            if (gMateria != null)
            {
                gMateria.SetActive(false);
            }

            mTilte.sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturSuitTilte);
            mTilte.SetNativeSize();

            // The suit list is created once, 62.5 units below this object's origin, and afterwards
            // only shown and refreshed.
            if (gSuit == null)
            {
                GameObject a = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitEntmy", this.transform, new Vector3(0, -62.5f, 0), 0);
                SuitList it = a.GetComponent<SuitList>();
                if (it == null)
                {
                    it = a.AddComponent<SuitList>();
                }
                gSuit = it;
            }

            gSuit.gameObject.SetActive(true);
            gSuit.SetSuitView();
        }

        /// <summary>
        /// 设置 魔石
        /// </summary>
        void SetMateriaItem()
        {
            gSuit.gameObject.SetActive(false);
            // Depends on the crystal panel being the fifth child of this object.
            gMateria = this.transform.GetChild(4).gameObject;
            gMateria.SetActive(true);

            // Title and items are refreshed only when NetMateria calls MateriaActionCall back, not
            // here.
            gMateria.GetComponent<NetMateria>().MsgSendCheak(MateriaActionCall);
        }

        /// <summary>
        /// 设置坐标
        /// </summary>
        private void MateriaActionCall()
        {
            mTilte.sprite = HttpInitCreat.LoadSprite(HttpInitCreat.TexturMateriaTilte);
            mTilte.SetNativeSize();

            List<Materia> a = userPlayer.GetPlayerMateria();
            Materia materia = null;
            int count = mMateriaList.Count;
            int childCount = a.Count;
            // Items beyond the current list are hidden, and those still in use are shown.
            for (int i = 0; i < count; i++)
            {
                mMateriaList[i].gameObject.SetActive(i < childCount);
            }
            // With no crystals the grid collapses to zero size.
            if (childCount == 0)
            {
                mGirdRectTransform.sizeDelta = Vector3.zero;
                return;
            }

            // Existing items are reused by index and new ones are created only for the extra
            // entries.
            for (int i = 0; i < childCount; i++)
            {
                materia = a[i];
                if (count > i)
                {
                    mMateriaList[i].SetMateriaItem(materia.Icon, materia.MateriaName, materia.HoldNum);
                }
                else
                {
                    //时装显示位置    
                    MateriaItem it = MateriaInstantiate();
                    it.SetMateriaItem(materia.Icon, materia.MateriaName, materia.HoldNum);
                }
            }

            // Rows are the item count divided by four, rounded up: 9 items give 2.25, so 3 rows
            // and a grid of 984 by 24 + 248 × 3 = 768.
            float j = childCount / 4.0f;
            int num = (int)j;
            if (j > num)
            {
                num += 1;
            }
            mGirdRectTransform.sizeDelta = new Vector3(984, 24 + 248 * num, 0);
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void OnClickExit()
        {
            this.gameObject.SetActive(false);
			// Hides the list and raises BlurBack with false and true.
			Singleton<EventDispatch>.Instance.TriggerEvent<bool,bool>("BlurBack",false, true);
        }
    }
}
