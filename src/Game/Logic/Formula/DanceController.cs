using System.Collections.Generic;
using UnityEngine;

namespace Game.Logic.Formula
{
    /// <summary>
    /// 舞蹈小游戏控制: the points touched in the round in their order, whether touches are read,
    /// and the flag the round waits on until PointController's draw animation has ended.
    /// </summary>
    public class DanceController : MonoBehaviour
    {
        private List<DancePoint> pointSequence;

        private static DanceController instance;

        public static DanceController Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this);
            }
            else
            {
                instance = this;
            }

            pointSequence = new List<DancePoint>();
        }

        //读取触摸
        public bool ReadTouch { get; set; }

        //结束等待
        public bool CoroutineController { get; set; }

        //触摸顺序
        public List<DancePoint> PointSequence
        {
            get { return pointSequence; }
        }
    }
}
