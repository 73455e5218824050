/*
 * Controls the ten dance points and their connecting lines for one section. Awake registers the
 * singleton, loads the section table and creates the points through PointCreat. SetDancePoint
 * selects a section's points and timings, and SetDrawPoint draws lines as the player adds points.
 * DrawPointAnimation replays a sequence, advancing one point each time another component sets
 * DrawController. Two seconds after the last point it resets points and lines and sets
 * DanceController's CoroutineController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Logic.Formula;

public class PointController : PointCreat
{
    [SerializeField]
    private float paseTime;

    private DancePoint beforPoint;
    private DancePoint afterPoint;

    //落下控制与动画读取
    private bool drawController = false;

    private static PointController instance;

    public static PointController Instance
    {
        get
        {
            return instance;
        }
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

        // Sized ten to match CreatDancePoint's loop and PointPos's ten positions.
        pointObjs = new GameObject[10];
        dancePoints = new DancePoint[10];
        dancePointlist = new List<DancePoint>();
        readCsvP = new RCSV.ReadCsvPoint();
        readCsvP.ReadCsvP();
        CreatDancePoint();
    }

    //根据ID设定点
    public List<DancePoint> SetDancePoint(int sectionId)
    {
        // Point ids in the table are 1-based: dance_point {3,1}, dance_pase {2,4} and paseTime 0.5
        // set point 3's PaseTime to 1 and point 1's to 2, appending them in that order; an unknown
        // sectionId throws.
        danceSection = readCsvP.Section[sectionId].dance_point;

        DanceEffectController.Instance.SetText(readCsvP.Section[sectionId].section_name);

        int i = 0;
        foreach (var point in danceSection)
        {
            dancePoints[point - 1].PaseTime = readCsvP.Section[sectionId].dance_pase[i] * paseTime;
            dancePointlist.Add(dancePoints[point - 1]);
            i++;
        }

        // The list is not cleared here but in ResetDancePoint, so calling twice without a reset
        // appends.
        return dancePointlist;
    }

    //根据顺序画线
    public void SetDrawPoint(List<DancePoint> pointSequence)
    {
        int length = pointSequence.Count;

        // A single point only starts a line; from two points on, the segment between the last two
        // is drawn first; an empty list throws.
        if (length > 1)
        {
            afterPoint = pointSequence[length - 1];
            beforPoint = pointSequence[length - 2];
            DanceLineController.Instance.DrawLines(beforPoint.Rect.anchoredPosition3D, afterPoint.Rect.anchoredPosition3D);
        }
        DanceLineController.Instance.CreatLine(pointSequence[length - 1].Rect.anchoredPosition3D);
    }

    //绘制完之后的动画
    public void DrawPointAnimation(List<DancePoint> pointlist)
    {
        DanceController.Instance.ReadTouch = false;

        StartCoroutine(RefreshPoint(pointlist));
    }

    //消除对象与消除线条
    public IEnumerator RefreshPoint(List<DancePoint> pointlist)
    {
        DancePoint after = null;

        // Starting true lets the first point through at once; each later point waits until
        // DrawController is set true again.
        drawController = true;
        foreach (var point in pointlist)
        {
            var befor = after;
            after = point;

            if (befor != null)
            {
                DanceLineController.Instance.CreatLinesAnimation(befor.Rect.anchoredPosition3D, after.Rect.anchoredPosition3D);
            }

            yield return new WaitUntil(() => drawController == true);
            drawController = false;

            // RefreshImage is called by name each frame until the point reports IsOnImage.
            while (!point.IsOnImage)
            {
                point.SendMessage("RefreshImage");

                yield return null;
            }
        }

        yield return new WaitForSeconds(2f);
        ClearAnimation();
        DanceController.Instance.CoroutineController = true;//结束等待
    }

    //点位置都为错误点
    public void Error()
    {
        foreach (var point in DanceController.Instance.PointSequence)
        {
            point.ErrorImage();
        }
    }

    //消除时间
    private void ClearAnimation()
    {
        ResetDancePoint();
        DanceLineController.Instance.ClearLines();
    }

    /// <summary>
    /// 还原点
    /// </summary>
    public void ResetDancePoint()
    {
        // Resets all ten points, not only those in the current section.
        foreach (var point in dancePoints)
        {
            point.PaseTime = 0;
            point.HideImage();
        }

        dancePointlist.Clear();
    }

    //设置速度
    public void SetSpeed(float speed)
    {
        foreach (var point in dancePoints)
        {
            point.Speed = speed;
        }
    }

    //放出对象组
    public DancePoint[] DancePoints
    {
        get { return dancePoints; }
    }

    //剧目组
    public int[] DanceSection
    {
        get { return danceSection; }
    }

    private DancePoint BeforPoint
    {
        get { return beforPoint; }
    }

    private DancePoint AfterPoint
    {
        get { return afterPoint; }
    }

    private List<DancePoint> DancePointList
    {
        get { return dancePointlist; }
    }

    //落下控制与动画读取
    public bool DrawController
    {
        set { drawController = value; }
    }
}
