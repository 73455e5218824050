/*
 * Drives the exit bar of the party dress-up screen. Its behavior depends on
 * PartModleData.instance.plane: the main panel, the match panel, or any other panel. Awake wires
 * the child buttons for that mode, and the exit handlers save outfits to the server, open helper
 * views and load the next scene through GameStartLogic. In match mode, saving goes through a
 * naming view that raises "userMatchName". MatchYesUpdata may then ask for confirmation,
 * MatchNameUpdata posts the outfit, and ReviceMath loads the match scene only after a success
 * reply.
 */
using Game.Logic;
using Game.ModleMate;
using Game.Party;
using Game.Sockets;
using Game.Tool;
using Game.Match;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Logic.Party;


/// <summary>
/// 派对活动的退出Prefab脚本
/// </summary>
public class PartyTaskInfoExit : UIBaseMono
{
    /// <summary>
    /// Buttons under this object in hierarchy order, used as fixed slots: 0 changes clothes or
    /// opens tasks, 1 exits without saving, 2 confirms the exit, 3 and 4 share.
    /// </summary>
    private Button[] PTIEbutton;
    private GameObject PTIEinfo;            //派对信息界面
    private GameObject PTIEtask;            //派对任务界面
    private GameObject macthCompetitionChange;
    private GameStartLogic PTIEstart;
    private PartModleData PartModle_data;
    private UIBaseMono setNameView;
    private string path = "Prefab/Talk/";

    void Awake()
    {
        PartModle_data = PartModleData.instance;
        PTIEbutton = GetComponentsInChildren<Button>();
        // Main mode keeps the two share buttons only for players above level 3 and destroys them
        // otherwise.
        if (PartModle_data.plane == PanelEnum.MianEnum)
        {
            PTIEbutton[2].onClick.AddListener(PTIEexitParty);
            if (UserPlayer.Instance.Level > 3)
            {
                PTIEbutton[3].onClick.AddListener(PTI_FBShare);
                PTIEbutton[4].onClick.AddListener(PTI_KKShare);
            }
            else
            {
                Destroy(PTIEbutton[3].gameObject);
                Destroy(PTIEbutton[4].gameObject);
            }
        }
        else if (PartModle_data.plane == PanelEnum.MatchEnum)
        {
            PTIEbutton[2].onClick.AddListener(PTIEexitParty);//确定退出保存数据
            // The naming view opened by PTIEexitParty raises this event with the entered name;
            // MatchLaod removes the subscription again.
            Singleton<EventDispatch>.Instance.AddEvent<string>("userMatchName", MatchYesUpdata);
            SerializeMode ph_json = new SerializeMode();
            ph_json.Set();
            // Fetches the competition outfit data at once; the reply goes to IconModleMgr, not to
            // this script.
            new HttpPublishClient(JsonUtility.ToJson(ph_json), "get_competition_cloth", IconModleMgr.Intante.MatchClothFromServer, 1);
            // In match mode slot 0 becomes the paid reshuffle button, restyled from the match
            // atlas and moved.
            PTIEbutton[0].onClick.AddListener(ResetChangeClothes);
            Image changeSpr = PTIEbutton[0].GetComponent<Image>();
            Object[] sprs = Resources.LoadAll("UI/Match/Macth_1");
            changeSpr.sprite = HttpInitCreat.LoadPackerSprite(sprs, "1_dapeizhujiemian_3");
            changeSpr.SetNativeSize();
            changeSpr.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(110, -1500, 0);
            changeSpr.transform.GetChild(0).gameObject.SetActive(false);

            // Destroy leaves the array slots in place, so indices 0 to 2 still refer to the same
            // buttons.
            Destroy(PTIEbutton[3].gameObject);
            Destroy(PTIEbutton[4].gameObject);
        }
        else
        {
            PTIEbutton[0].onClick.AddListener(PTIEtaskParty);
            Destroy(PTIEbutton[2].gameObject);
            Destroy(PTIEbutton[3].gameObject);
            Destroy(PTIEbutton[4].gameObject); 
        }
        PTIEbutton[1].onClick.AddListener(PTIEexitPartyNoSave);
        PTIEstart = GameStartLogic.Instance;
    }

    /// <summary>
    /// Leaves for the match scene; used by the match-mode no-save exit and by ReviceMath on
    /// success. Removing the event stops MatchYesUpdata from being called after the scene changes.
    /// </summary>
    private void MatchLaod()
    {
        PartManage.Instance.OnDestroyExit();
        Singleton<EventDispatch>.Instance.RemoveEvent<string>("userMatchName", MatchYesUpdata);
        PTIEstart.LoadScence("GameMatch");

        PTIEbutton[0].onClick.RemoveAllListeners();
        PTIEstart.loadOverDo();
    }

