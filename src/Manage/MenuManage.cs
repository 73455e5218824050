/*
 * Keeps one menu controller that switches between a top menu, the menus for LotteryGame and Shop,
 * and an icon view. Set_Index records a level in menu_level: 10 for the top menu, 20 for
 * LotteryGame and 30 for Shop, plus 1 for a screen opened from one of these. Ret_Index uses that
 * level to reopen the menu the screen came from.
 */
using UnityEngine;
using Game.Sockets;
using Game.Tool;


using Game.LoadRes;


using Logic.Party;
namespace Manage
{
    public class MenuManage : MonoBehaviour
    {
        public GameObject menu_levle1;
        public GameObject menu_levle2;
        public GameObject menu_Level3;
        private GameObject menu_icon;
        public GameObject menu_icon2;
        GameObject menu_manage;
        private int menu_level = 10;
        private int menu_id;

        private static MenuManage instance;
        public static MenuManage Instance
        {
            get
            {
                return instance;
            }
        }
        void Awake()
        {
            // A second instance removes only its own component and leaves its GameObject in place.
            if (instance != null && instance != this)
            {
                Destroy(this);
            }
            else
            {
                instance = this;
                menu_manage = this.gameObject;
            }
        }

        void Start()
        {
            // IconManger.instance must be set by the time Start runs.
            menu_icon = IconManger.instance.gameObject;
        }

        public void  Set_Index(int index)
        {
            // isSetShow is true only while Gold is the chosen index.
            if (index == (int)IDMenu.Gold)
            {
                _SetFrame.PlayerSet.isSetShow = true;
            }
            else
            {
                _SetFrame.PlayerSet.isSetShow = false;
            }
         
            if (index == (int)IDMenu.LotteryGame)
            {
                menu_level = 20;
                menu_levle2.SetActive(true);
            }
            else if (index == (int)IDMenu.Shop)
            {
                menu_level = 30;
                menu_Level3.SetActive(true);
            }
            else if (index == (int)IDMenu.Cover)
            {
                // Cover also shows menu_icon2 and hides menu_icon's first child, unlike the other
                // screens.
                menu_level+=1;
                menu_id = index;

                menu_icon.SetActive(true);
                menu_icon.transform.GetChild(0).gameObject.SetActive(false);
                menu_icon2.SetActive(true);
                menu_manage.SetActive(false);
            }
            else if(index == (int)IDMenu.Gold)
            {
                // Gold fixes the level at 31 whatever it was before, so Ret_Index reopens the Shop
                // menu and returns the level to 30.
                menu_level = 31;
                menu_id = index;

                menu_icon.SetActive(true);
                menu_icon2.SetActive(false);
                menu_manage.SetActive(false);
                Logic.Party.IconManger.instance.MenuId = index;
            }
            else
            {
                // From the top menu this gives 11 and from the LotteryGame menu 21; Ret_Index
                // turns them back into 10 and 20.
                menu_level += 1;
                menu_id = index;

                menu_icon.SetActive(true);
                menu_icon2.SetActive(false);
                menu_manage.SetActive(false);
                Logic.Party.IconManger.instance.MenuId = index;
            }
        }

        public void Ret_Index()
        {
            // Leaving Free, Song or Bpm also calls Narrow and resets menu_id to Menu.
            if (menu_id == (int)IDMenu.Free||
                menu_id == (int)IDMenu.Song||
                menu_id == (int)IDMenu.Bpm)
            {
                IconManger.instance.Narrow();
                menu_id = (int)IDMenu.Menu;
            }
            if (menu_level != 20 ||menu_level != 10)
            {
                menu_manage.SetActive(true);
                menu_icon.SetActive(false);
            }
            // A level that no case matches, such as 12 after two Set_Index calls from 10, is left
            // unchanged.
            switch (menu_level)
            {
                case 10:
                    menu_levle1.SetActive(true);
                    break;
                case 11:
                    menu_levle1.SetActive(true);
                    menu_level = 10;
                    break;
                case 20:
                    // Leaving the LotteryGame menu hides it and shows the top menu again.
                    menu_levle2.SetActive(false);
                    menu_levle1.SetActive(true);
                    menu_level = 10;
                    break;
                case 21:
                    menu_levle2.SetActive(true);
                    menu_level = 20;
                    break;
                case 30:
                    menu_Level3.SetActive(false);
                    menu_levle1.SetActive(true);
                    menu_level = 10;
                    break;
                case 31:
                    menu_Level3.SetActive(true);
                    menu_level = 30;
                    break;
            }
        }
    }
}
