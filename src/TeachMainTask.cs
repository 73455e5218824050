/*
 * Runs a step-by-step guide for new players over the main menu, keyed to the player's current task
 * and saved tutorial progress. Awake builds a progress request and hooks the Accept and Complete
 * buttons so the same request is built again on each click. CheckTeachinfoDic either unlocks the
 * menu and removes this component, or starts CheckStep, which reads the accepted task id and the
 * task list to choose which menu entries to reveal and which overlay to show. The overlay lives in
 * teachobj: either a hand-and-bubble prefab placed by SetPosition, or a full-screen explanation
 * image. A target button is lifted above the overlay by SetOrder and lowered again by
 * DestroyComponent, and each click handler removes itself and wires the next one, so the guide
 * advances as a chain of callbacks while Update shows or hides the overlay around other popups.
 */
using System;
using Game.Sdk;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using Game.Tool;
using Game.Sockets;

public class TeachMainTask : MonoBehaviour
{
    /// <summary>
    /// Children of this object are addressed by index, and SetActiveMenu uses the same indices for
    /// MianMenu.mMainShow, so the child order must match that array.
    /// </summary>
    public GameObject mainMenu;
    public Button Mother;
    public Button Accept;
    public Button Complete;
    public GameObject TaskRedPoint;
    /// <summary>
    /// Found in Awake as child 6 of the foreground view; its TaskidSave drives the first branch
    /// chain in CheckStep.
    /// </summary>
    private TaskAccpet taskaccept;
    /// <summary>
    /// Resources folder prefix; sprite names such as "1_shuoming_7" are appended to it.
    /// </summary>
    private string path = "UI/Teach/Yindaodianji/";
    /// <summary>
    /// The overlay currently shown, either a hand-and-bubble TeachBack or a full-screen
    /// PrefabTeachImage; most steps destroy the old one before assigning a new one.
    /// </summary>
    public GameObject teachobj;
    /// <summary>
    /// Kept as a field so the lambda added in FirstClickCheckClose can still reach the button when
    /// it runs.
    /// </summary>
    private Button TaskFin;
    /// <summary>
    /// Second overlay used only while the clothing form is open, so it can sit next to teachobj;
    /// SetPosition3 writes to it.
    /// </summary>
    private GameObject teachobj1;
    /// <summary>
    /// Kept so Task4Yindao can remove its own listener and destroy the button's parent.
    /// </summary>
    private Button Genbtn;
    /// <summary>
    /// Taken from PartyTaskDialog.Instance when the component is created; PlayDia refreshes it, and
    /// the dialog callbacks unsubscribe from it.
    /// </summary>
    private PartyTaskDialog changeDialog = PartyTaskDialog.Instance;

    private void Awake()
    {
        // Relies on a fixed hierarchy: child 6 of the foreground view must carry TaskAccpet.
        taskaccept = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetComponent<TaskAccpet>();
        // The request object is built and dropped, so all its work happens in its constructor.
        HttpTeachInfoGet httpTeach = new HttpTeachInfoGet(UserPlayer.Instance.uid,true);
        // Accept and Complete both rebuild the progress request, so the guide is re-evaluated
        // whenever a task is taken or finished.
        Complete.onClick.AddListener(CheckStepStart);
        Accept.onClick.AddListener(CheckStepStart);
    }

    public void CheckTeachinfoDic()
    {
        // Both keys must exist in TeachInfoDic, or the indexer throws. A value of 1 in either key
        // means the guide is over.
        if (SaveTeachInfo.TeachInfoDic["all_finish"] == 1 || SaveTeachInfo.TeachInfoDic["step9"] == 1)
        {
            Debug.Log("<color=#aa5541>all_finish</color>");
            // Unlocks every listed menu entry at once before this component removes itself, so the
            // menu is usable without the guide.
            SetActiveMenu(new int[] { 0, 1, 2, 3, 4, 5, 6, 8, 9, 11 });
            Destroy(gameObject);
        }
        else
        {
            // The step check runs as a coroutine because it waits half a second before reading UI
            // state.
            StartCoroutine(CheckStep());
        }
    }

    /// <summary>
    /// 设置手的位置和文本
    /// </summary>
    /// <param name="handpos">手的位置</param>
    /// <param name="porpos">文本的位置</param>
    /// <param name="str">文本内容</param>
    private void SetPosition(Vector3 handpos, Vector3 porpos, string str)
    {
        // The name is only replaced when the text is non-empty, the playerName check passes and a
        // nickname is set; an empty string passes through unchanged.
        if (!string.IsNullOrEmpty(str)&&UserPlayer.Instance.playerName&&!string.IsNullOrEmpty(UserPlayer.Instance.Nick))
        {
            // The same fixed character name is replaced in three scripts, so localized text from
            // any of these languages shows the player's nickname.
            str = str.Replace("玛格达", UserPlayer.Instance.Nick);
            str = str.Replace("Magda", UserPlayer.Instance.Nick);
            str = str.Replace("마그다", UserPlayer.Instance.Nick);
        }

        // Expects the TeachBack layout: child 1 is the bubble, with its Text at child 1/0/0, and
        // child 0 is the hand carrying HandAlpha.
        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
        // The bubble is placed in local space relative to the overlay. For example, (0, 300, 0)
        // puts it 300 units above the overlay's origin.
        teachobj.transform.GetChild(1).localPosition = porpos;
        // The hand's fade is restarted each time it moves, so a new target starts from the same
        // animation state.
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        // World position, so callers can pass a target's transform.position directly.
        teachobj.transform.GetChild(0).position = handpos;
    }

