using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.Logic.Formula;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using Game.UIView.Dances;
using Game.UIView.Decut;
using TaskDialog;

namespace Game.Manage
{
    /// <summary>
    /// 派对场景管理: sits on the party canvas and drives the party: the debut, the player's menu
    /// (stroll, listen, tasks, targets), the NPC met and its menu, the talks played in the party's
    /// dialog panel, the countdown and the flowers, buying time, loot shown, the end. The party's
    /// views and net parts report back to it.
    /// The dance and the duel start here: DanceStart (the dance view, then its dance game; the
    /// game's results end it with DanceEnd) and RivalStart (fight_with_npc; its result shows and
    /// goes on with the talk).
    /// </summary>
    public class DanceManage : MonoBehaviour
    {
        //闲聊话题菜单
        private const int ChatMenu = 1;

        private DanceLogic talk;
        //特殊对话结束后要做的
        private Action dialogNext;
        //已结算
        private bool isEnd;
        //时间或人气用完, 等待购买或结束
        private bool isTimeOut;
        //出场获得的鲜花; 派对已有过人气
        private int debutFlower;
        private bool isBegin;
        //当前Npc对服装的喜欢(1-3)
        private int npcLike;
        //对话面板里播放的对话树, 其Npc, 下一句, 结束后要做的
        private DialogTreeModle talkTree;
        private DanceNPC talkNpc;
        private string talkNext;
        private Action talkEnd;
        //对决胜负后的下一句
        private string rivalWin;
        private string rivalFail;
        //对决结果
        private GameObject rivalView;
        //跳舞界面; 其中的跳舞小游戏已开始
        private GameObject danceView;
        private bool isDanceGame;

        void Awake()
        {
            talk = Singleton<DanceLogic>.Instance;
            Part<NetChangeShare>().danceManage = this;
            Part<NetSpecialDialog>().danceManage = this;
            Part<NetLoots>().danceManage = this;
            Part<NetNpcCorrect>().NpcCorrectEvent += NpcCorrect;
            Part<HttpNpcWalkMeet>().MeetEvent += WalkMeet;
            Part<HttpTalkWithNpc>().NpcTalkWithEvent += TalkWith;
            Part<NetNpcLevel>().LevelEvent += NpcLevel;
            View<PartyManger>().danceManage = this;
            View<NpcMainUI>().EventNpcOption += NpcOption;
            View<DanceSpecialGirl>().EventNpcOption += NpcOption;
            View<DanceDiclog>().EventDiclog += Diclog;
            TalkWord word = View<TalkWord>();
            word.danceManage = this;
            word.WordNext.GetComponent<Button>().onClick.AddListener(TalkGoOn);
            View<TalkOption>().mExit.onClick.AddListener(NpcMenuView);
            TalkOption.EventChatOrGrilNameOption += ChatOption;
            talk.TimeEvent += CountersChanged;
            talk.InfluenceEvent += CountersChanged;
            EventDispatch ev = Singleton<EventDispatch>.Instance;
            ev.AddEvent<int>("DancesMuen", PlayerOption);
            ev.AddEvent<int>("EndDanceCost", EndDanceCost);
            ev.AddEvent<int, string[], string[], bool>("SpecialGirl", SpecialGirl);
            ev.AddEvent<int>(HandlerID.Hand_DebutJump, DebutJump);
            ev.AddEvent<DecutFlowerView>(HandlerID.Ha_DecutFlower, DecutFlower);
        }

        /// <summary>
        /// The dialog panel (awake now) closes until a talk plays.
        /// </summary>
        void Start()
        {
            View<DanceDiclog>().gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            if (NetNpcCorrect.Instance != null)
            {
                NetNpcCorrect.Instance.NpcCorrectEvent -= NpcCorrect;
            }
            TalkOption.EventChatOrGrilNameOption -= ChatOption;
            talk.TimeEvent -= CountersChanged;
            talk.InfluenceEvent -= CountersChanged;
            EventDispatch ev = Singleton<EventDispatch>.Instance;
            ev.RemoveEvent<int>("DancesMuen", PlayerOption);
            ev.RemoveEvent<int>("EndDanceCost", EndDanceCost);
            ev.RemoveEvent<int, string[], string[], bool>("SpecialGirl", SpecialGirl);
            ev.RemoveEvent<int>(HandlerID.Hand_DebutJump, DebutJump);
            ev.RemoveEvent<DecutFlowerView>(HandlerID.Ha_DecutFlower, DecutFlower);
        }

