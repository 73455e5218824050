/*
 * Draws the dance points' connecting lines as LineRenderer copies of one Resources prefab, each
 * parented under this RectTransform and listed in lineObjs. DrawLines adds a fixed segment, and
 * CreatLine adds the one follow line, whose end Update moves to the pointer every frame.
 * CreatLinesAnimation grows a segment over lineTime and then sets PointController's DrawController
 * flag. ClearLines destroys every listed line and ends the follow line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Logic.Formula
{
    /// <summary>
    /// 连线控制: the lines between touched dance points, the line from the last point that follows
    /// the finger, and the line drawn point to point after a round.
    /// </summary>
    public class DanceLineController : MonoBehaviour
    {
        /// <summary>
        /// Loaded again for every line, and the prefab must carry a LineRenderer because
        /// CreatLineObj returns it.
        /// </summary>
        private const string linePath = "Prefab/Debut/Line";
        //连线动画用时(秒)
        private const float lineTime = 0.2f;

        /// <summary>
        /// Holds every line still alive, the follow line included, so ClearLines can destroy them
        /// all.
        /// </summary>
        private List<GameObject> lineObjs;
        private LineRenderer followLine;
        private Vector3 followStart;

        private static DanceLineController instance;

        public static DanceLineController Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                // Destroy(this) removes only the duplicate component, not its GameObject, and the
                // first instance stays.
                Destroy(this);
            }
            else
            {
                instance = this;
            }

            lineObjs = new List<GameObject>();
        }

        //跟随手指
        private void Update()
        {
            if (followLine != null)
            {
                Vector2 touch;
                // The null camera is what Unity expects for a Screen Space - Overlay canvas; z of
                // the end point becomes 0.
                RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, Input.mousePosition, null, out touch);
                followLine.SetPositions(new Vector3[] { followStart, touch });
            }
        }

        /// <summary>
        /// 绘制线段
        /// </summary>
        public void DrawLines(Vector3 beforeV3, Vector3 afterV3)
        {
            CreatLineObj().SetPositions(new Vector3[] { beforeV3, afterV3 });
        }

        /// <summary>
        /// 从点出发的线段, follows the finger until the next one replaces it
        /// </summary>
        public void CreatLine(Vector3 startV3)
        {
            if (followLine != null)
            {
                // The old follow line leaves the list first, so ClearLines will not destroy it a
                // second time.
                lineObjs.Remove(followLine.gameObject);
                Destroy(followLine.gameObject);
            }
            followStart = startV3;
            followLine = CreatLineObj();
            followLine.SetPositions(new Vector3[] { startV3, startV3 });
        }

        /// <summary>
        /// 连线动画: draws the line from before to after, then lets PointController go on
        /// </summary>
        public void CreatLinesAnimation(Vector3 beforeV3, Vector3 afterV3)
        {
            StartCoroutine(LinesAnimation(CreatLineObj(), beforeV3, afterV3));
        }

        private IEnumerator LinesAnimation(LineRenderer line, Vector3 beforeV3, Vector3 afterV3)
        {
            // Each frame adds deltaTime/0.2, so at 60 fps (about 0.0167 s a frame) the line takes
            // about 12 frames, and i stays below 1.
            for (float i = 0; i < 1; i += Time.deltaTime / lineTime)
            {
                line.SetPositions(new Vector3[] { beforeV3, Vector3.Lerp(beforeV3, afterV3, i) });
                yield return null;
            }
            // Puts the end exactly at afterV3, since the loop exits before i reaches 1.
            line.SetPositions(new Vector3[] { beforeV3, afterV3 });
            PointController.Instance.DrawController = true;
        }

        /// <summary>
        /// 清除所有线段
        /// </summary>
        public void ClearLines()
        {
            for (int d = 0; d < lineObjs.Count; d++)
            {
                Destroy(lineObjs[d]);
            }
            lineObjs.Clear();
            // The follow line was destroyed with the list; clearing the field stops Update from
            // setting its positions.
            followLine = null;
        }

        private LineRenderer CreatLineObj()
        {
            GameObject lineObj = Instantiate(Resources.Load(linePath) as GameObject);
            lineObj.transform.SetParent(transform, false);
            lineObj.name = "Line" + (lineObjs.Count + 1);
            lineObjs.Add(lineObj);
            return lineObj.GetComponent<LineRenderer>();
        }
    }
}
