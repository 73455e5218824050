using System;
using UnityEngine;
using Game.Logic;
using Game.ModleMate;
using Game.Sockets;
using Game.Tool;
using Game.UIView.Dances;
using TaskDialog;

namespace Game.Manage
{
    /// <summary>
    /// 派对场景管理: sits on the party canvas; the party's views and net parts report back to it
    /// (special dialogs, the countdown, buying time, loot shown, the jump dialog, the end).
    /// </summary>
    public class DanceManage : MonoBehaviour
    {
        private DanceLogic talk;
        //特殊对话结束后要做的
        private Action dialogNext;
        //已结算
        private bool isEnd;

        void Awake()
        {
            talk = Singleton<DanceLogic>.Instance;
            Part<NetChangeShare>().danceManage = this;
            Part<NetSpecialDialog>().danceManage = this;
            Part<NetLoots>().danceManage = this;
            Part<NetNpcCorrect>().NpcCorrectEvent += NpcCorrect;
        }

        void OnDestroy()
        {
            if (NetNpcCorrect.Instance != null)
            {
                NetNpcCorrect.Instance.NpcCorrectEvent -= NpcCorrect;
            }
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
            if (npc == null)
            {
                PlayerMenuView();
                return;
            }
            View<PlayerMainUI>().gameObject.SetActive(false);
            IMuenNpcOption menu = NpcMenu();
            // Shown first: the menus take their buttons when enabled.
            menu.MuenNpcOptionAction(true);
            menu.MuenNpcOptionShow(npc, talk.CurrDance.TaskName);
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
            talk.mCurrDanceNpc = null;
            NpcMenu().MuenNpcOptionAction(false);
            View<PlayerMainUI>().gameObject.SetActive(true);
        }

        private void MenuHide()
        {
            View<PlayerMainUI>().gameObject.SetActive(false);
            NpcMenu().MuenNpcOptionAction(false);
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
            if (isEnd || dialogNext != null)
            {
                return;
            }
            NpcMenuView();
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
            MenuHide();
            View<PartyManger>().Dance_Prompt(type);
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
