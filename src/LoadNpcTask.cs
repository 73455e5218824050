/*
 * Builds a list of task rows for one NPC, reopens past dialogue of finished tasks, and fetches the
 * completed-task list from the server. LoadNpcTask reads rows from its LoadNpc and uses the static
 * npcnum, which it resolves from the accepted task id. It marks each row as current, completed or
 * not done. Completed rows open a DTView panel of dialogue buttons, each of which plays its
 * dialogue through PartyTaskDialog in review mode, and Endevent restores the panel afterwards.
 * GetNpcInfo fills completedTasks from an HTTP reply and then makes the open task view reload, and
 * LoadPrefab opens that task view.
 */
using Game.Tool;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using TaskDialog;
using UnityEngine;
using UnityEngine.UI;


public class LoadNpcTask : MonoBehaviour {
    [SerializeField]
    LoadNpc loadnpc;
    TaskAccpet taskAccept;
    public static int npctasknum;
    Transform taskview;
    string seiview = "false";
    string finsave = string.Empty;
    PartyTaskDialog changeDialog;
    /// <summary>
    /// Caches the great-grandparent transform, the panel that OnClickLoadDT slides aside and
    /// DestroyPrefab removes.
    /// </summary>
    void Awake()
    {
        taskview= transform.parent.parent.parent;
    }
 
    /// <summary>
    /// Static, so shared by all instances; 0 means not yet resolved, Enable then derives it from
    /// the accepted task, and OnDisable sets it back to 0.
    /// </summary>
    public static int npcnum = 0;
    /// <summary>
    /// Branches on loadnpc.fin: "false" or "zhuxian" builds the rows now, while "taskaccept" only
    /// wires child 5 of the panel to ClickChangeFin; any other value does nothing.
    /// </summary>
    void OnEnable()
    {

        Debug.Log("loadnpc.fin:" + loadnpc.fin);
         if (loadnpc.fin == "false" || loadnpc.fin == "zhuxian")
            Enable();
        else if (loadnpc.fin == "taskaccept")
            transform.parent.parent.parent.GetChild(5).GetComponent<Button>().onClick.AddListener(ClickChangeFin);

      
    }
    /// <summary>
    /// Sets fin to "zhuxian" so that the next OnEnable builds the rows instead of wiring the button
    /// again.
    /// </summary>
    public void ClickChangeFin() {

        loadnpc.fin = "zhuxian";
    }

