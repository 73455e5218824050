/*
 * Shows one dance's route over ten fixed points. SetPoint looks up the dance's point numbers in
 * the CSV table, highlights those points and joins consecutive ones with lines. CleanPoint hides
 * all ten points and removes the lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointInf : PointCreat
{
    private const int pointCounts = 10;

    private OldLineController rawLine;

    private void Awake()
    {
        pointObjs = new GameObject[pointCounts];
        dancePoints = new DancePoint[pointCounts];
        dancePointlist = new List<DancePoint>();
       
        rawLine = this.GetComponent<OldLineController>();
        readCsvP = new RCSV.ReadCsvPoint();
        readCsvP.ReadCsvP();
        CreatDancePoint();
    }

    public void SetPoint(int danceID)
    {
        danceSection = readCsvP.Section[danceID].dance_point;
        foreach (var item in danceSection)
        {
            // The dance_point values are 1-based slots among the ten points, so [3, 7, 2] picks
            // dancePoints[2], [6] and [1]. Because the list is only appended to here, CleanPoint
            // must run between dances.
            dancePointlist.Add(dancePoints[item-1]);
        }
        DrawPoint(dancePointlist);
    }

    private void DrawPoint(List<DancePoint> pointList)
    {
        DancePoint b = null;
        foreach (DancePoint point in pointList)
        {
            DancePoint a = b; b = point;
            if (a != null)
            {
              // Each point after the first is joined to the one before it, so three points draw
              // two lines.
              rawLine.DrawLines(a.Rect.anchoredPosition3D, b.Rect.anchoredPosition3D);
            }
            point.SendMessage("RightImage");
        }
    }

    public void CleanPoint()
    {
        foreach (var item in dancePoints)
        {
            item.SendMessage("HideImage");
        }
        dancePointlist.Clear();
        rawLine.CleanLines();
    }
}