    /// <summary>
    /// With no saved match outfit the name is saved at once; otherwise the shared prompt is reused,
    /// with the children shown by ResetChangeClothes hidden, to ask before the saved outfit is
    /// replaced.
    /// </summary>
    void MatchYesUpdata(string value)
    {
        setNameView.gameObject.SetActive(false);
        if (UserPlayer.Instance.muserMatch.ClothMatchList.Count == 0)
        {
            MatchNameUpdata(value);
            return;
        }
        //加载编辑框
        if (macthCompetitionChange == null)
        {
            macthCompetitionChange = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent, Vector3.zero);
        }
        Text changeSmg = GetObject<Text>("RefreshPrompt_ConstValue_Font2", macthCompetitionChange);
        changeSmg.fontSize = 45;
        RectTransform changeRect = changeSmg.GetComponent<RectTransform>();
        changeRect.sizeDelta = new Vector2(650, 175);
        changeRect.anchoredPosition3D = new Vector3(0, 30, 0);
        macthCompetitionChange.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        macthCompetitionChange.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        macthCompetitionChange.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        macthCompetitionChange.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
        changeSmg.text = Singleton<Language>.Instance.Get("21045");
        //赋值按钮行为
        GetObject<Button>("RefreshPrompt_ChangeValue_Exit", macthCompetitionChange).onClick.AddListener(() =>
       {
           // Listeners are added each time the prompt opens, so both buttons clear all of them
           // before hiding it.
           RemoveMacthChange();
           macthCompetitionChange.SetActive(false);
       });
        // Only this path hands the name on to MatchNameUpdata and overwrites the outfit.
        GetObject<Button>("RefreshPrompt_ChangeValue_Buy", macthCompetitionChange).onClick.AddListener(() =>
        {
            RemoveMacthChange();
            macthCompetitionChange.SetActive(false);
            MatchNameUpdata(value);
        });
        macthCompetitionChange.SetActive(true);
    }

    /// <summary>
    /// Clears every button in the prompt, inactive ones included, so the next opening has only its
    /// own handlers; does nothing before the prompt exists.
    /// </summary>
    void RemoveMacthChange()
    {
        if (macthCompetitionChange == null)
        {
            return;
        }
        UnityEngine.UI.Button[] bArray = macthCompetitionChange.GetComponentsInChildren<Button>(true);
        int msgLength = (bArray == null ? 0 : bArray.Length);
        for (int i = 0; i < msgLength; i++)
        {
            bArray[i].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// The match list is built from DicCurrClothes before ClearCurrClothes is called, then posted
    /// with the name; ReviceMath gets the reply.
    /// </summary>
    void MatchNameUpdata(string value)
    {
        PartManage.Instance.ClothDanceSave();
        UserPlayer.Instance.muserMatch.ClothMatchList.Clear();
        UserPlayer.Instance.muserMatch.ClothMatchList = new List<ClothModle>(PartModle_data.DicCurrClothes.Values);
        PartModle_data.ClearCurrClothes();
        string match = JsonUtility.ToJson(new SetCompetitionDress(UserPlayer.Instance.muserMatch.ClothMatchList, value));
        new HttpPublishClient(match, "set_competition_dress", ReviceMath, 1);
    }

    /// <summary>
    /// A nonzero error shows the server message and keeps the player here; only 0 moves on.
    /// </summary>
    void ReviceMath(string smg, int error)
    {
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, null, null);
            return;
        }
        MatchLaod();
    }

    /// <summary>
    /// Scale and anchored position are reset after parenting, since SetParent keeps the world
    /// transform by default.
    /// </summary>
    GameObject PTIEinstance(GameObject pRMgo, Transform pRMtrans)
    {
        GameObject pRMgogo = Instantiate(pRMgo);
        pRMgogo.transform.SetParent(pRMtrans);
        pRMgogo.transform.localScale = Vector3.one;
        pRMgogo.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        return pRMgogo;
    }


    /// <summary>
    /// Opens the shared prompt as a paid reshuffle, showing the price from PriceChangeRank; that
    /// price is captured when the prompt opens.
    /// </summary>
    void ResetChangeClothes()
    {
        int price = SetCompetitionDressSmg.PriceChangeRank();
        //加载编辑框
        if (macthCompetitionChange == null)
        {
            macthCompetitionChange = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/Shop_Refresh_Prompt", transform.parent, Vector3.zero);
        }
        GetObject<Text>("RefreshPrompt_ChangeValue_CoinNum", macthCompetitionChange).text = price.ToString();
        Text changeSmg = GetObject<Text>("RefreshPrompt_ConstValue_Font2", macthCompetitionChange);
        changeSmg.fontSize = 45;
        RectTransform changeRect = changeSmg.GetComponent<RectTransform>();
        changeRect.sizeDelta = new Vector2(650, 175);
        changeRect.anchoredPosition3D = Vector3.zero;
        macthCompetitionChange.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        macthCompetitionChange.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        macthCompetitionChange.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        macthCompetitionChange.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
        changeSmg.text = Singleton<Language>.Instance.Get("21046");
        //赋值按钮行为
        GetObject<Button>("RefreshPrompt_ChangeValue_Exit", macthCompetitionChange).onClick.AddListener(() =>
       {
            RemoveMacthChange();
           macthCompetitionChange.SetActive(false);
       });
        GetObject<Button>("RefreshPrompt_ChangeValue_Buy", macthCompetitionChange).onClick.AddListener(() =>
        {
            RemoveMacthChange();
            macthCompetitionChange.SetActive(false);
            // E.g. price 30 with Masonry 20 shows error 20002 and sends nothing.
            if (UserPlayer.Instance.Masonry < price)
            {
                HttpLoop.Instance.ErrorSmgPrompt(20002, transform, null);
                return;
            }
            // The reply goes to IconModleMgr; the counter and local Masonry are updated right
            // after sending, without waiting for it.
            SerializeMode ph_json = new SerializeMode();
            ph_json.Set();
            new HttpPublishClient(JsonUtility.ToJson(ph_json), "random_competition_cloth", IconModleMgr.Intante.MatchClothFromServer, 1);
            SetCompetitionDressSmg.RandomClothTimes += 1;
            UserPlayer.Instance.Masonry -= price;
        });
        macthCompetitionChange.SetActive(true);
    }
    /// <summary>
    /// 派对 娱乐任务界面
    /// </summary>
    private void PTIEtaskParty()
    {
        // The task panel is loaded once and reused.
        if (PTIEtask == null)
        {
            Object pRMtaskgo1 = Resources.Load("Prefab/MainMenu/Task_Plane");
            PTIEtask = PTIEinstance(pRMtaskgo1 as GameObject, transform.parent);
        }

        PTIEtask.SetActive(true);
    }


    /// <summary>
    /// 退出派对--不保存退出
    /// </summary>
    public void PTIEexitPartyNoSave()
    {
        // Main mode leaves without sending clothes; removing the listener makes later clicks do
        // nothing.
        if (PartModle_data.plane == PanelEnum.MianEnum)
        {
            PartManage.Instance.OnDestroyExit();
            PTIEbutton[1].onClick.RemoveAllListeners(); //不保存退出
            HttpInitCreat.InitHttpInitCreat("Prefab/Party/Screenshot", PartManage.Instance.ui_Root.transform, Vector3.zero);
        }
        else if (PartModle_data.plane == PanelEnum.MatchEnum)
        {
            PartManage.Instance.OnDestroyExit();
            MatchLaod();
        }
        else
        {
            // Other panels have no save step, so both exits behave alike.
            PTIEexitParty();
        }
    }
    /// <summary>
    /// 分享到FB
    /// </summary>
    private void PTI_FBShare()
    {
        PartManage.Instance.OnClickShare(0);
    }   
    /// <summary>
    /// 分享到KK
    /// </summary>
    private void PTI_KKShare()
    {
        PartManage.Instance.OnClickShare(1);

    }
    /// <summary>
    /// 退出派对--确定退出
    /// </summary>
    public void PTIEexitParty()
    {
        // 娱乐退出
        if (PartModle_data.plane == PanelEnum.MianEnum)
        {
            // The current clothes replace ClothFreeChangeList and their IDs are posted with no
            // reply handler.
            PartManage.Instance.OnDestroyExit();
            PartManage.Instance.ClothDanceSave();
            UserPlayer.Instance.ClothFreeChangeList.Clear();
            UserPlayer.Instance.ClothFreeChangeList = new List<ClothModle>(PartModle_data.DicCurrClothes.Values);
            PartModle_data.ClearCurrClothes();
            string paty = JsonUtility.ToJson(new ChangeDress(UserPlayer.Instance.ClothFreeChangeIDGet()));
            new HttpPublishClient(paty, "change_dress", null, 1);
            HttpInitCreat.InitHttpInitCreat("Prefab/Party/Screenshot", PartManage.Instance.ui_Root.transform, Vector3.zero);
        }
        else if (PartModle_data.plane == PanelEnum.MatchEnum)
        {
            // An empty cWDlist blocks the match save with text 21049.
            if (PartModleData.instance.cWDlist.Count <= 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21049"));
                return;
            }
            // The naming view is created once; later presses reopen it unless IsSetSave is true.
            // Saving continues from the "userMatchName" event, not here.
            if (setNameView == null)
            {
                GameObject go = HttpInitCreat.InitHttpInitCreat("Prefab/Party/_SetNameView", transform.parent, Vector3.zero);
                setNameView = go.GetComponent<_SetFrame._SetNameView>();
                _SetFrame._SetNameView.content.SmgUpdata = Singleton<Language>.Instance.Get("21050");
                setNameView.Enter(_SetFrame._SetNameView.content);
            }
            else
            {
                if (((_SetFrame._SetNameView)setNameView).IsSetSave == true)
                {
                    return;
                }
                setNameView.Enter(_SetFrame._SetNameView.content);
            }
            return;
        }
        //好友界面退出
        else
        {
            PartManage.Instance.OnDestroyExit();
            // False loads GameInvi, true loads GameAddr.
            if (!Singleton<DanceLogic>.Instance.ClearCurrDance())
            {
                PTIEstart.LoadScence("GameInvi");
                PTIEbutton[0].onClick.RemoveAllListeners();
                PTIEstart.loadOverDo();
            }
            else
            {
                PTIEstart.LoadScence("GameAddr");
                PTIEbutton[0].onClick.RemoveAllListeners();
                PTIEstart.loadOverDo();
            }
        }
    }



}