    /// <summary>
    /// Undoes the +2000 x shift made by OnClickLoadDT and destroys the DTView clone, which is found
    /// by name.
    /// </summary>
    void CloseDTView() {
        taskview.localPosition = new Vector3(taskview.localPosition.x - 2000, taskview.localPosition .y, taskview.localPosition .z);
        GameObject.Destroy(GameObject.Find("DTView(Clone)"));
    }
    /// <summary>
    /// Slides the task panel 2000 units right, reuses an existing DTView clone or creates one under
    /// the panel's parent, then adds one dialogue button for each non-empty QuestBookDt field of
    /// ti, numbered 1 to 10 by field.
    /// </summary>
    public void OnClickLoadDT(TaskInfo ti)
    {
        taskview = transform.parent.parent.parent;
        taskview.localPosition = new Vector3(taskview.localPosition.x + 2000, taskview.localPosition.y, taskview.localPosition.z);
        GameObject g;
        if (GameObject.Find("DTView(Clone)") == null)
        {
            g = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/DTView", taskview.parent, Vector3.zero, 0);
        }
        else {
            g = GameObject.Find("DTView(Clone)");
        }

        // CloseDTView on child 1 of the view reverses the panel shift made above, so the two must
        // stay paired.
        g.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(CloseDTView);
        CheckDTEmpty(ti.QuestBookDt1, 1);
        CheckDTEmpty(ti.QuestBookDt2, 2);
        CheckDTEmpty(ti.QuestBookDt3, 3);
        CheckDTEmpty(ti.QuestBookDt4, 4);
        CheckDTEmpty(ti.QuestBookDt5, 5);
        CheckDTEmpty(ti.QuestBookDt6, 6);
        CheckDTEmpty(ti.QuestBookDt7, 7);
        CheckDTEmpty(ti.QuestBookDt8, 8);
        CheckDTEmpty(ti.QuestBookDt9, 9);
        CheckDTEmpty(ti.QuestBookDt10, 10);

    }
    /// <summary>
    /// Skips a null or empty name; otherwise adds a DTselect item under child 0 of DTView, labelled
    /// with the localized text followed by num, so num 3 appends "3".
    /// </summary>
    void CheckDTEmpty(string DTName,int num) {
        if (string.IsNullOrEmpty(DTName))
        {
            return;
        }
        GameObject g = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/DTselect", GameObject.Find("DTView(Clone)").transform.GetChild(0), Vector3.zero,0);
        GameObject NpcdtBtn = g.transform.GetChild(0).GetChild(0).gameObject;
        NpcdtBtn.GetComponent<Text>().text = Singleton<Language>.Instance.Get("30226") + num.ToString();
      
        // The lambda captures the parameter DTName, so each button plays its own dialogue.
        NpcdtBtn.GetComponent<Button>().onClick.AddListener(()=>PlayDT(DTName));
    }
    void PlayDT(string DTName) {

        //关闭窗口小游戏和缓动
        var view = GameObject.Find("DTView(Clone)"); view.transform.localPosition=new Vector3(view.transform.localPosition.x+2000, view.transform.localPosition.y, view.transform.localPosition.z);
        //创建小游戏
        changeDialog = PartyTaskDialog.Instance;
        // Reuses the existing PartyTaskDialog instance when there is one; otherwise creates it
        // from a prefab under BackMainManage's parentPlane and fires Blurback with true, false.
        if (changeDialog == null)
        {
            string preFabStr = "Prefab/MainMenu/Dialogs_Task_Plane";
            GameObject obj = HttpInitCreat.InitHttpInitCreat(preFabStr, BackMainManage.Instance.parentPlane, Vector3.zero,0);
          
            Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("Blurback", true, false);
            changeDialog = obj.GetComponent<PartyTaskDialog>();
        }
        else {
         
            changeDialog.gameObject.SetActive(true);
        }
       
        // Review mode and the Endevent subscription are set before Windows_Action starts the
        // dialogue, so the end callback can undo the DTView shift.
        changeDialog.IsReviewMode = true;
        changeDialog.PartyTaskDialogEvent += Endevent;
        changeDialog.Windows_Action(DTName, null, false, false, true);

        if (GameObject.Find("jumpall") == null)//跳过任务
        {
            // The skip button is built once, looked up by the name jumpall, and placed under the
            // dialog's parent.
            GameObject jump = new GameObject("jumpall");
            // Layer 5 is Unity's built-in UI layer.
            jump.layer = 5;
            jump.transform.SetParent(PartyTaskDialog.Instance.transform.parent);
            jump.AddComponent<RectTransform>().localScale = Vector3.one;
            jump.GetComponent<RectTransform>().localPosition = new Vector3(-300, -915, 0);
            jump.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Share/3_tiaoguo_1");
            jump.GetComponent<Image>().SetNativeSize();
            jump.AddComponent<Button>().onClick.AddListener(PartyTaskDialog.Instance.CancelPlay);
            // Its own Canvas with override sorting order 605 plus a GraphicRaycaster let the
            // button draw and take clicks apart from the parent canvas.
            jump.AddComponent<Canvas>().overrideSorting = true;
            jump.GetComponent<Canvas>().sortingOrder = 605;
            jump.AddComponent<GraphicRaycaster>();
        }

    }