    private void SetPosition3(Vector3 handpos, Vector3 porpos, string str)
    {
        // Same name substitution as SetPosition, but applied to the second overlay teachobj1.
        if (!string.IsNullOrEmpty(str) && UserPlayer.Instance.playerName && !string.IsNullOrEmpty(UserPlayer.Instance.Nick))
        {
            str = str.Replace("玛格达", UserPlayer.Instance.Nick);
            str = str.Replace("Magda", UserPlayer.Instance.Nick);
            str = str.Replace("마그다", UserPlayer.Instance.Nick);
        }
        
        teachobj1.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
        teachobj1.transform.GetChild(1).localPosition = porpos;
        teachobj1.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        teachobj1.transform.GetChild(0).position = handpos;
    }

    private void SetPosition2(Vector3 handpos, Vector3 porpos, string str)
    {
        if (!string.IsNullOrEmpty(str) && UserPlayer.Instance.playerName && !string.IsNullOrEmpty(UserPlayer.Instance.Nick))
        {
            str = str.Replace("玛格达", UserPlayer.Instance.Nick);
            str = str.Replace("Magda", UserPlayer.Instance.Nick);
            str = str.Replace("마그다", UserPlayer.Instance.Nick);
        }

        teachobj.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = str;
        teachobj.transform.GetChild(1).localPosition = porpos;
        teachobj.transform.GetChild(0).GetComponent<HandAlpha>().ResetAlpha();
        // Unlike SetPosition, the hand is placed in local space, so callers pass coordinates
        // relative to the overlay rather than a world position.
        teachobj.transform.GetChild(0).localPosition = handpos;
    }

    private void SetNativePos()
    {
        // An x scale of -1 mirrors the hand horizontally so it points the other way.
        teachobj.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
    }

    //引导进来首先判断进那里
    public void CheckStepStart()
    {
        // Rebuilds the progress request; this is the listener that Awake attaches to Accept and
        // Complete.
        HttpTeachInfoGet httpTeach = new HttpTeachInfoGet(UserPlayer.Instance.uid,true);
    }

