/*
 * Base class holding the dance-point arrays and the section reader, plus a helper that
 * instantiates prefabs. CreatDancePoint expects pointObjs and dancePoints to be allocated with ten
 * slots beforehand, as PointController's Awake does.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointCreat : MonoBehaviour
{
    #region 全局私有
    //Debut Point
	protected GameObject[] pointObjs;
    protected DancePoint[] dancePoints;

	//读取剧目 
    protected RCSV.ReadCsvPoint readCsvP;
	protected int[] danceSection;
    protected List<DancePoint> dancePointlist;

    #endregion

    #region Protcted

    //创建对象组
    protected void CreatDancePoint()
    {
        PointPos pointPos = new PointPos();

        for (int i = 0; i < 10; i++)
        {
            string filePath;

            filePath = "Prefab/Debut/DancePoint";

            pointObjs[i] = Creat(filePath, transform);

            // Point i sits at PointPos index i and gets ID i + 1.
            pointObjs[i].GetComponent<RectTransform>().anchoredPosition3D = pointPos.Pos[i];

            dancePoints[i] = pointObjs[i].GetComponent<DancePoint>();
            dancePoints[i].ID = i + 1;
        }
    }

    protected static GameObject Creat(string m_path, Transform m_parent)
    {
        GameObject prefab = Resources.Load(m_path) as GameObject;
        GameObject m_gameObj = GameObject.Instantiate(prefab) as GameObject;
        // Passing false keeps the prefab's local values, so the anchored position set afterwards
        // is relative to the parent.
        m_gameObj.transform.SetParent(m_parent, false);
        return m_gameObj;
    }

    #endregion
}
