/*
 * Accepts a task with the server and then plays its rewards one after another. Send posts
 * accept_task; ReceiveMessage either reports an error and drops the task, or collects up to three
 * quest gifts, expanding a suit into one cloth entry per part. The rewards wait for the party task
 * dialog's event when that dialog exists, and otherwise start at once. ShowFrontReward runs the
 * sequence at most once per successful reply through isBackMsg, and ActionBackAccept shows one
 * reward per call, each AwardShow callback starting the next.
 */
using Game.Award;
using Game.Sockets;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

namespace Game.ModleMate {
    public class TaskAccpetFrame : SingetonMono<TaskAccpetFrame> {
        /// <summary>
        /// One reward to show: the type key passed to AwardMgr, the item id and the amount.
        /// </summary>
        class RewardGift {
            public string giftType;
            public int giftId;
            public int giftNum;
        }
        private string taskId;
        [SerializeField]
        private List<RewardGift> rewardGift;
        [SerializeField]
        private Animator accpetEffectAnim;

        private int nTaskType;
        public GameObject finishEffect;
        private int isShowEft;
        /// <summary>
        /// 1 between a successful reply and the next ShowFrontReward call; later calls find 0 and
        /// do nothing.
        /// </summary>
        private int isBackMsg;
        /// <summary>
        /// Position of the next reward in rewardGift; reset to 0 by Send and when the list runs
        /// out.
        /// </summary>
        public int indexGift;
        private string invokEffect = "InvokEffect";

        void Awake() {
            m_Instance = this;
            rewardGift = new List<RewardGift>();
        }
        void OnDestroy() {
            DestroyInstance();
        }

        public void Send(string smg, int taskType = 0, int questType = 0) {
            taskId = smg;
            nTaskType = taskType;
            // Clearing both before the request stops a show left over from an earlier reply from
            // running before the new reply arrives.
            indexGift = isBackMsg = 0;
            // smg must be numeric, because int.Parse runs before the request is sent.
            new HttpPublishClient(JsonUtility.ToJson(new SubmitMode(int.Parse(smg), questType)), "accept_task", ReceiveMessage, 1);
        }

        private void ReceiveMessage(string smg, int type) {
            Debug.Log(smg);
            // Any non-zero type is an error: a prompt is shown, the task is removed from the
            // player's list and the party dialog is hidden.
            if (0 != type) {
                HttpLoop.Instance.ErrorSmgPrompt(type, transform.parent);
                UserPlayer.Instance.RemoveTaskList(taskId);
                if (TaskDialog.PartyTaskDialog.Instance != null) {
                    TaskDialog.PartyTaskDialog.Instance.gameObject.SetActive(false);
                }
                return;
            }

            var menu = gameObject.GetComponent<MenuActiveUIForm>();
            if (menu != null) {
                menu.SetAciveQuset();
            }
            Debug.Log(smg);
            JSONNode npc = JSONNode.Parse(smg);
            JSONNode obj = npc[HttpKeys.Key_data][HttpKeys.Key_quest_gift];

            TaskListSave.tasklist.Add((string)npc[HttpKeys.Key_data]["task_id"]);
            rewardGift = new List<RewardGift>();
            JSONNode itemJson;
            int i = 1;
            for (; i <= 3; i++) {
                // Gift entries are read from the gift key with 1, 2 and 3 appended; entries that
                // compare equal to null are skipped.
                itemJson = obj[HttpKeys.Key_quest_gift + i];
                if (itemJson == null) {
                    continue;
                }

                string giftType = (string)itemJson[HttpKeys.Key_quest_gifttype];
                // A set becomes one cloth entry per part, each with the set's amount, so a
                // three-part suit adds three entries; an unknown set id adds nothing.
                if (giftType.Equals("set")) {
                    Dictionary<int, Suit> dic = Singleton<SuitModleMgr>.Instance.DicSuit;
                    int setid = itemJson[HttpKeys.Key_quest_giftid].AsInt;
                    int num = itemJson[HttpKeys.Key_quest_giftnum].AsInt;
                    Suit suit;
                    if (dic.TryGetValue(setid, out suit)) {
                        for (int j = 0; j < suit.suitPartModle.Count; j++) {
                            RewardGift rgift = new RewardGift();
                            rgift.giftType = "cloth";
                            rgift.giftNum = num;
                            rgift.giftId = suit.suitPartModle[j];
                            rewardGift.Add(rgift);
                        }
                    }
                } else {
                    RewardGift rgift = new RewardGift();
                    rgift.giftType = giftType;
                    rgift.giftId = itemJson[HttpKeys.Key_quest_giftid].AsInt;
                    rgift.giftNum = itemJson[HttpKeys.Key_quest_giftnum].AsInt;
                    rewardGift.Add(rgift);
                }
            }

            isBackMsg = 1;
            // With the party dialog present, the rewards wait until it raises its event so they
            // appear after the dialog.
            if (TaskDialog.PartyTaskDialog.Instance != null) {
                TaskDialog.PartyTaskDialog.Instance.PartyTaskDialogEvent += ShowFrontReward;
            } else {
                ShowFrontReward();
            }
        }