    private void Update()
    {
        // Checked every frame. The clothing form wins over everything and forces the overlay
        // visible; the task dialog or any listed popup hides it; otherwise it is shown.
        if (teachobj != null)
        {
            if (GameObject.Find("ChangeClothUIForm(Clone)") != null)
            {
                teachobj.gameObject.SetActive(true);
            }
            else if (GameObject.Find("Dialogs_Task_Plane(Clone)") != null)
            {
                teachobj.gameObject.SetActive(false);
            }
            else if (GameObject.Find("Loots_Cloth(Clone)") != null || GameObject.Find("Task_Finish(Clone)") != null || GameObject.Find("Npc_FavorNew(Clone)") != null || GameObject.Find("Npc_Favor(Clone)") || GameObject.Find("Loots_Materia(Clone)") || GameObject.Find("Player_Infomation/FrameBackPlane(Clone)") || GameObject.Find("MailBoxPlane(Clone)"))
            {
                teachobj.gameObject.SetActive(false);
            }
            else
            {
                teachobj.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator CheckWait()
    {
        // Waits half a second, then hides menu child 12, the same as the start of CheckStep.
        yield return new WaitForSeconds(0.5f);
        mainMenu.transform.GetChild(12).gameObject.SetActive(false);
    }

    IEnumerator CheckStep()
    {
        // The half-second wait gives the freshly loaded UI time to exist before GameObject.Find
        // and the child lookups below run.
        yield return new WaitForSeconds(0.5f);
        // Child 12 starts hidden; it is revealed later only by Task4Yindao or by SetActiveMenu
        // when index 12 is listed.
        mainMenu.transform.GetChild(12).gameObject.SetActive(false);
        if (teachobj != null)
        {
            // Clears any overlay from an earlier pass so a repeated check does not stack overlays.
            Destroy(teachobj.gameObject);
        }
        // First chain: exactly one branch runs, chosen by the accepted task id. Ids that are not
        // listed only skip to the task-list loop.
        if (taskaccept.TaskidSave == "2020003")
        {
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
            // Lifts the Mother button above the overlay. Its first click strips that lift again
            // and then moves on to FirstMother.
            SetOrder(Mother.gameObject);
            SetPosition(Mother.transform.position, new Vector3(0, 300f, 0), Singleton<Language>.Instance.Get("21119"));
            Mother.onClick.AddListener(() => 
            {
                DestroyComponent(Mother.gameObject);
            });
            Mother.onClick.AddListener(FirstMother);
        }
        else if (taskaccept.TaskidSave == "2020004")
        {
            // Reveals menu children 6 and 5 and shows a full-screen explanation image.
            SetActiveMenu(new int[] { 6, 5 });
            teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
            teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_3");
        }
        else if (taskaccept.TaskidSave == "2020005")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11,6,5 });
            // The image is shown only while step3 is 0, and step3 is set to 1 at once so it is not
            // shown on a later pass.
            if (SaveTeachInfo.TeachInfoDic["step3"] == 0)
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_6");
                HttpTeachInfoSet httpTeach = new HttpTeachInfoSet(UserPlayer.Instance.uid, "step3", 1);
            }
        }
        else if (taskaccept.TaskidSave == "2020006")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
        }
        else if (taskaccept.TaskidSave == "2020009")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
        }
        else if (taskaccept.TaskidSave == "2020398")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
        }
        else if (taskaccept.TaskidSave == "2020422")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020423")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020399")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020400")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020401")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
            // step15 is checked before step4. Both point at menu child 2 with no text, but only
            // the step15 route also destroys the overlay on click, through ZWEShopClick.
            if (SaveTeachInfo.TeachInfoDic["step15"] == 0)
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                SetOrder(mainMenu.transform.GetChild(2).gameObject);
                SetPosition(mainMenu.transform.GetChild(2).transform.position, Vector3.zero, string.Empty);
                mainMenu.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(() => 
                {
                    ZWEShopClick(mainMenu.transform.GetChild(2).gameObject);
                });
            }
            else if (SaveTeachInfo.TeachInfoDic["step4"] == 0)
            {
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                SetOrder(mainMenu.transform.GetChild(2).gameObject);
                SetPosition(mainMenu.transform.GetChild(2).transform.position, Vector3.zero, string.Empty);
                mainMenu.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(() => 
                {
                    DestroyComponent(mainMenu.transform.GetChild(2).gameObject);
                });
            }
        }
        else if (taskaccept.TaskidSave == "2020424")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020425")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
        }
        else if (taskaccept.TaskidSave == "2020007")
        {
            SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 8, 9, 12, 2 });
            // Only while step9 is 0. The hand points at menu child 8, the entry whose click
            // FirstClickInformation handles.
            if (SaveTeachInfo.TeachInfoDic["step9"] == 0)
            {
                if (teachobj != null)
                {
                    Destroy(teachobj.gameObject);
                }
                teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                SetOrder(mainMenu.transform.GetChild(8).gameObject);
                SetPosition(mainMenu.transform.GetChild(8).position, new Vector3(0, 0, 0), Singleton<Language>.Instance.Get("21120"));
                var tar = GameObject.Find("MainMenu_Panle");
                // Clears everything under MainMenu_Panle so no open panel covers the highlighted
                // entry.
                if (tar.transform.childCount>0)
                {
                    // Destroy is deferred to the end of the frame, so childCount stays fixed while
                    // this loop runs and every child is visited.
                    for (int i=0;i< tar.transform.childCount;i++)
                    {
                        Destroy(tar.transform.GetChild(i).gameObject);
                    }
                }
                // Turns off the background blur that an open panel may have left on.
                PartyMainDown.BackCamera.BlurIs = false;
            }
            else
            {
                SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 8, 9, 12, 2 });
            }
        }
        // Second pass: every known id present in the task list applies its own rule, so an overlay
        // set above can be replaced here. State 0 and state 1 are handled; any other value does
        // nothing.
        foreach (string activeid in TaskListSave.tasklistDic.Keys)
        {
            if (activeid == "2020003")
            {
                // State 0 points at menu child 6 with text 21121; state 1 reveals child 5 and
                // points at it, with the bubble 150 units above.
                if (TaskListSave.tasklistDic["2020003"] == 0)
                {
                    mainMenu.transform.GetChild(6).gameObject.SetActive(true);
                    if (teachobj != null)
                    {
                        Destroy(teachobj.gameObject);
                    }
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                    SetPosition(mainMenu.transform.GetChild(6).position, new Vector3(0, 0, 0), Singleton<Language>.Instance.Get("21121"));
                    SetOrder(mainMenu.transform.GetChild(6).gameObject);
                }
                else if (TaskListSave.tasklistDic["2020003"] == 1)
                {
                    mainMenu.transform.GetChild(6).gameObject.SetActive(true);
                    mainMenu.transform.GetChild(5).gameObject.SetActive(true);
                    if (teachobj != null)
                    {
                        Destroy(teachobj.gameObject);
                    }
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                    SetOrder(mainMenu.transform.GetChild(5).gameObject);
                    SetPosition(mainMenu.transform.GetChild(5).position, new Vector3(0, 150f, 0), Singleton<Language>.Instance.Get("21122"));
                }
            }
            else if (activeid == "2020004")
            {
                if (TaskListSave.tasklistDic["2020004"] == 0)
                {
                    if (teachobj != null)
                    {
                        Destroy(teachobj.gameObject);
                    }
                    mainMenu.transform.GetChild(6).gameObject.SetActive(true);
                    mainMenu.transform.GetChild(5).gameObject.SetActive(true);
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                    // Full-screen image 4 replaces any hand overlay for this state.
                    teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_4");
                }
                else if (TaskListSave.tasklistDic["2020004"] == 1)
                {
                    mainMenu.transform.GetChild(6).gameObject.SetActive(true);
                    mainMenu.transform.GetChild(5).gameObject.SetActive(true);
                    // For state 1 only a first-meet request for a fixed id is built; no overlay is
                    // created.
                    SendFirstMeet sendfirstmeet = new SendFirstMeet(UserPlayer.Instance.uid, "4000001");
                }
            }
            else if (activeid == "2020005")
            {
                if (TaskListSave.tasklistDic["2020005"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                    // While step8 is 0, the hand points at menu child 9 and is mirrored. Otherwise
                    // explanation image 7 is shown.
                    if (SaveTeachInfo.TeachInfoDic["step8"] == 0)
                    {
                        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                        SetPosition(mainMenu.transform.GetChild(9).position, new Vector3(0, 300f, 0), Singleton<Language>.Instance.Get("21123"));
                        SetOrder(mainMenu.transform.GetChild(9).gameObject);
                        SetNativePos();
                        // Two listeners in order: the first strips the highlight, the second plays
                        // dialog DT908, whose end event calls SetChouJiangLight to continue into
                        // the lottery step.
                        mainMenu.transform.GetChild(9).gameObject.GetComponent<Button>().onClick.AddListener(() => 
                        {
                            DestroyComponent(mainMenu.transform.GetChild(9).gameObject);
                        });
                        mainMenu.transform.GetChild(9).gameObject.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            PlayDia("DT908", Singleton<NpcModleMgr>.Instance.GetNpcModle("4000058"), SetChouJiangLight, true);
                        });
                    }
                    else
                    {
                        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_7");
                    }
                }
                else if (TaskListSave.tasklistDic["2020005"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                }
            }
            else if (activeid == "2020006")
            {
                if (TaskListSave.tasklistDic["2020006"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                }
                else if (TaskListSave.tasklistDic["2020006"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                }
            }
            else if (activeid == "2020009")
            {
                if (TaskListSave.tasklistDic["2020009"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                }
                else if (TaskListSave.tasklistDic["2020009"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9 });
                }
            }
            else if (activeid == "2020398")
            {
                if (TaskListSave.tasklistDic["2020398"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                    SetOrder(mainMenu.transform.GetChild(2).gameObject);
                    SetPosition(mainMenu.transform.GetChild(2).transform.position, Vector3.zero, string.Empty);
                    // On click the highlight is stripped and DesTeaObj removes the overlay.
                    mainMenu.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(()=>
                    {
                        DestroyComponent(mainMenu.transform.GetChild(2).gameObject);
                    });
                    mainMenu.transform.GetChild(2).gameObject.GetComponent<Button>().onClick.AddListener(DesTeaObj);
                }
                else if (TaskListSave.tasklistDic["2020398"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020422")
            {
                if (TaskListSave.tasklistDic["2020422"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
                else if (TaskListSave.tasklistDic["2020422"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020423")
            {
                if (TaskListSave.tasklistDic["2020423"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
                else if (TaskListSave.tasklistDic["2020423"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020399")
            {
                if (TaskListSave.tasklistDic["2020399"] == 0)
                {
                    // This image is parented under MainMenu_Panle rather than the foreground view.
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas/PartyMainBack/MainMenu_Panle").transform, Vector3.zero);
                    teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_18");
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
                else if (TaskListSave.tasklistDic["2020399"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020400")
            {
                if (TaskListSave.tasklistDic["2020400"] == 0)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
                    SetOrder(mainMenu.transform.GetChild(6).gameObject);
                    SetPosition(mainMenu.transform.GetChild(6).position, new Vector3(0, 0, 0), Singleton<Language>.Instance.Get("21124"));
                }
                else if (TaskListSave.tasklistDic["2020400"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020401")
            {
                if (TaskListSave.tasklistDic["2020401"] == 0)
                {
                    teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas/PartyMainBack/MainMenu_Panle").transform, Vector3.zero);
                    teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_19");
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                    // The button at child 2 of MainMenu_12_Function advances to JIDANGYindao,
                    // which removes this listener again.
                    Button girl = GameObject.Find("MainMenu_12_Function").transform.GetChild(2).GetComponent<Button>();
                    girl.onClick.AddListener(JIDANGYindao);
                }
                else if (TaskListSave.tasklistDic["2020401"] == 1)
                {
                    SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
                }
            }
            else if (activeid == "2020424")
            {
                SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
            }
            else if (activeid == "2020425")
            {
                SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 9, 2 });
            }
            else if (activeid == "2020007")
            {
                // Any presence of 2020007 in the task list marks step9 as done, sends a feedback
                // report tagged with this location and unlocks the full menu set.
                HttpTeachInfoSet httpTeach = new HttpTeachInfoSet(UserPlayer.Instance.uid, "step9", 1);
                ChangeUIError("TeachMainTask 431 step9");
                SetActiveMenu(new int[] { 0, 1, 4, 11, 6, 5, 8, 9, 12, 2 });
            }
        }
        // Final visibility pass with the same priority as Update; when the clothing form is open
        // the overlay is shown and the coroutine ends early.
        if (teachobj != null)
        {
            GameObject changeui = GameObject.Find("ChangeClothUIForm(Clone)");
            if (changeui != null)
            {
                teachobj.gameObject.SetActive(true);
                yield break;
            }
            if (GameObject.Find("Dialogs_Task_Plane(Clone)") != null)
            {
                teachobj.gameObject.SetActive(false);
            }
            else if (GameObject.Find("Loots_Cloth(Clone)") != null || GameObject.Find("Task_Finish(Clone)") != null || GameObject.Find("Npc_FavorNew(Clone)") != null || GameObject.Find("Npc_Favor(Clone)"))
            {
                teachobj.gameObject.SetActive(false);
            }
            else
            {
                teachobj.gameObject.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// Static, so any caller can report a message. The text combines the player uid, the active
    /// scene name and the caller's tag, and is posted as JSON through the "send_feedback" route.
    /// </summary>
    public static void ChangeUIError(string str)
    {
        string errorlogstr = string.Format("Android Error:\n出错用户：{0}\n出错地方：{1}问题：{2}\n{3}", UserPlayer.Instance.uid, SceneManager.GetActiveScene().name, str, "   11111");
        SendFeedBack sendfeedback = new SendFeedBack(errorlogstr);
        HttpPublishClient httpclick = new HttpPublishClient(JsonUtility.ToJson(sendfeedback), "send_feedback", null, 1);
    }
    //建党100年引导
    public void JIDANGYindao()
    {
        // The listener removes itself, so this step runs only once per wiring.
        Button girl = GameObject.Find("MainMenu_12_Function").transform.GetChild(2).GetComponent<Button>();
        girl.onClick.RemoveListener(JIDANGYindao);
        // The whole overlay object is destroyed and replaced with explanation image 28 under
        // MainMenu_Panle.
        Destroy(teachobj);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas/PartyMainBack/MainMenu_Panle").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_28");
    }

    //接任务第一次，主要是引导点击他
    public void FirstClickTask()
    {
        // Removes itself from child 5 and strips that button's highlight before building a new
        // hand overlay under the first child of ForeCanvas.
        mainMenu.transform.GetChild(5).GetComponent<Button>().onClick.RemoveListener(FirstClickTask);
        DestroyComponent(mainMenu.transform.GetChild(5).gameObject);
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas").transform.GetChild(0), Vector3.zero);
        // The task panel is queried half a second later, once it has had time to appear.
        StartCoroutine(WaitHalfSec());
    }
    IEnumerator WaitHalfSec()
    {
        yield return new WaitForSeconds(0.5f);
        SetOrder(GameObject.Find("Task_Check").gameObject);
        SetOrder(GameObject.Find("Task_Check").transform.parent.GetChild(4).gameObject);
        // Set to 1502 after SetOrder gave 1501, so this sibling draws above Task_Check.
        GameObject.Find("Task_Check").transform.parent.GetChild(4).gameObject.GetComponent<Canvas>().sortingOrder = 1502;
        SetPosition(GameObject.Find("Task_Check").transform.position, new Vector3(0, 300f, 0), Singleton<Language>.Instance.Get("21125"));
        // Overrides the hand position that SetPosition just set, placing it at a fixed local point
        // instead of on Task_Check.
        teachobj.transform.GetChild(0).localPosition = new Vector3(360f, 520f, 0f);
        // Clicking that sibling continues to FirstClickCheckClose.
        GameObject.Find("Task_Check").transform.parent.GetChild(4).gameObject.GetComponent<Button>().onClick.AddListener(FirstClickCheckClose);
    }
    //点击任务his的关闭时
    private void FirstClickCheckClose()
    {
        // Highlights Task_Finish; the hand is then moved to a fixed local point, overriding the
        // world position that SetPosition set.
        SetOrder(GameObject.Find("Task_Finish"));
        SetPosition(new Vector3(-11, -520f, 0f), new Vector3(0f, 0f, 0f), Singleton<Language>.Instance.Get("21126"));
        teachobj.transform.GetChild(0).localPosition = new Vector3(0f, -600f, 0f);
        TaskFin = GameObject.Find("Task_Finish").GetComponent<Button>();
        // Listener order: ClickEvent first subscribes to the task dialog's event, then the
        // highlight is stripped.
        TaskFin.onClick.AddListener(ClickEvent);
        TaskFin.onClick.AddListener(() => 
        {
            DestroyComponent(TaskFin.gameObject);
        });
    }
    private void ClickEvent()
    {
        // Subscribes FirstClickExitTaskFinish, which unsubscribes itself, so the handler fires
        // once per subscription.
        PartyTaskDialog.Instance.PartyTaskDialogEvent += FirstClickExitTaskFinish;
    }
    private void FirstClickExitTaskFinish()
    {
        Debug.Log("<color#=00ffff>调用完成新手任务接口</color>");
        // Reports the end of the new-player tutorial to the platform SDK before any UI lookups
        // that might fail.
        SdkManage.SdkBridgeSame.OnFinishNewRoleTutorial();
        // Any exception from the lookups below, such as Task_Plane not being found, is swallowed,
        // and the unsubscribe after the block still runs.
        try
        {
            SetOrder(GameObject.Find("Task_Plane(Clone)").transform.GetChild(3).gameObject);
            SetPosition(GameObject.Find("Task_Plane(Clone)").transform.GetChild(3).transform.position, new Vector3(0, 0f, 0), Singleton<Language>.Instance.Get("21127"));
            teachobj.transform.GetChild(0).localScale = new Vector3(-1f, 1f, 1f);
            GameObject.Find("Task_Plane(Clone)").transform.GetChild(3).GetComponent<Button>().onClick.AddListener(DesTeaObj);
        }
        catch
        {
            //解决异常问题，不做处理；
        }
        PartyTaskDialog.Instance.PartyTaskDialogEvent -= FirstClickExitTaskFinish;
    }

    //第一次更改玩家信息解说
    private void FirstClickChangeInformation()
    {
        // Removes itself from child 12, strips the highlight and shows image 10, whose child 0
        // button leads to ClickChange.
        mainMenu.transform.GetChild(12).gameObject.GetComponent<Button>().onClick.RemoveListener(FirstClickChangeInformation);
        DestroyComponent(mainMenu.transform.GetChild(12).gameObject);
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas/PartyMainBack/MainMenu_Panle").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_10");
        teachobj.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(ClickChange);
    }
    private void ClickChange()
    {
        var tar = GameObject.Find("ChangeClothUIForm(Clone)");
        // Does nothing until the clothing form is open, so an early click on the image leaves the
        // step waiting.
        if (tar == null)
        {
            return;
        }
        // Uses the second overlay so teachobj, the explanation image, stays in place while the
        // form's button is pointed at.
        teachobj1 = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("ForeCanvas/PartyMainBack/MainMenu_Panle").transform, Vector3.zero);
        var obj = GameObject.Find("ChangeClothUIForm(Clone)").transform.GetChild(0).GetChild(2).GetComponent<Button>();
        SetOrder(obj.gameObject);
        SetPosition3(obj.transform.position, new Vector3(0f, 0f, 0f), string.Empty);
        // The form's button at child 0/2 continues to ClickChange1.
        obj.onClick.AddListener(ClickChange1);
    }
    private void ClickChange1()
    {
        var tar = GameObject.Find("ChangeClothUIForm(Clone)");
        // Only when the form still exists is it closed, teachobj1 removed and step9 saved. If the
        // form is already gone, none of this happens.
        if (tar != null)
        {
            Destroy(tar);
        }
        else
        {
            return;
        }
        if (teachobj1 != null)
        {
            Destroy(teachobj1);
        }
        // Marks step9 done, the same key that makes CheckTeachinfoDic end the guide, and sends a
        // tagged feedback report.
        HttpTeachInfoSet httpTeach = new HttpTeachInfoSet(UserPlayer.Instance.uid, "step9", 1);
        ChangeUIError("TeachMainTask ClickChange1 step9");
        //完成步骤9
    }
    //按钮设置更改事件，相当于点击事件
    #region
    /// <summary>
    /// 解说亲密度npc
    /// </summary>
    public void FirstClickInformation()
    {
        // Strips the highlight from menu child 8, which the 2020007 branch lifted, and rebuilds
        // the overlay inside Gen_Plane.
        DestroyComponent(mainMenu.transform.GetChild(8).gameObject);
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("Gen_Plane(Clone)").transform, Vector3.zero);
        GameObject tar = GameObject.Find("Gen_Npc_Btn");
        SetOrder(tar);
        SetPosition(tar.transform.position, new Vector3(0f, 0f, 0f), Singleton<Language>.Instance.Get("21128"));
        tar.GetComponent<Button>().onClick.AddListener(SecondClickInformation);
        // Scale (-1, -1, 1) mirrors the hand on both axes.
        teachobj.transform.GetChild(0).localScale = new Vector3(-1, -1, 1);
    }
    private void SecondClickInformation()
    {
        // Removes itself, strips the highlight and shows image 9; the image's child 0 button leads
        // to FirstCloseInformation.
        GameObject.Find("Gen_Npc_Btn").GetComponent<Button>().onClick.RemoveListener(SecondClickInformation);
        DestroyComponent(GameObject.Find("Gen_Npc_Btn"));
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("Gen_Plane(Clone)").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_9");
        teachobj.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(FirstCloseInformation);
    }
    private void FirstCloseInformation()
    {
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("Gen_Plane(Clone)").transform, Vector3.zero);
        GameObject tar = GameObject.Find("Gen_Exit_Btn");
        SetOrder(tar);
        SetPosition(tar.transform.position, new Vector3(0f, 400f, 0f), Singleton<Language>.Instance.Get("21129"));
        teachobj.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        Genbtn = GameObject.Find("Gen_Exit_Btn").GetComponent<Button>();
        // All existing listeners on the exit button are removed, so its only remaining action is
        // Task4Yindao, which closes the panel by destroying the button's parent.
        Genbtn.onClick.RemoveAllListeners();
        Genbtn.onClick.AddListener(Task4Yindao);
    }
    //第一个任务引导结束，进入第二个任务
    private void Task4Yindao()
    {
        Genbtn.onClick.RemoveListener(Task4Yindao);
        Destroy(teachobj.gameObject);
        // Reveals menu child 12 and points at it; its click leads to FirstClickChangeInformation.
        mainMenu.transform.GetChild(12).gameObject.SetActive(true);
        mainMenu.transform.GetChild(12).GetComponent<Button>().onClick.AddListener(FirstClickChangeInformation);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/TeachBack", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
        SetOrder(mainMenu.transform.GetChild(12).gameObject);
        SetPosition(mainMenu.transform.GetChild(12).position, new Vector3(0f, 0f, 0f), Singleton<Language>.Instance.Get("21130"));
        //所有刷新亲密度界面，防止亲密度界面的按钮添加相应监听
        Destroy(Genbtn.transform.parent.gameObject);
    }
    private void DesTeaObj()
    {
        // Used as a click listener to remove the current overlay.
        Destroy(teachobj.gameObject);
    }
    private void DesTeaObj2()
    {
        Destroy(teachobj.gameObject);
        // Removes the overlay, then fires the click of Task_Plane child 3 from code.
        GameObject.Find("Task_Plane(Clone)").transform.GetChild(3).GetComponent<Button>().onClick.Invoke();
    }
    private void PlayDia(string treeid, NpcModle npc, PartyTaskDialog.PartyTaskDialogDelegate partyevent, bool _isCanvas = false)
    {
        // Reuses the existing dialog when there is one; otherwise it creates the dialog prefab
        // under BackMainManage's parent plane and triggers the "Blurback" event. The local path
        // shadows the field of the same name.
        changeDialog = PartyTaskDialog.Instance;
        if (changeDialog == null)
        {
            string path = "Prefab/MainMenu/Dialogs_Task_Plane";
            GameObject pannelconsole = HttpInitCreat.InitHttpInitCreat(path, BackMainManage.Instance.parentPlane, Vector3.zero);
            Singleton<EventDispatch>.Instance.TriggerEvent("Blurback", true, false);
            changeDialog = pannelconsole.GetComponent<PartyTaskDialog>();
        }
        else
        {
            changeDialog.gameObject.SetActive(true);
        }
        // The callback is attached before Windows_Action starts the dialog tree. Each callback
        // passed here unsubscribes itself when it runs.
        changeDialog.PartyTaskDialogEvent += partyevent;
        changeDialog.Windows_Action(treeid,npc, false, false, _isCanvas);
    }
    #endregion
    /// <summary>
    /// 设置抽奖
    /// </summary>
    private void SetChouJiangLight()
    {
        // The try only covers starting the coroutine, not the code that runs inside it.
        try
        {
            StartCoroutine(IChouJiangLight());
        }
        catch
        {
        }
    }
    IEnumerator IChouJiangLight()
    {
        // goods is looked up here and again on each pass of the loop below, so a lottery view
        // that opens later is still found.
        GameObject goods = GameObject.Find("LotteryGoods(Clone)");
        // Reparents the overlay under ForeCanvas and zeroes the z of the overlay and the hand so
        // both sit in the canvas plane.
        teachobj.transform.SetParent(GameObject.Find("ForeCanvas").transform);
        teachobj.transform.GetComponent<RectTransform>().localPosition = new Vector3(teachobj.transform.GetComponent<RectTransform>().localPosition.x, teachobj.transform.GetComponent<RectTransform>().localPosition.y,0f);
        teachobj.transform.GetChild(0).GetComponent<RectTransform>().transform.localPosition = new Vector3(teachobj.transform.GetChild(0).GetComponent<RectTransform>().transform.localPosition.x, teachobj.transform.GetChild(0).GetComponent<RectTransform>().transform.localPosition.y, 0);
        // Waits one frame before searching for the lottery view.
        yield return new WaitForEndOfFrame();
        GameObject tar = null;
        // Polls every 0.1 seconds. A missing view or child throws inside the try, gets logged, and
        // the loop retries, so it keeps waiting as long as the button at child 1/0/0/1/3 is
        // absent.
        while (true)
        {
            try
            {
                goods = GameObject.Find("LotteryGoods(Clone)");
                tar = goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).gameObject;
            }
            catch
            {
                Debug.Log("111111111111");
            }            
            if (tar!=null) { break;}
            yield return new WaitForSeconds(0.1f);
        }
        SetOrder(goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).gameObject);
        SetPosition(goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).position, new Vector3(0f, 0f, 0f), Singleton<Language>.Instance.Get("21131"));
        // Two listeners on the lottery button: the first strips its highlight, the second
        // continues to FinishClickChouJiang.
        goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
        {
            DestroyComponent(goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).gameObject);
        });

        goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).GetComponent<Button>().onClick.AddListener(FinishClickChouJiang);
        // Replaces every listener on menu child 9, including the guide's own, with opening shop
        // view 0, so later clicks act normally.
        mainMenu.transform.GetChild(9).gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        mainMenu.transform.GetChild(9).gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            PartyMainDown.Instance.LoadShopView(0);
        });
        // Unsubscribes the callback that PlayDia attached for DT908.
        changeDialog.PartyTaskDialogEvent -= SetChouJiangLight;
    }
    /// <summary>
    /// 点击抽奖
    /// </summary>
    private void FinishClickChouJiang()
    {
        GameObject goods = GameObject.Find("LotteryGoods(Clone)");
        // Removes itself, then plays dialog DT909, whose end event leads to FirstClickExitGood.
        goods.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(3).GetComponent<Button>().onClick.RemoveListener(FinishClickChouJiang);
        PlayDia("DT909", Singleton<NpcModleMgr>.Instance.GetNpcModle("4000058"), FirstClickExitGood,true);
    }
    private void FirstClickExitGood()
    {
        // Points at child 4 of FrameBackPlane; clicking it shows the final explanation image
        // through FinishClickGuanbi.
        GameObject goodsBag = GameObject.Find("FrameBackPlane(Clone)").transform.GetChild(4).gameObject;
        SetOrder(goodsBag);
        SetPosition(goodsBag.transform.position, Vector3.zero, Singleton<Language>.Instance.Get("21132"));
        goodsBag.GetComponent<Button>().onClick.AddListener(FinishClickGuanbi);
        changeDialog.PartyTaskDialogEvent -= FirstClickExitGood;
    }

    private void FinishClickGuanbi()
    {
        // Replaces the hand overlay with explanation image 7 under the foreground view.
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_7");
    }

    /// <summary>
    /// Same as FinishClickGuanbi, but also unsubscribes from the dialog event, for use as a PlayDia
    /// callback.
    /// </summary>
    private void finishtalking()
    {
        Destroy(teachobj.gameObject);
        teachobj = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("UI_MainMenu_View_Foreground").transform, Vector3.zero);
        teachobj.GetComponent<Image>().sprite = Resources.Load<Sprite>(path + "1_shuoming_7");
        changeDialog.PartyTaskDialogEvent -= finishtalking;
    }

    private void FirstMother()
    {
        // Highlights the first entry of the task view at child 1/0/0/0 of TaskViewBackGround.
        GameObject task1 = GameObject.Find("TaskViewBackGround(Clone)").transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).gameObject;
        SetOrder(task1);
        // Moves the hand to the fixed point (999, 999, 999) and clears the bubble text, so only
        // the highlight guides this step.
        SetPosition(new Vector3(999, 999, 999), new Vector3(0, 0, 0), string.Empty);
        // The entry's button at child 3/6 leads to FirstClickTaskBtn and then strips the entry's
        // highlight.
        task1.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(FirstClickTaskBtn);
        task1.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(()=> 
        {
            DestroyComponent(task1);
        });
    }
    private void FirstClickTaskBtn()
    {
        SetOrder(Accept.gameObject);
        SetPosition(Accept.transform.position, new Vector3(0, 0, 0), string.Empty);
        // FirstMother is removed from Mother so a later click on Mother does not restart this
        // step.
        Mother.onClick.RemoveListener(FirstMother);
        Accept.onClick.AddListener(FirstClickAccept);
        Accept.onClick.AddListener(() => 
        {
            DestroyComponent(Accept.gameObject);
        });
    }
    private void FirstClickAccept()
    {
        // Reveals menu children 5 and 6, removes the overlay, and unhooks FirstClickAccept so
        // Accept keeps only its normal listeners.
        mainMenu.transform.GetChild(5).gameObject.SetActive(true);
        mainMenu.transform.GetChild(6).gameObject.SetActive(true);
        Destroy(teachobj.gameObject);
        Accept.onClick.RemoveListener(FirstClickAccept);
        Accept.onClick.RemoveListener(()=> 
        {
            DestroyComponent(Accept.gameObject);
        });
    }
    //点击商城的时候
    private void ZWEShopClick(GameObject obj)
    {
        // Strips the shop entry's highlight and destroys the overlay object directly.
        DestroyComponent(obj);
        Destroy(teachobj);
    }

    /// <summary>
    /// 设置节点（置顶）
    /// </summary>
    /// <param name="obj"></param>
    private void SetOrder(GameObject obj)
    {
        try
        {
            // Adds a Canvas with override sorting at 1501 so the target draws above the overlay,
            // and a GraphicRaycaster so the lifted target still receives clicks.
            if (obj.GetComponent<Canvas>() == null)
            {
                obj.gameObject.AddComponent<Canvas>();
            }
            obj.gameObject.GetComponent<Canvas>().overrideSorting = true;
            obj.gameObject.GetComponent<Canvas>().sortingOrder = 1501;
            if (obj.GetComponent<GraphicRaycaster>() == null)
            {
                obj.gameObject.AddComponent<GraphicRaycaster>();
            }
        }
        catch
        {
        }
    }
    //销毁组件
    private void DestroyComponent(GameObject obj)
    {
        // The raycaster goes first because GraphicRaycaster requires a Canvas. This only undoes
        // what SetOrder added.
        Destroy(obj.GetComponent<GraphicRaycaster>());
        Destroy(obj.GetComponent<Canvas>());
    }

    //因为任务的点击需要，设置mainMenu
    private void SetActiveMenu(int[] menunum)
    {
        // Each index unlocks both mMainShow and the matching child. An index already marked 1 is
        // skipped, so {6, 5} with mMainShow[6] already 1 only activates child 5. Every index must
        // be valid in both the array and the child list.
        for (int i = 0; i < menunum.Length; i++)
        {
            int index = menunum[i];
            if (MianMenu.mMainShow[index] != 1)
            {
                MianMenu.mMainShow[index] = 1;
                mainMenu.transform.GetChild(index).gameObject.SetActive(true);
            }
        }
    }
}
