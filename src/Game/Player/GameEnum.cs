namespace Game.Player
{
    public class GameEnum
    {
        /// <summary>
        /// 任务状态 (status of get_accepted_task_list), also used for the tutorial steps
        /// </summary>
        public enum Task
        {
            Tasking = 0,    //进行中
            Receive = 1,    //可领取
            ShenPi = 2,     //审批
        }
    }
}
