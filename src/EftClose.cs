/*
 * Hides the first child at start while tutorial step8 is still 0.
 */
using UnityEngine;

public class EftClose : MonoBehaviour {
	void Start () {
		if(SaveTeachInfo.TeachInfoDic["step8"] == 0){
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}
}
