/*
 * Shows the player's task lists as pooled summary cards, each paired with a hidden detail panel,
 * and drives accept, finish, abandon and jump actions from those panels. Awake builds one uid
 * request body and hooks the tab switcher; OnEnable and each tab click go through SetContent,
 * which hides every pooled item, stores the message and endpoint, and calls AddListenerNetHttp.
 * The reply reaches ReceiveMessage, which picks a parser from the field type (16 accepted, 18
 * random; 19 has no parser, so that reply draws nothing). The parsers fill sut_brif and sut_deil
 * by slot index, so card N always pairs with detail panel N. nTaskNum counts visible tasks and
 * drives the count label and the empty-list placeholders (children 5 and 6 of the grandparent).
 */
using System;
using System.Collections.Generic;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;

namespace TaskDialog
{
    public class TaskList : HttpCheck
    {
        private Vector3 suv_pos = new Vector3(460f, 0, 0);

        /// <summary>
        /// Rich-text opening tag that DetailsText wraps around each condition whose progress has
        /// reached its target; colorEnd closes it.
        /// </summary>
        private string color32 = "<color=#ABE4BCFF>";
        private string colorEnd = "</color>";
        /// <summary>
        /// Never assigned, so it stays null, and RewardTable's comparison against it works as a
        /// null check on the reward category.
        /// </summary>
        private string noneNull;
        /// <summary>
        /// Compared with the is_push value (quest[4]) to decide whether an in-progress task's fail
        /// button becomes a scene jump.
        /// </summary>
        private string noneOne = "1";

        /// <summary>
        /// Selects the parser in ReceiveMessage and is passed on as the list kind; it is reset to
        /// 16 on every enable.
        /// </summary>
        private int type = 16;

        /// <summary>
        /// Pool of summary cards indexed by display slot; entries are hidden and reused rather than
        /// destroyed, and the pool only grows.
        /// </summary>
        private List<TaskBriefly> sut_brif;
        /// <summary>
        /// Detail panels in a pool parallel to sut_brif: the panel at index N belongs to the card
        /// at index N.
        /// </summary>
        private List<Transform> sut_deil;
        /// <summary>
        /// Ids of the accepted tasks in the latest reply, cleared at the start of every reply.
        /// </summary>
        private List<string> sus_task;
        public Sprite[] sus_spr;
        /// <summary>
        /// Element 0 is the label that shows the visible-task count or the empty-list text.
        /// </summary>
        public Text[] taskTexNum;
        private Transform sut_task;
        public Transform tranParent;
        private RectTransform sur_task;
        /// <summary>
        /// Sibling index saved while a card and its detail panel swap places.
        /// </summary>
        private int sc_orderBrif;
        public GameObject DetailsGame;
        public GameObject BrieflyGame;

        /// <summary>
        /// Tab switcher whose IndexCurr chooses the list (0 accepted, 1 random, 2 scheme); it is
        /// removed in OnEnable when no TaskAccpet instance exists.
        /// </summary>
        [SerializeField]
        private UguiButtonChange changeButt;
        /// <summary>
        /// Detail panel of the most recent finish click.
        /// </summary>
        private GameObject submit;

        /// <summary>
        /// Runs once: caches components and creates the pools. It also builds the uid JSON body
        /// that every later request reuses, since all three list requests send the same message.
        /// </summary>
        private void Awake()
        {
            sut_task = transform;
            sur_task = GetComponent<RectTransform>();
            sus_task = new List<string>();
            m_TcpAdr = "get_accepted_task_list";
            sut_brif = new List<TaskBriefly>();
            sut_deil = new List<Transform>();
            // Tab clicks reach SendSetContent through this subscription, which is added once here
            // and not in OnEnable.
            changeButt.OnclickEvent += SendSetContent;

            SerializeMode task = new SerializeMode();
            task.Uid = UserPlayer.Instance.uid;
            message = JsonUtility.ToJson(task);
            t_TransParent = transform.parent.parent;
        }

