/*
 * Loads NPC trade definitions from NpcTrade.csv into a static dictionary keyed by trade id, and
 * drives a button that offers the player's current NPC trade. ChangeUIForm first fetches the
 * intelligence list to count owned items through SendMessageGen, then fetches trade info.
 * ChangeTradeInfo matches the server's trade id to a TradeVersion, stores three reward ids and
 * starts a per-minute countdown. Clicking the button plays a dialog; when the event named by
 * TradeVersion.endEventName arrives with 1, the trade panel opens. Exchanging posts
 * trade_exchange, plays the finish dialog, shows each reward in turn and then sends the favor
 * gain. ClothiConView draws an icon with up to six stars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Main.SuitSpace;
using Game;
using Game.Tool;
using Game.ModleMate;
using Game.Award;
using Game.Sockets;
using SimpleJSON;
using TaskDialog;
/// <summary>
/// One row of NpcTrade.csv plus runtime state: isFinish and TeadeCloths are changed while the game
/// runs, and instances are shared through the static dictionary. The constants are header names,
/// not values.
/// </summary>
public class TradeVersion
{
    /// <summary>
    /// Each constant is looked up in the header index built from row 1; a header missing from the
    /// file makes the dictionary indexer throw KeyNotFoundException during loading.
    /// </summary>
    public const string ID = "npc_trade_id";
    public const string npcID = "npc_trade_npc";

    public const string addFavor = "npc_trade_friendship";
    public const string staDialog = "npc_trade_tree_begin";
    public const string failDialog = "npc_trade_tree_giveup";
    public const string finishDialog = "npc_trade_tree_end";
    public const string againDialog = "npc_trade_tree_back";

    public const string type1 = "npc_trade_info_type1";
    public const string Lv1 = "npc_trade_info_lv1";
    public const string num1 = "npc_trade_info_num1";

    public const string type2 = "npc_trade_info_type2";
    public const string Lv2 = "npc_trade_info_lv2";
    public const string num2 = "npc_trade_info_num2";

    public const string type3 = "npc_trade_info_type3";
    public const string Lv3 = "npc_trade_info_lv3";
    public const string num3 = "npc_trade_info_num3";


    /// <summary>
    /// Event name on EventDispatch that ChangeUIForm subscribes to while a trade is open; its
    /// handler opens the panel only when the int value is 1.
    /// </summary>
    public static string endEventName = "AgainDialog";
    public string id;
    public string npcId;
    public string AddFavor;
    public string StartDialog;
    public string FailDialog;
    public string FinishDialog;
    public string AgainDialog;
    /// <summary>
    /// Set to true after the start dialog has been played once, so later clicks play AgainDialog
    /// instead; it lives only in memory on the cached instance.
    /// </summary>
    public bool isFinish = false;
    /// <summary>
    /// Required items; the array length comes from the highest-numbered filled type column, and the
    /// field stays null when all three are empty.
    /// </summary>
    public TeadeGen[] TeadeGens;
    public struct TeadeGen
    {
        public string Id;
        /// <summary>
        /// Parsed from the Lv column, 0 when not numeric; ChangeForeGen treats 99 as a special
        /// rarity with a fixed picture.
        /// </summary>
        public int rate;
        /// <summary>
        /// Kept as text for display as "x" + Num and parsed to int only when compared with the
        /// owned count.
        /// </summary>
        public string Num;
    }
    /// <summary>
    /// Three reward ids filled from server responses, never from the CSV; EventFinish walks them in
    /// index order.
    /// </summary>
    public string[] TeadeCloths;

    /// <summary>
    /// Stays null until ReadTradeVersion runs; afterwards it is non-null even if the file was
    /// missing.
    /// </summary>
    public static Dictionary<string, TradeVersion> mdicTradeVersion;
    /// <summary>
    /// The dictionary is assigned before the file is read, so a missing or short file leaves it
    /// empty and later calls return at once without retrying.
    /// </summary>
    public static void ReadTradeVersion()
    {
        if (mdicTradeVersion != null)
            return;

        mdicTradeVersion = new Dictionary<string, TradeVersion>();
        // Row 0 is skipped, row 1 holds the column headers and data starts at row 2.
        string[] arrLine = StreamTool.LoadStreamingText("NpcTrade.csv");
        // Two lines or fewer means headers without any data row.
        if (arrLine == null || arrLine.Length <= 2)
            return;

        Dictionary<string, int> indexData = StreamTool.GetDataName(arrLine[1]);

        for (int i = 2, iMax = arrLine.Length; i < iMax; ++i)
        {
            if (string.IsNullOrEmpty(arrLine[i]))
                continue;

            // A plain comma split with no quote handling, so a field containing a comma shifts
            // every later column.
            string[] data = arrLine[i].Split(',');

            TradeVersion track = new TradeVersion();
            track.id = data[indexData[ID]];
            track.npcId = data[indexData[npcID]];


            track.AddFavor = data[indexData[addFavor]];

            track.StartDialog = data[indexData[staDialog]];
            track.FailDialog = data[indexData[failDialog]];
            track.FinishDialog = data[indexData[finishDialog]];
            int aginDialog = indexData[againDialog];
            string dialog = data[aginDialog];
            // When the AgainDialog column is the last field on the line, its final character is
            // removed, e.g. a field "tb12x" becomes "tb12"; in any other position it is kept
            // whole.
            if (aginDialog == data.Length - 1)
            {
                dialog = dialog.Remove(dialog.Length - 1, 1);
            }
            track.AgainDialog = dialog;

            string genType3 = data[indexData[type3]];
            string genType2 = data[indexData[type2]];
            string genType1 = data[indexData[type1]];
            // iGenType is the highest filled type column, not the number filled: type1 empty and
            // type3 set still gives three entries, the first with an empty Id.
            int iGenType = 0;
            if (!string.IsNullOrEmpty(genType3))
                iGenType = 3;
            else if (!string.IsNullOrEmpty(genType2))
                iGenType = 2;
            else if (!string.IsNullOrEmpty(genType1))
                iGenType = 1;


            if (iGenType != 0)
                track.TeadeGens = new TeadeGen[iGenType];

            for (int j = 0; j < iGenType; ++j)
            {
                if (j == 0)
                {
                    TeadeGen gens = new TeadeGen();
                    int gensLv = 0;
                    // A non-numeric Lv leaves gensLv at 0.
                    int.TryParse(data[indexData[Lv1]], out gensLv);
                    gens.Id = genType1;
                    gens.rate = gensLv;
                    gens.Num = data[indexData[num1]];

                    track.TeadeGens[j] = gens;
                }
                else if (j == 1)
                {
                    TeadeGen gens = new TeadeGen();

                    int gensLv = 0;
                    int.TryParse(data[indexData[Lv2]], out gensLv);
                    gens.Id = genType2;
                    gens.rate = gensLv;
                    gens.Num = data[indexData[num2]];
                    track.TeadeGens[j] = gens;
                }
                else if (j == 2)
                {
                    TeadeGen gens = new TeadeGen();
                    int gensLv = 0;
                    int.TryParse(data[indexData[Lv3]], out gensLv);
                    gens.Id = genType3;
                    gens.rate = gensLv;
                    gens.Num = data[indexData[num3]];

                    track.TeadeGens[j] = gens;
                }

            }
            // Add throws on a duplicate id, which stops loading at that row and leaves the earlier
            // rows in the already non-null dictionary.
            mdicTradeVersion.Add(track.id, track);
        }
    }
}

/// <summary>
/// Request body for trade_exchange; the base Set() runs before the trade id is stored.
/// </summary>
[System.Serializable]
public class tradeChange : Game.Sockets.SerializeMode
{
    public string trade_id;
    public tradeChange(string trade)
    {
        Set();
        trade_id = trade;
    }
}



/// <summary>
/// Request body for get_trade_info on the tutorial path; JsonUtility serializes the two public
/// fields.
/// </summary>
public class tradeChangeTeach
{
    public string uid;     //玩家 ID
    public int is_noob;
}

/// <summary>
/// Lives on the trade button; it hides itself until the server reports an open, unfinished trade,
/// then owns the panel, dialog and reward chain for that trade.
/// </summary>
public class ChangeUIForm : MonoBehaviour
{
    /// <summary>
    /// Scale given to reward icons when they are newly created.
    /// </summary>
    private Vector3 sizeCloth = new Vector3(0.9f, 0.9f, 0.9f);
    private PartyTaskDialog changeDialog;
    private GameObject changeInfoGame;     //信息面板
    string path = "UI/UIPartyMain/GenList/";
    /// <summary>
    /// Index of the requirement whose NPC hint is open, or -1 when none is.
    /// </summary>
    private int changNpcInfo;
    private TradeVersion tradeVersion;
    /// <summary>
    /// Index of the next entry of TeadeCloths to show; once it reaches the array length,
    /// EventFinish sends the favor gain instead.
    /// </summary>
    private int tradeVersionCount = 0;
    private List<Transform> changeForeGen;
    /// <summary>
    /// Parsed from refresh_time as "a:b"; timeCount decrements sec once every 60 seconds and wraps
    /// it to 59, so the pair counts down as hours and minutes.
    /// </summary>
    private int hours;
    private int sec;
    // Use this for initialization
    void Start()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnClickChangeCloth(1);
        });
        this.gameObject.SetActive(false);
        changeForeGen = new List<Transform>();

        // The trade info request is sent only after the intelligence list comes back, so the owned
        // counts are ready before the panel can show them.
        GetGenInfo();

    }

    void GetGenInfo()
    {
        SerializeMode smc = new SerializeMode();
        smc.Set();
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(smc), "get_intelligence_list", GenInfo, 1);
    }

    /// <summary>
    /// Only a successful response goes on to request trade info; on error the button stays hidden.
    /// </summary>
    void GenInfo(string smg, int error)
    {
        Debug.Log(smg);
        if (smg != null && error == 0)
        {
            var smgJson = JSONNode.Parse(smg);
            var jdata = smgJson[HttpKeys.Key_data];
            var jArray = jdata[HttpKeys.Key_intelligence_list].AsArray;
            int num = jArray.Count;
            string[] genS = new string[num];
            for (int i = 0; i < num; i++)
            {
                genS[i] = jArray[i];
            }
            // Counts are cleared before recounting so a second response does not add to the first.
            SendMessageGen.ClearNumGen();
            num = genS.Length;
            for (int i = 0; i < num; i++)
            {
                string namegen = genS[i];
                // Each occurrence adds one: a list "a","a","b" gives a count of 2 and 1; names
                // CheckGen does not know are ignored.
                PartyMainGen gen = SendMessageGen.CheckGen(namegen);
                if (gen != null)
                    gen.GeninNum++;
            }
            int step = 0;
            // The normal request is used only when tutorial entry step9 equals 1; otherwise the
            // request carries the player's uid and is_noob 1.
            if (SaveTeachInfo.TeachInfoDic != null && SaveTeachInfo.TeachInfoDic.TryGetValue("step9", out step) && step == 1)
                ResetUIForm();
            else
                ResetUIFormTeach(UserPlayer.Instance.uid, 1);

        }
    }
    /// <summary>
    /// Both reset methods load the CSV (a no-op once loaded) and drop the end-event listener before
    /// asking again, so ChangeTradeInfo's AddEvent does not stack a second subscription.
    /// </summary>
    void ResetUIFormTeach(string uid, int noob)
    {
        TradeVersion.ReadTradeVersion();
        tradeChangeTeach smc = new tradeChangeTeach();
        smc.uid = uid;
        smc.is_noob = noob;
        Singleton<EventDispatch>.Instance.RemoveEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(smc), "get_trade_info", ChangeTradeInfo, 1);
    }
    void ResetUIForm()
    {
        TradeVersion.ReadTradeVersion();

        SerializeMode smc = new SerializeMode();
        smc.Set();
        Singleton<EventDispatch>.Instance.RemoveEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(smc), "get_trade_info", ChangeTradeInfo, 1);
    }

    /// <summary>
    /// Removes the listeners this object added; any exception during teardown is swallowed so
    /// destruction continues.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log(0);
        try
        {
            Singleton<EventDispatch>.Instance.RemoveEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);
            gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            if (changeInfoGame != null)
            {
                changeInfoGame.transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.RemoveListener(OnClickClose);
                changeInfoGame.transform.GetChild(0).GetChild(2).GetComponent<Button>().onClick.RemoveListener(OnClickChange);
            }

        }
        catch { }
    }
    /// <summary>
    /// Handles get_trade_info: an id not found in the CSV dictionary leaves the button as it was.
    /// </summary>
    void ChangeTradeInfo(string smg, int error)
    {
        Debug.Log("NPC交易 : " + smg);
        if (smg != null && error == 0)
        {
            var smgJson = JSONNode.Parse(smg);
            var jdata = smgJson[HttpKeys.Key_data];
            // The id is compared both bare and quoted below, covering either form the string
            // conversion produces.
            string tradeId = jdata["trade_id"].ToString(false);

            if (TradeVersion.mdicTradeVersion != null && TradeVersion.mdicTradeVersion.TryGetValue(tradeId, out tradeVersion) && tradeVersion != null)
            {
                int isFinish = jdata["is_finish"].AsInt;
                try
                {
                    // A finished trade or id 0 hides the button and returns before the countdown
                    // is set up.
                    if (isFinish != 0 || tradeId == "0" || tradeId == "\"0\"")
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                    // Subscribed before the rewards are read; if any lookup below throws, the
                    // catch removes the subscription again.
                    Singleton<EventDispatch>.Instance.AddEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);
                    tradeVersion.TeadeCloths = new string[3];
                    tradeVersion.TeadeCloths[0] = jdata["trade_gift"]["npc_trade_loot1"]["loot_ref"].ToString(false);
                    tradeVersion.TeadeCloths[1] = jdata["trade_gift"]["npc_trade_loot2"]["loot_ref"].ToString(false);
                    tradeVersion.TeadeCloths[2] = jdata["trade_gift"]["npc_trade_loot3"]["loot_ref"].ToString(false);
                    this.gameObject.SetActive(true);
                    transform.GetChild(0).GetComponent<Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(tradeVersion.npcId);
                }
                catch
                {
                    Singleton<EventDispatch>.Instance.RemoveEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);
                }
                // A value without a colon throws inside the try and is swallowed, keeping the
                // previous hours and sec.
                string refreshTime = (string)jdata["refresh_time"];
                try
                {
                    var cutTime = refreshTime.Split(':');
                    int.TryParse(cutTime[0], out hours);
                    int.TryParse(cutTime[1], out sec);
                }
                catch { }
                try
                {
                    // A countdown already at zero hides the button, but the label and repeating
                    // timer are still set up.
                    if (sec < 1 && hours <= 0)
                    {
                        sec = 0;
                        hours = 0;
                        this.gameObject.SetActive(false);
                    }
                    transform.GetChild(2).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21167"), hours, sec);
                    // First tick after 60 seconds, then every 60 seconds.
                    InvokeRepeating("timeCount", 60, 60);
                    int step = 0;
                    // Unless tutorial entry step9 equals 1, the button is hidden again even though
                    // the trade was loaded.
                    if (SaveTeachInfo.TeachInfoDic != null && SaveTeachInfo.TeachInfoDic.TryGetValue("step9", out step) && step == 1)
                    {

                    }
                    else
                    {
                        this.gameObject.SetActive(false);
                    }
                }
                catch { }

            }

        }
    }

    /// <summary>
    /// Trace: hours 1, sec 0 gives sec -1, then hours 0 and sec 59. Hours 0, sec 1 gives sec 0,
    /// which meets the second check, hides the button and cancels the timer. The label is rewritten
    /// on every tick.
    /// </summary>
    void timeCount()
    {
        sec--;
        if (sec < 0)
        {
            hours--;
            if (hours < 0)
            {
                sec = 0;
                hours = 0;
                this.gameObject.SetActive(false);
                CancelInvoke("timeCount");
            }
            else
            {
                sec = 59;
            }
        }
        if (sec < 1 && hours <= 0)
        {
            sec = 0;
            hours = 0;
            this.gameObject.SetActive(false);
            CancelInvoke("timeCount");
        }
        transform.GetChild(2).GetComponent<Text>().text = string.Format(Singleton<Language>.Instance.Get("21167"), hours, sec);
    }




    /// <summary>
    /// Builds the panel on first use and wires its buttons once; later calls only reactivate it,
    /// then refresh the NPC header, requirements and rewards.
    /// </summary>
    private void ChangeUIFormShow(int value)
    {
        changNpcInfo = -1;
        if (value == 1 && tradeVersion != null)
        {
            // Clears the eventID that mode 1 of OnClickChangeCloth set on the dialog.
            if (changeDialog != null)
                changeDialog.eventID = 0;
            if (changeInfoGame == null)
            {
                changeInfoGame = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/ChangeClothUIForm", BackMainManage.Instance.parentPlane);

                // The panel's third child closes it the same way as the close button, including
                // the fail dialog.
                changeInfoGame.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    changeInfoGame.SetActive(false);
                    OnClickClose();
                });
                changeInfoGame.transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.AddListener(OnClickClose);
                changeInfoGame.transform.GetChild(0).GetChild(2).GetComponent<Button>().onClick.AddListener(OnClickChange);
            }
            else
            {
                changeInfoGame.SetActive(true);
            }
            // MovePosition(true) while the panel is open; close and a successful exchange call it
            // with false.
            if (PartyMainDown.Instance != null)
                PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
            ChangeNpcTop();
            ChangeForeGen();
            ChangeLateCloth();
            // Moved to last sibling so it draws above the other children of parentPlane.
            changeInfoGame.transform.SetAsLastSibling();
        }

    }


    /// <summary>
    /// Toggles the NPC hint: clicking the open index hides it and returns true; any other index
    /// shows it and returns false. E.g. -1, click 0 shows it; click 0 again hides it.
    /// </summary>
    bool GetGenOnNpcInfo(int btn)
    {
        bool oldHit;
        if (btn == changNpcInfo)
        {
            oldHit = true;
            changeInfoGame.transform.GetChild(1).gameObject.SetActive(false);
            changeInfoGame.transform.GetChild(2).gameObject.SetActive(true);
            changNpcInfo = -1;
        }
        else
        {
            oldHit = false;
            changeInfoGame.transform.GetChild(1).gameObject.SetActive(true);
            changeInfoGame.transform.GetChild(2).gameObject.SetActive(false);
            changNpcInfo = btn;
        }
        return oldHit;
    }


    /// <summary>
    /// One item per required entry; cached transforms from earlier calls are reused and
    /// repositioned.
    /// </summary>
    void ChangeForeGen()
    {
        if (tradeVersion.TeadeGens == null)
            return;
        int genNum = tradeVersion.TeadeGens.Length;
        int posX = 0;
        List<PartyMainGen> genAll = SendMessageGen.smgSortGen;
        int gennum = genAll.Count;
        changNpcInfo = -1;
        for (int i = 0; i < genNum; i++)
        {
            // x positions 20, 300 and 580 for indexes 0 to 2.
            posX = 20 + 280 * i;
            Transform genTr;
            Button genBtn = null;
            if (changeForeGen.Count <= i)
            {
                genTr = HttpInitCreat.InitHttpInitCreat("Prefab/Shop/ChangeGenItem", changeInfoGame.transform.GetChild(0).GetChild(4), new Vector3(posX, -6, 0)).transform;
                changeForeGen.Add(genTr);
                genTr.gameObject.AddComponent<NonDrawingGraphic>();
                genBtn = genTr.gameObject.AddComponent<Button>();
            }
            else
            {
                genTr = changeForeGen[i];
                genBtn = genTr.GetComponent<Button>();
                // Listeners are cleared so a reused item does not gain another handler each time
                // the panel opens.
                genBtn.onClick.RemoveAllListeners();
                genTr.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posX, -6, 0);
            }
            // A for-loop variable is shared by every iteration's closure, so the copy gives each
            // button its own index.
            int btnH = i;
            genBtn.onClick.AddListener(delegate ()
            {
                Transform changeTr = changeInfoGame.transform.GetChild(1);
                var oldone = GetGenOnNpcInfo(btnH);
                if (oldone)
                    return;
                // Hint pointer x is -286, 0 or 286 for buttons 0 to 2.
                changeTr.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-286 + btnH * 286, 342);
                List<NpcModle> herotmp = Singleton<NpcModleMgr>.Instance.Npc;
                int num = herotmp.Count;
                Debug.Log(btnH);
                string nameGen = FontTool.Set_Hobby(tradeVersion.TeadeGens[btnH].Id);
                // Hint slots are children 3 to 6, so at most four NPCs are listed: those with
                // mTypeFavor 1 whose hobby1 or hobby2 matches the item's hobby name.
                int numH = 3;
                for (int i = 0; i < num; i++)
                {
                    if (numH >= 7)
                        break;
                    if (herotmp[i].mTypeFavor == 1)
                    {
                        if (herotmp[i].npc_hobby1 == nameGen || herotmp[i].npc_hobby2 == nameGen)
                        {
                            changeTr.GetChild(numH).GetComponent<Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(herotmp[i].npc_npc_head);
                            changeTr.GetChild(numH).GetChild(0).GetComponent<Text>().text = herotmp[i].npc_firstname;
                            numH++;
                        }
                    }
                }
            });
            Debug.Log(tradeVersion.TeadeGens[btnH].Id + " : " + tradeVersion.TeadeGens[i].rate);
            genTr.GetChild(0).GetChild(2).GetComponent<Text>().text = FontTool.MateType(tradeVersion.TeadeGens[i].Id) + Singleton<Language>.Instance.Get("21168") + FontTool.MateRare(tradeVersion.TeadeGens[i].rate);
            genTr.GetChild(1).GetChild(0).GetComponent<Text>().text = "x" + tradeVersion.TeadeGens[i].Num;
            int tmpGenLv = tradeVersion.TeadeGens[i].rate;
            string tmpGenType = tradeVersion.TeadeGens[i].Id;
            int findGen = 0;
            // Sums owned counts for entries with the same type and rarity; e.g. needing 3 while
            // owning 2 shows the shortage marker at child 2.
            for (int j = 0; j < gennum; j++)
            {
                if ((genAll[j].GenType == tmpGenType && genAll[j].GenRare == tmpGenLv) && genAll[j].GeninNum > 0)
                {
                    findGen += genAll[j].GeninNum;
                }
            }
            int numNeed = 0;
            // A non-numeric Num parses to 0, so that entry is never marked short.
            int.TryParse(tradeVersion.TeadeGens[i].Num, out numNeed);
            if (findGen < numNeed)
            {
                genTr.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                genTr.GetChild(2).gameObject.SetActive(false);
            }
            // Rarity 99 uses a fixed picture; otherwise rate 3 with type "x" loads
            // "UI/UIPartyMain/GenList/3_x". The background path is built from the rate in both
            // cases.
            if (tmpGenLv != 99)
                tmpGenType = path + tmpGenLv + "_" + tmpGenType;
            else
                tmpGenType = path + "5_renwu_1";
            string tmpPicBg = path + tmpGenLv + "_di";
            Debug.Log(tmpPicBg + " " + tmpGenType);
            genTr.GetChild(0).GetChild(0).GetComponent<RawImage>().texture = Resources.Load(tmpPicBg, typeof(Texture)) as Texture;
            genTr.GetChild(0).GetChild(1).GetComponent<RawImage>().texture = Resources.Load(tmpGenType, typeof(Texture)) as Texture;
        }
    }

    /// <summary>
    /// clothNum counts entries that are neither empty nor the literal "JSONNode", and slots 0 to
    /// clothNum-1 are filled by index.
    /// </summary>
    void ChangeLateCloth()
    {
        int clothNum = 3;
        for (int dd = 2; dd >= 0; dd--)
        {
            if (string.IsNullOrEmpty(tradeVersion.TeadeCloths[dd]) || tradeVersion.TeadeCloths[dd] == "JSONNode")
            {
                clothNum--;
            }
        }
        Transform clothTran = changeInfoGame.transform.GetChild(0).GetChild(5);
        // Without includeInactive this returns only active icons, so icons hidden below are not
        // found on a later call and new ones are created instead.
        SuitClothIcon[] allTmpTran = clothTran.GetComponentsInChildren<SuitClothIcon>();
        if (allTmpTran != null)
        {
            for (int i = clothNum; i < allTmpTran.Length; i++)
            {
                allTmpTran[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < clothNum; i++)
        {
            SuitClothIcon tmpTran;
            if (allTmpTran == null || allTmpTran.Length <= i)
            {
                tmpTran = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitIconItem", clothTran, new Vector3(440 - clothNum * 140 + 280 * i, 270)).AddComponent<SuitClothIcon>();
                tmpTran.transform.localScale = sizeCloth;
            }
            else
            {
                tmpTran = allTmpTran[i];
            }
            // Both new and reused icons end at x 20, 300 or 580.
            tmpTran.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(20 + 280 * i, 270);
            int cloathId = 0;
            // The id is tried as a cloth first, then as a material; when neither is found, the
            // slot keeps whatever it showed before.
            int.TryParse(tradeVersion.TeadeCloths[i], out cloathId);
            ClothModle cloth = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(cloathId);
            if (cloth == null && cloathId != 0)
            {
                Materia mat = Singleton<MateriaStream>.Instance.GetMateria(cloathId);
                if (mat == null)
                    continue;
                tmpTran.SetClothesIcon(mat.Id, null, 0, 0, mat.MateriaName, HttpInitCreat.LoadSprite("UI/UIPartyMain/Materia/" + mat.Icon), 2);
            }
            else if (cloth != null)
            {
                var clothMat = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(cloth.AbundleName, cloth.CCDIcon, cloth.CCDType);
                int iF = 0;
                if (cloth.CCDrarity > 4)
                    iF = 2;
                else if (cloth.CCDrarity > 4)
                    iF = 1;
                Sprite f = HttpInitCreat.LoadSprite("UI/FreeCloth/frame_" + iF);
                tmpTran.SetClothesIcon(cloth.CCDid, clothMat, cloth.CCDrarity, cloth.Num, cloth.CCDname, null, 1);
            }
        }
    }
    /// <summary>
    /// Shows the trade NPC's portrait and the AddFavor text from the CSV.
    /// </summary>
    void ChangeNpcTop()
    {
        changeInfoGame.transform.GetChild(0).GetChild(3).GetChild(3).GetComponent<Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(tradeVersion.npcId);
        changeInfoGame.transform.GetChild(0).GetChild(3).GetChild(2).GetComponent<Text>().text = tradeVersion.AddFavor;
        ;
    }

    /// <summary>
    /// Runs when the finish dialog raises its event; unsubscribing first makes it fire once per
    /// exchange before the reward chain starts.
    /// </summary>
    void ChangeClothSuccse()
    {
        try
        {
            changeDialog.PartyTaskDialogEvent -= this.ChangeClothSuccse;
        }
        catch
        {
            Debug.Log("changeUIForm 489 error");
        }
        EventFinish();
    }

    /// <summary>
    /// EventFinish passes itself as AwardShow's callback, so each closed reward shows the next one.
    /// E.g. "101","0","205": shows 101, skips 0, shows 205, then at count 3 sends favor. An id
    /// found as a material uses the material award, otherwise the cloth award.
    /// </summary>
    void EventFinish()
    {
        Debug.Log(tradeVersion.TeadeCloths.Length);
        if (tradeVersionCount >= tradeVersion.TeadeCloths.Length)
        {
            NpcFavorAdd();
            return;
        }
        if (tradeVersion.TeadeCloths == null)
            return;
        int clothId = 0;
        int.TryParse(tradeVersion.TeadeCloths[tradeVersionCount], out clothId);
        Materia mat = Singleton<MateriaStream>.Instance.GetMateria(clothId);
        IAwardType awardType;
        if (mat != null)
            awardType = AwardMgr.Get(eAwardType.eMetaril);
        else
            awardType = AwardMgr.Get(eAwardType.eCloth);
        tradeVersionCount++;
        if (clothId == 0)
        {
            EventFinish();
            return;
        }
        awardType.AwardShow(clothId, BackMainManage.Instance.parentPlane, EventFinish, 1);
    }



    /// <summary>
    /// Reuses the NetNpcFavor component when present and adds one otherwise, then sends AddFavor
    /// for the trade NPC.
    /// </summary>
    void NpcFavorAdd()
    {
        NetNpcFavor net = gameObject.GetComponent<NetNpcFavor>();
        if (net == null)
            net = gameObject.AddComponent<NetNpcFavor>();
        net.SetParent(BackMainManage.Instance.parentPlane);
        net.Send(tradeVersion.AddFavor, tradeVersion.npcId, false);
    }

    /// <summary>
    /// The exchange button runs dialog mode 2, which sends the exchange request.
    /// </summary>
    void OnClickChange()
    {
        Debug.Log("OnClickChange 560");
        OnClickChangeCloth(2);
        Debug.Log("OnClickChange 562");
    }

    /// <summary>
    /// Hides the hint and panel, restores the menu position, then plays the fail dialog through
    /// mode 3.
    /// </summary>
    void OnClickClose()
    {
        changeInfoGame.transform.GetChild(1).gameObject.SetActive(false);
        changeInfoGame.SetActive(false);
        if (PartyMainDown.Instance != null)
            PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(false);
        OnClickChangeCloth(3);
    }


    /// <summary>
    /// Posts trade_exchange with the trade id; the reply goes to ChangeTradeLateInfo.
    /// </summary>
    void changeGenCloth()
    {
        tradeChange smc = new tradeChange(tradeVersion.id);
        HttpPublishClient hpc = new HttpPublishClient(JsonUtility.ToJson(smc), "trade_exchange", ChangeTradeLateInfo, 1);
        Debug.Log("OnClickChangeCloth 576");
    }

    /// <summary>
    /// On error a prompt is shown and the panel stays open. On success the reward ids are read
    /// directly under data, without the trade_gift wrapper used by get_trade_info.
    /// </summary>
    void ChangeTradeLateInfo(string smg, int error)
    {
        Debug.Log(smg);
        if (error != 0)
        {
            HttpLoop.Instance.ErrorSmgPrompt(error, BackMainManage.Instance.parentPlane, null);
            return;
        }
        var smgJson = JSONNode.Parse(smg);
        var jdata = smgJson[HttpKeys.Key_data];
        if (TradeVersion.mdicTradeVersion == null || tradeVersion == null)
        {
            Debug.Log(tradeVersion.npcId);
            return;
        }
        // Clearing eventID and the end-event listener keeps the finish dialog's end from reopening
        // the panel through ChangeUIFormShow.
        changeDialog.eventID = 0;
        Singleton<EventDispatch>.Instance.RemoveEvent<int>(TradeVersion.endEventName, ChangeUIFormShow);

        tradeVersion.TeadeCloths = new string[3];
        tradeVersion.TeadeCloths[0] = jdata["npc_trade_loot1"]["loot_ref"].ToString(false);
        tradeVersion.TeadeCloths[1] = jdata["npc_trade_loot2"]["loot_ref"].ToString(false);
        tradeVersion.TeadeCloths[2] = jdata["npc_trade_loot3"]["loot_ref"].ToString(false);
        if (PartyMainDown.Instance != null)
            PartyMainDown.Instance.transform.parent.GetComponent<MoveMainMenu>().MovePosition(false);
        if (changeInfoGame != null)
        {
            changeInfoGame.SetActive(false);
            changeInfoGame.transform.GetChild(1).gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
        // Subscribed after the panel and button are hidden; ChangeClothSuccse removes this handler
        // when it runs.
        changeDialog.PartyTaskDialogEvent += this.ChangeClothSuccse;
        NpcModle talk = Singleton<NpcModleMgr>.Instance.GetNpcModle(tradeVersion.npcId);
        changeDialog.Windows_Action(tradeVersion.FinishDialog, talk, false, false, false);
    }

    /// <summary>
    /// Finds or creates the shared dialog, then mode 1 plays start or again with eventID 1, mode 3
    /// plays the fail dialog with eventID 0, and mode 2 sets eventID 1 and sends the exchange.
    /// Other values only show the dialog.
    /// </summary>
    void OnClickChangeCloth(int ivalue)
    {

        changeDialog = PartyTaskDialog.Instance;


        if (changeDialog == null)
        {
            string prefabPath = "Prefab/MainMenu/Dialogs_Task_Plane";
            GameObject prefab = HttpInitCreat.InitHttpInitCreat(prefabPath, BackMainManage.Instance.parentPlane);
            // The Blurback event is raised only when the dialog is newly created.
            Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("Blurback", true, false);
            changeDialog = prefab.GetComponent<PartyTaskDialog>();
        }
        else
        {
            changeDialog.gameObject.SetActive(true);
        }
        Debug.Log("OnClickChangeCloth " + ivalue);
        NpcModle talk = Singleton<NpcModleMgr>.Instance.GetNpcModle(tradeVersion.npcId);
        if (ivalue == 1)
        {
            changeDialog.eventID = 1;

            // The first click plays StartDialog; later clicks play AgainDialog.
            if (!tradeVersion.isFinish)
            {
                changeDialog.Windows_Action(tradeVersion.StartDialog, talk, false, true, false);
                tradeVersion.isFinish = true;
            }
            else
            {
                changeDialog.Windows_Action(tradeVersion.AgainDialog, talk, false, true, false);
            }

        }
        else if (ivalue == 3)
        {
            changeDialog.eventID = 0;
            changeDialog.Windows_Action(tradeVersion.FailDialog, talk, false, false, false);
        }
        else if (ivalue == 2)
        {
            Debug.Log("OnClickChangeCloth 648");
            changeDialog.eventID = 1;
            Debug.Log("OnClickChangeCloth 649");
            changeGenCloth();
        }
    }
}

/// <summary>
/// An IconView that uses a material for the icon and shows rarity as up to six stars.
/// </summary>
public class ClothiConView : IconView {
    /// <summary>
    /// Stores the id, material and name, replaces the frame only when a sprite is given, then sets
    /// the wear state and the star count.
    /// </summary>
    public override void SetText(int index, int num, int i, string str, Material spr, Sprite spr1, bool isWear = false) {

        this.id = i;
        iconImage.material = spr;
        nameText.text = str;
        iconImage.gameObject.SetActive(true);
        if (spr1 != null) {
            iconFrame.sprite = spr1;
        }
        SetText(isWear);
        Instant(num);
    }

    /// <summary>
    /// The six stars are created once, on the first call, under rarityTran; later calls only change
    /// their visibility.
    /// </summary>
    protected override void Instant(int num) {
        if (starList == null) {
            //创建根节点
            trans = transform;
            //创建星星列表
            starList = new GameObject[6];
            for (int i = 0; i < 6; i++) {
                GameObject starGo = GameObject.Instantiate(rarityGo);
                Transform newTran = starGo.transform;
                newTran.SetParent(rarityTran);
                newTran.localScale = Vector3.one;
                newTran.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                starList[i] = starGo;
            }
        }



        // Stars below num get alpha 1 and the rest alpha 0, so num 3 shows stars 0 to 2; num above
        // 6 shows all six and 0 or less shows none.
        for (int i = 0; i < 6; i++) {
            if (i < num) {
                starList[i].GetComponent<Image>().color = new Vector4(255, 255, 255, 1);
            } else {
                starList[i].GetComponent<Image>().color = new Vector4(255, 255, 255, 0);
            }
        }
    }
}
