using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using AttributionManage;
using MapNavigationData;
using ConfigData;
using PackAndDepot;
using UserData;
using BattleTeam;

public class DiaTaskOnDestroy : MonoBehaviour {

	/// <summary>
	/// Destruction of this object is the signal that moves the tutorial on to its dialogue task.
	/// </summary>
	void OnDestroy () {
		GameObject.Find ("NewPlayerTeachObject").GetComponent<GameMainTeach> ().Diatask ();
	}
}
