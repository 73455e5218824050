/*
 * Displays a dance total as text and a progress value as the scrollbar handle size.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceScoreView : MonoBehaviour {

	public Text totalDSV;
	public Scrollbar sbarDSV;
	public Image sbiDSV;
	public Image sbihDSV;

	public void SetTotal(int s2)
	{
		totalDSV.text = s2.ToString();
	}

	public void SetSize(float t)
	{
		sbarDSV.size = t;
	}
}
