using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Logic.Formula
{
    /// <summary>
    /// 舞蹈小游戏控制: the points touched in the round in their order, whether touches are read,
    /// and the flag the round waits on until PointController's draw animation has ended.
    /// It plays a dance of DanceTable.csv section by section: the section's points light in their
    /// order (PointController), then the player taps them (each point's button) in that order until
    /// all are tapped or one is wrong; the section's icon moves on (ToggleController). At the end the
    /// results go to the summary (ClearingController).
    /// </summary>
    public class DanceController : MonoBehaviour
    {
        private List<DancePoint> pointSequence;
        //本段的点
        private List<DancePoint> sectionPoints;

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

        //点的按钮
        private void Start()
        {
            foreach (DancePoint point in PointController.Instance.DancePoints)
            {
                DancePoint touched = point;
                point.GetComponent<Button>().onClick.AddListener(() => Touch(touched));
            }
        }

        /// <summary>
        /// 开始跳舞: a dance of that level (its number of sections, 1-5) at random
        /// </summary>
        public void DanceStart(int level)
        {
            RCSV.ReadCsvDance readCsvD = new RCSV.ReadCsvDance();
            readCsvD.ReadCsvD();
            List<int> dances = readCsvD.LevelList[System.Math.Max(1, System.Math.Min(level, 5)) - 1];
            StartCoroutine(Dance(readCsvD.Dance[dances[Random.Range(0, dances.Count)]].Section));
        }

        private IEnumerator Dance(int[] section)
        {
            DanceGameMessage message = new DanceGameMessage();
            RCSV.ReadCsvPoint readCsvP = new RCSV.ReadCsvPoint();
            readCsvP.ReadCsvP();
            float start = Time.time;
            ToggleController.Instance.CreatContainer(section);
            foreach (int id in section)
            {
                sectionPoints = new List<DancePoint>(PointController.Instance.SetDancePoint(id));
                CoroutineController = false;
                PointController.Instance.DrawPointAnimation(sectionPoints);
                yield return new WaitUntil(() => CoroutineController);

                pointSequence.Clear();
                ReadTouch = true;
                yield return new WaitUntil(() => !ReadTouch);
                int last = pointSequence.Count - 1;
                bool right = pointSequence.Count == sectionPoints.Count && pointSequence[last] == sectionPoints[last];
                if (!right)
                {
                    PointController.Instance.Error();
                }
                yield return new WaitForSeconds(1f);
                PointController.Instance.ResetDancePoint();
                DanceLineController.Instance.ClearLines();

                message.dance.Add(id);
                message.results.Add(right ? 1 : 2);
                message.view.Add(readCsvP.Section[id].section_name);
                message.score += right ? 1 : 0;
                ToggleController.Instance.Next();
            }
            message.time = (int)(Time.time - start);
            ClearingController clearing = GetComponentsInChildren<ClearingController>(true)[0];
            clearing.gameObject.SetActive(true);
            clearing.SendMessage("Receive", message);
        }

        //点中: a wrong point or the last one ends the section
        private void Touch(DancePoint point)
        {
            if (!ReadTouch)
            {
                return;
            }
            pointSequence.Add(point);
            PointController.Instance.SetDrawPoint(pointSequence);
            if (point != sectionPoints[pointSequence.Count - 1] || pointSequence.Count == sectionPoints.Count)
            {
                ReadTouch = false;
            }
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
