/*
 * NpcCount is a singleton panel that lists NPC favor entries in a recycled list. When the panel is
 * enabled it asks HttpNpcInfo for data, and NpcCheckSort splits the shared NpcModle list in two:
 * npc_sort holds entries with favor above zero and a non-IDLE state, and npc_Nor holds NORMAL or
 * MAIL entries. Only npc_sort is sorted, using the comparer picked by m_sort. NpcManage then
 * builds rows through UpdateChildrenCallback, with sorted rows first and npc_Nor rows after them.
 * The sort handler is removed in OnEnable and added again only after data arrives, so it is never
 * attached twice.
 */
using Game.Sockets;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Npc.Favor
{
    /// <summary>
    /// Orders by Npc_Favor descending, then by npc_id ascending when favor is equal.
    /// </summary>
    public class FavorComparer : IComparer<NpcModle>
    {
        public int Compare(NpcModle x, NpcModle y)
        {
            if (x.Npc_Favor < y.Npc_Favor)
                return 1;
            else if (x.Npc_Favor == y.Npc_Favor)
                return x.npc_id.CompareTo(y.npc_id);
            return -1;
        }
    }
    /// <summary>
    /// Orders by npc_faction ascending, then by npc_id.
    /// </summary>
    public class FamilyComparer : IComparer<NpcModle>
    {
        public int Compare(NpcModle x, NpcModle y)
        {
            int com = x.npc_faction.CompareTo(y.npc_faction);
            if (com == 0)
                return x.npc_id.CompareTo(y.npc_id);
            return com;
        }
    }
    /// <summary>
    /// Orders by remaining experience (upexp - curr_exp) ascending, so an NPC 50 short comes before
    /// one 120 short; ties fall back to npc_id.
    /// </summary>
    public class LevelComparer : IComparer<NpcModle>
    {
        public int Compare(NpcModle x, NpcModle y)
        {
            if (x.upexp - x.curr_exp > y.upexp - y.curr_exp)
                return 1;
            else if (x.upexp - x.curr_exp == y.upexp - y.curr_exp)
                return x.npc_id.CompareTo(y.npc_id);
            return -1;
        }
    }

    public class NpcCount : MonoBehaviour
    {
        private List<NpcModle> m_Npc;
        private NpcDisplay n_Display;
        private NpcCheck m_Check;

        [SerializeField]
        private NpcManage m_NpcManage;
        /// <summary>
        /// Entries with favor shown or already submitted; they always come first in the row order.
        /// </summary>
        private List<NpcModle> npc_sort;  // 符合显示的
        private List<NpcModle> npc_Nor;  //  不符合显示的
        [SerializeField]
        private UguiButtonChange m_sort;

        [SerializeField]
        private Text m_Npc_Tex;
        public Text show;
        public GameObject m_change_button;

        /// <summary>
        /// Number of rows handed to NpcManage; OnClickHave switches it between npc_sort.Count and
        /// the full count.
        /// </summary>
        private int n_length;
        private bool is_Length;
        private bool is_First;

        private GameObject npc_infomation;
        private GameObject npc_ExitPlane;

        private HttpNpcInfo m_HttpNpcInfo;

        private static NpcCount instance;

        public static NpcCount Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Reading this also reactivates m_change_button, which OnNpcDisplay hides while the detail
        /// view is open.
        /// </summary>
        public GameObject Npc_infomation
        {
            get
            {
                m_change_button.SetActive(true);
                return npc_infomation;
            }
        }
        public GameObject ExitPlaneBtn
        {
            get
            {
                // Found lazily as the parent's third child and then cached.
                if (npc_ExitPlane == null)
                {
                    npc_ExitPlane = transform.parent.GetChild(2).GetComponent<Button>().gameObject;
                }
                return npc_ExitPlane;
            }
        }

        private void Awake()
        {
            // A second instance removes only this component, not its GameObject, and keeps the
            // first one registered.
            if (instance != null && instance != this)
            {
                Destroy(this);
                return;
            }
            instance = this;
            npc_sort = new List<NpcModle>();
            npc_Nor = new List<NpcModle>();
            m_Npc = Singleton<NpcModleMgr>.Instance.Npc;
            npc_infomation = this.gameObject;

            m_sort.OnClickIndexCurr();
            m_NpcManage.updateChildrenCallback += UpdateChildrenCallback;
        }

        private void OnEnable()
        {
            npc_sort.Clear();
            npc_Nor.Clear();
            if (m_HttpNpcInfo == null)
            {
                m_HttpNpcInfo = this.gameObject.AddComponent<HttpNpcInfo>();
            }
            // Removed here and added back at the end of NpcCheckSort, so sort clicks do nothing
            // while data is loading.
            m_sort.OnclickEvent -= OnclickSort;

            m_HttpNpcInfo.MsgSendCheak(NpcCheckSort);
        }

        private void NpcCheckSort()
        {
            for (int i = 0, n = m_Npc.Count; i < n; i++)
            {
                var m_Npc_Mode = m_Npc[i];

                //  显示热度条， 或者已经提交过
                if (m_Npc_Mode.Npc_Favor > 0 && m_Npc_Mode.mTypeFavor != (int)NpcTypeFavor.IDLE)
                {
                    npc_sort.Add(m_Npc_Mode);
                    continue;
                }
                else if (m_Npc_Mode.mTypeFavor == (int)NpcTypeFavor.NORMAL || m_Npc_Mode.mTypeFavor == (int)NpcTypeFavor.MAIL)
                {
                    npc_Nor.Add(m_Npc_Mode);
                }
            }
            n_length = npc_sort.Count + npc_Nor.Count;

            OnclickSort();
            // The label shows the shown-favor count over the total, for example 4/10.
            m_Npc_Tex.text = Singleton<Language>.Instance.Get("21325") + npc_sort.Count + "/" + n_length;
            m_sort.OnclickEvent += OnclickSort;
        }

        private void UpdateChildrenCallback(int index, Transform trans)
        {
            var npc_fav = trans.GetComponent<NpcFavor>();
            int next = index;
            // Row indices go past the end of npc_sort into npc_Nor: with 5 sorted entries, index 7
            // maps to npc_Nor[2].
            if (index >= npc_sort.Count)
            {
                next = index - npc_sort.Count;
                npc_fav.Set_Favor_Infomation(npc_Nor[next]);
            }
            else
                npc_fav.Set_Favor_Infomation(npc_sort[next]);
        }

        public void OnNpcCheck(NpcModle m_Npc)
        {
            var npc_check = Singleton<NpcFavorModeMgr>.Instance.Get_Favor_Dic(m_Npc.npc_id);
            // The reward panel is created once. Its close button (child 14) reactivates the
            // parent's first two children and moves the detail view back to the origin.
            if (m_Check == null)
            {
                string path = "Prefab/MainMenu/Npc_Favor_Reward";
                var NpcCheck = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, this.transform.parent, Vector3.zero, 0);
                m_Check = NpcCheck.GetComponent<NpcCheck>();
                var og = m_Check.transform.GetChild(14).GetComponent<Button>().onClick;
                og.AddListener(() => {
                    transform.parent.GetChild(0).gameObject.SetActive(true);
                    transform.parent.GetChild(1).gameObject.SetActive(true);
                    n_Display.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                });
            }
            m_Check.gameObject.SetActive(true);
            transform.parent.GetChild(0).gameObject.SetActive(false);
            transform.parent.GetChild(1).gameObject.SetActive(false);
            // Hides the parent's first two children and moves the detail view 2160 units left
            // while the check panel is open.
            n_Display.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2160, 0, 0);

            int n_exp = m_Npc.upexp - m_Npc.curr_exp;
            int n_Lv = m_Npc.Npc_Favor;
            // Favor 0 or 1 unlocks no rows; higher favor unlocks one row fewer than its level, so
            // favor 3 gives 2.
            if (n_Lv < 2) { n_Lv = 0; }
            else { n_Lv--; }
            m_Check.Set_Npc_Check(npc_check,n_exp,n_Lv);
        }

        public void OnNpcDisplay(NpcModle m_Npc)
        {
            // The detail prefab is created on first use and reactivated after that.
            if (n_Display == null)
            {
                string path = "Prefab/MainMenu/Npc_Infomation";
                var Npc_Display = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, this.transform.parent, Vector3.zero, 0);
                n_Display = Npc_Display.GetComponent<NpcDisplay>();
            }
            else
            {
                n_Display.gameObject.SetActive(true);
            }

            // Moves this list 2000 units left while the detail view is shown.
            npc_infomation.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-2000, 0, 0);
            m_change_button.SetActive(false);
            n_Display.Set_Npc_Infomation(m_Npc, 0, null);
        }

        /// <summary>
        /// Each sort reorders only npc_sort, then asks NpcManage for n_length rows, so the row
        /// count set by OnClickHave is kept.
        /// </summary>
        private void SortFavor()
        {
            npc_sort.Sort(new FavorComparer());
            m_NpcManage.SetAmount(n_length);
        }
        private void SortFamily()
        {
            npc_sort.Sort(new FamilyComparer());
            m_NpcManage.SetAmount(n_length);

        }
        private void SortLevel()
        {
            npc_sort.Sort(new LevelComparer());
            m_NpcManage.SetAmount(n_length);
        }

        private void OnclickSort()
        {
            Debug.Log(m_sort.IndexCurr);
            // Index 0 or below sorts by favor, 1 by faction, and 2 by remaining experience; any
            // other index leaves the order as it is.
            if (m_sort.IndexCurr <= 0)
            {
                SortFavor();
            }
            else if (m_sort.IndexCurr == 1)
            {
                SortFamily();
            }
            else if (m_sort.IndexCurr == 2)
            {
                SortLevel();
            }
        }

        public void OnClickHave()
        {
            is_Length = !is_Length;
            if (show == null)
            {
                show = transform.GetChild(4).GetComponentInChildren<Text>();
            }
            // With is_Length set, the count leaves out npc_Nor, which sits after the sorted rows,
            // so only the sorted rows are built.
            if (is_Length)
            {
                n_length = npc_sort.Count;
                show.text = Singleton<Language>.Instance.Get("21326");
            }
            else
            {
                n_length = npc_sort.Count + npc_Nor.Count;
                show.text = Singleton<Language>.Instance.Get("21327");
            }
            m_NpcManage.SetAmount(n_length);
        }
    }
}
