/*
 * Calls Diatask on NewPlayerTeachObject's GameMainTeach when this object is destroyed.
 */
using UnityEngine;

public class DiaTaskOnDestroy : MonoBehaviour {

	void OnDestroy () {
		GameObject.Find ("NewPlayerTeachObject").GetComponent<GameMainTeach> ().Diatask ();
	}
}