    /// <summary>
    /// Runs through PartyTaskDialogEvent when a dialogue ends: moves DTView 2000 units back left,
    /// clears review mode and unsubscribes, so one play triggers it once.
    /// </summary>
    void Endevent() {
        //变回来
       var view= GameObject.Find("DTView(Clone)");
        view.transform.localPosition = new Vector3(view.transform.localPosition.x - 2000, view.transform.localPosition.y, view.transform.localPosition.z);
        changeDialog.IsReviewMode = false;
        changeDialog.PartyTaskDialogEvent -= Endevent;
    }
    public void Enable() {
        // TaskAccpet is taken from child 6 of UI_MainMenu_View_Foreground on each call.
        taskAccept = GameObject.Find("UI_MainMenu_View_Foreground").transform.GetChild(6).GetComponent<TaskAccpet>();
        // Scans every NPC group for the task whose QuestBookID equals the accepted id and takes
        // its QuestBookNpc as npcnum, stopping at the first match; with no match npcnum stays 0.
        if (npcnum == 0)
        {
            bool isbuff = false;
            for (int i = 0; i < loadnpc.NpcInfoList.Count; i++)
            {
                for (int j = 0; j < loadnpc.NpcInfoList[i].Count; j++)
                {
                    if (taskAccept.TaskidSave == loadnpc.NpcInfoList[i][j].QuestBookID)
                    {
                        npcnum = System.Convert.ToInt32(loadnpc.NpcInfoList[i][j].QuestBookNpc);

                        Debug.Log("NPCNUM:" + npcnum);
                        isbuff = true;
                        break;
                    }

                }
                if (isbuff)
                    break;
            }
        }

        // npciddic maps the NPC number as a string to the group's index in NpcInfoList, so npcnum
        // 12 looks up "12"; a missing key makes the indexer throw KeyNotFoundException.
        int count = loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]].Count;
        Debug.Log("count:" + count);
        for (int j = 0; j < count; j++)
        {
            Debug.Log("任务id：" + loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][j].QuestBookID);
        }
        for (int i = 0; i < count; i++)
        {

            // One Story row per task: child 0 holds the sequence, child 1 the text, child 2/1 the
            // name, and child 3/2 the NPC picture loaded by npcnum.
            GameObject Storyprefab = GameObject.Instantiate(Resources.Load("Prefab/TaskView/Story"), transform) as GameObject;

            Storyprefab.GetComponent<RectTransform>().localScale = Vector3.one;
            Storyprefab.GetComponent<RectTransform>().localPosition = Vector3.zero;

            Storyprefab.transform.GetChild(0).GetComponent<Text>().text = loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i].QuestBookSeq;
            Storyprefab.transform.GetChild(1).GetComponent<Text>().text = loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i].QuestBookText;
            Storyprefab.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i].QuestBookName;
            Storyprefab.transform.GetChild(3).GetChild(2).GetComponent<Image>().sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic(npcnum.ToString());

            // Both ids go through Convert.ToInt32, so equal numbers match even when their strings
            // differ, and a non-numeric id throws FormatException.
            if (!string.IsNullOrEmpty(taskAccept.TaskidSave) && System.Convert.ToInt32(loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i].QuestBookID) == System.Convert.ToInt32(taskAccept.TaskidSave))
            {
                Storyprefab.transform.GetChild(3).gameObject.SetActive(true);
                Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                Storyprefab.transform.GetChild(1).gameObject.SetActive(false);
                // Listeners run in the order added, so OnclickPush receives the button before
                // DestroyPrefab removes the whole panel.
                Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(()=>taskAccept.OnclickPush(Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>()));
                Storyprefab.transform.GetChild(3).GetChild(6).GetComponent<Button>().onClick.AddListener(DestroyPrefab); 
            }

            // This check runs after the current-task one, so it overrides children 1 and 2 but
            // leaves child 3 as set; completed rows show their text, the rest show child 2.
            if (loadnpc.getNpcInfo.completedTasks.Contains(System.Convert.ToInt32(loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i].QuestBookID)))
            {
                Storyprefab.transform.GetChild(2).gameObject.SetActive(false);
                Storyprefab.transform.GetChild(1).gameObject.SetActive(true);
                //跳转任务文本
                var renovate = Storyprefab.transform.GetChild(1).GetComponent<Button>();
                // Clearing first keeps a single OnClickLoadDT handler on the text button.
                renovate.onClick.RemoveAllListeners();
                // Copied to a per-iteration local so the lambda keeps this row's TaskInfo.
                TaskInfo ti = loadnpc.NpcInfoList[loadnpc.npciddic[npcnum.ToString()]][i];
                renovate.onClick.AddListener(()=>OnClickLoadDT(ti));
            }
            else
            {
                Storyprefab.transform.GetChild(2).gameObject.SetActive(true);
                Storyprefab.transform.GetChild(1).gameObject.SetActive(false);
            }


        }

    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so indexing by childCount here reaches every
    /// child; npcnum returns to 0 so the next Enable resolves it afresh.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            GameObject.Destroy(this.transform.GetChild(i).gameObject);
        }
        npcnum = 0;
        seiview = "false";
    }
    /// <summary>
    /// Destroys the whole task panel cached in taskview.
    /// </summary>
    void DestroyPrefab()
    {
        UnityEngine.Object.Destroy(taskview.gameObject);
    }
}

