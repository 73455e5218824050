/*
 * Wires the second-level menu of ten buttons. Each button sends a type code to
 * MenuManage.Set_Index on click, then this menu hides itself. A button's badge (child 0) is turned
 * on when ClothModle.GetIsType has its code, and turned off when the button is clicked. The codes
 * are the same ones MenuLevel1 groups under 101.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;
using Game.Tool;
using _SetFrame;
using Manage;
using View;

namespace View.Party
{
    public class MenuLevel2 : MonoBehaviour
    {
        private GameObject menu_level2;
        /// <summary>
        /// Read once in Awake, so the badges show the dictionary as it was at that moment.
        /// </summary>
        private Dictionary<int, int> mDicType;
        private Button[] menu;
        private void Awake()
        {
            this.menu = base.GetComponentsInChildren<Button>();
            this.menu_level2 = base.gameObject;
            this.Set_AddListener();
        }
        private void Set_AddListener()
        {
            this.mDicType = ClothModle.GetIsType();
            // The order of the buttons fixes the mapping: menu[0] sends 104, menu[1] sends 12, and
            // so on to menu[9], which sends 37. Reordering the children changes which code each
            // button sends.
            this.SetNewGet(this.menu[0].transform, 104);
            this.menu[0].onClick.AddListener(delegate
            {
                this.DellListener(104, 0);
            });

            this.SetNewGet(this.menu[1].transform, 12);
            this.menu[1].onClick.AddListener(delegate
            {
                this.DellListener(12, 1);
            });

            this.SetNewGet(this.menu[2].transform, 102);
            this.menu[2].onClick.AddListener(delegate
            {
                this.DellListener(102, 2);
            });

            this.SetNewGet(this.menu[3].transform, 103);
            this.menu[3].onClick.AddListener(delegate
            {
                this.DellListener(103, 3);
            });

            this.SetNewGet(this.menu[4].transform, 105);
            this.menu[4].onClick.AddListener(delegate
            {
                this.DellListener(105, 4);
            });

            this.SetNewGet(this.menu[5].transform, 21);
            this.menu[5].onClick.AddListener(delegate
            {
                this.DellListener(21, 5);
            });
            this.SetNewGet(this.menu[6].transform, 106);
            this.menu[6].onClick.AddListener(delegate
            {
                this.DellListener(106, 6);
            });
            this.SetNewGet(this.menu[7].transform, 35);
            this.menu[7].onClick.AddListener(delegate
            {
                this.DellListener(35, 7);
            });
            // Buttons 8 and 9 pass their own _index, so a click on them clears their own badge.
            this.menu[8].onClick.AddListener(delegate
            {
                this.DellListener(36, 8);
            });

            // The badge check can come after the listener because the listener only runs on a
            // click.
            this.SetNewGet(this.menu[8].transform, 36);


            this.menu[9].onClick.AddListener(delegate
            {
                this.DellListener(37, 9);
            });

            this.SetNewGet(this.menu[9].transform, 37);
        }

        void SetNewGet(Transform game, int type)
        {
            // A missing code leaves the badge in whatever state it already had; it is never
            // switched off here.
            if (mDicType.ContainsKey(type))
                game.GetChild(0).gameObject.SetActive(true);
        }

        /// <summary>
        /// 监听事件
        /// </summary>
        private void DellListener(int index, int _index = 0)
        {
            // _index is the button's position, not its code. For example, DellListener(36, 8)
            // clears the badge on menu[8] and sends 36.
            this.menu[_index].transform.GetChild(0).gameObject.SetActive(false);
            MenuManage.Instance.Set_Index(index);
            this.menu_level2.SetActive(false);
        }

        private void OnDestroy()
        {
            // Clears the listeners on every button collected in Awake.
            int ly = this.menu.Length;
            for (int i = 0; i < ly; i++)
                this.menu[i].onClick.RemoveAllListeners();
        }
    }
}
