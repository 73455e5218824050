using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// 舞蹈小游戏结果: what a round of the dance mini-game hands to the summary screen
    /// (ClearingController, ResultController, ScoreView) and to dance_little_game.
    /// </summary>
    public class DanceGameMessage
    {
        public List<int> dance = new List<int>();       //舞段id (DanceSection.csv), one icon each
        public List<int> results = new List<int>();     //每段结果: 1 perfect, 2 miss, else undone
        public List<string> view = new List<string>();  //总览, shown joined with dashes
        public int score;                               //得分(爱心)
        public int time;                                //用时
    }
}
