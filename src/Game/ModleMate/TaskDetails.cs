/*
 * Holds the text fields and buttons of a task detail panel and offers presets that hide the action
 * buttons, clear their listeners, and move and relabel them for accepting, finished or unfinished
 * tasks.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game.ModleMate
{
    public class TaskDetails : MonoBehaviour
    {
        public Text taskTit;
        public Text taskInf;
        public Text taskPro;
        public Text taskCdt;
        public Text taskExp;
        public Button taskFail;
        public Button taskReview;
        public Button taskFinish;
        public Button taskClose;
        public  Image taskImage;
        public TaskRewardUI[] reward;

        public void NorActive()
        {
            // Only taskFinish is null-checked; the review and fail buttons must be assigned.
            taskReview.gameObject.SetActive(false);
            taskFail.gameObject.SetActive(false);
            if (taskFinish != null)
            {
                taskFinish.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Clears every listener on the three action buttons, so handlers added afterwards do not
        /// pile up on earlier ones.
        /// </summary>
        public void RemoveOncClickListeners()
        {
            taskFail.onClick.RemoveAllListeners();
            taskReview.onClick.RemoveAllListeners();
            taskFinish.onClick.RemoveAllListeners();
        }
        public void AcceptDelTask()
        {
            taskFinish.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21343");
            // Places the finish button at x 0, y -550 after giving it a localized label.
            taskFinish.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -550, 0);
        }

        /// <summary>
        /// 任务完成
        /// </summary>
        public void FinishTask()
        {
            // Finished layout: the fail button moves right to x 350 at the same height as the
            // other presets.
            taskFail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(350, -550, 0);
            taskFinish.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21189");
        }

        /// <summary>
        /// 未完成任务
        /// </summary>
        public void ChackDelTask(string str)
        {
            // Unfinished layout: the fail button moves left to x -200 and shows the given text,
            // and the review button gets a localized label.
            taskFail.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, -550, 0);
            taskFail.GetComponentInChildren<Text>().text = str;
            taskReview.GetComponentInChildren<Text>().text = Singleton<Language>.Instance.Get("21344");
        }
    }
}
