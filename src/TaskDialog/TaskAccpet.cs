/*
 * Requests the player's acceptable tasks from the server and keeps them in two lists, story tasks
 * and friendship tasks. It then drives the UI that lets the player pick one, read its details and
 * rewards, and accept it. SendTaskAccpet starts the flow; ReceiveMessage parses the reply, fills
 * the lists and the reach-level map, and calls ShowCanAccpetInfo, which puts the first task into
 * taskTabl and shows its NPC head. taskTabl and taskidsave hold the shared selection: the push
 * handlers and list buttons set them, and OnClickPushNew, ShowCanAccpetReward and OnclickAccpet
 * act on whatever they hold. OnclickAccpet ends in SendAccpet, which hands the id to
 * TaskAccpetFrame on the same object.
 */
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TaskDialog
{
    /// <summary>
    /// 接收任务   向服务器请求任务
    /// </summary>
    public class TaskAccpet : SingetonMono<TaskAccpet>
    {
        /// <summary>
        /// Shows the head picture of the NPC tied to the task that ShowCanAccpetInfo picks.
        /// </summary>
        [SerializeField] private Image taskPushImage;

        /// <summary>
        /// Set from NpcModleMgr.Instance in Awake and used for every NPC id lookup here, so Awake
        /// must run before any display method.
        /// </summary>
        private NpcModleMgr taskPushNpc;

        /// <summary>
        /// The currently selected task. ShowCanAccpetInfo sets it to the first available task and
        /// the list buttons overwrite it. The detail, reward and accept methods read it, so they
        /// show or accept whichever task was picked last.
        /// </summary>
        private TaskTable taskTabl;

        /// <summary>
        /// Holds the last NPC model looked up; only its head picture and names are read.
        /// </summary>
        private NpcModle m_npcModle;

        /// <summary>
        /// Detail panel whose text fields and three reward slots are filled by OnclickPush,
        /// OnClickPushNew and ShowCanAccpetReward; its parent object is what gets shown and hidden.
        /// </summary>
        [SerializeField] private TaskDetails taskDeil;
        /// <summary>
        /// Parent of taskDeil, cached in Awake; it stays null if taskDeil is not assigned.
        /// </summary>
        private GameObject detailsGame;
        private Button taskPush;

        string idTaskMain;

        /// <summary>
        /// Tasks built from the server's friendship_npc_id array, rebuilt on each reply.
        /// </summary>
        private List<TaskTable> listCanTask = new List<TaskTable>();
        /// <summary>
        /// 存储主线及支线的接任务list
        /// </summary>
        private List<TaskTable> TreardTask = new List<TaskTable>();

        /// <summary>
        /// Maps each story task id to its is_reach_level value from the server, and OnclickAccpet
        /// refuses a task whose value here is 0. Tasks that appear only in the friendship list are
        /// never added, so they pass that check.
        /// </summary>
        private Dictionary<int, int> TreardDicTask = new Dictionary<int, int>();

        int reachLevel;

        /// <summary>
        /// Callback from SendTaskAccpet. It runs only when the reply has no error, and before the
        /// body is parsed.
        /// </summary>
        private Action mHttpBackCall;

        /// <summary>
        /// Root of the push indicator, taken lazily as the first child of this transform in
        /// ShowCanAccpetInfo and hidden whenever there is nothing to show.
        /// </summary>
        private Transform mTransParent;

        /// <summary>
        /// Activated by ReceiveMessage when the reply holds no friendship tasks; nothing here hides
        /// it again.
        /// </summary>
        [SerializeField] private GameObject taskFirstLeveL;

        /// <summary>
        /// List window created once by OnClickShowAllPush from a prefab and afterwards only
        /// toggled, so its item children are reused between openings.
        /// </summary>
        private Transform accpetTransShow;

        void Awake()
        {
            // Registers this component as the shared instance so other code can reach it through
            // the singleton base.
            SingetonMono<TaskAccpet>.m_Instance = this;

            if (taskDeil != null)
                detailsGame = taskDeil.transform.parent.gameObject;

            taskPushNpc = NpcModleMgr.Instance;
        }

        void OnDestroy()
        {
            // Clears the shared instance so it does not keep pointing at a destroyed object.
            SingetonMono<TaskAccpet>.DestroyInstance();
        }

        /// <summary>
        /// Starts a refresh of the acceptable-task lists. The callback lives in a field, so a
        /// second call before the first reply replaces it and only the latest callback runs.
        /// </summary>
        public void SendTaskAccpet(Action backCall = null)
        {
            mHttpBackCall = backCall;

            SerializeMode message = new SerializeMode ();
            message.Set ();
            Debug.Log("<color=#ff0ad0>请求任务列表</color>");
            // The request body is the JSON form of a SerializeMode filled by Set. ReceiveMessage
            // gets the reply body and an int type, where 0 means success.
            new HttpPublishClient(JsonUtility.ToJson(message), "get_can_accept_task", ReceiveMessage, 1);
        }

        private string taskidsave;
        public static string taskidsavenew;
        /// <summary>
        /// Exposes taskidsave read-only. It holds the server's task_id after a reply and is
        /// replaced by the id of any task the player picks.
        /// </summary>
        public string TaskidSave
        {
            get { return taskidsave; }
        }
        private void ReceiveMessage(string smg,int type)
        {
            Debug.Log("<color=#ff0ad0>任务列表:      </color>"+smg);
            // The lists and map are cleared before the status check, so after a failed request
            // they are empty rather than holding the previous reply's tasks.
            TreardTask.Clear();
            listCanTask.Clear();
            this.TreardDicTask.Clear();
            if (type != 0)
            {
                // A non-zero type is an error code. The prompt is shown under this object's parent
                // and nothing else runs, not even the callback.
                HttpLoop.Instance.ErrorSmgPrompt(type, transform.parent);

                return;
            }

            if (mHttpBackCall != null)
                mHttpBackCall();

            JSONNode node = JSONNode.Parse(smg);

            // Every value below comes from data.task_item: first task_level and task_id, then the
            // two task arrays.
            JSONNode data = node[HttpKeys.Key_data][HttpKeys.Key_task_item];
            reachLevel = data[HttpKeys.Key_task_level].AsInt;

            // The server's task_id becomes the default selection id that OnClickPushNew uses until
            // the player picks another task.
            taskidsave = (string)data[HttpKeys.Key_task_id];
            Debug.Log("taskid:"+taskidsave);

            JSONArray arrayMain = (JSONArray)data["story_task_list"];
            if (arrayMain != null && arrayMain.Count != 0)
            {
                Debug.Log(arrayMain[0]);
                for (int i = 0; i < arrayMain.Count; i++)
                {
                    JSONNode dataMain = arrayMain[i];
                    Debug.Log(dataMain);
                    int task_idMain = dataMain["task_id"].AsInt;
                    int reachLevelmain = dataMain["is_reach_level"].AsInt;
                    // For duplicate ids in story_task_list the last is_reach_level wins. The old
                    // entry is removed first, so Add does not throw.
                    if (TreardDicTask.ContainsKey(task_idMain))
                    {
                        TreardDicTask.Remove(task_idMain);
                    }
                    TreardDicTask.Add(task_idMain, reachLevelmain);
                    // Ids with no local task table entry are still recorded in the map but left
                    // out of TreardTask, so they never appear in the list window.
                    taskTabl = TaskManager.Instance.TaskInf(task_idMain.ToString());

                    if (taskTabl != null)
                    {
                        TreardTask.Add(taskTabl);
                        idTaskMain = taskidsave;
                    }
                }
            }

            // Each entry of friendship_npc_id is looked up directly as a task id, and unknown ids
            // are skipped.
            JSONArray array = (JSONArray)data["friendship_npc_id"];
            if (array != null && array.Count != 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    taskTabl = TaskManager.Instance.TaskInf((string)array[i]);
                    if (taskTabl != null)
                        listCanTask.Add(taskTabl);
                }
            }

            // Runs even when both lists are empty; in that case the indicator is hidden.
            ShowCanAccpetInfo();

            // The first-level hint depends only on the friendship list, so a reply with story
            // tasks alone still activates it.
            if (listCanTask.Count <= 0)
            {
                if(taskFirstLeveL!=null)
                    taskFirstLeveL.SetActive(true);
            }
        }

        /// <summary>
        /// 显示可接任务信息
        /// </summary>
        private void ShowCanAccpetInfo()
        {
            // Story tasks take priority. With one story task and two friendship tasks, the story
            // task becomes taskTabl and its NPC head is shown. Any exception during the lookups
            // hides the indicator instead of propagating.
            try
            {
                //如果没有
                if (listCanTask.Count <= 0 && this.TreardTask.Count<=0)
                {
                    mTransParent.gameObject.SetActive(false);
                    return;
                }

                //显示世界任务
                if (this.TreardTask.Count > 0)
                {
                    taskTabl = this.TreardTask[0];
                }
                else
                {
                    taskTabl = listCanTask[0];
                }

                if (mTransParent == null)
                {
                    // Cached after the first lookup; the indicator root is this object's first
                    // child.
                    mTransParent = transform.GetChild(0);
                }

                string npcId = taskTabl.IsPushNpcId;
                Debug.Log (npcId);
                // A task with no push NPC has no head to show, so the indicator stays hidden while
                // taskTabl still holds that task.
                if (string.IsNullOrEmpty(npcId))
                {
                    mTransParent.gameObject.SetActive(false);
                    return;
                }

                m_npcModle = taskPushNpc.GetNpcModle(npcId);
                Debug.Log(npcId);
                string namePic = m_npcModle.npc_npc_head;
                // The head sprite is loaded by name through the asset bundle manager.
                taskPushImage.sprite = AssetsBundleManage.Instance.LoadAbundleNpcPic(namePic);

                mTransParent.gameObject.SetActive(true);
            }
            catch (Exception)
            {
                // Guarded because the failure can happen before mTransParent was ever assigned.
                if (mTransParent != null)
                {
                    mTransParent.gameObject.SetActive(false);
                    Debug.Log(11111111);
                }
            }
        }

        /// <summary>
        /// 显示可接任务奖励
        /// </summary>
        private void ShowCanAccpetReward()
        {

            //经验奖励
            if (string.IsNullOrEmpty(taskTabl.Exp))
            {
                // A missing Exp shows a fixed localized text instead of the label followed by the
                // number.
                taskDeil.taskExp.text = Language.Instance.Get("21336");
            }
            else
            {
                taskDeil.taskExp.text = Language.Instance.Get("21041") + taskTabl.Exp;
            }

            // Only the first three reward entries are examined, and num counts the slots filled so
            // far, which keeps slots packed. For rewards [coin, empty, unknown set], the coin
            // fills slot 0, while the blank entry and the unmatched set add nothing; slots 1 and 2
            // are then hidden by the loop at the end. Each branch writes slot num and advances it,
            // and the cloth, favor and ticket helpers return the advanced value.
            int num = 0;
            RewardTask[] array = taskTabl.RewardArray;
            for (int i = 0; i < 3; i++)     //奖励
            {
                RewardTask temp = array[i];
                string type = temp.Rewardtype;
                if (string.IsNullOrEmpty(type))
                    continue;
                // Spaces are stripped so padded type names still match the branches below.
                type = temp.Rewardtype.Replace(" ", string.Empty);
                
                if (type == "coin")
                {//金币奖励  
                    // The coin helper does not return the count, so the increment is done here.
                    ShowCanAccpetRewardCoin(num, temp.RewardNum);
                    num++;
                }
                else if (type == "diamond")
                {//钻石奖励
                    string str_1355 = Language.Instance.Get("20010");
                    taskDeil.reward[num].RawardItem("4_zuanshi_1", str_1355, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "heart")
                {//添加红豆奖励
                    string str_1356 = Language.Instance.Get("21001");
                    taskDeil.reward[num].RawardItem("1_huobi_6", str_1356, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "power")
                {//体力奖励
                    string str_1354 = Language.Instance.Get("20012");
                    taskDeil.reward[num].RawardItem("4_tili_1", str_1354, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "money_enchant")
                {//变装币
                    string str_1358 = Language.Instance.Get("20011");
                    taskDeil.reward[num].RawardItem("1_huobi_5", str_1358, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "money_battle" || type == "money_duel")
                {//战斗币
                    // Battle and duel currencies share one icon and one label.
                    string str = Language.Instance.Get("20251");
                    taskDeil.reward[num].RawardItem("1_huobi_4", str, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "money_competition")
                {//搭配币
                    string str = Language.Instance.Get("21426");
                    taskDeil.reward[num].RawardItem("1_huobi_7", str, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else
                if (type == "cloth")
                {//衣服
                    num = ShowCanAccpetRewardCloth(num, temp.rewardId, temp.RewardNum);
                }
                else if (type == "npc_favor" || type == "npc_favor_lv")
                {//好感度
                    // The label differs between favor level and favor points; rewardId is treated
                    // as an NPC id.
                    string str = type == "npc_favor_lv" ? Language.Instance.Get("21337") : Language.Instance.Get("21338");
                    num = ShowCanAccpetRewardFavor(num, temp.rewardId, temp.RewardNum, str);
                }
                else if (type == "info" || type == "intelligence")
                {//gen
                    // The info and intelligence types resolve the reward id through
                    // SendMessageGen.CheckGen to get the display name.
                    PartyMainGen gen= SendMessageGen.CheckGen(temp.rewardId);
                    taskDeil.reward[num].RawardItem("10_daoju_1", gen.GenName, temp.RewardNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "material")
                {//材料
                    int materialId = 0;
                    // A non-numeric reward id parses to 0 and is looked up as material 0.
                    int.TryParse(temp.rewardId,out materialId);
                    Materia materia= MateriaStream.Instance.GetMateria(materialId);
                    taskDeil.reward[num].RawardItem("10_daoju_1", materia.MateriaName, temp.RewardNum,false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "blueprint")
                {//设计图 此为蓝图
                    int rId = 0;
                    int.TryParse(temp.rewardId, out rId);
                    // Ids above 6000000 are first converted to a cloth id by
                    // ClothDesignMgr.BuleIDDesignGet, and the label gets a localized suffix.
                    if (rId > 6000000)
                    {//这代表 这是设计图模板
                        rId = ClothDesignMgr.Instance.BuleIDDesignGet(rId);
                    }
                    ClothModle cM= ClothModleMgr.Instance.ClothIdToClothModleGet(rId);
                    
                    taskDeil.reward[num].RawardItem("10_daoju_1", cM.CCDname+Language.Instance.Get("21000"), temp.RewardNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "set")
                {//套装
                    int sId = 0;
                    int.TryParse(temp.rewardId, out sId);
                    Suit suit = null;
                    // An unknown set id adds no slot and leaves num unchanged.
                    if (SuitModleMgr.Instance.DicSuit.TryGetValue(sId, out suit))
                    {
                        taskDeil.reward[num].RawardItem("10_daoju_1", suit.name, temp.RewardNum, false);
                        taskDeil.reward[num].gameObject.SetActive(true);
                        num++;
                    }
                }
                else if (type == "ticket")
                {//抽卡抵用券
                    num = ShowCanAccpetRewardTicket(num, temp.rewardId, temp.RewardNum);
                }
                else if (type == "lottery_points_heart")
                {//心心抽卡积分
                    string str_1355 = Language.Instance.Get("21423");
                    taskDeil.reward[num].RawardItem("1_huobi_10", str_1355, temp.RewardNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "lottery_points_diamond")
                {//钻石抽卡积分
                    string str_1355 = Language.Instance.Get("21424");
                    taskDeil.reward[num].RawardItem("1_huobi_9", str_1355, temp.RewardNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
                else if (type == "lottery_points_activity")
                {//活动抽卡积分
                    string str_1355 = Language.Instance.Get("21425");
                    taskDeil.reward[num].RawardItem("1_huobi_8", str_1355, temp.RewardNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                }
            }

            // Hides the unused slots so entries from a previously shown task do not remain.
            for (int i = num; i < 3; i++)
            {
                taskDeil.reward[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills slot num with the coin icon and label; the caller advances num.
        /// </summary>
        private void ShowCanAccpetRewardCoin(int num, string rNum)
        {
            string str_1376 = Language.Instance.Get("20009");
            taskDeil.reward[num].RawardItem("4_jinbi_1", str_1376, rNum, false);
            taskDeil.reward[num].gameObject.SetActive(true);
        }

        /// <summary>
        /// Cloth is the only reward type that passes true as the last argument of RawardItem.
        /// </summary>
        private int ShowCanAccpetRewardCloth(int num, string rId, string rNum)
        {
            int id;
            int.TryParse(rId, out id);
            Debug.Log("任务奖励 ： "+id);
            ClothModle cloth = ClothModleMgr.Instance.ClothIdToClothModleGet(id);
           
            taskDeil.reward[num].RawardItem("10_daoju_1", cloth.CCDname, rNum,true);
            taskDeil.reward[num].gameObject.SetActive(true);
            num++;
            return num;
        }

        private int ShowCanAccpetRewardFavor(int num, string rId, string rNum, string str)
        {
            // Resolves rId as an NPC id and labels the slot with that NPC's family name plus str.
            // If the lookup or display throws, the slot is not used and num comes back unchanged.
            try
            {
                NpcModle npc = taskPushNpc.GetNpcModle(rId);
                Debug.Log(npc.npc_familyname);
                string strName = npc.npc_familyname + str;
                taskDeil.reward[num].RawardItem("2_kuang_14", strName, rNum, false);
                taskDeil.reward[num].gameObject.SetActive(true);
                num++;
                return num;
            }
            catch
            {
                return num;
            }
        }

        private int ShowCanAccpetRewardTicket(int num, string rId, string rNum)
        {
            // Non-numeric ids parse to 0. A missing ticket or any exception returns num unchanged,
            // so the next reward reuses the slot.
            try
            {
                int id = 0;
                int.TryParse(rId, out id);
                Ticket ti = Tickets.GetTicketToID(id);
                if (ti != null)
                {
                    taskDeil.reward[num].RawardItem("10_daoju_1", ti.Name, rNum, false);
                    taskDeil.reward[num].gameObject.SetActive(true);
                    num++;
                    return num;
                }
                return num;

            }
            catch
            {
                return num;
            }
        }

        /// <summary>
        /// Opens the detail panel for the current taskTabl, the task picked by ShowCanAccpetInfo,
        /// without consulting taskidsave; the our argument is not read.
        /// </summary>
        public void OnclickPush(Button our)
        {
            detailsGame.SetActive(true);
            // Switches off the main bar effect while the panel is open; OnclickAccpet switches it
            // back on.
            PartyMainDown.Instance.EffectAction(false);

            taskDeil.taskTit.text = taskTabl.Name + "\n" + Language.Instance.Get("21037");
            taskDeil.taskInf.text = Language.Instance.Get("21038") + "\n" + taskTabl.Describe;
            taskDeil.taskPro.text = Language.Instance.Get("21039") + "\n" + taskTabl.Prompt;
            taskDeil.taskCdt.transform.GetChild(0).GetComponent<Text>().text = Language.Instance.Get("30024");

            StringBuilder strBui = new StringBuilder();
            // Each of the first three conditions that has text becomes a "text: 0/target" line,
            // because a task that is not yet accepted has no progress.
            for (int i = 0; i < 3; i++)
            {
                string type = taskTabl.conditionArray[i].conditionTex;

                if (string.IsNullOrEmpty(type))
                    continue;

                string condNum = taskTabl.conditionArray[i].conditionNum;
                strBui.Append(type + ": 0/" + condNum + "\n");
            }

            // Order matters here: '&' becomes a newline before '@' becomes '&', so an '@' ends up
            // as a literal ampersand. For "A|B@C&D" the result is "A,B&C", a line break, then "D".
            // The two-character sequence backslash-n also becomes a real newline, and '^' becomes
            // a comma.
            taskDeil.taskCdt.text = strBui.ToString().Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace('^', ',');

            ShowCanAccpetReward();
        }

        /// <summary>
        /// Players below level 2 skip the list window and open the default task straight away.
        /// Others get a window listing story tasks in the first grid and friendship tasks in the
        /// second.
        /// </summary>
        public void OnClickShowAllPush()
        {
            if (UserPlayer.Instance.Level < 2)
            {
                // taskidsave is reset to taskTabl's id so that OnClickPushNew decides on the same
                // task it displays.
                taskidsave = taskTabl.Id.ToString();
                OnClickPushNew();
            }
            else
            {
                if (accpetTransShow == null)
                {
                    GameObject obj = HttpInitCreat.InitHttpInitCreat("Prefab/TaskView/AcceptThreadBranchLine", BackMainManage.Instance.parentPlane);
                    accpetTransShow = obj.transform;
                    
                    // Child 3 of the prefab acts as the close button; its listener is added only
                    // once, at creation.
                    accpetTransShow.GetChild(3).GetComponent<Button>().onClick.AddListener(() => {
                        accpetTransShow.gameObject.SetActive(false);
                    });
                }
                else
                {
                    accpetTransShow.gameObject.SetActive(true);
                }

                // The prefab is expected to hold two grids: index 0 for story tasks and index 1
                // for friendship tasks.
                GridLayoutGroup[] gloArray = accpetTransShow.GetComponentsInChildren<GridLayoutGroup>();

                Transform mTrans = gloArray[0].transform;
                // The first item of the story grid is the template cloned for extra items in both
                // grids.
                GameObject itemObj = mTrans.GetChild(0).gameObject;
                // Counted before cloning, so the hiding loop below only touches items that existed
                // before this call.
                int childCount = mTrans.childCount;
                for (int i = 0; i < TreardTask.Count; i++)
                {
                    Transform itemTrans;
                    if (i < childCount)
                    {
                        itemTrans = mTrans.GetChild(i);
                    }
                    else
                    {
                        // Clones are reparented and reset to unit scale and zero position so the
                        // grid layout can place them.
                        itemTrans = GameObject.Instantiate(itemObj).transform;
                        itemTrans.SetParent(mTrans);
                        itemTrans.localScale = Vector3.one;
                        itemTrans.localPosition = Vector3.zero;
                    }
                    itemTrans.gameObject.SetActive(true);
                    string tempNpcId = TreardTask[i].IsPushNpcId;
                    if (!string.IsNullOrEmpty(tempNpcId))
                    {
                        m_npcModle = taskPushNpc.GetNpcModle(tempNpcId);
                        itemTrans.GetComponent<Image>().sprite = AssetsBundleManage.Instance.LoadAbundleNpcPic(m_npcModle.npc_npc_head);
                    }
                    
                    itemTrans.GetComponentInChildren<Text>().text = TreardTask[i].Name;

                    Button tempBtn = itemTrans.GetComponent<Button>();
                    // Old listeners are removed because items are reused across openings;
                    // otherwise one click would run several selections.
                    tempBtn.onClick.RemoveAllListeners();
                    // Copy of the loop index, because the lambda must capture a per-iteration
                    // value. Capturing the shared loop variable would make every button read
                    // TreardTask.Count.
                    int temp_i = i;
                    tempBtn.onClick.AddListener(() =>
                        {
                            taskTabl = TreardTask[temp_i];
                            taskidsave = taskTabl.Id.ToString();
                            accpetTransShow.gameObject.SetActive(false);
                            // The click selects the task, hides the window and opens the task
                            // through OnClickPushNew.
                            OnClickPushNew();
                        });
                }

                // Items left over from a longer earlier list are hidden, not destroyed.
                for (int i = TreardTask.Count; i < childCount; i++)
                {
                    mTrans.GetChild(i).gameObject.SetActive(false);
                }
               
                //计算Content 大小
                mTrans.GetComponent<RectTransform>().sizeDelta = new Vector2(756f, 220 + 220 * TreardTask.Count / 3);
              
                // The story grid's content was just sized with integer division: 4 tasks give 220
                // + 880 / 3 = 220 + 293 = 513 high, at a fixed 756 wide. The same reuse, hiding
                // and sizing steps now run for the friendship grid.
                mTrans = gloArray[1].transform;
                childCount = mTrans.childCount;
                for (int i = 0; i < listCanTask.Count; i++)
                {
                    Transform itemTrans;
                    if (i < childCount)
                    {
                        itemTrans = mTrans.GetChild(i);
                    }
                    else
                    {
                        itemTrans = GameObject.Instantiate(itemObj).transform;
                        itemTrans.SetParent(mTrans);
                        itemTrans.localScale = Vector3.one;
                        itemTrans.localPosition = Vector3.zero;
                    }
                    itemTrans.gameObject.SetActive(true);

                    string tempNpcId =string.Empty;
                    TaskInfo taskinfo = null;
                    // Friendship items take their NPC from QuestBookNpc in ReadTasks.TaskNpcDic
                    // and show that NPC's true name instead of the task name. When there is no
                    // entry, a reused item keeps its previous picture and text.
                    if(ReadTasks.Instance.TaskNpcDic.TryGetValue(listCanTask[i].Id.ToString(),out taskinfo))
                    {
                        tempNpcId = taskinfo.QuestBookNpc;
                    }
                    if (!string.IsNullOrEmpty(tempNpcId))
                    {
                        m_npcModle = taskPushNpc.GetNpcModle(tempNpcId);
                        itemTrans.GetComponent<Image>().sprite = AssetsBundleManage.Instance.LoadAbundleNpcPic(m_npcModle.npc_npc_head);
                        itemTrans.GetComponentInChildren<Text>().text = m_npcModle.npc_true_name;
                    }

                    Button tempBtn = itemTrans.GetComponent<Button>();
                    tempBtn.onClick.RemoveAllListeners();
                    int temp_i = i;
                    tempBtn.onClick.AddListener(() =>
                        {
                            taskTabl = listCanTask[temp_i];
                            taskidsave = taskTabl.Id.ToString();
                            accpetTransShow.gameObject.SetActive(false);
                            OnClickPushNew();
                        });
                }

                for (int i = listCanTask.Count; i < childCount; i++)
                {
                    mTrans.GetChild(i).gameObject.SetActive(false);
                }
             
                //计算Content 大小
                mTrans.GetComponent<RectTransform>().sizeDelta = new Vector2(756f, 220 + 220 * listCanTask.Count / 3);
            }
        }
        /// <summary>
        /// Decides by taskidsave while the panel text comes from taskTabl, so both must refer to
        /// the same task. Ids found in neither ReadTasks dictionary open the standard detail panel;
        /// ids in TaskChapterDic or TaskNpcDic open the task view prefab instead.
        /// </summary>
        public void OnClickPushNew()
        {
            Debug.Log("点击id："+taskidsave);
            if(!ReadTasks.GetInstance().TaskChapterDic.ContainsKey(taskidsave)&&!ReadTasks.GetInstance().TaskNpcDic.ContainsKey(taskidsave))
            {
                detailsGame.SetActive(true);
                PartyMainDown.Instance.EffectAction(false);

                taskDeil.taskTit.text = taskTabl.Name + "\n" + Language.Instance.Get("21037");
                taskDeil.taskInf.text = Language.Instance.Get("21038") + "\n" + taskTabl.Describe;
                taskDeil.taskPro.text = Language.Instance.Get("21039") + "\n" + taskTabl.Prompt;
                taskDeil.taskCdt.transform.GetChild(0).GetComponent<Text>().text = Language.Instance.Get("30024");
                Debug.Log(taskDeil.taskCdt.transform.GetComponentInChildren<Text>().gameObject.name);
                StringBuilder strBui = new StringBuilder();
                for (int i = 0; i < 3; i++)
                {
                    string type = taskTabl.conditionArray[i].conditionTex;

                    if (string.IsNullOrEmpty(type))
                        continue;

                    string condNum = taskTabl.conditionArray[i].conditionNum;
                    strBui.Append(type + ": 0/" + condNum + "\n");
                }

                taskDeil.taskCdt.text = strBui.ToString().Replace('|', ',').Replace('&', '\n').Replace('@', '&').Replace("\\n", "\n").Replace('^', ',');

                ShowCanAccpetReward();

            }
            else
            {
                //去处理是支线的方法

                if (GameObject.Find("TaskViewBackGround(Clone)")==null)
                {
                    // Only one task view exists at a time: if an object named
                    // TaskViewBackGround(Clone) is already present, the click does nothing. A new
                    // view goes under the first grandchild of ForeCanvas.
                    GameObject tt = Instantiate(Resources.Load("Prefab/TaskView/TaskViewBackGround"), GameObject.Find("ForeCanvas").transform.GetChild(0).GetChild(0)) as GameObject;
                   
                    // LoadNpc.fin starts as "taskaccept" and is changed to "zhuxian" below for
                    // chapter ids.
                    tt.transform.GetChild(2).GetChild(0).GetComponent<LoadNpc>().fin = "taskaccept";
                    tt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    tt.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    tt.transform.GetChild(4).gameObject.SetActive(false);
                    tt.transform.GetChild(6).gameObject.SetActive(false);
                    tt.transform.GetChild(7).gameObject.SetActive(false);
                    tt.transform.GetChild(2).gameObject.SetActive(true);
                    Debug.Log("任务id：" + taskidsave);
                    // Chapter ids take precedence when an id is in both dictionaries. The chapter
                    // branch shows child 1 and adds no close listener.
                    if (ReadTasks.GetInstance().TaskChapterDic.ContainsKey(taskidsave))
                    {   
                        tt.transform.GetChild(2).GetChild(0).GetComponent<LoadNpc>().fin = "zhuxian";
                        tt.transform.GetChild(1).gameObject.SetActive(true);
                        tt.transform.GetChild(3).gameObject.SetActive(false);
                        tt.transform.GetChild(0).gameObject.SetActive(false);
                        tt.transform.GetChild(2).gameObject.SetActive(false);
                        
                    }
                    else if (ReadTasks.GetInstance().TaskNpcDic.ContainsKey(taskidsave))
                    {
                        // In the NPC branch, child 5 destroys the whole view, which lets a later
                        // click create a new one.
                        tt.transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() =>
                        {
                             Destroy(tt);
                        });
                        tt.transform.GetChild(3).gameObject.SetActive(true);
                        tt.transform.GetChild(1).gameObject.SetActive(false);
                        tt.transform.GetChild(0).gameObject.SetActive(false);
                        tt.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    
                }
            }
        }
        void CloseAndReinit()
        {
        }
        /// <summary>
        /// 接受任务  false代表取消
        /// </summary>
        /// <param name="isAccpet"></param>
        public void OnclickAccpet(bool isAccpet)
        {
            // Runs for both accept and cancel: the panel and reward slots are hidden and the
            // effect is restored first.
            detailsGame.SetActive(false);
            for(int i =0; i < 3;i++)
            {
                taskDeil.reward[i].gameObject.SetActive(false);

            }

            PartyMainDown.Instance.EffectAction(true);

            // This reach-level check runs before isAccpet is tested. A story task with
            // is_reach_level 0 therefore shows the prompt even on cancel, and is never sent.
            if (this.TreardDicTask.ContainsKey(taskTabl.Id) && this.TreardDicTask[taskTabl.Id] == 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Language.Instance.Get("21339"));
                return;
            }
             
             if (!isAccpet)
            {
                return;
            }

             
            // When AddTaskList returns false, the flow stops with a localized prompt. When it
            // returns true, the task is already in the player's local list before the server call.
            if (!UserPlayer.Instance.AddTaskList(taskTabl.Id.ToString()))
            {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Language.Instance.Get("21036"));
                return;
            }

            SendAccpet();
        }

        void SendAccpet()
        {
            // Notifies the dialog tree with the task's receive-talk id and push NPC id, then sends
            // the task id through TaskAccpetFrame on this same GameObject with the fixed arguments
            // 1 and 0.
            string tTableId = taskTabl.Id.ToString();

            if (taskTabl != null)//显示藏在对话框里的按钮
            {
                TaskDialogTrees.Task__dialog.Task_Talk_Accpet_Finish(taskTabl.ReceiveTalkId, taskTabl.IsPushNpcId, 1);
            }

            GetComponent<TaskAccpetFrame>().Send(tTableId, 1,0);
        }
        void SendAccpetTest()
        {
            string tTableId = taskTabl.Id.ToString();

            if (taskTabl != null)//显示藏在对话框里的按钮
            {
                TaskDialogTrees.Task__dialog.Task_Talk_Accpet_Finish(taskTabl.ReceiveTalkId, taskTabl.IsPushNpcId, 1);
            }

            GetComponent<TaskAccpetFrame>().Send(tTableId, 1, taskTabl.Type);
        }
    }
}
