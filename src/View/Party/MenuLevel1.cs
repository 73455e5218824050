/*
 * Wires the first-level party menu. Each button sends a type code to MenuManage.Set_Index and then
 * hides this menu. A button's badge (child 0) is shown when ClothModle.GetIsType has an entry for
 * its code, and hidden when the button is clicked. Buttons 0–7 send codes 1–8, buttons 8–12 send
 * 101, 300, 26, 27 and 107, and a button outside this menu sends 110. In match mode, button 9 is
 * hidden and gets no listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
using Game.Sockets;
using Game.ModleMate;
using Manage;
using View;
namespace View.Party
{
    public class MenuLevel1 : MonoBehaviour
    {
        private GameObject menu_level1;
        /// <summary>
        /// Keys are type codes; only whether a key is present is read here.
        /// </summary>
        private Dictionary<int, int> mDicType;
        private Button[] menu;
        private void Awake()
        {
            this.menu = base.GetComponentsInChildren<Button>();
            this.menu_level1 = base.gameObject;
            this.Set_AddListener();
        }
        private void Set_AddListener()
        {
            this.mDicType = ClothModle.GetIsType();
            for (int i = 0; i < 8; i++)
            {
                // Declared inside the loop so that each closure captures its own code rather than
                // the shared loop variable.
                int childIndex = i + 1;
                this.menu[i].onClick.AddListener(delegate
                {
                    this.DellListener(childIndex, 0);
                });
                if (mDicType.ContainsKey(childIndex))
                    this.menu[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            this.menu[8].onClick.AddListener(delegate
            {
                this.DellListener(101, 8);
            });
            SetNewGet(this.menu[8].transform, 101);
            if (PartModleData.instance.plane == PanelEnum.MatchEnum)
            {
                this.menu[9].gameObject.SetActive(false);
            }
            else
            {
                this.menu[9].onClick.AddListener(delegate
                {
                    this.DellListener(300, 9);
                });
            }
            this.menu[10].onClick.AddListener(delegate
            {
                this.DellListener(26, 10);
            });
            SetNewGet(this.menu[10].transform, 26);
            this.menu[11].onClick.AddListener(delegate
            {
                this.DellListener(27, 11);
            });
            SetNewGet(this.menu[11].transform, 27);
            this.menu[12].onClick.AddListener(delegate
            {
                this.DellListener(107, 12);
            });
            SetNewGet(this.menu[12].transform, 107);
            // This button sits outside the menu: it is the Button on the first child of the third
            // child of the menu's grandparent.
            this.menu_level1.transform.parent.parent.GetChild(2).GetChild(0).
                GetComponent<Button>().onClick.AddListener(delegate
                {
                    this.DellListener(110, 110);
                });
        }
        void SetNewGet(Transform game, int type)
        {
            if (type == 101)
            {
                // These are the same codes the second-level menu buttons send. If any one of them
                // has an entry, for example 12, the badge on the 101 button lights up.
                int[] a = new int[] { 104, 12, 102, 103, 105, 21, 106, 36, 35, 37 };
                for (int i = 0; i < a.Length; i++)
                {
                    if (mDicType.ContainsKey(a[i]))
                    {
                        game.GetChild(0).gameObject.SetActive(true);
                        Debug.Log(a[i]);
                        break;
                    }
                }
            }
            else
            {
                if (mDicType.ContainsKey(type))
                {
                    game.GetChild(0).gameObject.SetActive(true);
                    Debug.Log(type);
                }
            }
        }
        /// <summary>
        /// 监听事件
        /// </summary>
        private void DellListener(int index, int _index = 0)
        {
            // An _index of 0 means the code is 1–8, so its button is menu[index - 1]; for example,
            // code 3 clears menu[2]. Code 110 clears no badge because its button is not in menu.
            if (_index == 0)
                this.menu[index - 1].transform.GetChild(0).gameObject.SetActive(false);
            else if (index != 110)
                this.menu[_index].transform.GetChild(0).gameObject.SetActive(false);
            MenuManage.Instance.Set_Index(index);
            this.menu_level1.SetActive(false);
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