/// <summary>
/// Serialized by JsonUtility as the request body, so the field name uid becomes the JSON key.
/// </summary>
public class PlayerID
{
    public string uid;
}
/// <summary>
/// Requests the completed task ids in its constructor; completedTasks stays empty until a reply
/// succeeds.
/// </summary>
public class GetNpcInfo
{
    public List<int> completedTasks = new List<int>();
    public GetNpcInfo()
    {
        // Sends the player's uid as JSON to get_complete_task_list, with NpcInfoSmg as the reply
        // handler.
        new Game.Sockets.HttpPublishClient(JsonUtility.ToJson(new PlayerID {
            uid = UserPlayer.Instance.uid
        }), "get_complete_task_list", NpcInfoSmg, 1);
    }

    //get_complete_task_list回调
    public void NpcInfoSmg(string smg, int error)
    {
        

        Debug.Log(smg);
        // A non-zero error leaves completedTasks as it was and skips the reload.
        if (error != 0) {
            return;
        }
        // Cleared before refilling so that repeated replies do not duplicate ids.
        completedTasks.Clear();
        SimpleJSON.JSONNode json = SimpleJSON.JSONNode.Parse(smg);
        SimpleJSON.JSONNode temp = json["data"]["task_list"];


        // task_list is read as an object whose keys are task ids; only the keys are kept, each
        // converted to int, so key "1001" adds 1001.
        SimpleJSON.JSONClass config = (SimpleJSON.JSONClass)temp;
        foreach (var key in config.Keys())
        {
            completedTasks.Add(Convert.ToInt32(key));
        }
       
        // When the task view is open, its LoadNpc at child 2/0 reloads so the rows reflect the new
        // list.
        if (GameObject.Find("TaskViewBackGround(Clone)")!=null)
        GameObject.Find("TaskViewBackGround(Clone)").transform.GetChild(2).GetChild(0).GetComponent<LoadNpc>().Load();

    }
}

/// <summary>
/// Button handler that requests the task list and opens the task view under ForeCanvas, at unit
/// scale and origin.
/// </summary>
public class LoadPrefab : MonoBehaviour {
    public void OnClickLoadPrefab() {
        GetTaskList getTaskList = new GetTaskList(UserPlayer.Instance.uid);

        // An existing TaskViewBackGround clone is kept rather than duplicated, though GetTaskList
        // above is still built on every click.
        if (GameObject.Find("TaskViewBackGround(Clone)") == null)
        {
            GameObject Storyprefab = Instantiate(Resources.Load("Prefab/TaskView/TaskViewBackGround"), GameObject.Find("ForeCanvas").transform.GetChild(0).GetChild(0)) as GameObject;
            ((RectTransform)Storyprefab.GetComponent<RectTransform>()).localScale = new Vector3(1f, 1f, 1f);
            ((RectTransform)Storyprefab.GetComponent<RectTransform>()).localPosition = new Vector3(0f, 0f, 0f);
        }
    }
}