        /// <summary>
        /// 派对的网络部件: found under the canvas, added here when the scene has none
        /// </summary>
        private T Part<T>() where T : Component
        {
            T[] parts = GetComponentsInChildren<T>(true);
            return parts.Length > 0 ? parts[0] : gameObject.AddComponent<T>();
        }

        /// <summary>
        /// 派对的界面 (also the hidden ones) under the canvas
        /// </summary>
        private T View<T>() where T : Component
        {
            return GetComponentsInChildren<T>(true)[0];
        }

        #region 菜单
        /// <summary>
        /// 好感上升后: that NPC becomes the current one and its menu opens with the options it has now.
        /// </summary>
        public void SetNpcMainOption(DanceNPC npc)
        {
            talk.mCurrDanceNpc = npc;
            NpcMenuView();
        }

        /// <summary>
        /// 当前Npc的菜单; with no current NPC, the player's menu.
        /// </summary>
        public void NpcMenuView()
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            if (rivalView != null)
            {
                Destroy(rivalView);
            }
            if (npc == null)
            {
                PlayerMenuView();
                return;
            }
            if (isEnd || isTimeOut || talkTree != null)
            {
                return;
            }
            View<PlayerMainUI>().gameObject.SetActive(false);
            IMuenNpcOption menu = NpcMenu();
            // Shown first: the menus take their buttons when enabled.
            menu.MuenNpcOptionAction(true);
            menu.MuenNpcOptionShow(npc, talk.CurrDance.TaskName);
            // 站在菜单旁的Npc, 爱心是它对服装的喜欢
            NpcStandDialog stand = View<NpcStandDialog>();
            stand.SetStandFacial(npc.PartyNpc.npc_pic, npc.PartyNpc.npc_true_name, "0");
            stand.SetLovesEft(0, npcLike);
        }

        /// <summary>
        /// Npc菜单: a maid party has its own
        /// </summary>
        private IMuenNpcOption NpcMenu()
        {
            if (DanceLogic.IsGrilToDanceType())
            {
                return View<DanceSpecialGirl>();
            }
            return View<NpcMainUI>();
        }

        private void PlayerMenuView()
        {
            if (isEnd || isTimeOut)
            {
                return;
            }
            talk.mCurrDanceNpc = null;
            NpcMenu().MuenNpcOptionAction(false);
            View<NpcStandDialog>().gameObject.SetActive(false);
            View<PlayerMainUI>().gameObject.SetActive(true);
        }

        private void MenuHide()
        {
            View<PlayerMainUI>().gameObject.SetActive(false);
            NpcMenu().MuenNpcOptionAction(false);
            View<NpcStandDialog>().gameObject.SetActive(false);
        }

