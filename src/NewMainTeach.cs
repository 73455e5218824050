/*
 * Drives a step-by-step tutorial over the main menu, keyed on the saved integer
 * TeachInfoDic["step2"]. Start requests the tutorial state. It then either destroys the component
 * when "all_finish" is 1 or runs CheckStep. CheckStep hides menu children 1 to 10, re-enables the
 * ones the current step allows and lays an overlay prefab over the screen. SetOrder lifts the one
 * control the player should press above that overlay. Its one-shot handlers remove themselves,
 * tear down the overlay held in teachobj, and save the next step value through HttpTeachInfoSet.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.Tool;

using TaskDialog;

/// <summary>
/// 主菜单管理类
/// </summary>
public class NewMainTeach : MonoBehaviour
{ 
    /// <summary>
    /// Root whose children are addressed by index: CheckStep hides indices 1 to 10, then re-enables
    /// 6, 1, 5, 9, 8 and 12 as the step value grows.
    /// </summary>
    public GameObject mainMenu;
    public Button Mother;
    public Button Accept;
    public Button Complete;
    /// <summary>
    /// The overlay currently on screen, shared by every handler; DesTeaObj, FirstClickAccept,
    /// FirstClickComplete and the information handlers call teachobj.gameObject and so expect it to
    /// be set.
    /// </summary>
    private GameObject teachobj;
    private string Path = "UI/Teach/";
    PartyTaskDialog changeDialog;
    /// <summary>
    /// Kept as a field so FirstClickLottory can remove this exact delegate from child 9;
    /// RemoveListener matches by delegate, so a fresh lambda with the same body would not be
    /// removed.
    /// </summary>
    private UnityAction lotteryDialog;
    // Use this for initialization
    void Start()
    {
        //赋值
        new HttpTeachInfoGet(UserPlayer.Instance.uid);
        new GetTaskList(UserPlayer.Instance.uid);
        // Every Accept or Complete click re-runs CheckStep, so the menu and overlay are rebuilt
        // from whatever step2 holds at that moment.
        Complete.onClick.AddListener(CheckStep);
        Accept.onClick.AddListener(CheckStep);
        // Destroy only takes effect at the end of the frame; the else keeps CheckStep from running
        // on a component that is about to go away.
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1)
        {
            //手动销毁新手引导
            Destroy(this.gameObject);
        }
        else 
        {
            CheckStep();
        }
    }

    /// <summary>
    /// Rebuilds the tutorial view for the current step2 value. The branches are separate ifs, but
    /// at most one matches because they all test the same value. A value of 8, a negative value or
    /// one above 11 matches none, leaving children 1 to 10 hidden and adding no overlay.
    /// </summary>
    private void CheckStep()
    {
        //进入判断是否关闭节点
        for (var i = 1; i < 11; i++)
        {
            // Covers indices 1 to 10 inclusive; child 0 and any index above 10, such as 12, keep
            // whatever state they had.
            mainMenu.transform.GetChild(i).gameObject.SetActive(false);
        }

        //进入判断是否为新手
        //第一步
        if (SaveTeachInfo.TeachInfoDic["step2"] == 0)
        {
                // Unity's null check also treats a destroyed object as null, so this guard skips
                // both an unset field and an overlay that was already torn down.
                if (teachobj != null) Destroy(teachobj.gameObject);
                // The overlay is parented to the second child of ForeCanvas; GameObject.Find
                // returns only active objects, so ForeCanvas must be active here.
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
                SetOrder(Mother.gameObject);
                Mother.onClick.AddListener(() => {
                    DestroyComponent(Mother.gameObject);
                });
                SetOrder(Accept.gameObject);
                Accept.onClick.AddListener(()=>{
                    DestroyComponent(Accept.gameObject);
                });
                // Added after the highlight-removal listener; FirstClickAccept unsubscribes
                // itself, destroys the overlay and stores step2 = 1.
                Accept.onClick.AddListener(FirstClickAccept);
               

        }
        // Step 1 shows only child 6 and lifts it above the overlay; no click handler is attached
        // to child 6 here.
        if (SaveTeachInfo.TeachInfoDic["step2"] == 1)
        {

            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(mainMenu.transform.GetChild(6).gameObject);
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 2)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);

            if (teachobj != null) Destroy(teachobj.gameObject);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(mainMenu.transform.GetChild(5).gameObject);
            mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() => {
                DestroyComponent(mainMenu.transform.GetChild(5).gameObject);
            });
            SetOrder(Complete.gameObject);
            // One-shot handler: pressing Complete destroys this overlay and stores step2 = 3.
            Complete.onClick.AddListener(FirstClickComplete);
        }

        if (SaveTeachInfo.TeachInfoDic["step2"] == 3)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            // Steps 3, 4 and 5 share one layout: children 6, 1 and 5 plus an image overlay whose
            // sprite is replaced, with no handler wired to leave the step.
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("");

        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 4)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("");
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 5)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("");
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 6)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(mainMenu.transform.GetChild(9).gameObject);
            mainMenu.transform.GetChild(9).GetComponent<Button>().onClick.AddListener(() => {
                DestroyComponent(mainMenu.transform.GetChild(9).gameObject);
            });
            // The first click on child 9 opens the dialog; FirstClickLottory, passed as its
            // callback, removes this delegate so later clicks do not reopen it.
            lotteryDialog = () =>
            {
                PlayDia("", NpcModleMgr.Instance.GetNpcModle("4000058"), FirstClickLottory);
            };
            mainMenu.transform.GetChild(9).GetComponent<Button>().onClick.AddListener(lotteryDialog);
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 7)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            // Step 7 adds no overlay here; PlayDia shows the dialog and passes TipsTaskAolinu as
            // its callback.
            PlayDia("", NpcModleMgr.Instance.GetNpcModle("4000058"), TipsTaskAolinu);
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 9)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            mainMenu.transform.GetChild(8).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(mainMenu.transform.GetChild(8).gameObject);
            mainMenu.transform.GetChild(8).gameObject.GetComponent<Button>().onClick.AddListener(FirstClickInformation);
        }
        if (SaveTeachInfo.TeachInfoDic["step2"] == 10)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            mainMenu.transform.GetChild(8).gameObject.SetActive(true);
            // Child 12 lies outside the 1 to 10 hiding loop, so once activated here it stays
            // active on later CheckStep calls.
            mainMenu.transform.GetChild(12).gameObject.SetActive(true);
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(mainMenu.transform.GetChild(12).gameObject);
            mainMenu.transform.GetChild(12).gameObject.GetComponent<Button>().onClick.AddListener(FirstClickChangeInformation);
        }
        // Step 11 is the highest value this class writes; it only restores the six menu entries,
        // with no overlay.
        if (SaveTeachInfo.TeachInfoDic["step2"] == 11)
        {
            mainMenu.transform.GetChild(6).gameObject.SetActive(true);
            mainMenu.transform.GetChild(1).gameObject.SetActive(true);
            mainMenu.transform.GetChild(5).gameObject.SetActive(true);
            mainMenu.transform.GetChild(9).gameObject.SetActive(true);
            mainMenu.transform.GetChild(8).gameObject.SetActive(true);
            mainMenu.transform.GetChild(12).gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// First click on child 12: unsubscribes, swaps the dark overlay for an image overlay and saves
    /// step2 = 11, so the next CheckStep lands in the final branch.
    /// </summary>
    private void FirstClickChangeInformation()
    {
        mainMenu.transform.GetChild(12).gameObject.GetComponent<Button>().onClick.RemoveListener(FirstClickChangeInformation);
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("");
        //SetStep11
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 11);
    }
    /// <summary>
    /// First click on child 8: swaps the overlay for an image overlay whose first child button
    /// leads to FirstCloseInformation; no step value is saved.
    /// </summary>
    private void FirstClickInformation()
    {
      mainMenu.transform.GetChild(8).gameObject.GetComponent<Button>().onClick.RemoveListener(FirstClickInformation);
        Destroy(teachobj.gameObject);
       teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
        
        teachobj.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(FirstCloseInformation);
       

    }
    /// <summary>
    /// DesTeaObj is added before Task4Yindao, so on the exit click this overlay is destroyed before
    /// the next image is created.
    /// </summary>
    private void FirstCloseInformation()
    {
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
            SetOrder(GameObject.Find("Gen_Exit_Btn"));

        GameObject.Find("Gen_Exit_Btn").GetComponent<Button>().onClick.AddListener(DesTeaObj);
        GameObject.Find("Gen_Exit_Btn").GetComponent<Button>().onClick.AddListener(Task4Yindao);
    }
    private void Task4Yindao()
    {
        
        // The new image is not stored in teachobj, so DesTeaObj and PlayDia do not reach it.
        HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
        
    }
    private void TipsTaskAolinu()
    {
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("");
    }
    /// <summary>
    /// Dialog callback for step 6. LotteryGoods(Clone) and MateriaExit must be active, since
    /// GameObject.Find ignores inactive objects and a miss throws on the member access that
    /// follows.
    /// </summary>
    private void FirstClickLottory()
    {
        if (lotteryDialog != null)
        {
            mainMenu.transform.GetChild(9).GetComponent<Button>().onClick.RemoveListener(lotteryDialog);
        }
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(1), Vector3.zero);
        // Child 1, then 0, then 3 under the lottery panel is the draw button; it is lifted above
        // the overlay and reused below.
        SetOrder(GameObject.Find("LotteryGoods(Clone)").transform.GetChild(1).GetChild(0).GetChild(3).gameObject);
        var lottorybtn = GameObject.Find("LotteryGoods(Clone)").transform.GetChild(1).GetChild(0).GetChild(3).gameObject;
        var closelottorybtn = GameObject.Find("MateriaExit");
        // Three listeners in order: drop the draw button's highlight, record the step, then lift
        // the exit button so the player is led there next.
        lottorybtn.GetComponent<Button>().onClick.AddListener(()=> {
            DestroyComponent(lottorybtn);
        });
        lottorybtn.GetComponent<Button>().onClick.AddListener(FirstClickFree);
        lottorybtn.GetComponent<Button>().onClick.AddListener(() => {
            SetOrder(closelottorybtn);
        });
    }
    private void FirstClickFree()
    {
        // Removed first so a later draw does not save step 7 again or add the exit listeners twice.
        GameObject.Find("LotteryGoods(Clone)").transform.GetChild(1).GetChild(0).GetChild(3).GetComponent<Button>().onClick.RemoveListener(FirstClickFree);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 7);
        // Exit first rebuilds the menu for the saved step, then DesTeaObj removes the current
        // overlay.
        GameObject.Find("MateriaExit").GetComponent<Button>().onClick.AddListener(CheckStep);
        GameObject.Find("MateriaExit").GetComponent<Button>().onClick.AddListener(DesTeaObj);
        
    }
    private void DesTeaObj()
    {
        Destroy(teachobj.gameObject);
    }

    /// <summary>
    /// Reuses the singleton dialog when one exists; otherwise it instantiates the dialog under the
    /// main panel and fires Blurback. The callback is subscribed only around Windows_Action, so it
    /// can fire only during that call and never piles up across calls.
    /// </summary>
    private void PlayDia(string treeid, NpcModle npc, PartyTaskDialog.PartyTaskDialogDelegate partyevent)
    {
        // Destroys teachobj when an overlay exists.
        if (teachobj != null) Destroy(teachobj.gameObject);
        changeDialog = PartyTaskDialog.Instance;
        if (changeDialog == null)
        {
            string viewPath = "Prefab/MainMenu/Dialogs_Task_Plane";
            GameObject JD = HttpInitCreat.InitHttpInitCreat(viewPath, BackMainManage.Instance.parentPlane, Vector3.zero);
            EventDispatch.Instance.TriggerEvent("Blurback", true, false);
            changeDialog = JD.GetComponent<PartyTaskDialog>();
        }
        else
        {
            changeDialog.gameObject.SetActive(true);
        }
        changeDialog.PartyTaskDialogEvent += partyevent;
        changeDialog.Windows_Action(treeid, npc, false, false, false);
        changeDialog.PartyTaskDialogEvent -= partyevent;

    }
    /// <summary>
    /// Removes itself from Accept and saves step2 = 4; SetStep2 below does the same with 6.
    /// </summary>
    public void SetStep1()
    {
         Accept.onClick.RemoveListener(SetStep1);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 4);
    }
    public void SetStep2()
    {
        Accept.onClick.RemoveListener(SetStep2);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 6);
    }
    /// <summary>
    /// Removing itself first keeps a later Accept click from destroying the overlay and saving step
    /// 1 again.
    /// </summary>
    private void FirstClickAccept()
    {
        Accept.onClick.RemoveListener(FirstClickAccept);
        Destroy(teachobj.gameObject);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 1);
    }
    private void FirstClickComplete()
    {
        Complete.onClick.RemoveListener(FirstClickComplete);
        Destroy(teachobj.gameObject);
        new HttpTeachInfoSet(UserPlayer.Instance.uid, "step2", 3);
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Gives obj its own Canvas with overrideSorting at order 1501, so it draws by that order
    /// instead of its parent's. The GraphicRaycaster lets the nested canvas still receive clicks.
    /// </summary>
    private void SetOrder(GameObject obj)
    {
        obj.gameObject.AddComponent<Canvas>();
        obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
        obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
        obj.gameObject.AddComponent<GraphicRaycaster>();
    }
    /// <summary>
    /// Undoes SetOrder. GraphicRaycaster requires a Canvas, so it is destroyed first; both go at
    /// the end of the frame.
    /// </summary>
    private void DestroyComponent(GameObject obj)
    {
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }

}
