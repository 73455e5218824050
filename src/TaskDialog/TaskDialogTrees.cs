/*
 * Opens the party task dialog for an NPC, creating it from a prefab under the main parent plane
 * when no instance exists, and reacts when that dialog raises its event. On that event it starts
 * the pending rewards of a TaskAccpetFrame on the same object, hides the dialog and triggers
 * Blurback with flags that depend on whether such a frame exists and on the push value saved when
 * the dialog was created.
 */
using Game.ModleMate;
using Game.Tool;
using UnityEngine;

namespace TaskDialog
{
    public class TaskDialogTrees : MonoBehaviour
    {
        string talk_path = "Dialogs_Task_Plane";

        PartyTaskDialog talk_task;
        /// <summary>
        /// Set by the first Awake; a later instance removes only its own component, not its
        /// GameObject.
        /// </summary>
        static TaskDialogTrees task_dialog;
        TaskAccpetFrame accpet;
        /// <summary>
        /// 任务对话框
        /// </summary>
        public static TaskDialogTrees Task__dialog
        {
            get { return task_dialog; }
        }

        int nPush;
        void Awake()
        {
            if (task_dialog != null && task_dialog != this)
                Destroy(this);
            else
                task_dialog = this;
            accpet = gameObject.GetComponent<TaskAccpetFrame>();
        }
        /// <summary>
        /// 剧情按钮
        /// mFan是否是章节任务完成否则接受任务
        /// </summary>
        public void Task_Talk_Accpet_Finish(string id, string npc_id, int push = 1,bool mFan = false)
        {
            talk_task = PartyTaskDialog.Instance;
            if (talk_task == null)
            {
                GameObject obj = Task_Instantiate();
                talk_task = obj.GetComponent<PartyTaskDialog>();
                talk_task.PartyTaskDialogEvent += OnFinishDestroy;
                // nPush is stored only when the dialog is created here; a reused dialog keeps the
                // value from its creation.
                nPush = push;
            }
            else
            {
                talk_task.gameObject.SetActive(true);
            }

            NpcModle npcMd = Singleton<NpcModleMgr>.Instance.GetNpcModle(npc_id);
            talk_task.Windows_Action(id, npcMd, mFan);
        }

        private GameObject Task_Instantiate()
        {
            string addressPath = "Prefab/MainMenu/" + talk_path;

            GameObject obj = HttpInitCreat.InitHttpInitCreat(addressPath, BackMainManage.Instance.parentPlane, Vector3.zero);
            // Triggers Blurback with true and false each time a new dialog is created.
            Singleton<EventDispatch>.Instance.TriggerEvent("Blurback", true, false);
            return obj;
        }

        void OnFinishDestroy()
        {
            bool isTalk = true;
            if (talk_task != null)
            {
                if (accpet != null)
                {
                    isTalk = false;
                    // Calling this without a pending reply does nothing, because ShowFrontReward
                    // returns unless a reply has set its flag.
                    accpet.ShowFrontReward();
                }
                // A push of 0 forces isTalk back to true even when rewards were started.
                if (nPush == 0)
                {
                    isTalk = true;
                }
                // After this unsubscribe, a dialog that the next call only re-activates no longer
                // calls this handler.
                talk_task.PartyTaskDialogEvent -= OnFinishDestroy;
                talk_task.gameObject.SetActive(false);
                talk_task = null;
                Singleton<EventDispatch>.Instance.TriggerEvent("Blurback", isTalk, !isTalk);
            }
        }

    }
}
