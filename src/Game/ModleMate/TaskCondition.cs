
namespace Game.ModleMate
{
    /// <summary>
    /// Plain data for one quest condition line.
    /// </summary>
    public class TaskCondition  {
        /// <summary>
        /// 文本
        /// </summary>
        public string conditionTex;

        /// <summary>
        /// 数字如  3/5
        /// </summary>
        public string conditionNum;
       
    }
}
