/*
 * Wires each menu button to report to UGUImenuManger when clicked. Id 101 tells the manager to
 * open the next menu and hides this one. Any other id records this menu's selfID and the button's
 * id, then asks for the icon menu.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class UGUImeun : MonoBehaviour
{
    public List<MenuStruct> mainMeun = null;
    public int LastClickID; //!上次点击的目录ID/
    public int selfID;

    void Start()
    {
        for (int i = 0; i < mainMeun.Count; i++)
        {
            var but = mainMeun[i].MSmenuBtm;
            // The button is copied into a local in each loop pass, so each lambda captures its own
            // button.
            but.onClick.AddListener(() =>
            {

                MenuId(but.gameObject);
            });
        }
    }

    void MenuId(GameObject go)
    {
        // The clicked object is matched against the list; the first entry with that button wins
        // and the search stops.
        for (int i = 0; i < mainMeun.Count; i++)
        {
            if (mainMeun[i].MSmenuBtm.gameObject == go)
            {
                int id = mainMeun[i].MSid;
                if (id == 101)
                {
                    UGUImenuManger.intance.MMid = mainMeun[i].MSid;
                    UGUImenuManger.intance.NextMenu();
                    gameObject.SetActive(false);
                }else
                {
                    UGUImenuManger.intance.MMid = selfID;
                    UGUImenuManger.intance.menuId = id;
                    UGUImenuManger.intance.IconMenu();
                }

                break;
            }

        }

    }
}
