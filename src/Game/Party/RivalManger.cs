using UnityEngine;

namespace Game.Party
{
    /// <summary>
    /// 对决管理: the player's and the rival NPC's score in a duel and how full their bars are
    /// (1 = the target, up to 2). Setting a bar raises the event that the fill bars (RivalFillBar)
    /// read both values on, so a score is set before its bar.
    /// </summary>
    public class RivalManger : MonoBehaviour
    {
        public delegate void RMDelegate();
        public event RMDelegate RMeventWorkOut;         //玩家
        public event RMDelegate RMeventWorkNpcOut;      //NPC

        private static RivalManger rmInstance;
        private float rmPlayerBar;
        private float rmNpcBar;

        public static RivalManger RMInstance
        {
            get { return rmInstance; }
        }

        private void Awake()
        {
            rmInstance = this;
        }

        public int RMPlayerSocre { get; set; }

        public int RMNpcSocre { get; set; }

        public float RMPlayerBar
        {
            get { return rmPlayerBar; }
            set
            {
                rmPlayerBar = value;
                if (RMeventWorkOut != null)
                {
                    RMeventWorkOut();
                }
            }
        }

        public float RMNpcBar
        {
            get { return rmNpcBar; }
            set
            {
                rmNpcBar = value;
                if (RMeventWorkNpcOut != null)
                {
                    RMeventWorkNpcOut();
                }
            }
        }
    }
}