        /// <summary>
        /// Runs 1.9 seconds after ShowFrontReward starts it, swaps the accept animation for
        /// finishEffect, then cancels its own repeat so it runs only once.
        /// </summary>
        private void InvokEffect() {
            finishEffect.SetActive(true);
            accpetEffectAnim.gameObject.SetActive(false);
            CancelInvoke(invokEffect);
        }

        /// <summary>
        /// 前面显示
        /// </summary>
        public void ShowFrontReward() {
            if (1 == isBackMsg) {
                isBackMsg = 0;
                // Task type 1 also plays the accept effect and calls SendTaskAccpet on an existing
                // TaskAccpet.
                if (nTaskType == 1) {
                    if (finishEffect != null) {
                        accpetEffectAnim.gameObject.SetActive(true);
                        InvokeRepeating(invokEffect, 1.9f, 1);
                    }
                    if (TaskDialog.TaskAccpet.getInstance() != null) {
                        TaskDialog.TaskAccpet.Instance.SendTaskAccpet();
                    }

                }
                ActionBackAccept();
            }
        }

        /// <summary>
        /// 特效播完返回
        /// </summary>
        private void ActionBackAccept() {
            // An absent or finished list resets the index for the next sequence.
            if (rewardGift == null || indexGift >= rewardGift.Count) {
                indexGift = 0;
                return;
            }

            string taskType = rewardGift[indexGift].giftType;
            // Entries without a type are skipped by recursing straight to the next one.
            if (string.IsNullOrEmpty(taskType)) {
                indexGift++;
                ActionBackAccept();
                return;
            }

            Debug.Log(indexGift);
            Transform awardTrans;
            // Rewards appear under the main parent plane when BackMainManage exists, otherwise
            // under this object.
            if (BackMainManage.Instance != null) {
                awardTrans = BackMainManage.Instance.parentPlane;

            } else {
                awardTrans = transform;
            }
            eAwardType et = AwardMgr.GetType(taskType);

            if (taskType == "cloth") {
                // Cloth rewards also update the icon count for that cloth id before being shown.
                IconModleMgr.Intante.SetClothIconNum(rewardGift[indexGift].giftId, 1, 2);
            }

            // The next reward is shown only from the AwardShow callback, so rewards appear in
            // sequence. For a type that maps to eNone there is no callback, and the chain stops at
            // that entry.
            if (et != eAwardType.eNone) {
                AwardMgr.Get(et).AwardShow(rewardGift[indexGift].giftId,
                     awardTrans,
                     () => {
                         ActionBackAccept();
                     },
                     rewardGift[indexGift].giftNum);
            }
            // Advanced after AwardShow is called, so when its callback runs later it shows the
            // following entry.
            indexGift++;
        }
    }
}
