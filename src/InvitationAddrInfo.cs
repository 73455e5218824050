/*
 * Shows the detail panel for one special location and handles entering it or buying extra
 * attempts. SpecialAddrShow must run first, because it stores the location data and type that the
 * enter button, the purchase prompt and the server callback all read later. Pressing enter does
 * one of two things. If the location is open but its count is used up, it opens a purchase prompt.
 * Otherwise it fires the SpecialAddrGoto event, which InvitationAddrMgr handles. A successful
 * purchase deducts diamonds, takes the new count from the server reply, redraws the panel and
 * fires SpecialAddr.
 */
using SimpleJSON;
using Game;
using Game.ModleMate;
using Game.Tool;
using Game.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class InvitationAddrInfo : MonoBehaviour
{
    #region 组件
    private Text addrName;
    private Text addrInfo;
    private Text addrFunc;
    private Text mSpecialNum;
    private Text mCostPower;
    private Button mEnterBtn;
    private Button mExitBtn;
    private Image mAddrImg;
    #endregion

    /// <summary>
    /// Type of the location last shown. It chooses the price variable, the purchase request name
    /// and the reply field that holds the new count.
    /// </summary>
    eSpecialDance special;                   //特殊副本类型
    /// <summary>
    /// Data of the location last shown. It stays null until SpecialAddrShow receives a non-null
    /// argument.
    /// </summary>
    SpecialDance sprDance;

    void Awake()
    {
        // Every lookup uses fixed child indices, so reordering the prefab's children breaks these
        // bindings. The counts sit under child 5, and the enter and exit buttons are children 6
        // and 7.
        addrInfo = transform.GetChild(3).GetComponentInChildren<Text>();
        addrFunc = transform.GetChild(4).GetChild(1).GetComponent<Text>();
        addrName = transform.GetChild(1).GetComponentInChildren<Text>();

        mSpecialNum = transform.GetChild(5).GetChild(5).GetComponent<Text>();
        mCostPower = transform.GetChild(5).GetChild(6).GetComponent<Text>();
       
        mEnterBtn = transform.GetChild(6).GetComponent<Button>();
        mExitBtn = transform.GetChild(7).GetComponent<Button>();
        mEnterBtn.onClick.AddListener(OnClickEnter);
        mExitBtn.onClick.AddListener(OnClickExit);

        mAddrImg = transform.GetChild(8).GetComponent<Image>();
    }

    void OnDestroy()
    {
        // Removes the listeners added in Awake so the buttons keep no callbacks into a destroyed
        // component.
        mExitBtn.onClick.RemoveListener(OnClickExit);
        mEnterBtn.onClick.RemoveListener(OnClickEnter);
    }

    void AddrRecover()
    {
        // Creates the purchase prompt under this panel's parent, so it stays visible after
        // OnClickEnter hides this panel. Its Text components are then filled by index in hierarchy
        // order.
        GameObject game = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent, Vector3.zero, 0);

        Text[] txt = game.GetComponentsInChildren<Text>();

        // The price is computed once here. It is both shown in the prompt and compared against the
        // player's diamonds when buying.
        int cost = GetBuySpecailCost();
        txt[1].text = Singleton<Language>.Instance.Get("20254");
        txt[2].text = cost.ToString();
        txt[3].text = Singleton<Language>.Instance.Get("20027");
        txt[4].text = Singleton<Language>.Instance.Get("20028");
        Transform trans = game.transform.GetChild(1);
        trans.GetChild(5).gameObject.SetActive(true);
        trans.GetChild(5).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20255");
        trans.GetChild(6).gameObject.SetActive(true);
        // Appends the number of purchases still allowed to the label.
        trans.GetChild(6).GetComponent<Text>().text = Singleton<Language>.Instance.Get("20256") + sprDance.BuyCount;

        txt[0].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-350, 120, 0);
        txt[0].text = Singleton<Language>.Instance.Get("20150");
        trans.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-55, 125, 0);
        trans.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-115, 125, 0);
        trans.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-19, 125, 0);

        Button buy1 = txt[3].transform.parent.GetComponent<Button>();
        Button buy2 = txt[4].transform.parent.GetComponent<Button>();
        // Only the buy button is gated on remaining purchases; the cancel button always works.
        buy1.interactable = sprDance.BuyCount > 0;

        buy1.onClick.AddListener(() =>
        {
            gameObject.SetActive(true);
            // Diamonds are only checked here. They are deducted later in BuySpecailCount, and only
            // if the server answers without an error.
            if (UserPlayer.Instance.Masonry >= cost)
            {
                if (special == eSpecialDance.eBar)
                {
                    // The bar location buys through an event request keyed by the parsed
                    // MenuActiveUIForm.EvendId. Every other type sends its own type in a chapter
                    // request.
                    int event_id = Game.Tool.FontTool.tryParse(MenuActiveUIForm.EvendId);
                    new HttpPublishClient(JsonUtility.ToJson(new MenuActiveUIForm.EventAcrion(event_id)), "buy_event_bar_num", BuySpecailCount, 1);
                }
                else
                {
                    new HttpPublishClient(JsonUtility.ToJson(new Buy_chapter_num(special)), "buy_chapter_num", BuySpecailCount, 1);
                }
                // The remaining purchase count drops as soon as the request is sent, before any
                // reply arrives.
                sprDance.BuyCount--;
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(game);
            }
            else
            {
                // With too few diamonds, message 20002 is shown and the prompt is destroyed. The
                // panel was already reactivated above.
                HttpLoop.Instance.ErrorSmgPrompt(20002, transform, null);
                Destroy(game);
            }
        });
        // Cancel clears both buttons' listeners, destroys the prompt and brings this panel back.
        buy2.onClick.AddListener(() =>
        {
            buy1.onClick.RemoveAllListeners();
            buy2.onClick.RemoveAllListeners();
            Destroy(game);
            gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Maps the current type to its diamond price variable. A type without a branch here costs 0.
    /// </summary>
    int GetBuySpecailCost()
    {
        int cost = 0;
        if (special == eSpecialDance.eTower)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_tower_diamond"));
        }
        else if (special == eSpecialDance.eMaid)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_maid_diamond"));
        }
        else if (special == eSpecialDance.eBar)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_bar_diamond"));
        }
        else if (special == eSpecialDance.eChurch)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_church_diamond"));
        }
        else if (special == eSpecialDance.eArena)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_arena_diamond"));
        }
        else if (special == eSpecialDance.eSlum)
        {
            cost = FontTool.tryParse(ZhLanguage.GetVariable("go_slum_diamond"));
        }
        return cost;
    }

    /// <summary>
    /// 特殊副本次数购买
    /// </summary>
    /// <param name="smg"></param>
    /// <param name="error"></param>
    void BuySpecailCount(string smg, int error)
    {
        // Any non-zero error shows message 21289 and leaves diamonds and counts untouched.
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21289"));
        }
        else
        {
            Debug.Log(smg);
            // The price is recomputed from the current type rather than reused from AddrRecover.
            UserPlayer.Instance.Masonry -= GetBuySpecailCost();
            if (special == eSpecialDance.eBar)
            {
                // The reply's data object carries the new count under event_bar_num for the bar
                // and under chapter_num for every other type.
                sprDance.MaxNum = FontTool.tryParse(JSONNode.Parse(smg)[HttpKeys.Key_data]["event_bar_num"]);
            }
            else
            {
                sprDance.MaxNum = FontTool.tryParse(JSONNode.Parse(smg)[HttpKeys.Key_data]["chapter_num"]);
            }
            // Redraws this panel with the new count, then notifies listeners of SpecialAddr.
            SpecialAddrShow(sprDance, special);
            Singleton<EventDispatch>.Instance.TriggerEvent("SpecialAddr");
        }
    }

    public void SpecialAddrShow(SpecialDance mSpecialDance, eSpecialDance eSpecial)
    {
        // A null argument returns early and keeps whatever was shown and stored before.
        if (mSpecialDance == null) return;
        sprDance = mSpecialDance;

        special = eSpecial;
        int num = mSpecialDance.MaxNum;
        string temp = num.ToString();

        int costpower = 0;

        // The energy cost comes from the first dance. A PowerCost of 0 falls back to
        // UserPlayer.ArrPower of its star, and a result of 999 is shown as 1. An empty list makes
        // the index throw, which is caught, so the panel shows 0.
        try
        {
            costpower = mSpecialDance.ListDance[0].PowerCost;
            if ((costpower) == 0)
            {
                costpower = UserPlayer.Instance.ArrPower(mSpecialDance.ListDance[0].Star);
            }
            if (costpower == 999)
            {
                costpower = 1;
            }
        }
        catch
        {
        }

        

        mCostPower.text = costpower.ToString();

        addrName.text = mSpecialDance.AddrName;
        addrInfo.text = mSpecialDance.mInfo;
        addrFunc.text = mSpecialDance.mFunc;
        mSpecialNum.text = temp;
        // Arena and church never set mPath, so they pass whatever mPath holds.
        mAddrImg.sprite = HttpInitCreat.LoadSprite(mSpecialDance.mPath);
    }

    void OnClickEnter()
    {
        // The bar cannot be entered without a pending task unless MianMenu.mMainShow[7] equals 1;
        // otherwise message 21290 is shown.
        if (sprDance.IsTask <= 0 && special == eSpecialDance.eBar
            && MianMenu.mMainShow[7] != 1)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent,
                Singleton<Language>.Instance.Get("21290"));
            return;
        }
        // Open but used up, meaning it has dances and MaxNum is 0 or less: offer a purchase
        // instead of entering.
        if (sprDance != null && sprDance.isOpen && sprDance.MaxNum <= 0)
        {
            AddrRecover();
            gameObject.SetActive(false);
        }
        else
        {
            Singleton<EventDispatch>.Instance.TriggerEvent("SpecialAddrGoto");
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the panel; InvitationAddrMgr.SpecialAddrSel reactivates it on the next selection.
    /// </summary>
    void OnClickExit()
    {
        this.gameObject.SetActive(false);
    }
}
