/*
 * Controls the dance animation screen. Its public methods move three static frames to set x
 * positions and swap two of their sprites. Both the end of the animation and the skip button close
 * the parent panel and send Hand_DebutJump. A finished run sends code 3 and a skip sends code 4.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Tool;
namespace Game.UIView.Dances
{
    /// <summary>
    /// 舞会动画界面
    /// </summary>
    public class DancesView : MonoBehaviour 
    {
        /// <summary>
        /// 跳过动画按钮
        /// </summary>
        [SerializeField]
        private Button animJump;
        /// <summary>
        /// 静态图片位置
        /// </summary>
        private RectTransform danceStop1;
        private RectTransform danceStop2;
        private RectTransform danceStop3;

		private string path = "UI/Dance/Dances/";

        private void Awake()
        {
            // The frames are the first three children, in order.
            danceStop1 = this.transform.GetChild(0).GetComponent<RectTransform>();
            danceStop2 = this.transform.GetChild(1).GetComponent<RectTransform>();
            danceStop3 = this.transform.GetChild(2).GetComponent<RectTransform>();
            animJump.onClick.AddListener(DanceAnimJump);
        }
        /// <summary>
        ///动作概率出现2
        /// </summary>
        public void DanceAnimStop1()
        {
            // The x positions used across these methods (2076, 3100, 4124, 5148) are spaced 1024
            // apart.
            danceStop3.anchoredPosition3D = new Vector3(2076,0,0);
        }
        /// <summary>
        /// 动作未出现的初始化
        /// </summary>
        public void DanceAnimStop2()
        {
            danceStop1.anchoredPosition3D = new Vector3(3100,0,0);
			// Sprites are loaded by name under the path "UI/Dance/Dances/".
			danceStop1.transform.GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(path + "3_dongzuo_4");
        }
        /// <summary>
        /// 动作概率出现1
        /// </summary>
        public void DanceAnimStop3()
        {
			danceStop2.anchoredPosition3D = new Vector3(4124,0,0);
			danceStop2.transform.GetChild(0).GetComponent<Image>().sprite = HttpInitCreat.LoadSprite(path + "3_dongzuo_1");
        }
        /// <summary>
        /// 完整舞会动作
        /// </summary>
        public void DanceAnimStop4()
        {
            danceStop3.anchoredPosition3D = new Vector3(5148, 0, 0);
        }
        /// <summary>
        /// 动画结束事件
        /// </summary>
        public void DanceAnimEnd()
        {
            // The skip listener is removed, so a late tap cannot fire the jump event a second
            // time.
            animJump.onClick.RemoveListener(DanceAnimJump);
            this.transform.parent.gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent<int>(HandlerID.Hand_DebutJump, 3);//手部操作
        }
        private void DanceAnimJump()
        {
            animJump.onClick.RemoveListener(DanceAnimJump);
            this.transform.parent.gameObject.SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent<int>(HandlerID.Hand_DebutJump, 4);//手部操作
        }
    }
}
