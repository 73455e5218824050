/*
 * Lists event-center entries as a column of cards and opens the poster, notice and quest views
 * they link to. Awake requests "active_center" over HTTP, and the nested ActiveCenterSmg callback
 * stores the reply text and raises the "ActiveCenterSmg" event. ReviceMsg handles that event by
 * parsing the JSON "data" object into activeList and per-entry progress in activeDic, then
 * sorting. ActiveCenterShowUI reuses or clones child cards to match activeList and wires their
 * buttons. It redraws on every enable, and after a reply only while the component is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace _OffersFrame
{
    public class ActiveCenterShow : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Orders entries by ascending Sort: with Sort 2 and Sort 5 the result is -3, so the Sort 2
        /// entry is placed first.
        /// </summary>
        public class ActiveCenterCompare : IComparer<ActiveCenter>
        {
            int IComparer<ActiveCenter>.Compare(ActiveCenter x, ActiveCenter y)
            {
                return x.Sort - y.Sort;
            }
        }
        /// <summary>
        /// Entries in card order; filled by AddActiveCenter and sorted after each parsed reply.
        /// </summary>
        List<ActiveCenter> activeList = new List<ActiveCenter>();
        /// <summary>
        /// Progress records keyed by the numeric id taken from each JSON key; cleared at the start
        /// of every reply, including failed ones.
        /// </summary>
        Dictionary<int, ActiveCenterData> activeDic = new Dictionary<int, ActiveCenterData>();
        void Awake()
        {
            // The first child is the template cloned when more cards are needed than children
            // exist; it is also reused as the first card itself.
            gamePrefab = transform.GetChild(0);
            // The listener is registered before the request goes out, so the handler is in place
            // whenever the static callback raises the event.
            Singleton<EventDispatch>.Instance.AddEvent<int>("ActiveCenterSmg", ReviceMsg);
            var mode = new Game.Sockets.SerializeMode();
            mode.Set();
            // The static callback only stores the text and forwards the error code; parsing
            // happens in the instance handler below.
            new Game.Sockets.HttpPublishClient(UnityEngine.JsonUtility.ToJson(mode), "active_center", ActiveCenterSmg.ReviceMsg);
        }
        void OnEnable()
        {
            // isActive gates the redraw in ReviceMsg, so a reply that arrives while hidden is
            // drawn on the next OnEnable.
            isActive = true;
            ActiveCenterShowUI();
        }
        void OnDisable()
        {
            isActive = false;
        }
        void OnDestroy()
        {
            // Removes the subscription made in Awake so the dispatcher stops calling this
            // component once it is destroyed.
            Singleton<EventDispatch>.Instance.RemoveEvent<int>("ActiveCenterSmg", ReviceMsg);
        }

        UnityEngine.Transform gamePrefab;
        bool isActive;
        TaskDialog.PartyTaskDialog dialogTrees;
        UnityEngine.GameObject acceptGame;
        UnityEngine.GameObject gameReds;
        public class ActiveCenterSmg
        {
            /// <summary>
            /// Static so the HTTP callback, which has no instance, can pass the raw reply to the
            /// listening component through the event.
            /// </summary>
            private static string msg;
            public static string Msg
            {
                get
                {
                    return msg;
                }
            }

            public static void ReviceMsg(string smg, int error)
            {
                // The reply is stored before the event is raised, so Msg is set when the listener
                // reads it.
                msg = smg;
                Singleton<EventDispatch>.Instance.TriggerEvent<int>("ActiveCenterSmg", error);
            }
        }
        /// <summary>
        /// On a nonzero error it shows the error prompt and returns with activeDic already empty;
        /// an empty message also returns with nothing parsed.
        /// </summary>
        void ReviceMsg(int error)
        {
            activeDic.Clear();
            if (error != 0)
            {
                Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(error, null);
                return;
            }
            if (string.IsNullOrEmpty(ActiveCenterSmg.Msg))
                return;
            // The cast expects "data" to be a JSON object whose keys are entry ids and whose
            // values hold the type-specific fields read below.
            var active_center = (SimpleJSON.JSONClass)SimpleJSON.JSONNode.Parse(ActiveCenterSmg.Msg)["data"];
            var keys = active_center.Keys();
            // A null key array counts as zero entries, so nothing is added.
            int count = keys != null ? keys.Length : 0;
            for (int i = 0; i < count; i++)
            {
                var current_center = active_center[keys[i]];
                // The parsed id serves both to look up the ActiveCenter definition and as the
                // activeDic key.
                int id = Game.Tool.FontTool.tryParse(keys[i]);
                var center = AddActiveCenter(id);
                // Ids without a known definition are skipped and get no activeDic record.
                if (center == null)
                    continue;
                // Each type gives ActiveCenterData fields a different meaning: for notices
                // totalQuset holds pushInfo.activeAnn, compared with 1 when drawing; for quests
                // totalMoney is the completed count, totalQuset the quest list size and questId
                // the next quest; recharge and consumer put their amount in totalMoney. Other
                // types stay in activeList with no record.
                if ("center_ann" == center.Type)
                {
                    center.Text = current_center["text"];
                    ActiveCenterData data = new ActiveCenterData();
                    //公告类
                    data.totalQuset = PartyMainDown.Instance.pushInfo.activeAnn;
                    activeDic.Add(id, data);
                }
                else if ("center_quest" == center.Type)
                {
                    ActiveCenterData data = new ActiveCenterData();
                    // A next_quest of 0 is read later as no quest to accept, which hides the
                    // accept button and child 4 of the card.
                    data.questId = current_center["next_quest"].AsInt;
                    data.totalMoney = current_center["quest_complete_count"].AsInt;
                    data.totalQuset = center.QuestList.Count;
                    activeDic.Add(id, data);
                }
                else if ("center_recharge" == center.Type)
                {
                    ActiveCenterData data = new ActiveCenterData();
                    data.totalMoney = current_center["recharge_num"].AsFloat;
                    activeDic.Add(id, data);
                }
                else if ("center_consumer" == center.Type)
                {
                    ActiveCenterData data = new ActiveCenterData();
                    data.totalMoney = current_center["diamond_consumer_num"].AsInt;
                    activeDic.Add(id, data);
                }
            }
            // Sorting after all entries are added fixes card order, since the UI walks activeList
            // by index.
            activeList.Sort(new ActiveCenterCompare());
            if (isActive)
                ActiveCenterShowUI();
        }
        /// <summary>
        /// Appends the definition to activeList only when the lookup finds one, and returns null
        /// otherwise so the caller skips the entry.
        /// </summary>
        ActiveCenter AddActiveCenter(int id)
        {
            var active = ActiveCenter.GetActiveCenter(id);
            if (active != null)
                this.activeList.Add(active);
            return active;
        }
        /// <summary>
        /// 展示UI
        /// </summary>
        void ActiveCenterShowUI()
        {
            // Cards match activeList by position: existing children are reused first, then clones
            // of gamePrefab are parented here with zero local position and unit scale. With 3
            // children and 5 entries, children 0 to 2 are reused and two clones are added.
            // Children beyond the entry count keep their previous state.
            int activeCount = transform.childCount;
            int index = 0;
            int count = activeList.Count;
            for (int i = 0; i < count; i++)
            {
                UnityEngine.Transform game;
                var active = activeList[i];
                if (activeCount > index)
                {
                    game = this.transform.GetChild(index);
                }
                else {
                    game = Instantiate(gamePrefab);
                    game.SetParent(transform);
                    game.localPosition = UnityEngine.Vector3.zero;
                    game.localScale = UnityEngine.Vector3.one;
                }
                game.gameObject.SetActive(true);
                index++;
                var text_cxt = game.GetComponentInChildren<UnityEngine.UI.Text>();
                var image = game.GetComponent<UnityEngine.UI.Image>();
                image.sprite = Singleton<AssetsBundleManage>.Instance.LoadAbundleShopImage(active.Icon);
                // ys counts the visible buttons and stacks them upward 95 units apart in the order
                // text, poster, quest: the first sits at y = -192 + 95 = -97 for text or -195 + 95
                // = -100 for the others, the next 95 higher.
                int ys = 0;
                if (!string.IsNullOrEmpty(active.Text))//消息类型
                {
                    ys++;
                    game.GetChild(3).gameObject.SetActive(true);
                    game.GetChild(3).GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(404, -192 + ys * 95);
                    var btn = game.GetChild(3).GetComponent<UnityEngine.UI.Button>();
                    // Listeners are cleared because reused cards still hold handlers from earlier
                    // redraws.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        // The lambda captures this iteration's active and game; opening a
                        // notice-type entry hides child 4 and sends a set_push request for
                        // active_ann before showing the text.
                        if (active.Type == "center_ann")
                        {
                            game.GetChild(4).gameObject.SetActive(false);
                            new Game.Sockets.HttpPublishClient(UnityEngine.JsonUtility.ToJson(new SetPushMode("active_ann")), "set_push", null);
                        }
                        PosterTextShow(active.Text, active.Name);
                    });
                }
                else
                {
                    game.GetChild(3).gameObject.SetActive(false);
                }
                if (!string.IsNullOrEmpty(active.PosterIcon))//图片类型
                {
                    game.GetChild(2).gameObject.SetActive(true);
                    ys++;
                    var btn = game.GetChild(2).GetComponent<UnityEngine.UI.Button>();
                    btn.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(404, -195 + ys * 95);
                    btn.onClick.RemoveAllListeners();
                    // The poster button opens the poster popup with this entry's image and its
                    // GotoScene target.
                    btn.onClick.AddListener(() =>
                    {
                        PosterShow(active.GotoScene, active.PosterIcon);
                    });
                }
                else
                {
                    game.GetChild(2).gameObject.SetActive(false);
                }
                // The quest button starts hidden and is shown only for quest entries that have a
                // record.
                game.GetChild(1).gameObject.SetActive(false);
                if (active.Type == "center_recharge")
                {
                    ActiveCenterData data;
                    // Recharge and consumer entries show totalMoney in the card text; without a
                    // record the text keeps whatever it held before.
                    if (activeDic.TryGetValue(active.Id, out data))
                    {
                        text_cxt.text = string.Format(Singleton<Language>.Instance.Get("60016"), data.totalMoney);
                    }
                    game.GetChild(4).gameObject.SetActive(false);
                }
                else if (active.Type == "center_consumer")
                {
                    ActiveCenterData data;
                    if (activeDic.TryGetValue(active.Id, out data))
                    {
                        text_cxt.text = "消耗钻石：" + data.totalMoney;
                    }
                    game.GetChild(4).gameObject.SetActive(false);
                }
                else if (active.Type == "center_quest")
                {
                    ActiveCenterData data;
                    if (activeDic.TryGetValue(active.Id, out data))
                    {
                        game.GetChild(1).gameObject.SetActive(true);
                        ys++;
                         game.GetChild(1).GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(404, -195 + ys * 95);
                        text_cxt.text = string.Format(Singleton<Language>.Instance.Get("60017"), data.totalMoney, data.totalQuset);
                        var btn = game.GetChild(1).GetComponent<UnityEngine.UI.Button>();
                        // questId 0 hides both the quest button and child 4; only a nonzero id
                        // gets a click handler that opens the quest details.
                        btn.gameObject.SetActive(data.questId != 0);
                        var game_s = game.GetChild(4).gameObject;
                        game_s.SetActive(data.questId != 0);
                        if (data.questId != 0)
                        {
                            btn.onClick.AddListener(() =>
                            {
                                // data is a struct copy captured by the lambda, so the click uses
                                // the questId from this redraw.
                                QuestShow(data.questId, game.GetChild(1).gameObject, game_s);
                            });
                        }
                    }
                }
                else
                {
                    if (active.Type == "center_ann")
                    {
                        ActiveCenterData data;
                        if (activeDic.TryGetValue(active.Id, out data))
                        {
                            // For notices child 4 is shown only when totalQuset, copied from
                            // pushInfo.activeAnn, equals 1.
                            game.GetChild(4).gameObject.SetActive((data.totalQuset == 1));
                        }
                    }
                    else
                    {
                        game.GetChild(4).gameObject.SetActive(false);
                    }
                    // Types without a progress line get empty card text.
                    text_cxt.text = string.Empty;
                }
            }
            // Content height is 5 plus 370 per entry, e.g. 3 entries give 1115, so the rect spans
            // every card.
            this.transform.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(0f, 5 + 370 * activeList.Count);
        }
        /// <summary>
        /// Progress for one entry; which fields are set depends on the entry type handled in
        /// ReviceMsg, and notice is never set here.
        /// </summary>
        public struct ActiveCenterData
        {
            public float totalMoney;
            public int totalQuset;
            public string notice;
            public int questId;
        }
        void QuestShow(int questId, UnityEngine.GameObject game, UnityEngine.GameObject games)
        {
            // Looks the quest up by its id string; a null result makes OnClickShowQuest return
            // without opening anything.
            var questInf = Singleton<Game.ModleMate.TaskManager>.Instance.TaskInf(questId.ToString());
            OnClickShowQuest(questInf, game, games);
        }
        /// <summary>
        /// 接取任务
        /// </summary>
        public void OnclickAccpet(Game.ModleMate.TaskTable taskTabl, UnityEngine.GameObject game, UnityEngine.GameObject game_s)
        {
            // Adds the task to the player, opens the task dialog on the receive talk, and sends
            // the accept request; game and game_s are kept so OnFinish can hide them when the
            // dialog reports completion.
            if (taskTabl == null)
                return;
            UserPlayer.Instance.AddTaskList(taskTabl.Id.ToString());
            dialogTrees = TaskDialog.PartyTaskDialog.Instance;
            // With no dialog yet, it is created from the prefab under the grandparent and Instance
            // is read again after creation.
            if (dialogTrees == null)
            {
                string prefab = "Prefab/MainMenu/Dialogs_Task_Plane";
                var dialog = Game.Tool.HttpInitCreat.InitHttpInitCreat(prefab, transform.parent.parent, UnityEngine.Vector3.zero);
                dialogTrees = TaskDialog.PartyTaskDialog.Instance;
            }
            else
            {
                dialogTrees.gameObject.SetActive(true);
            }
            acceptGame = game;
            gameReds = game_s;
            // OnFinish removes itself when it runs, so the handler fires for the accept that
            // subscribed it.
            dialogTrees.PartyTaskDialogEvent += OnFinish;
            UnityEngine.Debug.Log("OnclickAccpet : " + taskTabl.ReceiveTalkId);
            dialogTrees.Windows_Action(taskTabl.ReceiveTalkId, null, false, false, false);
            // An existing TaskAccpetFrame is reused; otherwise one is added to this GameObject
            // before sending.
            var accpet = SingetonMono<Game.ModleMate.TaskAccpetFrame>.Instance;
            if (accpet == null)
            {
                accpet = this.gameObject.AddComponent<Game.ModleMate.TaskAccpetFrame>();
            }
            accpet.Send(taskTabl.Id.ToString());
        }
        void OnFinish()
        {
            // Unsubscribes and hides the quest button and child 4 of the accepted card; any
            // exception, such as a null or destroyed reference, is logged and ignored.
            try
            {
                dialogTrees.PartyTaskDialogEvent -= OnFinish;
                //获取任务的回调 

                acceptGame.SetActive(false);
                gameReds.SetActive(false);

            }
            catch
            {
                UnityEngine.Debug.Log("OnFinish error");
            }

        }
        void OnClickShowQuest(Game.ModleMate.TaskTable taskTabl, UnityEngine.GameObject game, UnityEngine.GameObject games)
        {
            // Fills child 8 of the grandparent as the quest detail panel; its Text components are
            // addressed by hierarchy order: 0 name, 1 description, 2 conditions, 4 prompt.
            if (taskTabl == null)
                return;
            var trans = transform.parent.parent.GetChild(8);
            trans.gameObject.SetActive(true);
            UnityEngine.UI.Text[] text_cxt = trans.GetComponentsInChildren<UnityEngine.UI.Text>();
            UnityEngine.Debug.Log("<color=#F3122A>活动任务:</color>" + taskTabl.Name);
            text_cxt[0].text = taskTabl.Name + "\n" + Singleton<Language>.Instance.Get("21037");
            text_cxt[1].text = Singleton<Language>.Instance.Get("21038") + "\n" + taskTabl.Describe;
            text_cxt[4].text = Singleton<Language>.Instance.Get("21039") + "\n" + taskTabl.Prompt;
            StringBuilder str = new StringBuilder();
            //条件显示
            for (int j = 0; j < 3; j++)
            {
                string cdit = taskTabl.conditionArray[j].conditionTex;
                if (string.IsNullOrEmpty(cdit))
                    continue;
                string num = taskTabl.conditionArray[j].conditionNum;
                str.Append(cdit + ": 0/" + num + "\n");
            }
            text_cxt[2].text = str.ToString();
            RewardTable(taskTabl, trans.GetComponent<Game.ModleMate.TaskDetails>());
            //btn点击事件注射
            var btnGet = trans.GetChild(6).GetComponent<UnityEngine.UI.Button>();
            var btnCancel = trans.GetChild(7).GetComponent<UnityEngine.UI.Button>();
            btnGet.onClick.RemoveAllListeners();
            btnGet.onClick.AddListener(() =>
            {
                trans.gameObject.SetActive(false);
                OnclickAccpet(taskTabl, game, games);
            });
            btnCancel.onClick.RemoveAllListeners();
            btnCancel.onClick.AddListener(() =>
            {
                trans.gameObject.SetActive(false);
            });
        }
        /// <summary>
        /// 任务奖励
        /// </summary>
        void RewardTable(Game.ModleMate.TaskTable taskTabl, Game.ModleMate.TaskDetails taskDeil)
        {
            int EXP = 0;
            // An Exp that fails to parse leaves EXP at 0, so the label shows 0.
            int.TryParse(taskTabl.Exp, out EXP);
            taskDeil.taskExp.text = Singleton<Language>.Instance.Get("21041") + EXP.ToString();
            int index = 0;
            Game.ModleMate.RewardTask[] RewardArry = taskTabl.RewardArray;
            // All three reward slots are hidden first, then each recognised reward fills the next
            // free slot through index, keeping slots packed: if the first type is unknown and the
            // next two are coin and diamond, they land in slots 0 and 1 and slot 2 stays hidden.
            for (int i = 0; i < 3; i++)
            {
                taskDeil.reward[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < 3; i++)
            {
                // Exactly three RewardArray entries are read; a Rewardtype not matched by any case
                // takes no slot.
                Game.ModleMate.RewardTask rewards = RewardArry[i];
                switch (rewards.Rewardtype)
                {
                    case "coin":
                        string cion = Singleton<Language>.Instance.Get("20009");
                        taskDeil.reward[index].RawardItem("4_jinbi_1", cion, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "diamond":
                        string dimain = Singleton<Language>.Instance.Get("20010");
                        taskDeil.reward[index].RawardItem("4_zuanshi_1", dimain, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "heart":
                        string heart = Singleton<Language>.Instance.Get("21001");
                        taskDeil.reward[index].RawardItem("1_huobi_6", heart, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "power":
                        string power = Singleton<Language>.Instance.Get("20012");
                        taskDeil.reward[index].RawardItem("4_tili_1", power, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "money_enchant":
                        string sentiment = Singleton<Language>.Instance.Get("20011");
                        taskDeil.reward[index].RawardItem("1_huobi_5", sentiment, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "money_battle":
                    case "money_duel":
                        string fighting = Singleton<Language>.Instance.Get("20251");
                        taskDeil.reward[index].RawardItem("1_huobi_4", fighting, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "money_competition":
                        string contest = Singleton<Language>.Instance.Get("21426");
                        taskDeil.reward[index].RawardItem("1_huobi_7", contest, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "cloth":
                        int clothId;
                        int.TryParse(rewards.rewardId, out clothId);
                        // A failed cloth lookup is swallowed and the reward takes no slot.
                        try
                        {
                            Game.ModleMate.ClothModle modle = Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(clothId);
                            taskDeil.reward[index].RawardItem("10_daoju_1", modle.CCDname, rewards.RewardNum, true);
                            taskDeil.reward[index].gameObject.SetActive(true);
                            index++;
                        }
                        catch { }
                        break;
                    case "material":
                        int clothMateral = 0;
                        int.TryParse(rewards.rewardId, out clothMateral);
                        Game.ModleMate.Materia materl = Singleton<Game.ModleMate.MateriaStream>.Instance.GetMateria(clothMateral);
                        taskDeil.reward[index].RawardItem("10_daoju_1", materl.MateriaName, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "set":
                        int clothSet = 0;
                        int.TryParse(rewards.rewardId, out clothSet);
                        Suit SuitModle;
                        if (Singleton<SuitModleMgr>.Instance.DicSuit.TryGetValue(clothSet, out SuitModle))
                        {
                            taskDeil.reward[index].RawardItem("10_daoju_1", SuitModle.name, rewards.RewardNum);
                            taskDeil.reward[index].gameObject.SetActive(true);
                            index++;
                        }
                        break;
                    case "blueprint":
                        int cloth_design = 0;
                        int.TryParse(rewards.rewardId, out cloth_design);
                        // Ids above 6000000 are first mapped through ClothDesignMgr to a cloth id,
                        // then named by the cloth lookup with a suffix appended.
                        if (cloth_design > 6000000)
                            cloth_design = Singleton<ClothDesignMgr>.Instance.BuleIDDesignGet(cloth_design);
                        Game.ModleMate.ClothModle clothModle = Singleton<Game.ModleMate.ClothModleMgr>.Instance.ClothIdToClothModleGet(cloth_design);
                        taskDeil.reward[index].RawardItem("10_daoju_1", clothModle.CCDname + Singleton<Language>.Instance.Get("21000")/*图纸*/, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "info":
                    case "intelligence":
                        Game.ModleMate.PartyMainGen modleGen = SendMessageGen.CheckGen(rewards.rewardId);
                        taskDeil.reward[index].RawardItem("10_daoju_1", modleGen.GenName, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "ticket":
                        int ticket_id = 0;
                        int.TryParse(rewards.rewardId, out ticket_id);
                        Game.ModleMate.Ticket ticket = Game.ModleMate.Tickets.GetTicketToID(ticket_id);
                        // Sets and tickets take a slot only when their lookup succeeds.
                        if (ticket != null)
                        {
                            taskDeil.reward[index].RawardItem("10_daoju_1", ticket.Name, rewards.RewardNum);
                            taskDeil.reward[index].gameObject.SetActive(true);
                            index++;
                        }
                        break;
                    case "npc_favor":
                        string fvarncpn = Singleton<Language>.Instance.Get("21042");
                        NpcModle npcModle = Singleton<NpcModleMgr>.Instance.GetNpcModle(rewards.rewardId);
                        // When the NPC is not found, the favor reward keeps the generic localized
                        // label instead of the NPC's family name.
                        if (npcModle != null)
                        {
                            fvarncpn = npcModle.npc_familyname + Singleton<Language>.Instance.Get("21043")/*好感度*/;
                        }
                        taskDeil.reward[index].RawardItem("2_kuang_14", fvarncpn, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "npc_favor_lv":
                        string npcfavorlv = Singleton<Language>.Instance.Get("21042");
                        NpcModle npcmoded = Singleton<NpcModleMgr>.Instance.GetNpcModle(rewards.rewardId);
                        if (npcmoded != null)
                        {
                            npcfavorlv = npcmoded.npc_familyname + Singleton<Language>.Instance.Get("21044")/*好感度等级*/;
                        }
                        taskDeil.reward[index].RawardItem("2_kuang_14", npcfavorlv, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "lottery_points_heart":
                        string heart_lottery = Singleton<Language>.Instance.Get("21423");
                        taskDeil.reward[index].RawardItem("1_huobi_10", heart_lottery, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "lottery_points_diamond":
                        string diamond_lottery = Singleton<Language>.Instance.Get("21424");
                        taskDeil.reward[index].RawardItem("1_huobi_9", diamond_lottery, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                    case "lottery_points_activity":
                        string activity_lottery = Singleton<Language>.Instance.Get("21425");
                        taskDeil.reward[index].RawardItem("1_huobi_8", activity_lottery, rewards.RewardNum);
                        taskDeil.reward[index].gameObject.SetActive(true);
                        index++;
                        break;
                }
            }
        }
        UnityEngine.GameObject ActivePoster;
        void PosterShow(string gotoScene, string iconName)
        {
            // The poster popup is created once under the main parent plane, with a close button
            // that only hides it; later calls just reactivate it.
            if (ActivePoster == null)
            {
                ActivePoster = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/ActiveClothImage", BackMainManage.Instance.parentPlane);
                var close_btn = ActivePoster.transform.GetChild(1).GetComponent<UnityEngine.UI.Button>();
                close_btn.onClick.AddListener(() =>
                {
                    ActivePoster.SetActive(false);
                });
            }
            else
                ActivePoster.SetActive(true);
            var spritePoster = Singleton<AssetsBundleManage>.Instance.LoadAbundleShopImage(iconName);
            ActivePoster.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = spritePoster;
            var poster_btn = ActivePoster.transform.GetChild(0).GetComponent<UnityEngine.UI.Button>();
            // The poster's click handler is replaced on every call so it targets the current
            // gotoScene.
            poster_btn.onClick.RemoveAllListeners();
            poster_btn.onClick.AddListener(() =>
            {
                // A null gotoScene makes the poster click do nothing, and so does any value not
                // matched below.
                if (gotoScene != null)
                {
                    switch (gotoScene)
                    {
                        case "competition":
                            if (PartyMainDown.Instance != null)
                                PartyMainDown.Instance.Load_Match_Scence();
                            break;
                        case "active":
                            // When entry 7 of mMainShow is 0, a localized prompt is shown instead
                            // of loading the scene.
                            if (MianMenu.mMainShow[7] == 0)
                            {
                                Game.Sockets.HttpLoop.Instance.ErrorSmgPrompt(0, null, Singleton<Language>.Instance.Get("21290"));
                            }
                            else if (PartyMainDown.Instance != null)
                                PartyMainDown.Instance.Load_Active_Scence();
                            break;
                        case "mall":
                            if (PartyMainDown.Instance != null)
                            {
                                // The mall targets destroy this view's grandparent and the poster
                                // before calling LoadShopView with 0, 3 or 1 respectively.
                                Destroy(transform.parent.parent.gameObject);
                                Destroy(ActivePoster);
                                PartyMainDown.Instance.LoadShopView(0);
                            }
                            break;
                        case "mall_bag":
                            if (PartyMainDown.Instance != null)
                            {
                                Destroy(transform.parent.parent.gameObject);
                                Destroy(ActivePoster);
                                PartyMainDown.Instance.LoadShopView(3);
                            }
                            break;
                        case "mall_diamond":
                            if (PartyMainDown.Instance != null)
                            {
                                Destroy(transform.parent.parent.gameObject);
                                Destroy(ActivePoster);
                                PartyMainDown.Instance.LoadShopView(1);
                            }
                            break;
                    }
                    return;
                }
            });
        }
        UnityEngine.GameObject prefabCheck;
        void PosterTextShow(string text, string name)
        {
            // The notice popup is created once under the grandparent and hidden by its close
            // button; each call then sets child 2's text to the title and lays out the body in
            // child 3.
            if (prefabCheck == null)
            {
                prefabCheck = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/System/ActiveCenterCheck", this.transform.parent.parent);
                var close_btn = prefabCheck.transform.GetChild(4).GetComponent<UnityEngine.UI.Button>();
                close_btn.onClick.AddListener(() =>
                {
                    prefabCheck.SetActive(false);
                });
            }
            else
                prefabCheck.SetActive(true);
            var title = prefabCheck.transform.GetChild(2).GetComponentInChildren<UnityEngine.UI.Text>();
            title.text = name;
            var content = prefabCheck.transform.GetChild(3).GetComponentInChildren<UnityEngine.UI.Text>();
            NoticeView(text, content);
        }
        /// <summary>
        /// 计算字符串像素宽度
        /// </summary>
        float GetWidthContent(string content, UnityEngine.UI.Text contentNotice)
        {
            // Measures at a fixed size of 35: the glyphs are requested into the font texture first
            // so GetCharacterInfo returns data, then each character's advance is summed.
            int fontsize = 35;
            var notice = contentNotice.font;
            notice.RequestCharactersInTexture(content, fontsize, UnityEngine.FontStyle.Normal);
            UnityEngine.CharacterInfo info;
            float width = 0;
            for (int i = 0, length = content.Length; i < length; i++)
            {
                notice.GetCharacterInfo(content[i], out info, fontsize);
                width += info.advance;
            }
            return width;
        }
        ///生成文本相同宽度
        void NoticeView(string smgs, UnityEngine.UI.Text text)
        {
            // Splits the notice on newlines, wraps bracketed headings in a size-40 tag, and sums
            // an estimated height to size the layout cell.
            string[] smg_s = smgs.Split('\n');
            StringBuilder str = new StringBuilder();
            int h = 0; //计算高度
            for (int i = 0; i < smg_s.Length; i++)
            {
                string str_temp = smg_s[i];
                // Splitting CRLF text on '\n' leaves a blank line as a lone "\r", which becomes an
                // empty line adding 45.
                if (smg_s[i] == "\r")
                {
                    str.Append("\n");
                    h += 45;//增加一行高度
                    continue;
                }
                str_temp = str_temp.Replace("【", "<size=40>【");
                str_temp = str_temp.Replace("】", "】</size>");
                if (str_temp.Contains("【"))
                {
                    // Heading lines add 45, plus another 45 of spacing unless they are the first
                    // line.
                    h += 45;//创建纯文本类型结果会大于字符串自然增长的距离
                    if (i != 0)//如果是第一行就不加
                        h += 45;
                }
                else
                {
                    // Plain lines add 40 plus 40 per full 720 units of measured width, with a
                    // fractional width rounded up first: 1500.3 becomes 1501, 1501 / 720 = 2,
                    // adding 80 for 120 in total.
                    h += 40;
                    float width = GetWidthContent(str_temp, text);
                    if (width > (int)width)
                        h += (((int)width + 1) / 720) * 40;
                    else
                        h += ((int)width / 720) * 40;//实际增长的距离
                }
                str.Append(str_temp + "\n");
            }
            text.text = str.ToString();
            // The sum is scaled by 1.185 and raised by 2, e.g. 200 becomes 237 + 2 = 239, and then
            // sets both the grid cell and the parent rect at width 720.
            h = (int)(h * 1.185f) + 2;
            text.transform.parent.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = new UnityEngine.Vector2(720, h);
            text.transform.parent.GetComponent<UnityEngine.RectTransform>().sizeDelta = new UnityEngine.Vector2(720, h);
        }
    }
}
