/*
 * Shows a score bar split across two fill images, a running total, and two skip buttons, all found
 * by child order 0 to 4 in Awake. Pressing the first skip button hides it, shows the second and
 * raises the debut jump event with 1; pressing the second hides it and raises the event with 2.
 * Each button removes its own listener when clicked, so each one fires at most once per load.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.Tool;
using Game.Sockets;
namespace Game.UIView.Decut
{
    /// <summary>
    /// 显示得分，读条
    /// </summary>
    public class DecutScoreView : MonoBehaviour
    {
        private Image BarSpr1;
        private Image BarSpr2;
        private Button jump;
        private Button jumpLoad;
        private Text totalScore;
        private int total = 0;



        void Awake()
        {
            BarSpr1 = transform.GetChild(0).GetComponent<Image>();
            BarSpr2 = transform.GetChild(1).GetComponent<Image>();
            jump = transform.GetChild(2).GetComponent<Button>();
            jumpLoad = transform.GetChild(3).GetComponent<Button>();
            totalScore = transform.GetChild(4).GetComponent<Text>();
            jump.onClick.AddListener(OnClickJump);
            jumpLoad.onClick.AddListener(OnClickjumpLoad);

        }

        public void UpdataJump(bool show = false)
        {
            jump.gameObject.SetActive(show);
        }

        public void UpdataLoadJump()
        {

            jumpLoad.gameObject.SetActive(true);
        }

        void OnClickJump()
        {

            jump.onClick.RemoveListener(OnClickJump);
            jump.gameObject.SetActive(false);
            jumpLoad.gameObject.SetActive(true);
            Singleton<EventDispatch>.Instance.TriggerEvent<int>(Game.Tool.HandlerID.Hand_DebutJump, 1);
        }

        void OnClickjumpLoad()
        {
            jumpLoad.onClick.RemoveListener(OnClickjumpLoad);
            jumpLoad.gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent<int>(Game.Tool.HandlerID.Hand_DebutJump, 2);
        }

        /// <summary>
        /// 改变读条状态
        /// </summary>
        /// <param name="value"></param>
        public void UpdateBarValue(float value)
        {
            // Values up to 1 fill only the first bar; above 1 the first bar is full and the second
            // shows the excess. For example, 0.6 gives 0.6 and 0, while 1.4 gives 1 and 0.4.
            float i = value - 1;
            float k = value;
            if (i > 0)
            {

                k = 1;
            }
            else
            {

                i = 0;
            }

            BarSpr1.fillAmount = k;
            BarSpr2.fillAmount = i;
        }

        /// <summary>
        /// 改变总分
        /// </summary>
        /// <param name="value"></param>
        /// 
        public void UpdateTotalValue(int value, bool isEnd = false, bool isJump = false)
        {

            // total holds committed points. A jump adds value at once; otherwise value is shown on
            // top of total as a preview and kept only when isEnd is set. With total 100 and value
            // 30 the text reads 130, but total stays 100 unless isEnd.
            if (isJump)
            {
                total += value;
                totalScore.text = total.ToString();

            }
            else
            {
                totalScore.text = (total + value).ToString();
                if (isEnd)
                {
                    total += value;
                }
            }
        }
    }
}