        private void OnEnable()
        {
            // Without a TaskAccpet instance the tab switcher is torn down, so only the accepted
            // list that send() loads can be reached.
            if (SingetonMono<TaskAccpet>.getInstance() == null && changeButt != null)
            {
                changeButt.ButtonDestroy();
                Destroy(changeButt);
            }
            // When the server flagged new task pushes (task == 1), a set_push request clears the
            // flag and the local value is zeroed; any exception here is swallowed so the list
            // request below still goes out.
            try
            {
                if (changeButt != null && PartyMainDown.Instance.pushInfo.task == 1)
                {
                    new HttpPublishClient(JsonUtility.ToJson(new SetPushMode("task")), "set_push", null, 1);
                    PartyMainDown.Instance.pushInfo.task = 0;
                }
            }
            catch
            {

            }
            send();
        }
        /// <summary>
        /// uid JSON built in Awake; passed by ref into SetContent but never rebuilt.
        /// </summary>
        string message;
        /// <summary>
        /// Maps the tab index to a list type and endpoint. Tabs 0 and 1 also turn on their own
        /// empty-list placeholder (child 5 or 6) and turn off the other; the parser hides it again
        /// when the reply has entries.
        /// </summary>
        void SendSetContent()
        {
            // This local holds the tab index and shadows the field, so the field is written
            // explicitly through this.type.
            int type = changeButt.IndexCurr;
            UnityEngine.Debug.Log(type);
            switch (type)
            {
                case 0:
                    this.type = 16;
                    transform.parent.parent.GetChild(5).gameObject.SetActive(true);
                    transform.parent.parent.GetChild(6).gameObject.SetActive(false);
                    SetContent(ref message, "get_accepted_task_list", ref this.type);
                    break;
                case 1:
                    this.type = 18;
                    transform.parent.parent.GetChild(5).gameObject.SetActive(false);
                    transform.parent.parent.GetChild(6).gameObject.SetActive(true);
                    SetContent(ref message, "get_random_task_list", ref this.type);
                    break;
                case 2:
                    this.type = 19;
                    SetContent(ref message, "get_can_scheme_task", ref this.type);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared request path: it hides every pooled card and panel so stale entries from the
        /// previous list disappear, then sets the base-class message and endpoint and calls
        /// AddListenerNetHttp. The type argument is not read here.
        /// </summary>
        void SetContent(ref string smg, string tcp, ref int type)
        {
            ClearActiveGame();
            m_MsgSend = smg;
            m_TcpAdr = tcp;
            UnityEngine.Debug.Log(smg);
            AddListenerNetHttp();
        }
        /// <summary>
        /// 任务发送请求最初的请求
        /// </summary>
        private void send()
        {
            // Every enable starts on the accepted list, whatever tab was last shown.
            type = 16;
            SetContent(ref message, "get_accepted_task_list", ref type);
        }
        /// <summary>
        /// 任务请求的获取
        /// </summary>
        /// <param name="smg"></param>
        protected sealed override void ReceiveMessage(string smg, int type)
        {
            // Per-reply state is reset before parsing. Dispatch uses the field this.type (the tab
            // last chosen), not the type argument, which is only passed through.
            sus_task.Clear();
            Debug.Log(smg);
            IsAcceptSever = false;
            nTaskNum = 0;
            switch (this.type)
            {
                case 16:
                    GetAcceptedTaskList(smg, type);
                    break;
                case 18:
                    GetRandomTaskList(smg, type);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 请求随机任务的方法
        /// </summary>
        /// <param name="smg"></param>
        private void GetRandomTaskList(string smg, int type)
        {
            Debug.Log(smg);
            // Child 4 of tranParent is the list header image; each parser swaps its sprite and
            // resizes it to the sprite's native size.
            Image taskTunAmd = tranParent.GetChild(4).GetComponent<Image>();
            taskTunAmd.sprite = HttpInitCreat.LoadSprite("UI/Share/1_richang_1");
            taskTunAmd.SetNativeSize();
            JSONNode data = JSONNode.Parse(smg);
            // Expects data.random_quest to be a JSON array of task id strings.
            JSONArray taskInform = (JSONArray)data[HttpKeys.Key_data]["random_quest"];
            int nCount = taskInform.Count;

            // With a non-empty array the random-list placeholder is hidden, even if every entry is
            // later skipped by the filters below.
            if (nCount != 0)
            {
                nTaskNum = 0;
                transform.parent.parent.GetChild(6).gameObject.SetActive(false);
                // Used as a set of ids already shown in this reply; the stored value is ignored.
                Dictionary<string, int> taskIndex = new Dictionary<string, int>();
                for (int i = 0; i < nCount; i++)
                {
                    string taskId = taskInform[i];
                    int index = taskInform[i].AsInt;
                    //去除重复集合
                    if (String.IsNullOrEmpty(taskId) || taskIndex.TryGetValue(taskId, out index))
                    {
                        continue;
                    }
                    //此处开始筛选重复的任务不显示
                    if (UserPlayer.Instance.InTaskList(taskId))
                    {
                        continue;
                    }
                    Debug.Log(taskId);
                    taskIndex.Add(taskId, 0);
                    TaskTable taskTabl = Singleton<TaskManager>.Instance.TaskInf(taskId);
                    if (taskTabl != null)
                    {
                        // Type 1 marks the table entry as a random task; OnclickAccpteDel sends
                        // this value with the accept request.
                        taskTabl.Type = 1;
                    }
                    TaskBriefly taskBrif = null;
                    // The slot comes from the count of cards placed so far, not from i, so skipped
                    // ids leave no gaps: if the second of three ids is skipped, the third id fills
                    // slot 1.
                    int slot = nTaskNum;
                    // The pool only grows when the slot is past its end; reused cards keep the
                    // click listener added when they were created, bound to the same slot index.
                    if (sut_brif.Count <= slot)
                    {
                        taskBrif = TaskInstantiate(BrieflyGame).GetComponent<TaskBriefly>();
                        sut_brif.Add(taskBrif);
                        //必须先处置索引后使用
                        int scr_index = slot;
                        // The listener captures scr_index, a copy made for this iteration, so each
                        // card opens the detail panel at its own index.
                        taskBrif.sub_Brif.onClick.AddListener(() => OnclickBrieflyCheck(taskBrif, scr_index));
                    }
                    else
                    {
                        taskBrif = sut_brif[slot];
                        taskBrif.gameObject.SetActive(true);
                    }
                    // Synthetic quest data for an offer: status "2" sends DetailsText to its
                    // accept branch, the three zeros are condition progress, and the last "0" is
                    // is_push.
                    string[] nCondition = { "2", "0", "0", "0", "0" };
                    taskBrif.ust_brifState.text = string.Empty;
                    taskBrif.taskImage.sprite = Resources.Load("UI/UIPartyMain/UITask/1_renwu_9", typeof(Sprite)) as Sprite;
                    TasksBrieflyTable(taskBrif, taskTabl);
                    // ntype 18 keeps the abandon button logic, which only applies to accepted-list
                    // panels, out of these panels.
                    DetailsText(ref slot, taskTabl, nCondition, 18);
                    nTaskNum++;
                }
                // The random list shows only the count, with no "/5" cap, unlike the accepted
                // list.
                taskTexNum[0].text = Singleton<Language>.Instance.Get("21345") + nTaskNum;
            }
            else
            {
                taskTexNum[0].text = Singleton<Language>.Instance.Get("21345") + nTaskNum;
            }
        }
        /// <summary>
        /// 请求已接取任务的方法
        /// </summary>
        /// <param name="smg"></param>
        private void GetAcceptedTaskList(string smg, int type)
        {
            Debug.Log(smg);
            Image taskTunAmd = tranParent.GetChild(4).GetComponent<Image>();
            taskTunAmd.sprite = HttpInitCreat.LoadSprite("UI/Share/1_jinxingzhong_1");
            taskTunAmd.SetNativeSize();
            JSONNode data = JSONNode.Parse(smg);
            JSONNode acceptTask = data[HttpKeys.Key_data];
            // task_list is a JSON object keyed by task id, so Keys() gives the ids in the reply's
            // order.
            JSONClass taskInform = (JSONClass)acceptTask[HttpKeys.Key_task_list];
            string[] taskIndex = taskInform.Keys();
            // The player's local accepted list is rebuilt from this reply through AddTaskList
            // below, so InTaskList checks elsewhere match the server.
            UserPlayer.Instance.TaskList.Clear();
            // At player level 14, and only in the GameMain scene, a tutorial image is spawned
            // under the first child of ForeCanvas.
            if (UserPlayer.Instance.Level == 14)
            {
                if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="GameMain")
                {
                    GameObject teach = HttpInitCreat.InitHttpInitCreat("Prefab/NewPlayerTeach/PrefabTeachImage", GameObject.Find("ForeCanvas").transform.GetChild(0));
                    teach.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Teach/Yindaodianji/1_shuoming_25");
                }
            }
            // With no accepted tasks the label shows the empty text and the method returns before
            // child 5 is hidden, so whatever placeholder state is already set stays as it is.
            if (taskIndex.Length == 0)
            {
                taskTexNum[0].text = Singleton<Language>.Instance.Get("21346");
                nTaskNum = 0;
                return;
            }

            transform.parent.parent.GetChild(5).gameObject.SetActive(false);
            int nCount = taskIndex.Length;
            for (int i = 0; i < nCount; i++)
            {
                string task = taskIndex[i];
                UserPlayer.Instance.AddTaskList(task);
                JSONNode tasklist = taskInform[task];
                // Layout that DetailsText relies on: [0] status, [1..3] progress for the three
                // conditions, [4] is_push.
                string[] quest = new string[5]{
                    tasklist["status"],
                    tasklist["quest_target_num1"],
                    tasklist["quest_target_num2"],
                    tasklist["quest_target_num3"],
                    tasklist["is_push"]
                };
                // int.Parse throws if status is missing or not numeric, which stops the loop for
                // the remaining tasks.
                int categories = int.Parse(quest[0]);
                sus_task.Add(task);
                TaskTable taskTabl = Singleton<TaskManager>.Instance.TaskInf(task);
                TaskBriefly taskBrif = null;

                // No entries are skipped in this list, so the loop index is also the pool slot.
                if (sut_brif.Count <= i)
                {
                    taskBrif = TaskInstantiate(BrieflyGame).GetComponent<TaskBriefly>();
                    sut_brif.Add(taskBrif);
                    int scr_index = i;
                    taskBrif.sub_Brif.onClick.AddListener(() => OnclickBrieflyCheck(taskBrif, scr_index));
                }
                else
                {
                    taskBrif = sut_brif[i];
                    taskBrif.gameObject.SetActive(true);
                }
                // Status 0 and 1 each get their own state text on the card; other values leave the
                // text as the previous use of the card left it.
                if (categories == 0)
                {
                    taskBrif.ust_brifState.text = Singleton<Language>.Instance.Get("21347");
                }
                else if (categories == 1)
                {
                    taskBrif.ust_brifState.text = Singleton<Language>.Instance.Get("21348");
                }

                taskBrif.taskImage.sprite = Resources.Load("UI/UIPartyMain/UITask/2_kuang_4", typeof(Sprite)) as Sprite;
                taskBrif.taskImage.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21349");
                TasksBrieflyTable(taskBrif, taskTabl);
                // i is passed by ref but DetailsText only reads it, copying it before capturing it
                // in a closure.
                DetailsText(ref i, taskTabl, quest, 16);
            }
            nTaskNum = nCount;
            // Shows the count against a displayed cap of 5, e.g. "…3/5".
            taskTexNum[0].text = Singleton<Language>.Instance.Get("21345") + nTaskNum + "/5";
            // Tutorial hook: when entry 2020003 in TaskListSave is 1, the main-task tutorial on
            // NewPlayerTeachObject is advanced.
            if (TaskListSave.tasklistDic.ContainsKey("2020003") && TaskListSave.tasklistDic["2020003"] == 1)
            {
                GameObject.Find("NewPlayerTeachObject").GetComponent<TeachMainTask>().FirstClickTask();
            }
        }
        /// <summary>
        /// 简易任务面板的数值加载
        /// </summary>
        /// <param name="taskBrif"></param>
        /// <param name="tabl"></param>
        private void TasksBrieflyTable(TaskBriefly taskBrif, TaskTable tabl)
        {
            // Fills a summary card: the title line, then reward icons packed into Reward slots
            // starting at index 2.
            taskBrif.ust_brifTitle.text = tabl.Name + "\n" + Singleton<Language>.Instance.Get("21037");
            // Clears the card's reward icons before they are filled again, because cards are
            // reused between lists.
            taskBrif.onRewardDisable();
            int exp;
            // Slots 0 and 1 of Reward are not used here; icons start at slot 2.
            int rewardCol = 2;
            // A numeric Exp puts an experience icon in slot 2 and pushes the other rewards along;
            // a non-numeric Exp adds no icon.
            bool isF = int.TryParse(tabl.Exp, out exp);
            // Tasks without a push NPC get the 1_renwu_9 badge and text 21421 on the card.
            if(string.IsNullOrEmpty(tabl.IsPushNpcId))
            {
                taskBrif.taskImage.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_renwu_9");
                taskBrif.taskImage.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21421");
            }
            if (isF)
            {
                Image reward = taskBrif.Reward[rewardCol];
                reward.sprite = Resources.Load("UI/UIPartyMain/UITask/10_daoju_2", typeof(Sprite)) as Sprite;
                reward.gameObject.SetActive(true);
                rewardCol++;
            }
            var Brifrewars = taskBrif.Reward;
            for (int i = 2; i < 5; i++)
            {
                Brifrewars[rewardCol].gameObject.SetActive(false);
            }

            // Each of the three reward entries with a recognised category takes the next slot;
            // null or unknown categories take none. Example: Exp "50" with rewards coin, diamond,
            // null fills slot 2 (exp), 3 (coin) and 4 (diamond). With exp plus three rewards
            // rewardCol reaches 5, so Reward needs six entries.
            for (int i = 0; i < 3; i++)
            {
                RewardTask reward = tabl.RewardArray[i];
                string category = reward.Rewardtype;
                if (category != null)
                {
                    if (category == "coin")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/4_jinbi_1", typeof(Sprite)) as Sprite;
                        // Item-style icons are sized 62x59, while the currency and lottery sprites
                        // below use 160x160.
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(62, 59);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "diamond")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/4_zuanshi_1", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(62, 59);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "heart")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_6", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "power")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/4_tili_1", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(62, 59);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "igone" || category == "money_enchant")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_5", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "money_battle" || category == "money_duel")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_4", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "money_competition")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_7", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "cloth" || category == "material" || category == "info" || category == "intelligence" || category == "blueprint" || category == "set" || category == "ticket")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/10_daoju_1", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(62, 59);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "npc_favor" || category == "npc_favor_lv")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/2_kuang_14", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(62, 59);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_heart")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_10", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_diamond")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_9", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_activity")
                    {
                        Brifrewars[rewardCol].sprite = Resources.Load("UI/UIPartyMain/UITask/1_huobi_8", typeof(Sprite)) as Sprite;
                        Brifrewars[rewardCol].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 160);
                        Brifrewars[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                }
            }
        }
        /// <summary>
        /// 详细任务面板的显示的加载和简易任务面板的监听
        /// </summary>
        /// <param name="tabl">Tabl.</param>
        private void DetailsText(ref int index, TaskTable tabl, string[] quest, int ntype)
        {
            Transform details = null;
            if (sut_deil.Count <= index)
            {
                details = TaskInstantiate(DetailsGame, true).transform;
                sut_deil.Add(details.transform);
            }
            else
            {
                details = sut_deil[index];
            }
            TaskDetails su_Dtil = details.GetComponent<TaskDetails>();
            bool IsnullPush = string.IsNullOrEmpty(tabl.IsPushNpcId); //是否是主线任务
            // Resets the panel's buttons to their normal state before the status-specific setup,
            // since panels are reused.
            su_Dtil.NorActive();
            int categories = int.Parse(quest[0]);
            if (categories == 0)
            {
                su_Dtil.NorActive();
                su_Dtil.taskFail.gameObject.SetActive(true);
                su_Dtil.taskFail.interactable = true;
                // When is_push is "1" and the table has a dance id, the fail button becomes a
                // jump: its click sets DanceMgr.TaskDance and loads GameInvi for "party" dances
                // and GameAddr for all others.
                if (quest[4] == noneOne && tabl.DanceID() != 0)//跳转
                {
                    su_Dtil.ChackDelTask(Singleton<Language>.Instance.Get("21350"));
                    su_Dtil.taskFail.onClick.RemoveAllListeners();
                    su_Dtil.taskReview.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, -550, 0);
                    su_Dtil.taskFail.onClick.AddListener(() =>
                    {
                        Singleton<DanceMgr>.Instance.TaskDance = Singleton<DanceMgr>.Instance.DanceTypeGet(tabl.DanceID().ToString());
                        Debug.Log(" Task Addr = " + tabl.DanceID().ToString());
                        if (Singleton<DanceMgr>.Instance.TaskDance.Type == "party")
                        {
                            GameStartLogic.Instance.LoadScence("GameInvi");
                            // Both the GameStartLogic notification and the Unity scene load are
                            // issued, in this order.
                            SceneManager.LoadScene("GameInvi");
                        }
                        else
                        {
                            GameStartLogic.Instance.LoadScence("GameAddr");
                            SceneManager.LoadScene("GameAddr");
                        }
                        su_Dtil.taskFail.onClick.RemoveAllListeners();

                    });
                }
                else    //不跳转
                {
                    su_Dtil.ChackDelTask(Singleton<Language>.Instance.Get("21351"));
                    // No jump: a task without a push NPC hides review and puts fail where finish
                    // sits; a task with one hides fail and puts review there instead.
                    if (string.IsNullOrEmpty(tabl.IsPushNpcId))
                    {
                        su_Dtil.taskReview.gameObject.SetActive(false);
                        su_Dtil.taskFail.transform.localPosition = su_Dtil.taskFinish.transform.localPosition;             
                    }
                    else
                    {
                        su_Dtil.taskFail.gameObject.SetActive(false);
                        su_Dtil.taskReview.transform.localPosition = su_Dtil.taskFinish.transform.localPosition;
                    }
                }
                // Tasks with a push NPC always show the review button, including in the jump case.
                if(!string.IsNullOrEmpty(tabl.IsPushNpcId))
                {
                    su_Dtil.taskReview.gameObject.SetActive(true);
                }
                SetTitleTask(su_Dtil.taskImage, quest[4]);
                // Review replays the task's receive dialogue for the push NPC, and only while a
                // TaskAccpet instance exists.
                su_Dtil.taskReview.onClick.AddListener(() => {
                    if (SingetonMono<TaskAccpet>.getInstance() != null)
                    {
                        TaskDialogTrees.Task__dialog.Task_Talk_Accpet_Finish(tabl.ReceiveTalkId, tabl.IsPushNpcId, 1, true);
                    }
                });
            }
            else if (categories == 1)//待完成
            {
                // Status 1: the finish button runs OnclickFinish and then removes its own
                // listener, so a second click does nothing.
                su_Dtil.taskFinish.onClick.RemoveAllListeners();
                su_Dtil.FinishTask();
               
                SetTitleTask(su_Dtil.taskImage, quest[4]);
                su_Dtil.taskFinish.onClick.AddListener(() =>
                {
                    OnclickFinish(tabl.Id, details);
                    su_Dtil.taskFinish.onClick.RemoveAllListeners();
                });
                su_Dtil.taskFinish.gameObject.SetActive(true);
         
                su_Dtil.taskFinish.interactable = true;
            }
            else if (categories == 2)
            {
                // Status 2 (random offers): the accept button is live only when a TaskAccpet
                // instance exists and the task is not already in the player's list; otherwise it
                // is shown but disabled.
                su_Dtil.NorActive();
                su_Dtil.taskFinish.gameObject.SetActive(true);
                su_Dtil.AcceptDelTask();
                
                su_Dtil.taskImage.sprite = Resources.Load("UI/UIPartyMain/UITask/1_renwu_9", typeof(Sprite)) as Sprite;
                su_Dtil.taskImage.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21421");
                
                su_Dtil.taskFinish.onClick.RemoveAllListeners();
                if (SingetonMono<TaskAccpet>.getInstance() != null)
                {
                    if (!UserPlayer.Instance.InTaskList(tabl.Id.ToString()))
                    {
                        su_Dtil.taskFinish.interactable = true;
                        // The listener removes itself after one accept, so repeated clicks send
                        // only one request.
                        su_Dtil.taskFinish.onClick.AddListener(() => {
                            OnclickAccpteDel(tabl, details);
                            su_Dtil.taskFinish.onClick.RemoveAllListeners();
                        });
                    }
                    else
                    {
                        su_Dtil.taskFinish.interactable = false;
                    }
                }
                else
                {
                    su_Dtil.taskFinish.interactable = false;
                }
            }
            // Runs after the status branches and overrides them: without a TaskAccpet instance the
            // panel is read-only.
            if (SingetonMono<TaskAccpet>.getInstance() == null)
            {
                su_Dtil.taskFinish.gameObject.SetActive(false);
                su_Dtil.taskReview.gameObject.SetActive(false);
                su_Dtil.taskFail.gameObject.SetActive(false);
            }
            else
            {
                // Accepted-list tasks without a push NPC get a badge and an abandon action on the
                // fail button, which stays hidden for status 1. Because every earlier fail
                // listener is removed first, this also replaces the jump set up above for such
                // tasks.
                if (IsnullPush && ntype == 16)
                {
                    su_Dtil.taskImage.sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/1_renwu_9");
                    su_Dtil.taskImage.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21421");
                    su_Dtil.taskFail.gameObject.SetActive(categories != 1);
                    su_Dtil.taskFail.onClick.RemoveAllListeners();
                    su_Dtil.taskFail.onClick.AddListener(() =>
                    {
                        Debug.Log(tabl.Id);
                        // The abandon needs confirmation. On confirm it sends delete_task with the
                        // table id and type, removes the id from the local list and hides the
                        // panel.
                        IsFailTask(transform.parent.parent, tabl, () =>
                        {
                            HttpPublishClient publish = new HttpPublishClient(JsonUtility.ToJson(new SubmitMode(tabl.Id, tabl.Type)), "delete_task", null, 1);
                            su_Dtil.taskFail.onClick.RemoveAllListeners();
                            UserPlayer.Instance.RemoveTaskList(tabl.Id.ToString());
                            su_Dtil.gameObject.SetActive(false);
                        });
                    });
                }
            }
            su_Dtil.taskTit.text = tabl.Name + "\n" + Singleton<Language>.Instance.Get("21037");
            su_Dtil.taskInf.text = Singleton<Language>.Instance.Get("21038") + "\n" + tabl.Describe;
            su_Dtil.taskPro.text = Singleton<Language>.Instance.Get("21039") + "\n" + tabl.Prompt;
            su_Dtil.taskCdt.transform.GetChild(0).GetComponent<Text>().text = Singleton<Language>.Instance.Get("30024");
            // Builds one line per condition, skipping those with no description. A condition
            // counts as met when target ≤ progress, and met lines are wrapped in the highlight
            // colour. Example: target "3", progress "5" gives the coloured line "desc: 5/3".
            StringBuilder content = new StringBuilder();
            for (int i = 0; i < 3; i++)
            {
                string description = tabl.conditionArray[i].conditionTex;
                if (String.IsNullOrEmpty(description))
                {
                    continue;
                }

                string target = tabl.conditionArray[i].conditionNum;
                string quest_target = quest[i + 1];
                if (FontTool.tryParse(target) <= FontTool.tryParse(quest_target))
                {
                    content.Append(color32);
                }
                content.Append(description);
                content.Append(": ");
                content.Append(quest[i + 1]);
                content.Append("/");
                content.AppendLine(target);
                if (FontTool.tryParse(target) <= FontTool.tryParse(quest_target))
                {
                    content.Append(colorEnd);
                }
            }
            // Decodes marker characters: '|' and '^' become ',', '&' becomes a newline, and the
            // literal two characters \n become a newline. '@' is replaced after '&', so "a@b" ends
            // as "a&b" while "a&b" ends as "a" and "b" on two lines.
            su_Dtil.taskCdt.text = content.Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace(@"\n", "\n").Replace('^', ',').ToString();
            RewardTable(tabl, su_Dtil);
            // ind is a copy taken before the closure, so the close button returns to the card at
            // this index.
            int ind = index;
            su_Dtil.taskClose.onClick.AddListener(() =>
            {
                OnclickBrieflyClose(ind);
            });
        }