        /// <summary>
        /// 爱好询问之后: a favour the current NPC asked for is used up, and the server says how
        /// the player's outfit answered it (choice_dialog_type_correct).
        /// </summary>
        public void isHobbyAskCorrect()
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            if (npc == null || npc.m_Favor <= 0)
            {
                return;
            }
            npc.m_Favor--;
            Part<NetNpcCorrect>().Send(npc);
        }

        /// <summary>
        /// 好感等级上升: the NPC joins the love list and its happy dialog is asked for.
        /// </summary>
        private void NpcCorrect(int level, DanceNPC npc)
        {
            if (npc == null || level <= npc.Anity)
            {
                return;
            }
            talk.AddCurrLoveNpc(new DanceLoves(npc, npc.NPCId, level));
            Part<NetSpecialDialog>().SendSpecialDialog(npc, "npc_happy");
        }

        /// <summary>
        /// 一个掉落物看完: the party goes on from the current menu.
        /// </summary>
        public void ResetNextNum()
        {
            if (isEnd || dialogNext != null || talkTree != null)
            {
                return;
            }
            NpcMenuView();
        }
        #endregion

        #region 出场
        /// <summary>
        /// 出场: the outfit's five strongest natures, a flower for each star in them (at most five
        /// a nature); the flowers are the party's first popularity. A party resumed has had its
        /// debut.
        /// </summary>
        private void DecutFlower(DecutFlowerView view)
        {
            if (talk.IsFirstEnter)
            {
                DebutEnd(false);
                return;
            }
            int[] stars = new int[10];
            foreach (ClothModle cloth in PartModleData.instance.DicCurrClothes.Values)
            {
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i] += cloth.GetNatureStar((NatureEnum)i);
                }
            }
            List<int> natures = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            natures.Sort((a, b) => stars[b] != stars[a] ? stars[b] - stars[a] : a - b);
            string[] names = new string[5];
            debutFlower = 0;
            view.InitReset(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = ((NatureEnum)natures[i]).NpcAttribute1Tool();
                view.NatureShow(i);
                for (int k = 1; k <= Math.Min(5, stars[natures[i]]); k++)
                {
                    view.FlowerEftShow(k);
                    debutFlower++;
                }
            }
            view.UpdateNatureFont(names);
            DecutScoreView score = View<DecutScoreView>();
            score.UpdateBarValue(debutFlower / 12.5f);
            score.UpdateTotalValue(debutFlower, true);
            score.UpdataJump(false);
            score.UpdataLoadJump();
        }

        /// <summary>
        /// 1 the debut's count skipped, 2 the debut over: the party begins; 3 the dance played, 4 the
        /// dance skipped: the dance game follows; 4 its results closed: the dance ends.
        /// </summary>
        private void DebutJump(int type)
        {
            if (type == 2)
            {
                DebutEnd(true);
            }
            else if ((type == 3 || type == 4) && danceView != null && !isDanceGame)
            {
                DanceGame();
            }
            else if (type == 3 || type == 4)
            {
                DanceEnd();
            }
        }

        /// <summary>
        /// The debut leaves; the party's time shows; a new party gets the debut's flowers and its
        /// opening dialog, a resumed one goes on from the player's menu.
        /// </summary>
        private void DebutEnd(bool isNew)
        {
            View<DecutFlowerView>().transform.parent.gameObject.SetActive(false);
            NetChangeShare share = Part<NetChangeShare>();
            share.TimerSend(0);
            if (isNew)
            {
                share.InfluenceSend(debutFlower);
                Part<NetSpecialDialog>().SendSpecialDialog(null, "party_begin");
            }
            else
            {
                PlayerMenuView();
            }
        }
        #endregion

        #region 玩家菜单
        /// <summary>
        /// 玩家菜单: 0 stroll, 1 listen around, 2 the tasks, 3 the targets (DanceTarget opens them).
        /// Strolling and listening take a unit of the party's time.
        /// </summary>
        private void PlayerOption(int option)
        {
            switch (option)
            {
                case 0:
                    Part<NetChangeShare>().TimerSend(-1, 1);
                    View<TalkPasserby>().EnabledPass();
                    Part<HttpNpcWalkMeet>().MsgSendCheak(talk.mCurrDanceId);
                    break;
                case 1:
                    Part<NetChangeShare>().TimerSend(-1, 1);
                    Part<NetSpecialDialog>().SendSpecialDialog(null, "party_ear");
                    break;
                case 2:
                    View<PartyManger>().CheckTask();
                    break;
            }
        }

        /// <summary>
        /// 闲逛遇到的Npc: it becomes the current one; how it likes the outfit and its own dialog are
        /// asked for, the dialog's answer opens its menu. Meeting no one brings the player's menu
        /// back.
        /// </summary>
        private void WalkMeet(Dictionary<string, string> data)
        {
            string npcId;
            DanceNPC npc = data.TryGetValue("npc_id", out npcId) ? talk.GetItemCurrAllLoveNpc(npcId) : null;
            if (npc == null)
            {
                PlayerMenuView();
                return;
            }
            talk.mCurrDanceNpc = npc;
            npcLike = 0;
            Part<NetNpcLevel>().Send(npcId);
            // an NPC that has had its dialog is not asked again: its menu opens at once
            if (npc.isTalkDialog)
            {
                SetNpcMainOption(npc);
                return;
            }
            Part<NetSpecialDialog>().SendSpecialDialog(npc, "npc_talk");
        }

        /// <summary>
        /// npc_like_dress: the hearts of the NPC standing by its menu.
        /// </summary>
        private void NpcLevel()
        {
            npcLike = Part<NetNpcLevel>().Level;
            View<NpcStandDialog>().SetLovesEft(0, npcLike);
        }
        #endregion

        #region Npc菜单
        /// <summary>
        /// Npc菜单 (0, the shop, opens itself): 1 its special dialog, 2 dance, 3 the favour it asks,
        /// 4 the duel, 5 the secret it tells, 6 chat, 7 leave it.
        /// </summary>
        private void NpcOption(int option)
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            LovePools pools = LovePools.initPools();
            switch (option)
            {
                case 1:
                    DialogTreeModle tree = null;
                    if (npc.specialTrees.Count > 0)
                    {
                        tree = npc.specialTrees[0];
                        npc.specialTrees.RemoveAt(0);
                    }
                    else if (npc.questDialog != null)
                    {
                        tree = npc.questDialog.Trees;
                        npc.questDialog = null;
                    }
                    else
                    {
                        tree = npc.mNpcDailog;
                        npc.mNpcDailog = null;
                    }
                    DanceDialogSpecial(tree, NpcMenuView);
                    break;
                case 2:
                    Talk(npc.NpcDanceDialog.GetTreesObject(true), npc, () => DanceStart(npc));
                    break;
                case 3:
                    Talk(pools.OtherPools((int)TalkPoolEnum.TPEFavor), npc, () => View<DanceJumpDialog>().OnShow(true));
                    break;
                case 4:
                    DialogTreeModle rival;
                    npc.NpcRival.GetTreesObject(out rival);
                    Talk(rival, npc, NpcMenuView);
                    break;
                case 5:
                    Talk(npc.GenDialogTrees(), npc, NpcMenuView);
                    break;
                case 6:
                    Part<HttpTalkWithNpc>().Send(npc.NPCId, talk.mCurrDanceId);
                    break;
                case 7:
                    PlayerMenuView();
                    break;
            }
        }

        /// <summary>
        /// 女仆舞会的菜单: 6 leaves the NPC, 5000047 chats with her.
        /// </summary>
        private void SpecialGirl(int option, string[] names, string[] ids, bool isExit)
        {
            if (option == 6)
            {
                PlayerMenuView();
            }
            else if (option == 5000047 && talk.mCurrDanceNpc != null)
            {
                Part<HttpTalkWithNpc>().Send(talk.mCurrDanceNpc.NPCId, talk.mCurrDanceId);
            }
        }

        /// <summary>
        /// 闲聊 (talk_with_npc): a greeting, then three topics to choose from, one of them the
        /// NPC's hobby.
        /// </summary>
        private void TalkWith(Dictionary<string, string> data)
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            LovePools pools = LovePools.initPools();
            Talk(pools.GreetingsTree(), npc, () => View<TalkOption>().SetOption(ChatMenu, pools.TenSelectThree(npc)));
        }

        /// <summary>
        /// 话题: the NPC's hobby is the right answer: its hobby talk, then choice_dialog_type_correct
        /// says how its feeling rose; another topic bores it. A topic takes a unit of time.
        /// </summary>
        private void ChatOption(int menu, string topic)
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            if (menu != ChatMenu || npc == null)
            {
                return;
            }
            Part<NetChangeShare>().TimerSend(-1, 1);
            LovePools pools = LovePools.initPools();
            if (topic == npc.PartyNpc.npc_hobby1 || topic == npc.PartyNpc.npc_hobby2)
            {
                Talk(pools.HobbyChatTree(topic, npc), npc, () =>
                {
                    Part<NetNpcCorrect>().Send(npc);
                    NpcMenuView();
                });
            }
            else
            {
                Talk(pools.HobbyNoTree(), npc, NpcMenuView);
            }
        }
        #endregion

        #region 对话
        /// <summary>
        /// Plays a tree in the party's dialog panel (the panel closes itself at the end), then runs
        /// end; with no tree, end runs at once.
        /// </summary>
        private void Talk(DialogTreeModle tree, DanceNPC npc, Action end)
        {
            if (tree == null)
            {
                end();
                return;
            }
            MenuHide();
            talkTree = tree;
            talkNpc = npc;
            talkEnd = end;
            // opened first: the words start typing only on a shown panel
            View<DanceDiclog>().gameObject.SetActive(true);
            TalkWord(tree.First_id);
        }

        /// <summary>
        /// Shows a word of the tree (none: the talk ends); a word's drop group is looted.
        /// </summary>
        private void TalkWord(string wordId)
        {
            Trees word = null;
            if (wordId != null)
            {
                talkTree.trees_Dic.TryGetValue(wordId, out word);
            }
            talkNext = null;
            if (word != null && !string.IsNullOrEmpty(word.Drop_Group) && word.Drop_Group != "0")
            {
                Part<NetLoots>().Send(word.Drop_Group);
            }
            View<DanceDiclog>().Set_Dialog(word, talkNpc, talkNpc == null ? 0 : talkNpc.Anity);
        }

        /// <summary>
        /// The arrow under the words: the next word.
        /// </summary>
        private void TalkGoOn()
        {
            if (talkTree != null)
            {
                TalkWord(talkNext);
            }
        }

        /// <summary>
        /// What the panel reports of a word: the word after it, a choice made, what it does, a duel,
        /// the end.
        /// </summary>
        private void Diclog(EdanceJump type, string[] content, bool isFinish)
        {
            switch (type)
            {
                case EdanceJump.Jdirect:
                    talkNext = content[0];
                    break;
                case EdanceJump.Jselect:
                    TalkWord(content.Length == 1 ? content[0] : null);
                    break;
                case EdanceJump.JFeature:
                    TalkFeature(content[0], content[1]);
                    break;
                case EdanceJump.Jrival:
                    RivalStart(talkNpc, content[0], content[1]);
                    break;
                case EdanceJump.JFinish:
                    Action end = talkEnd;
                    talkTree = null;
                    talkEnd = null;
                    View<DanceDiclog>().gameObject.SetActive(false);
                    if (end != null)
                    {
                        end();
                    }
                    break;
            }
        }

        /// <summary>
        /// 对话功能: flowers, party time passing, coins, duel money (the counters of NetChangeShare),
        /// the first meeting with an NPC.
        /// </summary>
        private void TalkFeature(string feature, string value)
        {
            NetChangeShare share = Part<NetChangeShare>();
            int num;
            int.TryParse(value, out num);
            if (feature == StringField.Features_flower)
            {
                share.InfluenceSend(num);
            }
            else if (feature == StringField.Features_time)
            {
                share.TimerSend(-num, 1);
            }
            else if (feature == StringField.Features_money)
            {
                share.CoinSend(value);
            }
            else if (feature == StringField.Features_diamond)
            {
                share.DiamondSend(value);
            }
            else if (feature == StringField.Features_setfirstmeet)
            {
                Part<NetSetFirstMeet>().SendFirstMeet(value);
            }
        }
        #endregion

        #region 跳舞 对决
        /// <summary>
        /// 跳舞: the dance with the NPC (the dance view plays; Hand_DebutJump 3 or 4 goes on to its game).
        /// </summary>
        private void DanceStart(DanceNPC npc)
        {
            talk.mCurrDanceNpc = npc;
            Singleton<DebutDanceLogic>.Instance.NameType = "Dance";
            MenuHide();
            danceView = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/Dance_Animation", transform, Vector3.zero, 0);
        }

        /// <summary>
        /// 跳舞小游戏 (DanceController, in the dance view) after the dance shown: a dance of the NPC's
        /// favour level; its results (ClearingController) close with Hand_DebutJump 4.
        /// </summary>
        private void DanceGame()
        {
            isDanceGame = true;
            DanceController game = danceView.GetComponentsInChildren<DanceController>(true)[0];
            game.gameObject.SetActive(true);
            game.DanceStart(Singleton<NpcModleMgr>.Instance.GetNpcModle(Singleton<DebutDanceLogic>.Instance.NpcStand).Npc_Favor);
        }

        /// <summary>
        /// The dance over: the NPC's words after it, then its menu.
        /// </summary>
        private void DanceEnd()
        {
            DanceNPC npc = talk.mCurrDanceNpc;
            Singleton<DebutDanceLogic>.Instance.NameType = null;
            isDanceGame = false;
            if (danceView != null)
            {
                Destroy(danceView);
            }
            if (npc != null)
            {
                Talk(npc.NpcDanceDialog.GetTreesObject(false), npc, NpcMenuView);
            }
        }

        /// <summary>
        /// 对决 (fight_with_npc): the talk goes on at the word of the win or of the loss.
        /// </summary>
        private void RivalStart(DanceNPC npc, string win, string fail)
        {
            rivalWin = win;
            rivalFail = fail;
            // the event is cleared after each answer
            Part<NetRivalNature>().RivalNatureEvent += RivalNature;
            Part<NetRivalNature>().Send(npc.NPCId);
        }

        /// <summary>
        /// The duel's result (RivalResultView: the player's score in the natures danced, her flowers
        /// of the duel, won or lost) shows until the NPC's menu comes back; the party's flowers move
        /// as it shows them (one more on a win, one less on a loss).
        /// </summary>
        private void RivalNature(Dictionary<int, int[]> natures, bool isWin)
        {
            talk.IsRavilWinFail = isWin;
            talk.RivalFlower = 0;
            int score = 0;
            foreach (int[] nature in natures.Values)
            {
                score += nature[0];
                talk.RivalFlower += nature[1];
            }
            rivalView = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/Object_Rival_end_plane", transform, Vector3.zero, 0);
            rivalView.GetComponent<RivalResultView>().SetRRVview(score, talk.RivalFlower, isWin);
            Part<NetChangeShare>().InfluenceSend(isWin ? talk.RivalFlower + 1 : talk.RivalFlower - 1);
            if (talkTree != null)
            {
                TalkWord(isWin ? rivalWin : rivalFail);
            }
        }
        #endregion

        #region 特殊对话
        /// <summary>
        /// 偷听: jsonType 1 plays the tree, then the player's menu comes back.
        /// </summary>
        public void DanceDialogSpecialEar(int jsonType, DialogTreeModle tree)
        {
            DanceDialogSpecial(jsonType == 1 ? tree : null, PlayerMenuView);
        }

        /// <summary>
        /// 派对开始: jsonType 1 plays the opening tree, then the player's menu opens.
        /// </summary>
        public void DanceDialogSpecialStart(int jsonType, DialogTreeModle tree)
        {
            DanceDialogSpecial(jsonType == 1 ? tree : null, PlayerMenuView);
        }

        /// <summary>
        /// 派对结束 (endType: 1 time out, 2 no influence, 3 left): jsonType 1 plays the closing
        /// tree, then the results.
        /// </summary>
        public void DanceDialogSpecialEnd(int jsonType, DialogTreeModle tree, int endType)
        {
            Debug.Log("派对结束：" + endType);
            DanceDialogSpecial(jsonType == 1 ? tree : null, () => View<PartyManger>().EventAccounts(this));
        }

        /// <summary>
        /// Npc对话: the tree found is kept on the NPC (mNpcDailog), whose menu offers it.
        /// </summary>
        public void DanceDialogSpecialTalk(int jsonType, DialogTreeModle tree, DanceNPC npc)
        {
            SetNpcMainOption(npc);
        }

        /// <summary>
        /// Plays the tree in the dialog panel, then runs next; with no tree, next runs at once.
        /// </summary>
        private void DanceDialogSpecial(DialogTreeModle tree, Action next)
        {
            if (tree == null)
            {
                next();
                return;
            }
            MenuHide();
            dialogNext = next;
            PartyTaskDialog dialog = PartyTaskDialog.Instance;
            if (dialog == null)
            {
                dialog = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/Dialogs_Task_Plane", transform, Vector3.zero).GetComponent<PartyTaskDialog>();
            }
            else
            {
                dialog.gameObject.SetActive(true);
            }
            dialog.PartyTaskDialogEvent += DialogSpecialFinish;
            dialog.Windows_Action(tree.Trees_id);
        }

        /// <summary>
        /// The panel may report its end more than once; only the first counts.
        /// </summary>
        private void DialogSpecialFinish()
        {
            PartyTaskDialog dialog = PartyTaskDialog.Instance;
            dialog.PartyTaskDialogEvent -= DialogSpecialFinish;
            dialog.gameObject.SetActive(false);
            Action next = dialogNext;
            dialogNext = null;
            next();
        }
        #endregion

        #region 时间 人气
        /// <summary>
        /// 时间用完 (type 1): the menus close and the time-out prompt shows.
        /// </summary>
        public void DanceTimeWorkOut(int type)
        {
            if (isEnd)
            {
                return;
            }
            isTimeOut = true;
            MenuHide();
            View<PartyManger>().Dance_Prompt(type);
        }

        /// <summary>
        /// The time-out (1) or no-flower (2) prompt closed: the rest bought (TalkBuyTimer) or the
        /// party ends; 3 the party ends at once.
        /// </summary>
        private void EndDanceCost(int type)
        {
            if (type == 3)
            {
                PartyEnd(type);
                return;
            }
            isTimeOut = true;
            MenuHide();
            GameObject prompt = HttpInitCreat.InitHttpInitCreat("Prefab/Talk/TalkBuyTimer", transform, Vector3.zero, 0);
            TalkBuyTimer buy = prompt.GetComponentInChildren<TalkBuyTimer>();
            buy.danceManage = this;
            buy.su_Fail.onClick.AddListener(() =>
            {
                Destroy(prompt);
                PartyEnd(type);
            });
        }

        /// <summary>
        /// Time and flowers: none left ends the party's play until bought back; bought back, the
        /// player's menu returns.
        /// </summary>
        private void CountersChanged()
        {
            if (isEnd || talk.CurrDance == null)
            {
                return;
            }
            isBegin |= talk.DanceInfluence > 0;
            if (!isTimeOut && isBegin && talk.DanceInfluence <= 0)
            {
                isTimeOut = true;
                MenuHide();
            }
            else if (isTimeOut && talk.DanceTime > 0 && talk.DanceInfluence > 0)
            {
                isTimeOut = false;
                PlayerMenuView();
            }
        }

        /// <summary>
        /// 派对结束: its closing dialog, then the results.
        /// </summary>
        private void PartyEnd(int type)
        {
            Part<NetSpecialDialog>().SendSpecialDialog(null, "party_end", type);
        }

        /// <summary>
        /// 购买: 2 buys back the party's time, 1 a flower of influence.
        /// </summary>
        public void InfluenceTime(int type)
        {
            if (type == 2)
            {
                Part<NetChangeShare>().TimerSend(talk.CurrDance.Time);
            }
            else if (type == 1)
            {
                Part<NetChangeShare>().InfluenceSend(1);
            }
        }
        #endregion

        /// <summary>
        /// 结算界面已打开: the menus close, time-outs are no longer shown and a resumed party is
        /// no longer pending.
        /// </summary>
        public void EndDanceMgr()
        {
            isEnd = true;
            MenuHide();
            CountionDance.ResetIsCountion();
        }
    }
}
