/*
 * Sort options window with two pairs of paired buttons, one pair for a finish order and one for a
 * time order, plus a toggle for a show flag. The select button passes the three values to the Sort
 * delegate and closes the window. The Finish and Time setters keep the buttons in step with each
 * value: the button for the chosen value is disabled and its partner is enabled. The values
 * persist while the object lives, and OnEnable applies them again so the buttons match when the
 * window is reopened.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Main.SuitSpace
{
    public class SuitSortSelect : MonoBehaviour
    {
        private Button bExit;
        private Button bFinishHight, bFinishLow;
        private Button bTimeZao, bTimeWan;
        private Button bSelect;
        private Toggle tSuitShow;
        public delegate void DelSelect(int value1 , int value2, bool isShow);
        /// <summary>
        /// SuitList assigns its SortUpdate here when the component is first added; OnDestroy clears
        /// it.
        /// </summary>
        public DelSelect Sort;
        private int nFinish;
        /// <summary>
        /// 0 is set by the high button and 1 by the low button. Any other value disables the low
        /// button, the same as 1.
        /// </summary>
        public int Finish{
            get{ return nFinish; }
            private set {
                nFinish = value;
                if (nFinish == 0)
                {
                    bFinishHight.interactable = false;
                    bFinishLow.interactable = true;
                }
                else
                {
                    bFinishHight.interactable = true;
                    bFinishLow.interactable = false;
                }
            }
        }
        private int nTime;
        /// <summary>
        /// 0 is set by bTimeZao and 1 by bTimeWan; the button interactivity follows the same rule
        /// as Finish.
        /// </summary>
        public int Time
        {
            get { return nTime; }
            private set {
                nTime = value;
                if (nTime == 0)
                {
                    bTimeZao.interactable = false;
                    bTimeWan.interactable = true;
                }
                else
                {
                    bTimeZao.interactable = true;
                    bTimeWan.interactable = false;
                }
            }
        }

        void Awake()
        {
            SetMonoObject();
            SetButtonListener();
        }
        /// <summary>
        /// Runs the setters with the stored values. Before any click both are 0, which disables
        /// bFinishHight and bTimeZao.
        /// </summary>
        void OnEnable()
        {
            Finish = nFinish;
            Time = nTime;
        }
        private void SetMonoObject()
        {
            Button[] arrayButton = gameObject.GetComponentsInChildren<Button>();
            tSuitShow = gameObject.GetComponentInChildren<Toggle>();
            if (arrayButton == null)
            {
                Object.Destroy(gameObject);
            }
            // Indices follow GetComponentsInChildren order, so the prefab's child order decides
            // which button has which role.
            bExit = arrayButton[6];
            bFinishHight = arrayButton[1];
            bFinishLow = arrayButton[2];
            bTimeZao = arrayButton[3];
            bTimeWan = arrayButton[4];
            bSelect =  arrayButton[5];
        }
        private void SetButtonListener()
        {
            AddOnClick(bFinishHight, OnClickHight);
            AddOnClick(bFinishLow, OnClickLow);
            AddOnClick(bTimeZao, OnClickZao);
            AddOnClick(bTimeWan, OnClickWan);
            AddOnClick(bExit, OnClickExit);
            AddOnClick(bSelect, OnClickSekect);
        }
        private void OnClickHight()
        {
            Finish = 0;
        }
        private void OnClickLow()
        {
            Finish = 1;
        }
        private void OnClickZao()
        {
            Time = 0;
        }
        private void OnClickWan()
        {
            Time = 1;
        }
        private void OnClickExit()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Sends the stored values even if nothing was clicked during this opening, then closes the
        /// window.
        /// </summary>
        private void OnClickSekect()
        {
            if (Sort != null)
            {
                Sort(nFinish,nTime,tSuitShow.isOn);
            }
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Listeners are removed with the same method groups that were added in SetButtonListener.
        /// </summary>
        void OnDestroy()
        {
            Sort = null;
            RemoveOnClick(bFinishHight, OnClickHight);
            RemoveOnClick(bFinishLow, OnClickLow);
            RemoveOnClick(bTimeZao, OnClickZao);
            RemoveOnClick(bTimeWan, OnClickWan);
            RemoveOnClick(bExit, OnClickExit);
            RemoveOnClick(bSelect, OnClickSekect);
        }
        /// <summary>
        /// 删除按钮监听
        /// </summary>
        /// <param name="bRemove"></param>
        /// <param name="call"></param>
        private void RemoveOnClick(Button bRemove, UnityEngine.Events.UnityAction call)
        {
            bRemove.onClick.RemoveListener(call);
        }
        /// <summary>
        /// 添加按钮监听
        /// </summary>
        /// <param name="bAdd"></param>
        /// <param name="call"></param>
        private void AddOnClick(Button bAdd, UnityEngine.Events.UnityAction call)
        {
            bAdd.onClick.AddListener(call);
        }
    }
}
