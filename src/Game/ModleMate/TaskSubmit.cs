/*
 * Submits a finished task to the server and plays its reward sequence. Send posts a SubmitMode
 * JSON. ReceiveMessage parses the award list, the experience bar and NPC favor into rewardArray
 * and dicFavor, then calls OnclickReward. OnclickReward builds a Task_Finish panel showing the
 * coin rewards, first waiting for an unfinished PartyTaskDialog. Its button starts ShowRewardSome,
 * which shows one remaining reward per call; each popup calls back into it. When nothing is left,
 * it hides the task detail, removes the task from the user and requests the next accepted task.
 */
namespace Game.ModleMate
{
    using Game.Award;
    using Game.Sockets;
    using Game.Tool;
    using Npc.Favor;
    using SimpleJSON;
    using System;
    using System.Collections.Generic;
    using TaskDialog;
    using UnityEngine;
    using UnityEngine.UI;

    public class TaskSubmit : MonoBehaviour
    {
        private string taskId;
        private Transform taskParent;
        private List<RewardTask> rewardArray;
        private Dictionary<string, QuestReward> dicFavor;
        private TaskList list;
        /// <summary>
        /// The popup currently on screen; ShowRewardSome destroys it before showing the next step.
        /// </summary>
        private GameObject game;
        private GameObject task_game;
        private UserPlayer user;
        //事件委托
        public delegate void RewardDelegate();//代理类型
        public event RewardDelegate RewardEvent;//事件属性

        /// <summary>
        /// Set once a reply has been parsed and cleared when the finish panel is built, so the
        /// panel is built at most once per reply even if OnclickReward is called again.
        /// </summary>
        private bool is_receive;
        /// <summary>
        /// Bar snapshot used for the favor animation: current and required exp, gained exp and
        /// level.
        /// </summary>
        public struct QuestReward
        {
            public int curr_exp;
            public int up_level;
            public int exps;
            public int level;
        }
        void Start()
        {
            user = UserPlayer.Instance;
        }
        void OnEnable()
        {
            dicFavor = new Dictionary<string, QuestReward>();

        }

        /// <summary>
        /// smg is the task id, trans is the parent for reward popups, detail is the panel hidden at
        /// the end, and task is the list told about the change. Nothing is sent while the user is
        /// dancing.
        /// </summary>
        public void Send(int smg, Transform trans, Transform detail, TaskList task)
        {
            if (user == null)
            {
                user = UserPlayer.Instance;
            }
            if (user.isDance)
            {
                return;
            }
            if (dicFavor == null)
                dicFavor = new Dictionary<string, QuestReward>();
            dicFavor.Clear();
            is_receive = false;
            taskId = smg.ToString();
            task_game = detail.gameObject;

            taskParent = trans;
            this.list = task;
            // The task's Type is read from the loaded Quest.csv table and sent with the id, so the
            // id must exist in that table.
            SubmitMode task_gm = new SubmitMode(smg, Singleton<TaskManager>.Instance.TaskInf(taskId).Type);
            string mg = JsonUtility.ToJson(task_gm);
            new HttpPublishClient(mg, "submit_task", ReceiveMessage);
        }
        /// <summary>
        /// Main task bar values from the last reply whose level was nonzero; OnclickReward reads
        /// them to fill the finish panel.
        /// </summary>
        int curr_exp;
        int up_level;
        int exps;
        int level;
        private void ReceiveMessage(string smg, int type)
        {
            Debug.Log(smg);
            // A nonzero type is an error code; the prompt is shown under the list's ancestor three
            // levels up, and no rewards are processed.
            if (type != 0)
            {
                HttpLoop.Instance.ErrorSmgPrompt(type, list.transform.parent.parent.parent);
                return;
            }
            string fmg = FontTool.ChangeSmgTool(smg);
            var ios = JSON.Parse(fmg);
            JSONNode son = ios[HttpKeys.Key_data];

            var awards_array = (JSONArray)son[HttpKeys.Key_awardlist]; //将奖品数组解码
            var exp_item = son[HttpKeys.Key_expitem];   //完成任务增加的经验条
            var favor_dic = son[HttpKeys.Key_npcfavor];   //npc 增加的好感度条
            int jsons = awards_array.Count;

            rewardArray = new List<RewardTask>();
            Debug.Log(jsons);
            int level = exp_item[HttpKeys.Key_level].AsInt;//经验条听过json传回来的级数

            // When the reply's level is 0, the bar values from the previous reply stay in place.
            if (level != 0)
            {
                this.level = level;
                curr_exp = exp_item[HttpKeys.Key_currentexp].AsInt;
                up_level = exp_item[HttpKeys.Key_upexp].AsInt;
                exps = exp_item[HttpKeys.Key_exp].AsInt;
            }
            //将任务奖励
            for (int i = 0; i < jsons; i++)
            {
                JSONNode son1 = awards_array[i];
                string jsontype = son1[HttpKeys.Key_type].ToString(false);
                string awardparm = son1[HttpKeys.Key_param].ToString(false);
                string awardnum = son1[HttpKeys.Key_num].ToString(false);

                // A set expands into one cloth reward per suit part, each carrying the set's
                // count; a three-part suit adds three entries, and an unknown set id adds none.
                if (jsontype.Equals("set"))
                {
                    Dictionary<int, Suit> dicSuit = SuitModleMgr.Instance.DicSuit;
                    Suit suit;
                    if (dicSuit.TryGetValue(int.Parse(awardparm), out suit))
                    {
                        for (int j = 0; j < suit.suitPartModle.Count; j++)
                        {
                            RewardTask reward = new RewardTask();
                            reward.Rewardtype = "cloth";
                            reward.RewardNum = awardnum;
                            reward.rewardId = suit.suitPartModle[j].ToString();
                            rewardArray.Add(reward);
                        }
                    }
                }
                else
                {
                    RewardTask reward = new RewardTask();
                    reward.rewardId = awardparm;
                    reward.Rewardtype = jsontype;
                    reward.RewardNum = awardnum;
                    rewardArray.Add(reward);
                }

                // npc_favor entries go into rewardArray and are also recorded in dicFavor under
                // the NPC id, with the award count used as the exp gained.
                if (jsontype == "npc_favor")
                {
                    QuestReward favorReward = new QuestReward();
                    JSONNode favorson = favor_dic[awardparm];
                    favorReward.curr_exp = favorson[HttpKeys.Key_currentexp].AsInt;
                    favorReward.up_level = favorson[HttpKeys.Key_upexp].AsInt;
                    favorReward.exps = int.Parse(awardnum);
                    favorReward.level = favorson[HttpKeys.Key_level].AsInt;

                    dicFavor.Add(awardparm, favorReward);
                }
            }
            Debug.Log(rewardArray.Count);
            is_receive = true;
            OnclickReward();
        }
        private void OnclickFinish()
        {
            if (task_game != null)
            {
                task_game.SetActive(false);
            }
        }

