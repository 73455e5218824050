/*
 * Keeps a list of line objects under this transform. DrawLines instantiates one two-point
 * LineRenderer per call and names it by its place in the list, and CleanLines destroys all of them
 * and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class OldLineController : MonoBehaviour
{
    private LineRenderer line;
    private GameObject lineObj;
    private List<GameObject> lineObjs;

    private void Awake()
    {
        lineObjs = new List<GameObject>();
    }

    /// <summary>
    /// 绘制线段
    /// </summary>
    /// <param name="beforeV3"></param>
    /// <param name="afterV3"></param>
    public void DrawLines(Vector3 beforeV3, Vector3 afterV3)
    {
        lineObj = Instantiate(Resources.Load("Prefab/Debut/Line") as GameObject);
        lineObj.transform.SetParent(this.transform,false);
        // The names run Line1, Line2 and so on, and start again at Line1 after CleanLines empties
        // the list.
        lineObj.name = "Line" + (lineObjs.Count + 1);
        line = lineObj.GetComponent<LineRenderer>();

        Vector3[] mVector3s = new Vector3[] { beforeV3, afterV3 };
        line.SetPositions(mVector3s);
        lineObjs.Add(lineObj);
    }

    /// <summary>
    /// 清除所有线段
    /// </summary>
    public void CleanLines()
    {
        for (int d = 0; d < lineObjs.Count; d++)
        {
            // Destroy is deferred, so the objects may still exist for the rest of this frame even
            // though the list is already empty.
            Destroy(lineObjs[d]);
        }
        lineObjs.Clear();
    }
}
