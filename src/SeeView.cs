/*
 * Slides a RectTransform between its starting anchored position and a point one full width or
 * height away in the direction set by dir. Awake records both ends, so dir must be set before it
 * runs. TeewnPos starts the move toward the far end or back.
 */
using Game.Tool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeeView : MonoBehaviour
{
	public Directions dir;
	
	RectTransform rect;
	Vector3 BeginPos = Vector3.zero;
	Vector3 endPos = Vector3.zero;
	
	void Awake()
	{
		rect = GetComponent<RectTransform>();
		Vector3 vCurr = rect.anchoredPosition3D;
		BeginPos = vCurr;
		// Any other direction leaves endPos at zero, so the slide heads toward the anchor origin.
		switch (dir)
		{
			case Directions.UP:
				endPos = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y + rect.sizeDelta.y, 0);
				break;
			case Directions.DOWN:
				endPos = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y - rect.sizeDelta.y, 0);
				break;
			case Directions.LEFT:
				endPos = new Vector3(rect.anchoredPosition.x - rect.sizeDelta.x, rect.anchoredPosition.y, 0);
				break;
			case Directions.RIGHT:
				endPos = new Vector3(rect.anchoredPosition.x + rect.sizeDelta.x, rect.anchoredPosition.y, 0);
				break;
			default:
				break;
		}
	}
	
	public void TeewnPos(bool isDir)
	{
		if (isDir)
		{
			// true slides from the start toward endPos, false slides from endPos back toward the
			// start.
			StartCoroutine("BeginPosAnchoredSlerp");
		}
        else
		{
			StartCoroutine("EndPosPosAnchoredSlerp");
		}
	}
	IEnumerator BeginPosAnchoredSlerp()
	{
		// Each routine steps 10 times every 0.2s, one tenth of the way each time, from its
		// start end to the other end.
		Vector3 v3 = SlerpPos(0.1f);
		for (int i = 0; i < 10; i++)
		{
			yield return new WaitForSeconds(0.2f);
			// Example: a panel 200 high moving UP steps 20 units every 0.2 s and reaches endPos
			// after 2 s.
			rect.anchoredPosition = BeginPos + v3 * (i + 1);
		}
	}
	
	IEnumerator EndPosPosAnchoredSlerp()
	{
		Vector3 v3 = SlerpPos(0.1f);
		for (int i = 0; i < 10; i++)
		{
			yield return new WaitForSeconds(0.2f);
			rect.anchoredPosition = endPos - v3 * (i + 1);
		}
	}	
	Vector3 SlerpPos(float t)
	{
		return (endPos - BeginPos) * t;
	}
	
}