        #region 领取奖励

        /// <summary>
        /// Shows the cloth popup for one part id. The popup's ClothRewardEvent calls ShowRewardSome
        /// to advance; the handler is attached only when the popup is created here.
        /// </summary>
        private void OnClickCloth(string str)
        {
            TaskClothReward cloth = null;
            if (game == null)
            {
                var path = "Prefab/Award/Loots_Cloth";  //加载物品预制体
                game = HttpInitCreat.InitHttpInitCreat(path, taskParent, Vector3.zero);
                cloth = game.GetComponent<TaskClothReward>();
                cloth.ClothRewardEvent += ShowRewardSome;
            }
            else
            {
                cloth = game.GetComponent<TaskClothReward>();
            }
            Debug.Log(game.name);
            int jogen = 0;
            // A non-numeric id leaves jogen at 0.
            int.TryParse(str, out jogen);//string 转int
            IconModleMgr.Intante.SetClothIconNum(jogen, 1, 2);
            cloth.Cloth_Loots(str, 1);//加载品质边框，物品icon
        }

        /// <summary>
        /// 好感度增加动画
        /// </summary>
        private void OnclickFavor(string str)
        {
            // An unknown NPC, or one with no recorded favor entry, skips straight to the next
            // reward.
            NpcFavorUp run = null;
            NpcModle npcInf = NpcModleMgr.Instance.GetNpcModle(str);
            if (npcInf == null)
            {
                ShowRewardSome();
                return;
            }
            QuestReward reward;
            if (!dicFavor.TryGetValue(str, out reward))
            {
                ShowRewardSome();
                return;
            }
            if (null != game)
            {
                Destroy(game);
                game = null;
            }
            var path = "Prefab/Award/Npc_Favor";  //加载物品预制体
            // When taskParent's parent holds a TaskOther, the popup is placed one level higher.
            if (taskParent.parent.GetComponent<TaskOther>() != null)
            {
                game = HttpInitCreat.InitHttpInitCreat(path, taskParent.parent, Vector3.zero);
            }
            else
            {
                game = HttpInitCreat.InitHttpInitCreat(path, taskParent, Vector3.zero);
            }

            run = game.GetComponent<NpcFavorUp>();
            run.EventFavor += ShowRewardSome;

            run.Exp_Play(reward.exps);
            run.Add_Exp_Bar(reward.curr_exp, reward.up_level, reward.level, npcInf);
            // Removing the entry means a second call for the same NPC skips ahead.
            dicFavor.Remove(str);
        }
        #endregion
        /// <summary>
        /// If a PartyTaskDialog exists and is not finished, this method subscribes itself to that
        /// dialog's event and returns, so it runs again when the event fires.
        /// </summary>
        private void OnclickReward()
        {
            if (!is_receive) return;
            //子类 领取任务提示奖励
            if (PartyTaskDialog.Instance != null && !PartyTaskDialog.Instance.Is_finish)//如果是主线任务
            {
                PartyTaskDialog.Instance.PartyTaskDialogEvent += OnclickReward;
                return;
            }
            else
            {
                // When PartyTaskDialog.Instance is null, reading its event throws a
                // NullReferenceException, which is caught and logged here.
                try
                {
                    PartyTaskDialog.Instance.PartyTaskDialogEvent -= OnclickReward;
                }
                catch
                {
                    Debug.Log(" PartyTaskDialog.Instance＝null error");
                }
                //如果主线任务弹窗对话关闭了，则继续执行领取奖励任务
            }
            is_receive = false;
            TaskTable infor = TaskManager.Instance.TaskInf(taskId);
            TaskOther reward = null;
            int rewardleft = rewardArray.Count;
            string path = "Prefab/Award/Task_Finish";  //加载任务预制体
            // Builds the finish panel with the task name, exp text and exp bar. Coin rewards fill
            // its item slots right away and are nulled so that ShowRewardSome skips them.
            game = HttpInitCreat.InitHttpInitCreat(path, taskParent, Vector3.zero);
            Transform tran = game.transform;
            reward = tran.GetComponent<TaskOther>();
            reward.taskExp.text = " + " + exps;
            reward.taskName.text = infor.Name;
            reward.Exp_bar.su_Confirm = reward.taskBtn.gameObject;
            reward.Exp_bar.Add_Exp_Bar(curr_exp, up_level, level);

            //有物品奖励
            int j = 0;
            TaskRewardUI[] rewardUIArray = reward.taskItem;
            Debug.Log(rewardleft);
            // For rewards [cloth, coin, coin], slots 0 and 1 show the coins and only the cloth
            // entry remains for the popups.
            for (int i = 0; i < rewardleft; i++)
            {
                RewardTask rewardinf = rewardArray[i];
                string type = rewardinf.Rewardtype;
                Debug.Log(type);
                if (type != string.Empty)
                {
                    if (type == "coin")
                    {
                        rewardUIArray[j].RawardItem("4_jinbi_1", string.Empty, rewardinf.RewardNum);
                        rewardUIArray[j].gameObject.SetActive(true);
                        j++;
                        rewardArray[i] = null;
                    }
                }
            }

            reward.taskBtn.onClick.AddListener(() =>
            {
                this.ShowRewardSomeJump(reward);
            });

        }