        /// <summary>
        /// 提交前调取确认
        /// </summary>
        /// <param name="_trans">Trans.</param>
        /// <param name="tabl">Tabl.</param>
        /// <param name="action">Action.</param>
        public GameObject IsFailTask(Transform _trans, TaskTable tabl, Action action)
        {
            // Reuses the shop refresh prompt as a yes/no dialog on layer WinLevel2 under _trans:
            // unused children are hidden and the message is resized to show text 60005 formatted
            // with the task name. The first button runs action and closes; the second only closes.
            // Both remove every listener and destroy the window.
            GameObject Game = UIViewWindows.ShowWindows("Prefab/Shop/Shop_Refresh_Prompt", Vector3.zero, 10012, UIViewWindows.IWindowsLayer.WinLevel2, _trans, true, false);
            Transform TransGame = Game.transform;
            TransGame.GetChild(0).GetChild(1).gameObject.SetActive(false);
            TransGame.GetChild(1).GetChild(0).gameObject.SetActive(false);
            TransGame.GetChild(1).GetChild(2).gameObject.SetActive(false);
            TransGame.GetChild(1).GetChild(1).gameObject.SetActive(false);
            Text txt = TransGame.GetChild(0).GetChild(2).GetComponent<Text>();
            txt.fontSize = 45;
            txt.text = string.Format(Singleton<Language>.Instance.Get("60005"), tabl.Name);
            RectTransform rfm = txt.GetComponent<RectTransform>();
            rfm.sizeDelta = new Vector2(700, 256);
            rfm.anchoredPosition3D = new Vector3(7, 25, 0);
            Button buy1 = TransGame.GetChild(1).GetChild(3).GetComponent<Button>();
            Button buy2 = TransGame.GetChild(1).GetChild(4).GetComponent<Button>();
            buy1.onClick.AddListener(() =>
            {
                if (action != null)
                {
                    action();
                }
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(Game);
            });
            buy2.onClick.AddListener(() =>
            {
                buy1.onClick.RemoveAllListeners();
                buy2.onClick.RemoveAllListeners();
                Destroy(Game);
            });
            return Game;
        }
        /// <summary>
        /// 右边任务信息标题
        /// </summary>
        /// <param name="img">Image.</param>
        /// <param name="str">String.</param>
        private void SetTitleTask(Image img, string str)
        {
            // Badge for the detail panel: is_push "1" or "2" gives 2_kuang_4 with text 21349; any
            // other value gives 1_renwu_9 with text 21421.
            if (str == "1")
            {
                img.sprite = Resources.Load("UI/UIPartyMain/UITask/2_kuang_4", typeof(Sprite)) as Sprite;
                img.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21349");
            }
            else if (str == "2")
            {
                img.sprite = Resources.Load("UI/UIPartyMain/UITask/2_kuang_4", typeof(Sprite)) as Sprite;
                img.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21349");
            }
            else
            {
                img.sprite = Resources.Load("UI/UIPartyMain/UITask/1_renwu_9", typeof(Sprite)) as Sprite;
                img.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21421");
            }
        }

