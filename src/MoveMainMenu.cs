/*
 * Records the positions of UI objects and moves them as a group between where they were and a spot
 * 2160 units to the left. MoveAddChild stores both positions; MovePosition(true) applies the
 * shifted one and false restores the original.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Tool;
using System;

public class MoveMainMenu : MonoBehaviour
{
    [Serializable]
    public class PositionChild
    {
        public GameObject index;
        public Vector3 newPos;
        public Vector3 oldPos;
    }
    public List<PositionChild> childIndex = new List<PositionChild>();

    public void MovePosition(bool isMove)
    {
        int num = 0;
        if (childIndex != null)
        {
            num = childIndex.Count;
        }

        for (int i = 0; i < num; i++)
        {
            try
            {
                // An object without a RectTransform throws here and falls back to localPosition; a
                // failure there as well is ignored.
                childIndex[i].index.GetComponent<RectTransform>().anchoredPosition3D = isMove ? childIndex[i].newPos : childIndex[i].oldPos;
            }
            catch
            {
                try
                {
                    childIndex[i].index.transform.localPosition = isMove ? childIndex[i].newPos : childIndex[i].oldPos;
                }
                catch
                {
                }
            }
        }


    }

    public void MoveAddChild(int[] childArr)
    {
        int num = 0;
        if (childArr != null)
        {
            num = childArr.Length;
        }
        for (int i = 0; i < num; i++)
        {
            // The indices are direct child positions of this transform.
            MoveAddChild(transform.GetChild(childArr[i]).gameObject);
        }
    }


    public void MoveAddChild(GameObject game)
    {
        PositionChild tPositionChild = new PositionChild();
        tPositionChild.index = game;
        try
        {
            tPositionChild.oldPos = tPositionChild.index.GetComponent<RectTransform>().anchoredPosition3D;
        }
        catch
        {
            tPositionChild.oldPos =tPositionChild.index.transform.localPosition;
        }
        // An old position of (100, 50, 0) gives (-2060, 50, 0).
        tPositionChild.newPos = new Vector3(tPositionChild.oldPos.x - 2160, tPositionChild.oldPos.y, tPositionChild.oldPos.z);

        // There is no check for repeats, so adding the same object twice gives two entries.
        childIndex.Add(tPositionChild);
    }
}
