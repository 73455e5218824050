/*
 * Builds and runs the player profile panel. The first PlayerInfoGet call creates the panel prefab
 * and fills in the avatar, nickname, introduction, level, experience bar, uid and VIP level. It
 * also wires buttons that open popups for avatar choice, nickname change, redeem codes, the team
 * window, the VIP view and SDK logout. The nickname and redeem-code flows share one
 * "ChangeUserName" popup, and each opening resets its confirm listener, character limit and texts.
 * The avatar choice passes through the static mHeadKey, which the scroll-centering callback writes
 * and the confirm button reads. Server replies come back through HttpPublishClient callbacks that
 * update UserPlayer, and redeem rewards are shown one by one by a self-chaining RewardShow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;
using Game.Sockets;
using SimpleJSON;
using System;
using Game.Tool;
using Framework;
using Game.Sdk;
using UnityEngine.SceneManagement;

/// <summary>
/// 通用信息
/// </summary>
public class PlayerInfoPlane : PlayerInfoBase, IPlayerInfo
{
    /// <summary>
    /// Language table keys as used below: 20134 is the fallback introduction text, 20027 and 20028
    /// label the avatar popup's confirm and cancel buttons, and 20030 is the prompt for an empty or
    /// unchanged nick.
    /// </summary>
    public static readonly string la_20134 = "20134";
    public static readonly string la_20027 = "20027";
    public static readonly string la_20028 = "20028";
    public static readonly string la_20030 = "20030";
    public static readonly string head_3 = "head_3";
    public static readonly string palyerInfo = "UI/PalyerInfo/";
    /// <summary>
    /// Key of the avatar sprite currently centered or chosen. It is static, so all instances share
    /// it, and it is reset to head_3 on close and when the avatar popup is first built.
    /// </summary>
    private static string mHeadKey = head_3;

    /// <summary>
    /// Last known introduction text. On close, RemoveAllPlaneOnClick compares the input field
    /// against it to decide whether to send a change request.
    /// </summary>
    private string mInfoContent;
    /// <summary>
    /// 游戏名称修改
    /// </summary>
    private GameObject changeName;
    /// <summary>
    /// 当前头像
    /// </summary>
    private static Sprite mHeadSpr;
    /// <summary>
    /// 头像选择
    /// </summary>
    private GameObject selectHead;
    /// <summary>
    /// 邀请码奖励列表
    /// </summary>
    private List<RewardTask> rewardList;
    /// <summary>
    /// 邀请码奖励领取下标
    /// </summary>
    private int bigcurrIndex;
    /// <summary>
    /// Team window, created on first click and then only re-shown.
    /// </summary>
    private GameObject teamGame;

    public PlayerInfoPlane()
    {
        this.index = 0;
        mInfoContent = Language.Instance.Get(la_20134);
        this.mTitle = "7_zi_1";
        // The prefab path is taken relative to the base class's InfoPath, and PlayerInfoGet
        // instantiates it.
        this.mPath = InfoPath + "PalyerInfoPlan";
    }
    public static Sprite HeadSpr
    {
        get
        {
            // Lazily loads head_3 from the packed avatar sprites when no avatar has been set yet.
            if (mHeadSpr == null)
            {
                mHeadSpr = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Head"), head_3);
                mHeadKey = head_3;
            }
            return mHeadSpr;
        }
        set
        {
            // A null value falls back to head_3. The key always follows the stored sprite's name,
            // and "HeadChange" fires on every set with the resulting sprite.
            mHeadSpr = value;
            if (mHeadSpr != null)
            {
                mHeadKey = mHeadSpr.name;
            }
            else
            {
                mHeadSpr = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Head"), head_3);
                mHeadKey = head_3;
            }

            EventDispatch.Instance.TriggerEvent<Sprite>("HeadChange", mHeadSpr);
        }
    }
    /// <summary>
    /// 存储数据
    /// </summary>
    public override void RemoveAllPlaneOnClick()
    {
        mHeadKey = head_3;
        base.RemoveAllPlaneOnClick();
        // Child 6 of the panel's first child is the introduction input. A changed text is sent
        // after block-word filtering, and the filter flag is ignored here, so the filtered text
        // goes out either way. The reply is handled by ChangeIntroduction.
        string arg = game.transform.GetChild(0).GetChild(6).GetComponent<InputField>().text;
        if (arg != mInfoContent)
        {
            bool isPinBiz = false;
            new HttpPublishClient(JsonUtility.ToJson(new NickName(CheckPinBiz(out isPinBiz, arg))), 
                "change_self_introduction", ChangeIntroduction);
        }
        if (changeName != null)
        {
            // Passing true includes inactive buttons, so listeners are cleared even on hidden
            // popups.
            Button[] btns = changeName.GetComponentsInChildren<Button>(true);
            for (int i = 0, length = btns.Length; i < length; i++)
            {
                btns[i].onClick.RemoveAllListeners();
            }
        }
        if (selectHead != null)
        {
            CenterOnChild centerChild = selectHead.GetComponentInChildren<CenterOnChild>();
            // Unsubscribing keeps a closed panel from still writing mHeadKey when the scroll view
            // recenters.
            centerChild.onCenter -= this.OnCenterHandler;

            Button[] btns = selectHead.GetComponentsInChildren<Button>(true);
            for (int i = 0, length = btns.Length; i < length; i++)
            {
                btns[i].onClick.RemoveAllListeners();
            }
        }
    }
    /// <summary>
    /// 检查屏蔽字
    /// </summary>
    /// <param name="isPinBiz"></param>
    /// <param name="nick"></param>
    /// <returns></returns>
    private string CheckPinBiz(out bool isPinBiz, string nick)
    {
        isPinBiz = true;
        var builder = new System.Text.StringBuilder(nick);
        // The block-word dictionary is loaded from pbz.txt on first use, while it is still empty.
        if (CannotUseWord.mDicPbz.Count == 0)
        {
            CannotUseWord.LoadStreamingText("pbz.txt");
        }
        nick = CheckCannotUseWord.CheckNamePbz(nick);
        // isPinBiz ends up true only when the filter returned the text unchanged, meaning no
        // blocked word was found. Any replacement makes the strings differ and sets it to false.
        if (builder.ToString() != nick)
        {
            isPinBiz = false;
        }
        return nick;
    }
    /// <summary>
    /// 游戏名称修改
    /// </summary>
    private void OnClickChangeNick()
    {
        // The popup is shared with OnClickRedeemCode, so whichever flow opens it first creates it
        // and adds the close-button listener.
        if (changeName == null)
        {
            changeName = HttpInitCreat.InitHttpInitCreat(InfoPath + "ChangeUserName", game.transform);
            changeName.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() =>
            {
                changeName.SetActive(false);
            });
        }
        changeName.SetActive(true);
        string strCostMas = ZhLanguage.GetVariable("name_change");
        int nCostMas = 500;
        // int.TryParse writes 0 when parsing fails, so the 500 does not survive an unparsable
        // "name_change" value.
        int.TryParse(strCostMas, out nCostMas);
        changeName.transform.GetChild(2).GetComponent<Text>().text = Language.Instance.Get("21413");
        changeName.transform.GetChild(1).GetComponentInChildren<Text>().text = Language.Instance.Get("20026");
        Button btn = changeName.transform.GetChild(3).GetComponent<Button>();
        // The redeem-code flow also adds a confirm listener to this shared button, so old
        // listeners are cleared before adding this flow's handler.
        btn.onClick.RemoveAllListeners();
        InputField field = changeName.GetComponentInChildren<InputField>();
        field.characterLimit = 14;
        field.text = string.Empty;
        btn.onClick.AddListener(() =>
        {
            string oldText = field.text;
            string txt = field.text;
            Debug.Log(UserPlayer.Instance.Masonry);
            // The balance check runs before any text check, so a player without enough Masonry
            // gets prompt 20002 even for an empty input.
            if (UserPlayer.Instance.Masonry < nCostMas)
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002, changeName.transform, null);
                return;
            }
            if (!string.IsNullOrEmpty(txt) && txt != UserPlayer.Instance.Nick)
            {
                bool isPinBiz = true;
                // The filtered text is written back into the input so the player sees the masked
                // words. The request only goes out when filtering changed nothing, and it sends
                // the original text.
                changeName.transform.GetChild(1).GetComponent<InputField>().text = CheckPinBiz(out isPinBiz, oldText);
                if (isPinBiz)
                {
                    new HttpPublishClient(JsonUtility.ToJson(new NickName(txt)), "change_nickname", ChangeNickSmg);
                    changeName.SetActive(false);
                }
                else
                {
                    HttpLoop.Instance.ErrorSmgPrompt(0, changeName.transform, Language.Instance.Get("20154"));
                }
            }
            else
            {
                // An empty nick, or one equal to the current nick, shows the la_20030 prompt on
                // the panel instead of the popup.
                HttpLoop.Instance.ErrorSmgPrompt(-1, game.transform, Language.Instance.Get(la_20030));
            }
        });
        changeName.transform.GetChild(5).gameObject.SetActive(true);
        // Child 5 of the popup shows the cost, and the redeem-code flow hides it again.
        changeName.transform.GetChild(5).GetChild(3).GetComponent<Text>().text = strCostMas;
    }
    private void ChangeNickSmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, game.transform.parent);
            return;
        }
        // On success the client deducts the cost the popup showed (Variable name_change), and the
        // displayed and stored nick are both taken from the server's "text" field.
        UserPlayer.Instance.Masonry -= FontTool.tryParse(ZhLanguage.GetVariable("name_change"));
        // The reply's data node carries the accepted nick under "text".
        JSONNode json = JSONNode.Parse(smg)[HttpKeys.Key_data];
        string str = json["text"];
        game.transform.GetChild(0).GetChild(3).GetComponentInChildren<Text>().text = UserPlayer.Instance.Nick = str;
    }
    private void ChangeIntroduction(string smg, int error)
    {
        if (error != 0)
        {
            // Both a failed request and an empty server text fall back to the default
            // introduction. The result is copied into UserPlayer so the next PlayerInfoGet shows
            // it.
            mInfoContent = Language.Instance.Get(la_20134);
        }
        else
        {
            JSONNode json = JSONNode.Parse(smg)[HttpKeys.Key_data];
            mInfoContent = json["text"];
        }
        if (string.IsNullOrEmpty(mInfoContent))
        {
            mInfoContent = Language.Instance.Get(la_20134);
        }
        UserPlayer.Instance.infoContent = mInfoContent;
    }
    private void OnClickSelectHead()
    {

        if (selectHead != null)
        {
            // Re-showing keeps the existing items and listeners, and mHeadKey keeps whatever was
            // last centered.
            selectHead.SetActive(true);
            return;
        }
        // With the key reset to head_3, confirming without scrolling picks head_3.
        mHeadKey = head_3;
        selectHead = HttpInitCreat.InitHttpInitCreat(InfoPath + "PlayerInfoTop", game.transform);
        PlayerHeadMgr mHeadMgr = Singleton<PlayerHeadMgr>.Instance;
        List<string> keys = mHeadMgr.KeyGet();
        Transform rect;
        GameObject x;
        Image y;
        if (keys != null)
        {
            rect = selectHead.GetComponentInChildren<GridLayoutGroup>().transform;
            for (int i = 0; i < keys.Count; i++)
            {
                string index = keys[i];
                x = HttpInitCreat.InitHttpInitCreat(InfoPath + "HeadItem", rect.transform);
                // Each item is named by its avatar key, which is how OnCenterHandler recovers the
                // key from the centered object.
                x.name = index;
                y = x.GetComponent<Image>();
                y.sprite = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Head"), index);
                y.SetNativeSize();
            }
        }
        // CenterOnChild is added to the ScrollRect's object and reports every item it centers
        // through onCenter.
        CenterOnChild centerChild = selectHead.GetComponentInChildren<ScrollRect>().gameObject.AddComponent<CenterOnChild>();
        centerChild.onCenter += this.OnCenterHandler;
        Transform trm = selectHead.transform.GetChild(2);
        trm.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            if (game != null)
            {
                // Assigning HeadSpr raises "HeadChange", and the panel's own avatar image is
                // updated directly as well.
                HeadSpr = HttpInitCreat.LoadPackerSprite(Resources.LoadAll("UI/PalyerInfo/Head"), mHeadKey);
                Image image = game.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>();
                image.sprite = mHeadSpr;
                image.SetNativeSize();
            }
            // The key is turned into a numeric index, for example "head_7.png" becomes "7" and
            // then 7. A key that does not parse sends 0.
            string strNum = mHeadKey.Replace("head_", string.Empty);
            strNum = strNum.Replace(".png", string.Empty);
            int headIndex = 0;
            int.TryParse(strNum, out headIndex);
            Debug.Log(headIndex);
            // No callback is passed, so the client does not look at the server's reply to the
            // avatar change.
            new HttpPublishClient(JsonUtility.ToJson(new HeadName(headIndex)), "change_portrait", null);
            selectHead.SetActive(false);
            // A new description popup is created on every confirm and is destroyed by its own
            // button. The ".png" suffix is removed first so HeadContentGet is queried with the
            // bare key.
            GameObject gameContent = HttpInitCreat.InitHttpInitCreat(InfoPath + "PlayerInfoTopInfo", game.transform);
            mHeadKey = mHeadKey.Replace(".png", string.Empty);
            gameContent.transform.GetChild(1).GetComponent<Text>().text = mHeadMgr.HeadContentGet(mHeadKey);
            Button btnGame = gameContent.transform.GetChild(3).GetComponent<Button>();
            btnGame.interactable = true;
            btnGame.onClick.AddListener(() =>
            {
                btnGame.onClick.RemoveAllListeners();
                HttpInitCreat.DestroyCreat(gameContent);
            });
        });
        trm.GetChild(1).GetComponentInChildren<Text>().text = Language.Instance.Get(la_20027);
        trm.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            selectHead.SetActive(false);
        });
        trm.GetChild(2).GetComponentInChildren<Text>().text = Language.Instance.Get(la_20028);
    }
    private void OnCenterHandler(GameObject centerChild)
    {
        // The centered object's name is the avatar key set in OnClickSelectHead.
        mHeadKey = centerChild.name;
    }
    private void OnClickRedeemCode()
    {
        if (changeName == null)
        {
            changeName = HttpInitCreat.InitHttpInitCreat(InfoPath + "ChangeUserName", game.transform);
            changeName.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() =>
            {
                changeName.SetActive(false);
            });
        }
        changeName.SetActive(true);
        Button btn = changeName.transform.GetChild(3).GetComponent<Button>();
        // The confirm button is shared with the nickname flow, so its handler is cleared before
        // adding this flow's handler.
        btn.onClick.RemoveAllListeners();
        InputField field = changeName.GetComponentInChildren<InputField>();
        // Redeem codes allow 100 characters, while nicknames allow 14.
        field.characterLimit = 100;
        field.text = string.Empty;
        btn.onClick.AddListener(() =>
        {
            string txt = field.text;
            if (!string.IsNullOrEmpty(txt))
            {
                new HttpPublishClient(JsonUtility.ToJson(new codeMode(txt)), "use_activation_code", RedeemCodeSmg);
                changeName.SetActive(false);
            }
            else
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, changeName.transform, Language.Instance.Get("21414"));
            }
        });
        // The cost display from the nickname flow is hidden and the title text is cleared.
        changeName.transform.GetChild(5).gameObject.SetActive(false);
        changeName.transform.GetChild(2).GetComponent<Text>().text = Language.Instance.Get("21415");
        changeName.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
    }
    private void OnClickTeam()
    {
        if (teamGame != null)
        {
            teamGame.SetActive(true);
            return;
        }
        // The window is created under the panel on first click only.
        teamGame = HttpInitCreat.InitHttpInitCreat(InfoPath + "UIWindowTeamLv2", game.transform);
    }

    private void RedeemCodeSmg(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, game.transform.parent);
            return;
        }
        // The gift_info object holds flat keys such as "activation_money1_num" or
        // "activation_item2_id".
        JSONNode giftJson = JSONNode.Parse(smg)[HttpKeys.Key_data]["gift_info"];
        JSONClass jsonClass = giftJson as JSONClass;
        string[] ary = jsonClass.Keys();
        int length = ary == null ? 0 : ary.Length;
        //货币
        Dictionary<string, string> moneyDic = new Dictionary<string, string>();
        //道具
        Dictionary<string, string> itemDic = new Dictionary<string, string>();
        for (int i = 0; i < length; i++)
        {
            // Keys are sorted by substring. A "quest_activation_item…" key also contains
            // "activation_item", so it lands in itemDic.
            if (ary[i].Contains("activation_money"))
            {
                moneyDic.Add(ary[i], giftJson[ary[i]]);
            }
            else if (ary[i].Contains("activation_item"))
            {
                itemDic.Add(ary[i], giftJson[ary[i]]);
            }
        }
        if (rewardList == null)
        {
            rewardList = new List<RewardTask>();
        }
        else
        {
            rewardList.Clear();
        }
        bigcurrIndex = 0;
        // Three keys are counted per reward, numbered from 1. For example, 6 money keys give
        // rewards 1 and 2, and only their _num and _type keys are read.
        length = moneyDic.Count / 3;
        for (int i = 1; i < length+1; i++)
        {
            RewardTask rt = new RewardTask();
            rt.RewardNum = moneyDic["activation_money" + i + "_num"];
            rt.Rewardtype = moneyDic["activation_money" + i + "_type"];
            rewardList.Add(rt);
        }
        length = itemDic.Count / 3;
        for (int i = 1; i < length + 1; i++)
        {
            string type;
            if (!itemDic.TryGetValue("activation_item" + i + "_type", out type))
            {
                // When the plain type key is missing, the quest_-prefixed key is used instead.
                type = itemDic["quest_activation_item" + i + "_type"];
            }
            string id = itemDic["activation_item" + i + "_id"];
            string num = itemDic["activation_item" + i + "_num"];
            // A "set" reward expands into one cloth reward per suit part, each with the same num.
            // A suit id not found in SuitModleMgr adds nothing, and int.Parse throws on a
            // non-numeric id.
            if (type == "set")
            {
                Dictionary<int, Suit> dic= Singleton<SuitModleMgr>.Instance.DicSuit;
                Suit writ;
                if (dic.TryGetValue(int.Parse(id),out writ))
                {
                    for (int j = 0; j < writ.suitPartModle.Count; j++)
                    {
                        RewardTask rt = new RewardTask();
                        rt.RewardNum = num;
                        rt.Rewardtype = "cloth";
                        rt.rewardId = writ.suitPartModle[j].ToString();
                        rewardList.Add(rt);
                    }
                }
            }
            else
            {
                RewardTask rt = new RewardTask();
                rt.RewardNum = num;
                rt.Rewardtype = type;
                rt.rewardId = id;
                rewardList.Add(rt);
            }
        }
        // This starts the display chain at index 0, which was reset above.
        RewardShow();
    }
    /// <summary>
    /// 奖励显示
    /// </summary>
    private void RewardShow()
    {
        // The chain stops once the index passes the last entry, which covers an empty list too.
        if (rewardList.Count <= bigcurrIndex)
        {
            return;
        }
        string type = rewardList[bigcurrIndex].Rewardtype;
        Game.Award.eAwardType tttt = Game.Award.eAwardType.eNone;
        tttt = Game.Award.AwardMgr.GetType(type);
        // Types that AwardMgr does not recognise are skipped by recursing to the next entry.
        if (tttt == Game.Award.eAwardType.eNone)
        {
            bigcurrIndex++;
            this.RewardShow();
            return;
        }
        if (tttt == Game.Award.eAwardType.eCloth)
        {
            IconModleMgr.Intante.SetClothIconNum(FontTool.tryParse(rewardList[bigcurrIndex].rewardId), 1, 2);
        }
        // RewardShow is passed as the completion callback, so the next reward is shown from that
        // callback. The index is advanced right after this call so the callback reads the
        // following entry.
        Game.Award.AwardMgr.Get(tttt).AwardShow(FontTool.tryParse(rewardList[bigcurrIndex].rewardId), game.transform.parent, RewardShow, FontTool.tryParse(rewardList[bigcurrIndex].RewardNum));
        bigcurrIndex++;
    }

    private void LoadLogin(string smg)
    {
        Debug.Log("sdk LoginOut : " + smg);
        try
        {
            // The SDK reports "0" for success. Any other result only resets InitClear and stays on
            // this screen.
            if (smg != "0")
            {
                Debug.Log("sdk LoginOut fail");
                InitClear.InitReset();
                return;
            }
        }
        catch
        {
            Debug.Log("sdk LoginOut Error");
            return;
        }
        // On success the SDK manager object is destroyed, DestroyExit runs on the persistent
        // object, and the login scene is loaded.
        InitClear.InitReset();
        UnityEngine.Object.Destroy(SdkManage.Instatice);
        GameObjectDont.GDInstance.DestroyExit();
        SceneManager.LoadScene("GameLogin");
    }

    void IPlayerInfo.PlayerInfoGet(Transform parent)
    {
        // The panel is built only once, and later calls do nothing. IPlayerInfo.SetActive toggles
        // visibility afterwards.
        if (game == null)
        {
            // This registers the logout result handler that runs when the logout button below
            // triggers SDK LoginOut.
            SdkManage.SdkBridgeSame.AddSdkBridgeSameEvent(AppMsg.AccountLoginOut, LoadLogin);
            UserPlayer user = UserPlayer.Instance;
            game = HttpInitCreat.InitHttpInitCreat(mPath, parent);
            Transform tram = game.transform;
            Transform trm = tram.GetChild(0);
            trm.GetChild(1).GetComponentInChildren<Button>().onClick.AddListener(this.OnClickSelectHead);
            Image image = trm.GetChild(1).GetChild(0).GetComponent<Image>();
            image.sprite = mHeadSpr;
            image.SetNativeSize();
            trm.GetChild(2).gameObject.SetActive(false);
            trm.GetChild(2).GetComponentInChildren<Text>().text = Language.Instance.Get("20023");
            trm.GetChild(4).GetComponent<Button>().onClick.AddListener(this.OnClickChangeNick);
            trm.GetChild(3).GetComponentInChildren<Text>().text = user.Nick;
            mInfoContent = user.infoContent;
            if (string.IsNullOrEmpty(mInfoContent))
            {
                mInfoContent = user.infoContent = Language.Instance.Get(la_20134);
            }
            trm.GetChild(6).GetComponent<InputField>().text = mInfoContent;
            trm.GetChild(8).GetComponentInChildren<Text>().text = string.Format(Language.Instance.Get("20223"), user.Level);
            int max_exp = GameExp.GetUpAGameExp(user.Level);
            int current_exp = user.Current_exp;
            // A max_exp of 0 gives an empty bar instead of a division by zero. For example, 30 of
            // 120 gives a size of 0.25.
            trm.GetChild(7).GetComponent<Scrollbar>().size = max_exp == 0?0:current_exp * 1f / max_exp;
            // This reads child 6 of the panel root, not of trm, and shows the experience still
            // needed, max_exp minus current_exp.
            game.transform.GetChild(6).GetComponent<Text>().text = Language.Instance.Get("20257") + (max_exp - current_exp);
            // Only the uid part before the first '#' is shown.
            trm.GetChild(9).GetComponentInChildren<Text>().text = Language.Instance.Get("21416") + user.uid.Split('#')[0];
            tram.GetChild(1).GetComponent<Button>().onClick.AddListener(this.OnClickRedeemCode);
            // The redeem button is hidden only when "redeem_code_open" equals "0", and any other
            // value shows it.
            tram.GetChild(1).gameObject.SetActive(ZhLanguage.GetVariable("redeem_code_open")=="0"?false:true);
            tram.GetChild(2).GetComponent<Button>().onClick.AddListener(this.OnClickTeam);
            tram.GetChild(5).GetComponent<Button>().onClick.AddListener(()=>
            {
                SdkManage.SdkBridgeSame.LoginOut();
            });
            tram.GetChild(7).gameObject.SetActive(true);
            Button btn = tram.GetChild(7).GetChild(0).GetComponent<Button>();
            btn.onClick.AddListener(()=>
            {
                LoadVIPView(tram);
            });
            btn.transform.GetChild(0).GetComponent<Text>().text = Game.UserData.UserVip.Instance.VipLevel.ToString();
        }
    }
    private void LoadVIPView(Transform tram)
    {
        // A new VIP view is created under the panel's parent on every click.
        GameObject vip = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/VIPInterview",tram.parent);
    }

    void IPlayerInfo.SetActive(bool isActive)
    {
        if (game != null)
        {
            game.SetActive(isActive);
        }
    }

    string IPlayerInfo.TitleName
    {
        get
        {
            return mTitle;
        }
    }
}