        /// <summary>
        /// 奖励加载
        /// </summary>
        /// <param name="taskTabl"></param>
        /// <param name="taskDeil"></param>
        private void RewardTable(TaskTable taskTabl, TaskDetails taskDeil)
        {
            // A non-numeric Exp parses to 0, so the label then shows 0.
            int exp;
            int.TryParse(taskTabl.Exp, out exp);
            taskDeil.taskExp.text = Singleton<Language>.Instance.Get("21041") + exp.ToString();
            // Unlike the card, detail rewards start at slot 0; with at most three entries
            // rewardCol never passes 2, so three reward slots are enough.
            int rewardCol = 0;
            RewardTask[] tasks = taskTabl.RewardArray;
            // All three slots are hidden first, so slots left unfilled by this task stay hidden.
            for (int i = 0; i < 3; i++)
            {
                taskDeil.reward[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < 3; i++)
            {
                RewardTask reward = tasks[i];
                string category = reward.Rewardtype;
                // Entries with a null category are skipped without using a slot.
                if (category != noneNull)
                {
                    if (category == "coin")
                    {
                        string tex = Singleton<Language>.Instance.Get("20009");
                        taskDeil.reward[rewardCol].RawardItem("4_jinbi_1", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "diamond")
                    {
                        string tex = Singleton<Language>.Instance.Get("20010");
                        taskDeil.reward[rewardCol].RawardItem("4_zuanshi_1", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "heart")
                    {
                        string tex = Singleton<Language>.Instance.Get("21001");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_6", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "power")
                    {
                        string tex = Singleton<Language>.Instance.Get("20012");
                        taskDeil.reward[rewardCol].RawardItem("4_tili_1", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "igone" || category == "money_enchant")
                    {
                        string tex = Singleton<Language>.Instance.Get("20011");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_5", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "money_battle" || category == "money_duel")
                    {
                        string tex = Singleton<Language>.Instance.Get("20251");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_4", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "money_competition")
                    {
                        string tex = Singleton<Language>.Instance.Get("21426");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_7", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "cloth")
                    {
                        int clothId;
                        int.TryParse(reward.rewardId, out clothId);
                        // A failing cloth lookup is swallowed and no slot is used, so later
                        // rewards move up into that slot.
                        try
                        {
                            ClothModle clothModle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(clothId);
                            taskDeil.reward[rewardCol].RawardItem("10_daoju_1", clothModle.CCDname, reward.RewardNum, true);
                            taskDeil.reward[rewardCol].gameObject.SetActive(true);
                            rewardCol++;
                        }
                        catch
                        {

                        }

                    }
                    else if (category == "material")
                    {
                        int matId = 0;
                        int.TryParse(reward.rewardId, out matId);
                        // The material is used without a null check, so an id that does not
                        // resolve throws here.
                        Materia materieModle = Singleton<MateriaStream>.Instance.GetMateria(matId);
                        taskDeil.reward[rewardCol].RawardItem("10_daoju_1", materieModle.MateriaName, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "set")
                    {
                        int suitId = 0;
                        int.TryParse(reward.rewardId, out suitId);
                        Suit suitModle = null;
                        // The suit fills a slot only when its id is in DicSuit.
                        if (Singleton<SuitModleMgr>.Instance.DicSuit.TryGetValue(suitId, out suitModle))
                        {
                            taskDeil.reward[rewardCol].RawardItem("10_daoju_1", suitModle.name, reward.RewardNum);
                            taskDeil.reward[rewardCol].gameObject.SetActive(true);
                            rewardCol++;
                        }
                    }
                    else if (category == "blueprint")
                    {
                        int buleId = 0;
                        int.TryParse(reward.rewardId, out buleId);
                        // Ids above 6000000 are converted through BuleIDDesignGet before the cloth
                        // lookup; the name then gets the suffix from text 21000.
                        if (buleId > 6000000)
                        {
                            buleId = Singleton<ClothDesignMgr>.Instance.BuleIDDesignGet(buleId);
                        }
                        ClothModle clothModle = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(buleId);
                        taskDeil.reward[rewardCol].RawardItem("10_daoju_1", clothModle.CCDname + Singleton<Language>.Instance.Get("21000"), reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "info" || category == "intelligence")
                    {
                        PartyMainGen gem = SendMessageGen.CheckGen(reward.rewardId);
                        taskDeil.reward[rewardCol].RawardItem("10_daoju_1", gem.GenName, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "ticket")
                    {
                        int ticket = 0;
                        int.TryParse(reward.rewardId, out ticket);
                        Ticket gem = Tickets.GetTicketToID(ticket);
                        // The ticket fills a slot only when the lookup finds it.
                        if (gem != null)
                        {
                            taskDeil.reward[rewardCol].RawardItem("10_daoju_1", gem.Name, reward.RewardNum);
                            taskDeil.reward[rewardCol].gameObject.SetActive(true);
                            rewardCol++;
                        }
                    }
                    else if (category == "npc_favor")
                    {
                        // Falls back to the generic text 21042 when the NPC is not found;
                        // otherwise it shows the NPC family name with suffix 21043 (21044 for
                        // favor level).
                        string tex = Singleton<Language>.Instance.Get("21042");
                        NpcModle model = Singleton<NpcModleMgr>.Instance.GetNpcModle(reward.rewardId);
                        if (model != null)
                        {
                            tex = model.npc_familyname + Singleton<Language>.Instance.Get("21043");
                        }
                        taskDeil.reward[rewardCol].RawardItem("2_kuang_14", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "npc_favor_lv")
                    {
                        string tex = Singleton<Language>.Instance.Get("21042");
                        NpcModle model = Singleton<NpcModleMgr>.Instance.GetNpcModle(reward.rewardId);
                        if (model != null)
                        {
                            tex = model.npc_familyname + Singleton<Language>.Instance.Get("21044");
                        }
                        taskDeil.reward[rewardCol].RawardItem("2_kuang_14", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_heart")
                    {
                        string tex = Singleton<Language>.Instance.Get("21423");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_10", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_diamond")
                    {
                        string tex = Singleton<Language>.Instance.Get("21424");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_9", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                    else if (category == "lottery_points_activity")
                    {
                        string tex = Singleton<Language>.Instance.Get("21425");
                        taskDeil.reward[rewardCol].RawardItem("1_huobi_8", tex, reward.RewardNum);
                        taskDeil.reward[rewardCol].gameObject.SetActive(true);
                        rewardCol++;
                    }
                }
            }
        }


        /// <summary>
        /// 完成任务的按钮方法
        /// </summary>
        /// <param name="taskId">Task id.</param>
        /// <param name="detail">Detail.</param>
        private void OnclickFinish(int taskId, Transform detail)
        {
            // Finishing needs a TaskAccpet instance; without one the click does nothing.
            if (SingetonMono<TaskAccpet>.getInstance() == null)
            {
                return;
            }
            TaskTable tabl = Singleton<TaskManager>.Instance.TaskInf(taskId.ToString());
            if (tabl != null)
            {
                // Plays the task's finish dialogue when the table entry exists; the submit request
                // below is sent either way.
                TaskDialogTrees.Task__dialog.Task_Talk_Accpet_Finish(tabl.FinishTalkId, tabl.IsPushNpcId, 1, false);
            }
            // A single TaskSubmit component is added on the first finish and reused afterwards; it
            // gets the task id, the window root, the panel and this list.
            TaskSubmit sub_mit = base.gameObject.GetComponent<TaskSubmit>();
            if (sub_mit == null)
            {
                sub_mit = base.gameObject.AddComponent<TaskSubmit>();
            }
            submit = detail.gameObject;
            sub_mit.Send(taskId, tranParent.parent, detail, this);
        }

        /// <summary>
        /// 接取任务的按钮方法
        /// </summary>
        /// <param name="tabl">Tabl.</param>
        /// <param name="detail">Detail.</param>
        private void OnclickAccpteDel(TaskTable tabl, Transform detail)
        {
            // AddTaskList returning false stops the accept: an error prompt with text 21036 is
            // shown and no request is sent.
            if (!UserPlayer.Instance.AddTaskList(tabl.Id.ToString()))
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, base.transform.parent, Singleton<Language>.Instance.Get("21036"));
                return;
            }

            TaskDialogTrees.Task__dialog.Task_Talk_Accpet_Finish(tabl.ReceiveTalkId, null, 0, false);
            // Sends the accept with the table Type, which GetRandomTaskList set to 1, and hides
            // the panel; its card is already hidden from when the panel was opened.
            SingetonMono<TaskAccpetFrame>.Instance.Send(tabl.Id.ToString(), 0, tabl.Type);
            detail.gameObject.SetActive(false);
            // When the last offer is accepted the random-list placeholder (child 6) is shown
            // again.
            nTaskNum--;
            if (nTaskNum == 0)
            {
                transform.parent.parent.GetChild(6).gameObject.SetActive(true);
            }
            taskTexNum[0].text = Singleton<Language>.Instance.Get("21345") + nTaskNum;
        }
        /// <summary>
        /// 简易任务面板的实力化
        /// </summary>
        /// <returns>The instantiate.</returns>
        private GameObject TaskInstantiate(GameObject game, bool isTask = false)
        {
            // Clones a prefab under this list so it joins the layout. Scale and anchored position
            // are reset because SetParent keeps world placement by default. Detail panels (isTask)
            // start inactive.
            GameObject task = Instantiate(game);
            Transform tranTask = task.transform;
            tranTask.SetParent(transform);
            tranTask.localScale = Vector3.one;
            tranTask.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            if (isTask)
            {
                task.SetActive(false);
            }
            return task;
        }
        /// <summary>
        /// 简易任务面板的监听
        /// </summary>
        private void OnclickAddLister()
        {
            // Adds one more click listener to every pooled card, each bound to a copy of its own
            // index.
            for (int i = 0, nCout = sut_brif.Count; i < nCout; i++)
            {
                TaskBriefly task_Brif = sut_brif[i];
                int scr_index = i;
                sut_brif[i].sub_Brif.onClick.AddListener(() => OnclickBrieflyCheck(task_Brif, scr_index));
            }
        }
        /// <summary>
        /// 查看简易任务信息
        /// </summary>
        /// <param name="sug_brif">Su.</param>
        /// <param name="sc_index">Sc.</param>
        private void OnclickBrieflyCheck(TaskBriefly sug_brif, int sc_index)
        {
            // Swaps a card for its detail panel in place: the panel takes the card's sibling
            // index, so it appears where the card was. If no panel exists for the index, nothing
            // changes.
            sc_orderBrif = sug_brif.transform.GetSiblingIndex();
            if (sut_deil.Count > sc_index)
            {
                sug_brif.gameObject.SetActive(false);
                Transform sug_Trans = sut_deil[sc_index];
                sug_Trans.SetSiblingIndex(sc_orderBrif);
                sug_Trans.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 关闭详细任务信息
        /// </summary>
        /// <param name="sc_index">Sc.</param>
        private void OnclickBrieflyClose(int sc_index)
        {
            // Reverses the swap: the card moves back to the panel's sibling index and becomes
            // visible again while the panel hides. sc_index must be inside sut_brif or the lookup
            // throws.
            TaskBriefly sug_brif = sut_brif[sc_index];
            sc_orderBrif = sug_brif.transform.GetSiblingIndex();
            if (sut_deil.Count > sc_index)
            {
                Transform sug_Trans = sut_deil[sc_index];
                sug_brif.transform.SetSiblingIndex(sug_Trans.GetSiblingIndex());
                sug_Trans.gameObject.SetActive(false);
                sug_brif.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 任务关闭
        /// </summary>
        private void ClearActiveGame()
        {
            // Hides every pooled panel after removing its button listeners, so reused panels do
            // not pile up handlers between lists. Cards are hidden and their reward icons cleared;
            // nothing is destroyed.
            for (int i = sut_deil.Count, j = 0; j < i; j++)
            {
                sut_deil[j].GetComponent<TaskDetails>().RemoveOncClickListeners();
                sut_deil[j].gameObject.SetActive(false);
            }
            for (int i = sut_brif.Count, j = 0; j < i; j++)
            {
                TaskBriefly game = sut_brif[j];
                game.gameObject.SetActive(false);
                game.onRewardDisable();
            }
        }
        /// <summary>
        /// 退出任务界面
        /// </summary>
        /// <param name="game">Game.</param>
        public void OnclickExit(GameObject game)
        {
            // Closing clears the pooled items and resets the tabs. It triggers the NetRefresh
            // check when one exists, hides the given window and raises BlurBack with false and
            // whether the tab switcher still exists.
            ClearActiveGame();
            changeButt.ExitReset();
            if (SingetonMono<NetRefresh>.Instance != null)
            {
                SingetonMono<NetRefresh>.Instance.MsgSendCheak();
            }
            game.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent<bool, bool>("BlurBack", false, changeButt != null);
        }

        /// <summary>
        /// Number of task entries currently counted for display; ReceiveMessage zeroes it and the
        /// parsers set it, while accepting or SetCurrentTaskNum lowers it.
        /// </summary>
        private int nTaskNum = 0;
        /// <summary>
        /// 清除任务
        /// 1.对象唯一
        /// 2.人数减少
        /// </summary>
        /// <param name="index">Index.</param>
        public void SetCurrentTaskNum(int index)
        {
            // Decrements the count, never below 0, and redraws the label with the "/5" cap.
            nTaskNum--;
            if (nTaskNum < 0)
            {
                nTaskNum = 0;
            }
            //1.对象唯一
            taskTexNum[0].text = Singleton<Language>.Instance.Get("21345") + nTaskNum+"/5";
            //2.人数减少
            if(nTaskNum == 0 && index == 5 || index == 6)
            {
                // index names the grandparent child to show, one of the two empty-list
                // placeholders (5 or 6).
                transform.parent.parent.GetChild(index).gameObject.SetActive(true);
            }
        }
    }
}
