namespace Game.Tool
{
    /// <summary>
    /// Nested delegates, so write UnityDelegate.UnityAction. It is unrelated to
    /// UnityEngine.Events.UnityAction.
    /// </summary>
    public class UnityDelegate
    {
        /// <summary>
        /// 开启一次骰子界面
        /// </summary>
        /// <param name="isAction"></param>
        /// <param name="value"></param>
        public delegate void UnityAction(bool isAction, int value);

        public delegate void DelGoodsLottery(string content);
        /// <summary>
        /// 设置派对轮盘参数
        /// </summary>
        /// <param name="isFree"></param>
        /// <param name="nEvent"></param>
        public delegate void UnityLottery(int isFree, int nEvent);



    }
}
