/*
 * Writes a given string into a serialized Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoView : MonoBehaviour {

	[SerializeField]
	private Text info;

	public void SetView(string str)
	{
		info.text = str;
	}
}
