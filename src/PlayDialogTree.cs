/*
 * Plays scripted dialog on a UI panel along two paths. Shop talks load a JSON tree from
 * StreamingAssets into treeDic and show one entry per click of the talk frame's button, choosing
 * the left or right portrait slot for each entry. When the entries run out, the shop path either
 * invokes a named public method by reflection or, for "DestroyThis", awards NPC favor for the
 * current shop and hides the panel. The story chain plays movies through worldofwarWindows and
 * hands dialog ids to one shared PartyTaskDialog. Before starting each dialog it subscribes the
 * next step to PartyTaskDialogEvent, and each of those handlers removes itself when it runs.
 * TeachTree holds one parsed entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Tool;
using Game.War;
using Npc;
using Npc.Favor;
using SimpleJSON;
using TaskDialog;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
///     播放对话双端对话树的对话面板
/// </summary>
public class PlayDialogTree : MonoBehaviour
{
    /// <summary>
    ///     下一个对话
    /// </summary>
    [SerializeField] private Button nextdialog;

    /// <summary>
    ///     对话树的路径
    /// </summary>
    public string jsonPath;

    /// <summary>
    ///     对话最后一步触发的类型（播放前一小段动画、播放视频、进行下一段对话、销毁界面）
    /// </summary>
    public string                    handlerName;
    private GameObject               setNameFrame;
    public  GameObject               talkFrame;
    public  Image                    backimage;
    /// <summary>
    /// Plays both movies; PlayFirst and PlaySecend receive the callback that continues the story
    /// chain.
    /// </summary>
    [SerializeField] private UIWorldofwarWindows worldofwarWindows;
    /// <summary>
    /// Created once by PlayDia and reused afterwards, so handlers attached to its event stay
    /// attached across dialogs until they are removed.
    /// </summary>
    private                  PartyTaskDialog     changeDialog;
    /// <summary>
    /// Keys are the entry positions 0 to Count-1 in the JSON "Item" array, so wordnum indexes it
    /// directly.
    /// </summary>
    private Dictionary<int, TeachTree> treeDic = new Dictionary<int, TeachTree>();
    /// <summary>
    /// Index of the entry on screen; -1 means none yet, so the first PlayNextWord call shows entry
    /// 0.
    /// </summary>
    private int                       wordnum  = -1;
    /// <summary>
    /// Set by PlayShopTalk from the tree path and read at the end of the tree to pick the favor id;
    /// an unmatched path leaves the previous value in place.
    /// </summary>
    private string                    shopName = string.Empty;
    /// <summary>
    /// Kept so the very same delegate can be removed from the button; a fresh lambda would not
    /// match in RemoveListener.
    /// </summary>
    private UnityAction               nextWordAction;

    private event nextStepDelegate nextHandler;

    // Use this for initialization
    private void Start()
    {
        // Child order is fixed: 0 left portrait, 1 right portrait, 2 right name plate, 3 left name
        // plate, 4 talk frame.
        talkFrame = transform.GetChild(4).gameObject;
    }

    //播放下一个对话
    private void PlayNextWord(string nextFunction)
    {
        Debug.Log("PlayDialogTree::PlayNextWord");
        var BG1 = "file://" + Application.persistentDataPath + "/Textur1.png";

        // Increments before the bounds check: with three entries and wordnum at -1, calls show 0,
        // 1 and 2, and the fourth sees 3 >= 3 and ends the tree.
        wordnum++;
        if (wordnum >= treeDic.Count)
        {
            Debug.Log("PlayDialogTree::wordnum");
            if (nextWordAction != null)
                talkFrame.transform.GetChild(2).GetComponent<Button>().onClick.RemoveListener(nextWordAction); //删除的时候方法名称要正确
            var type = typeof(PlayDialogTree);
            if (nextFunction != "DestroyThis")
            {
                Debug.Log("PlayDialogTree::nextFunction");
                // GetMethod(string) finds only public members and Invoke passes no arguments, so
                // nextFunction must name a public parameterless method such as PlayNewDialog; any
                // other name yields null and throws.
                type.GetMethod(nextFunction).Invoke(this, null);
            }
            else
            {
                // Each shop tag maps to one NPC id for the favor popup; an empty or other tag only
                // hides the panel.
                if (shopName == "YLL")
                {
                    PlayerNpcFavor("4000038");
                }
                else if (shopName == "LBK")
                {
                    PlayerNpcFavor("4000050");
                }
                else if (shopName == "JD")
                {
                    PlayerNpcFavor("4000049");
                }
                else if (shopName == "ZWE")
                {
                    PlayerNpcFavor("4000057");
                }

                DestroyThis();
            }

            // Returns so nothing reads treeDic past its last key.
            return;
        }

        // "BG1" uses a material from Resources; any other value is loaded from the asset bundle of
        // that name, used as both bundle and asset name.
        if (treeDic[wordnum].background == "BG1")
        {
            Debug.Log("PlayDialogTree::BG1");
            backimage.material = Resources.Load<Material>("Material/zhezhao_1");
        }
        else
        {
            Debug.Log("PlayDialogTree::!BG1");
            backimage.material =
                AssetsBundleManage.Instance.LoadAbundleMateBack(treeDic[wordnum].background,
                    treeDic[wordnum].background);
        }


        // PlayTree sets isleft when the entry has no right_NPC_Name.
        if (treeDic[wordnum].isleft) //检测是左侧npc
        {
            Debug.Log("PlayDialogTree::isleft");
            // The face overlay child is hidden for this one speaker and shown for every other left
            // speaker.
            if (treeDic[wordnum].npcName == "玛格达")
                transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            else
                transform.GetChild(0).GetChild(0).gameObject.SetActive(true);

            transform.GetChild(0).gameObject.SetActive(true);
            if (treeDic[wordnum].npcName == "玛格达")
            {
                Debug.Log("PlayDialogTree::玛格达");
                // This speaker sits at (-146, -148) unmirrored; other left speakers sit at (-230,
                // 0) with x scale -1, which flips the stand horizontally.
                transform.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-146, -148, 0);
                transform.GetChild(0).GetComponent<RectTransform>().localScale    = new Vector3(1, 1, 1);
                var www = new WWW(BG1);
                while (!www.isDone) ;
                transform.GetChild(0).GetComponent<Image>().material       = null;
                transform.GetChild(0).GetComponent<Image>().material       = null;
            }
            else
            {
                transform.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-230, 0, 0);
                transform.GetChild(0).GetComponent<RectTransform>().localScale    = new Vector3(-1, 1, 1);
                transform.GetChild(0).GetComponent<Image>().sprite        = null;
                // Body and face come from the same stand id; the face uses the suffix "_" plus
                // npcFacial, so facial "2" gives "_2".
                transform.GetChild(0).GetComponent<Image>().material =
                    AssetsBundleManage.Instance.LoadAbundleNpcMateStand(
                        treeDic[wordnum].npcImage, null);
                transform.GetChild(0).GetChild(0).GetComponent<Image>().material =
                    AssetsBundleManage.Instance.LoadAbundleNpcMateStand(
                        treeDic[wordnum].npcImage, "_" + treeDic[wordnum].npcFacial);
            }

            // Shows only the left name plate, filled with the speaker name, and hides the right
            // portrait and plate.
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(3).GetChild(1).GetComponent<Text>().text = treeDic[wordnum].npcName;
        }
        else
        {
            // Mirrors the left branch: hides the left portrait and plate and fills the right ones.
            transform.GetChild(0).gameObject.SetActive(false);

            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).GetComponent<Image>().material =
                AssetsBundleManage.Instance.LoadAbundleNpcMateStand(
                    treeDic[wordnum].npcImage, null);
            transform.GetChild(1).GetChild(0).GetComponent<Image>().material =
                AssetsBundleManage.Instance.LoadAbundleNpcMateStand(
                    treeDic[wordnum].npcImage, "_" + treeDic[wordnum].npcFacial);

            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).GetChild(1).GetComponent<Text>().text = treeDic[wordnum].npcName;
            transform.GetChild(3).gameObject.SetActive(false);
        }

        // Covers a call made before Start has run.
        if (talkFrame == null) talkFrame = transform.GetChild(4).gameObject;
        // Child 1 of the talk frame holds the line text; child 2 is the button that advances.
        talkFrame.transform.GetChild(1).GetComponent<Text>().text = treeDic[wordnum].word;
    }

    //播放当前对话树
    private void PlayTree(string pathStr)
    {
        Debug.Log("PlayDialogTree::PlayTree");
        // Trees live under StreamingAssets/TeachTrees; the loop blocks the frame until the WWW
        // request completes.
        var treePath = Application.streamingAssetsPath + "/TeachTrees/" + pathStr;
        treeDic.Clear();
        var www     = new WWW(treePath);
        while (!www.isDone) ;
        var mapStr  = www.text;

        // An empty response is only logged, and parsing still runs.
        if (mapStr == string.Empty)
            Debug.LogError(pathStr + "出错");

        Debug.Log(mapStr);
        var treeNode   = JSONNode.Parse(mapStr);
        var treeObject = treeNode["Item"];

        for (var i = 0; i < treeObject.Count; i++)
        {
            var treeTemp = new TeachTree();
            treeTemp.wordID    = (string) treeObject[i]["word_ID"];
            treeTemp.treePlace = (string) treeObject[i]["tree_Place"];
            treeTemp.word = (string) treeObject[i]
                ["word"];
            treeTemp.background = (string) treeObject[i]["background_id"];
            // In SimpleJSON a missing key compares equal to null, so entries without
            // right_NPC_Name go to the left slot and read the left_NPC fields.
            if (treeObject[i]["right_NPC_Name"] != null)
            {
                treeTemp.npcName   = (string) treeObject[i]["right_NPC_Name"];
                treeTemp.npcImage  = (string) treeObject[i]["right_NPC_Stand"];
                treeTemp.npcFacial = (string) treeObject[i]["right_NPC_Facial"];
                treeTemp.isleft    = false;
            }
            else
            {
                treeTemp.npcName   = (string) treeObject[i]["left_NPC_Name"];
                treeTemp.npcImage  = (string) treeObject[i]["left_NPC_Stand"];
                treeTemp.npcFacial = (string) treeObject[i]["left_NPC_Facial"];
                treeTemp.isleft    = true;
            }

            treeDic.Add(i, treeTemp);
        }
    }

    //播放剧情
    public void NextDia()
    {
        Debug.Log("PlayDialogTree::NextDia");
        gameObject.SetActive(true);
        // Opens the rename prompt at the Canvas origin with unit scale.
        setNameFrame = Resources.Load("Prefab/PlayerInfo/FirstChangeUserName") as GameObject;
        var setNameObj = Instantiate(setNameFrame, GameObject.Find("Canvas").transform);
        setNameObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        setNameObj.GetComponent<RectTransform>().localScale    = new Vector3(1, 1, 1);

        GameObject.Find("Canvas").transform.GetChild(3).GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(3).GetChild(1).gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<Text>().text =
            Language.Instance.Get("21089");
        // Shows the talk frame with a fixed stand id in the right slot and face "_0", and fills
        // the name and line from language keys 21089 and 21090.
        talkFrame.gameObject.SetActive(true);
        talkFrame.transform.parent.GetChild(1).gameObject.SetActive(true);
        talkFrame.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
        talkFrame.transform.parent.GetChild(2).gameObject.SetActive(true);
        talkFrame.transform.parent.GetChild(2).GetChild(1).GetComponent<Text>().text =
            Language.Instance.Get("21089");
        talkFrame.transform.parent.GetChild(1).GetComponent<Image>().sprite   =  null;
        talkFrame.transform.parent.GetChild(1).GetComponent<Image>().material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand("4004999", null);
        talkFrame.transform.parent.GetChild(1).GetChild(0).GetComponent<Image>().material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand("4004999", "_0");

        talkFrame.transform.GetChild(1).GetComponent<Text>().text = Language.Instance.Get("21090");
        // Removes the subscription made through PlayMovie1Finish so NextDia does not run again
        // after later dialogs; the null check covers calls made before PlayDia created
        // changeDialog.
        if (changeDialog != null) changeDialog.PartyTaskDialogEvent -= NextDia;
    }

    //开始由上到下剧情
    public void TextChange()
    {
        Debug.Log("PlayDialogTree::TextChange");
        PlayMovie2();
    }

    public void waitsc()
    {
        Debug.Log("PlayDialogTree::waitsc");
        // Clears the talk frame and the right portrait slot before a movie covers the screen.
        talkFrame.gameObject.SetActive(false);
        talkFrame.transform.parent.GetChild(2).gameObject.SetActive(false);
        talkFrame.transform.parent.GetChild(1).gameObject.SetActive(false);
    }

    public void PlayMovie2()
    {
        waitsc();
        try
        {
            worldofwarWindows.gameObject.SetActive(true);
            worldofwarWindows.PlaySecend(PlayMovie2Finish);
        }
        catch
        {
            Debug.Log("P2_2 ERROR");
        }

        Debug.Log("PlayMovie2");
    }

    //播放动画完成后，加载对话
    private void PlayMovie2Finish()
    {
        // Dialog DT865 with call id 1 ends in SceneChangeCloth.
        PlayMoveTree("DT865", 1);
    }

    private void PlayMovie1Finish()
    {
        // Dialog DT864 with call id 2 ends in NextDia.
        PlayMoveTree("DT864", 2);
    }

    private void PlayMoveTree(string treeId, int callId)
    {
        // PlayDia guarantees that changeDialog exists, and the handler is attached before
        // Windows_Action starts the dialog so its end event is caught; any other call id attaches
        // nothing.
        PlayDia();
        if (callId == 1)
            changeDialog.PartyTaskDialogEvent += SceneChangeCloth;
        else if (callId == 2)
            changeDialog.PartyTaskDialogEvent += NextDia;
        changeDialog.Windows_Action(treeId);
    }

    //首次播放Party3D  视频
    public void PlayMovie1()
    {
        worldofwarWindows.gameObject.SetActive(true);
        worldofwarWindows.PlayFirst(PlayMovie1Finish);
    }

    public void PlayNewDialog()
    {
        Debug.Log("PlayDialogTree::PlayNewDialog");
        TextChange();
    }

    /// <summary>
    ///     转场到换衣服界面
    /// </summary>
    public void SceneChangeCloth()
    {
        Debug.Log("PlayDialogTree::SceneChangeCloth");
        changeDialog.PartyTaskDialogEvent -= SceneChangeCloth; //这一句话非常必要，因为换装界面还有对话，还有重复添加该废弃的对话
        SituationSave.situation = "FirstChangeCloth";
        GameStartLogic.Instance.LoadScence("GameCloth");
        GameStartLogic.Instance.loadOverDo();
    }

    public void PlayThirdDialog()
    {
        Debug.Log("PlayDialogTree::PlayThirdDialog");
        // DT866 ends in TextSecondChange, which starts fading MainText by adding AlphaLess.
        PlayDia();
        changeDialog.PartyTaskDialogEvent += TextSecondChange;
        changeDialog.Windows_Action("DT866");
    }

    public void TextSecondChange()
    {
        try
        {
            Debug.Log("PlayDialogTree::TextSecondChange");
            // Unsubscribes first, so the handler is removed even if MainText is missing and the
            // lookup throws.
            changeDialog.PartyTaskDialogEvent -= TextSecondChange;
            var textobj = GameObject.Find("MainText").GetComponent<Text>();
            textobj.gameObject.AddComponent<AlphaLess>();
        }
        catch
        {
            Debug.Log("PlayDialogTree 250 Line error");
        }
    }

    public void PlayForthDialog()
    {
        Debug.Log("PlayDialogTree::PlayForthDialog");
        PlayDia();
        // DT867 ends in SceneChangeMain.
        changeDialog.PartyTaskDialogEvent += SceneChangeMain;
        changeDialog.Windows_Action("DT867");
    }

    public void SceneChangeMain()
    {
        try
        {
            Debug.Log("PlayDialogTree::SceneChangeMain");
            changeDialog.PartyTaskDialogEvent -= SceneChangeMain;
        }
        catch
        {
            Debug.Log("PlayDialogTree 267 Line error");
        }

        // Runs even if the unsubscribe above threw.
        GameStartLogic.Instance.LoadScence("GameMain");
        GameStartLogic.Instance.loadOverDo();
    }

    public void PlayShopTalk(string path)//播放商店对话
    {
        Debug.Log("PlayDialogTree::PlayShopTalk");
        gameObject.SetActive(true);
        // Worked chain: "TEA006" gives tag "LBK", PlayNextWord turns that into NPC id "4000050",
        // and a click on the favor popup then calls PartyMainShop.LBK().
        if (path == "TEA005") shopName = "YLL";
        else if (path == "TEA006") shopName = "LBK";
        else if (path == "TEA007") shopName = "JD";
        else if (path == "TEA008") shopName = "ZWE";
        // Fetched here because Start has not run yet if the panel was inactive.
        talkFrame = transform.GetChild(4).gameObject;
        PlayTree(path);
        wordnum = -1;
        // Shows the first entry immediately; with an empty tree this call already ends it and
        // hides the panel.
        PlayNextWord("DestroyThis");

        talkFrame.SetActive(true);
        // Each later click shows the next entry; the delegate is stored so PlayNextWord can detach
        // it at the end.
        nextWordAction = () => PlayNextWord("DestroyThis");
        talkFrame.transform.GetChild(2).GetComponent<Button>().onClick
            .AddListener(nextWordAction); //增加点击后的事件
    }

    private void DestroyThis()
    {
        Debug.Log("PlayDialogTree::DestroyThis");
        gameObject.SetActive(false);
    }

    private void PlayerNpcFavor(string id)
    {
        Debug.Log("PlayDialogTree::PlayerNpcFavor");
        // Spawns the favor popup under ForeCanvas and passes the NPC model for id to
        // Add_Exp_First.
        var obj = HttpInitCreat.InitHttpInitCreat("Prefab/Award/Npc_FavorNew", GameObject.Find("ForeCanvas").transform);
        obj.GetComponent<NpcFavorUp>().Add_Exp_First(NpcModleMgr.Instance.GetNpcModle(id));
        // The added Button makes the whole popup clickable, and the click opens the matching shop
        // section.
        obj.AddComponent<Button>().onClick.AddListener(() => PlayFavorNext(id));
    }

    private void PlayFavorNext(string id)
    {
        Debug.Log("PlayDialogTree::PlayFavorNext");
        // Looks up the shop by its instance name "Shop(Clone)"; unknown ids do nothing.
        if (id == "4000038")
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().YLL();
        else if (id == "4000050")
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().LBK();
        else if (id == "4000049")
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().JD();
        else if (id == "4000057")
            GameObject.Find("Shop(Clone)").GetComponent<PartyMainShop>().ZWE();
    }

    private IEnumerator PlayEffect()
    {
        Debug.Log("PlayDialogTree::PlayEffect");
        yield return 0;
    }


    private delegate void nextStepDelegate();

    private void PlayDia()
    {
        Debug.Log("PlayDialogTree::PlayDia");
        // Creates the task dialog under Canvas only once; later calls re-enable the same instance.
        if (changeDialog == null)
        {
            var TaskDiaPath = "Prefab/MainMenu/Dialogs_Task_Plane";
            var TaskDiaObj  = HttpInitCreat.InitHttpInitCreat(TaskDiaPath, GameObject.Find("Canvas").transform);
            changeDialog = TaskDiaObj.GetComponent<PartyTaskDialog>();
        }
        else
        {
            changeDialog.gameObject.SetActive(true);
        }
    }
}

/// <summary>
///     PlayDialogTree类使用的对象
/// </summary>
public class TeachTree
{
    public string wordID;
    public string treePlace;
    public string word;
    public string jumpType;
    public string npcFacial;
    public string npcName;
    public string npcImage;
    public string directID; //参考对话树
    public bool   isleft;
    /// <summary>
    /// Holds "BG1" or the name of a background material bundle.
    /// </summary>
    public string background;
}