        /// <summary>
        /// The first click only sets isJump on the bar; a later click moves on to the reward
        /// popups.
        /// </summary>
        private void ShowRewardSomeJump(TaskOther reward)
        {
            if (!reward.Exp_bar.isJump)
            {
                reward.Exp_bar.isJump = true;
            }
            else
            {
                ShowRewardSome();
            }
        }

        #region 领取奖品
        /// <summary>
        /// Each call shows the first non-null reward that has a type, nulls it and returns. Cloth
        /// and npc_favor go to their own popups, and other known award types go through AwardMgr
        /// with ShowRewardSome as the callback.
        /// </summary>
        private void ShowRewardSome()
        {
            if (null != game)
            {
                Destroy(game);
                game = null;
            }
            int leftArr = rewardArray.Count;
            for (int i = 0; i < leftArr; i++)
            {
                var re = rewardArray[i];
                if (re == null)
                {
                    continue;
                }
                string type = re.Rewardtype;
                Debug.Log(type);
                if (!string.IsNullOrEmpty(type))
                {

                    if (type == "cloth")
                    {
                        OnClickCloth(re.rewardId);
                        rewardArray[i] = null;
                        return;
                    }
                    else if (type == "npc_favor")
                    {
                        OnclickFavor(re.rewardId);
                        rewardArray[i] = null;
                        return;
                    }
                    eAwardType eAwardType = AwardMgr.GetType(type);
                    if (eAwardType != eAwardType.eNone)
                    {
                        AwardMgr.Get(eAwardType).AwardShow(int.Parse(re.rewardId), taskParent, ShowRewardSome, int.Parse(re.RewardNum));//显示奖励
                    }
                    rewardArray[i] = null;
                    return;
                }
            }
            // Reached only when every entry is null or has an empty type: the sequence ends, the
            // list is set to task count 5, the task is removed from the user and TaskAccpet is
            // sent.
            rewardArray.Clear();
            if (null != game)
            {
                Destroy(game);
                game = null;
            }
            task_game.SetActive(false);
            list.SetCurrentTaskNum(5);
            user.RemoveTaskList(taskId);
            SingetonMono<TaskAccpet>.Instance.SendTaskAccpet();

        }
        #endregion
    }
}
