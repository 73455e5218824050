/*
 * Keeps the player's top-bar panel in step with UserPlayer. On wake it installs PlayerInfoUpdate
 * as the user's change delegate, finds its Text and Button children by index, wires the click and
 * event-dispatch handlers, then fills every field once. Later changes arrive as type names and
 * refresh only the matching text. Coin and power purchases open a confirm prompt; its Yes handler
 * checks the Masonry balance before buying or showing an error. The static counters at the bottom
 * are shared by every instance. OnDestroy undoes the registrations.
 */
using Game.Tool;
using Game.Sockets;
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PlayerInfo : MonoBehaviour
{
    private Text[] PIplayerTex;
    private Button btnPower;
    private Button mplayerInfo;
    private UserPlayer user;
    private GameObject mPlayInfo;
    private string goodId;

    /// <summary>
    /// Reads a ';'-separated price list and returns the entry for this purchase index. For
    /// "10;20;40", index 1 gives 20 and index 5 is clamped to the last entry, 40.
    /// </summary>
    public static int PriceCoin(int index)
    {
        try
        {
            string idValue = ZhLanguage.GetVariable("buy_coin_price");
            string[] arrVar = idValue.Split(';');
            // Split always yields at least one element, so the last index is Length - 1.
            if(arrVar.Length <= index)
            {
                return FontTool.tryParse(arrVar[arrVar.Length>0?arrVar.Length - 1:0]);
            }
            else
            {
                return FontTool.tryParse(arrVar[index]);
            }
        }
        catch
        {
            // If anything above throws, the fixed price 160 is returned.
            return 160;
        }
    }

    void Awake()
    {
        user = UserPlayer.Instance;
        // This is a plain assignment, so it replaces any delegate set before it. Only one panel
        // receives user changes at a time, and OnDestroy clears it.
        user.DelChange = PlayerInfoUpdate;
        // The Text array follows hierarchy order. Indices 0 to 5 are read below as name, level,
        // coin, masonry, power and VIP. Buttons 1 to 4 are coin add, masonry add, power and the
        // info window.
        PIplayerTex = gameObject.GetComponentsInChildren<Text>();
        Button[] btnAll = gameObject.GetComponentsInChildren<Button>();
        btnPower = btnAll[3];
        mplayerInfo = btnAll[4];
        mplayerInfo.AddOnClick(() =>
        {
            // The window opens only when there is no party task dialog or the dialog has finished.
            if (TaskDialog.PartyTaskDialog.Instance == null || TaskDialog.PartyTaskDialog.Instance.Is_finish)
            {
                // The window is created on the first click and reused afterwards. It is moved to
                // first sibling on every click. The PalyerMenuPlane component is added only when
                // the window is created, so it is never added twice.
                bool isNew = mPlayInfo == null;
                if (isNew)
                {
                    mPlayInfo = UIViewWindows.ShowWindows("Prefab/MainMenu/FrameBackPlane", Vector3.zero, 10011, UIViewWindows.IWindowsLayer.WinLevel1, gameObject.transform.parent, true, false);
                }
                mPlayInfo.transform.SetAsFirstSibling();
                if (isNew)
                {
                    mPlayInfo.AddComponent<PalyerMenuPlane>().MenuPlane(eMenuPlane.ePlayInfo);
                }
            }
        });
        // The head image is set at once from the stored sprite. Later changes come through the
        // "HeadChange" event registered next.
        HeadChange(PlayerInfoPlane.HeadSpr);
        Singleton<EventDispatch>.Instance.AddEvent<Sprite>("HeadChange", HeadChange);
        Singleton<EventDispatch>.Instance.AddEvent<bool>("PlayerInfoEft", OpenCloseEffect);
        btnPower.AddOnClick(OnClickPower);
        btnAll[1].AddOnClick(OnClickCoinAdd);
        btnAll[2].AddOnClick(OnClickMasonryAdd);
        SetUpdata();
    }

    void OnDestroy()
    {
        Singleton<EventDispatch>.Instance.RemoveEvent<Sprite>("HeadChange", HeadChange);
        Singleton<EventDispatch>.Instance.RemoveEvent<bool>("PlayerInfoEft", OpenCloseEffect);
        // Only buttons under this panel are cleared. Prompts are parented to transform.parent, so
        // their buttons are not touched here.
        Button[] btnAll = gameObject.GetComponentsInChildren<Button>();
        int count = btnAll.Length;
        for (int i=0;i< count;i++)
        {
            btnAll[i].onClick.RemoveAllListeners();
        }
        // Any exception while clearing the delegate is swallowed.
        try
        {
            user.DelChange = null;
        }
        catch { }
    }

    public void OpenCloseEffect(bool isBool)
    {
        Debug.Log("isBool : " + isBool);
        transform.GetChild(5).gameObject.SetActive(isBool);
    }

    private void HeadChange(Sprite spr)
    {
        Image headImg = transform.GetChild(6).GetComponent<Image>();
        headImg.sprite = spr;
        headImg.SetNativeSize();
    }

    private void OnClickCoinAdd()
    {
        if (PartyMainDown.Instance != null)
        {
            // With both counters at their default of 0, the limit prompt always shows. With total
            // 5 and count 5 it also shows, and no purchase prompt opens.
            if (coinBuyTotal <= coinBuyCount)
            {
                GameObject newGameObj = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, transform.parent, true, false);
                _PromptInfo pnt = newGameObj.GetComponent<_PromptInfo>();
                pnt.Enter(string.Format(Singleton<Language>.Instance.Get("21381"), "\n"));
                return;
            }
            GameObject buyGame = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, transform.parent, true, false);
            BuyPromptView buyView = buyGame.AddComponent<BuyPromptView>();
            // Purchases made so far select the price. With total 5 and count 2, the third price
            // entry is used and 3 purchases remaining is passed to the prompt.
            int cost = PriceCoin(coinBuyCount);
            buyView.PromptContent(Singleton<Language>.Instance.Get("21382"),
                string.Format(Singleton<Language>.Instance.Get("21383"), ZhLanguage.GetVariable("buy_coin_num")),
                cost, coinBuyTotal-coinBuyCount);
            Button buy1 = buyView.BtnYes;
            Button buy2 = buyView.BtnNo;
            buy1.onClick.AddListener(() =>
            {
                // cost was captured when the prompt opened, so the balance is checked against that
                // price.
                if (UserPlayer.Instance.Masonry >= cost)
                {
                    SerializeMode httpSend = new SerializeMode();
                    httpSend.Set();
                    HttpPublishClient httpClient = new HttpPublishClient(JsonUtility.ToJson(httpSend), "buy_coin", (str,err)=>
                    {
                        Debug.Log(str);
                        if (err != 0)
                        {
                            HttpLoop.Instance.ErrorSmgPrompt(err, null);
                            return;
                        }
                        JSONNode Json = JSONNode.Parse(str)[HttpKeys.Key_data];
                        UserPlayer.Instance.Coin = Json[HttpKeys.Key_coin].AsInt;
                        // The server's remaining chances rebuild the local count. With total 5 and
                        // remain_chance 2, coinBuyCount becomes 3.
                        coinBuyCount = coinBuyTotal - Json["remain_chance"].AsInt;
                        // Coin comes from the server reply, but Masonry is reduced locally by the
                        // captured cost.
                        UserPlayer.Instance.Masonry -= cost;
                    }, 1);
                    // The prompt is destroyed right after the request is built, without waiting
                    // for the reply. The reply callback only touches UserPlayer and the static
                    // counters.
                    buy1.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    Destroy(buyGame);
                }
                else
                {
                    // The error prompt's position is set on HttpLoop first, then error 20002 is
                    // shown under this panel.
                    HttpLoop.Instance.v3 = new Vector3(0, -866.6f, 0);
                    HttpLoop.Instance.ErrorSmgPrompt(20002, transform);
                    Destroy(buyGame);
                }

            });
            buy2.onClick.AddListener(() =>
            {
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(buyGame);
            });
        }
    }

    private void OnClickMasonryAdd()
    {
        // When entry 9 of the main-menu show table is 0, a localized message is shown and the shop
        // is not opened.
        if (MianMenu.mMainShow[9] == 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21076"));
            return;
        }
        if(PartyMainDown.Instance != null)
        {
            PartyMainDown.Instance.LoadShopView(1);
        }
    }

    /// <summary>
    /// A non-zero value opens the purchase prompt. PowerRecover passes this value to the prompt
    /// where the coin prompt passes its remaining count, and enables Yes only when it is positive.
    /// </summary>
    public static int powerBuyCount = 0;
    void OnClickPower()
    {
        if (powerBuyCount != 0)
        {
            PowerRecover("20153");
        }
        else
        {
            GameObject newGameObj = UIViewWindows.ShowWindows("Prefab/ScenePath/_PromptInfoView", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, transform.parent,true,false);
            _PromptInfo pnt = newGameObj.GetComponent<_PromptInfo>();
            Debug.Log(Singleton<Language>.Instance.Get("21062"));
            pnt.Enter(string.Format(Singleton<Language>.Instance.Get("21062"), "\n"));
        }
    }
    public void PowerRecover(string la_ID)
    {
        // A prompt with this clone name blocks a second one. The coin prompt uses the same prefab,
        // so an open coin prompt also blocks this one.
        if(GameObject.Find("Shop_Refresh_Prompt(Clone)") == null)
        {
            GameObject newGameObj = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel1, transform.parent, true, false);
            BuyPromptView buyView = newGameObj.AddComponent<BuyPromptView>();
            // The index is total minus count. With total 6 and count 4, PowerCost(2) is used.
            int cost = ZhLanguage.PowerCost(powerBuyTotal - powerBuyCount);
            buyView.PromptContent(Singleton<Language>.Instance.Get("20150"), Singleton<Language>.Instance.Get("20254"), cost, powerBuyCount);
            Transform trans = newGameObj.transform.GetChild(1);
            trans.GetChild(5).gameObject.SetActive(true);
            // The literal "100" in the localized text is replaced with the configured power
            // amount.
            trans.GetChild(5).GetComponent<Text>().text = Singleton<Language>.Instance.Get(la_ID).Replace("100",ZhLanguage.GetVariable("power_recover_num"));
            // Fixed positions move the title and the first three children of the prompt's child 1
            // to fit the extra line shown at child 5.
            buyView.TitleName.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-350f, 120f, 0f);
            trans.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-55f, 125f, 0f);
            trans.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-115f, 125f, 0f);
            trans.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-19f, 125f, 0f);
            Button buy1 = buyView.BtnYes;
            Button buy2 = buyView.BtnNo;
            if (powerBuyCount > 0)
                buy1.interactable = true;
            else
                buy1.interactable = false;
            buy1.onClick.AddListener(() =>
            {
                // A new BuyPower component is added to this object on every Yes click, before the
                // balance is checked.
                BuyPower httpBuyPower = gameObject.AddComponent<BuyPower>();
                if (UserPlayer.Instance.Masonry >= cost)
                {
                    httpBuyPower.Send(new Vector3(0, -866.6f, 0));
                    buy1.onClick.RemoveAllListeners();
                    buy2.onClick.RemoveAllListeners();
                    Destroy(newGameObj);
                }
                else
                {
                    HttpLoop.Instance.v3 = new Vector3(0, -866.6f, 0);
                    HttpLoop.Instance.ErrorSmgPrompt(20002, transform);
                    Destroy(newGameObj);
                }
            });

            buy2.onClick.AddListener(() =>
            {
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(newGameObj);
            });
        }
    }

    void PlayerInfoUpdate(string type)
    {
        // "Masonry" also refreshes the VIP label. Type names not listed here are ignored.
        switch (type)
        {
            case "Masonry":
                Player_VIP_Information();
                Player_Masonry_Infomation();
                break;
            case "Coin":
                Player_Coin_Infomation();
                break;
            case "Power":
                Player_Power_Infomation();
                break;
            case "Level":
                Player_Level_Infomation();
                break;
            case "Nick":
                Player_Name_Infomation();
                break;
        }
    }

    private void PowerRecover(int value1,int value2)
    {
        user.Power = value2;
        Player_Power_Infomation();
    }

    private void SetUpdata()
    {
        Player_Name_Infomation();
        Player_Level_Infomation();
        Player_Power_Infomation();
        Player_Coin_Infomation();
        Player_Masonry_Infomation();
        Player_VIP_Information();
    }
    private void Player_Name_Infomation()
    {
        PIplayerTex[0].text = user.Nick;
    }
    private void Player_Level_Infomation()
    {
        PIplayerTex[1].text = string.Format(Singleton<Language>.Instance.Get("20223"), user.Level);
    }
    public void Player_Power_Infomation()
    {
        // The cast makes this float division. With power 60 of 120 the fill is 0.5, where integer
        // division would give only 0 or 1.
        PIplayerTex[4].transform.parent.GetChild(0).GetComponent<Image>().fillAmount = (float)user.Power / user.PowerMax;
        PIplayerTex[4].text = user.Power + "/" + user.PowerMax;
    }

    public void Player_Coin_Infomation()
    {
        PIplayerTex[2].text = user.Coin.ToString();
    }

    public void Player_Masonry_Infomation()
    {
        PIplayerTex[3].text = user.Masonry.ToString();
    }

    public void Player_VIP_Information()
    {
        if (Game.UserData.UserVip.Instance.VipLevel > 0)
        {
            // The VIP text's parent is shown or hidden together with the text, based on whether
            // the VIP level is above 0.
            PIplayerTex[5].transform.parent.gameObject.SetActive(true);
            PIplayerTex[5].text = Singleton<Language>.Instance.Get("20217") + Game.UserData.UserVip.Instance.VipLevel.ToString();
        }
        else
        {
            PIplayerTex[5].transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// These counters are static, so every panel instance and the purchase callbacks share them.
    /// All start at 0.
    /// </summary>
    public static int coinBuyCount = 0; public static int coinBuyTotal = 0; public static int powerBuyTotal = 0;
}
