/*
 * Starts the scene's opening dialog from the string in SituationSave.situation, sending each known
 * value to a different PlayDialogTree entry on child 3. NextDia handles the shared
 * PartyTaskDialog's event: it unsubscribes itself, spawns a name-change prefab on the Canvas and
 * fills the talk frame with a fixed NPC portrait and localized lines. PlayDia builds that dialog
 * panel once and reuses it.
 */
using UnityEngine;
using Game.Sockets;
using Game.Tool;
using UnityEngine.UI;
public class CheckSituation : MonoBehaviour {
	GameObject setNameFrame;
	public GameObject talkFrame;
	/// <summary>
	/// Created lazily by PlayDia and kept for reuse; NextDia reads it, so it must be set before
	/// NextDia runs.
	/// </summary>
	private TaskDialog.PartyTaskDialog changeDialog;
	void Start () {
		Debug.Log(SituationSave.situation);
		HttpLoop.Instance.SetCamera(1);
		// These are independent checks on exact strings; an unknown or null situation starts
		// nothing.
		if (SituationSave.situation == "NewPeople") {
			transform.GetChild (3).GetComponent<PlayDialogTree> ().PlayMovie1 ();
		}
		if (SituationSave.situation == "NotConcertChange") {
			transform.GetChild (3).GetComponent<PlayDialogTree> ().PlayNewDialog ();
		}
		if (SituationSave.situation == "FinishedChange") {
			transform.GetChild (3).gameObject.SetActive (true);
			transform.GetChild (3).GetComponent<PlayDialogTree> ().talkFrame = transform.GetChild (3).GetChild (4).gameObject;
			transform.GetChild (3).GetComponent<PlayDialogTree> ().PlayThirdDialog ();
		}
	}
	public void NextDia(){
		Debug.Log("NextDia");
		// Removing the handler first stops it from running again the next time the reused dialog
		// fires its event.
		changeDialog.PartyTaskDialogEvent -= NextDia;
		transform.GetChild (3).gameObject.SetActive (true);
		setNameFrame = Resources.Load("Prefab/PlayerInfo/FirstChangeUserName") as GameObject;
		GameObject serverIns = Instantiate(setNameFrame, GameObject.Find("Canvas").transform) as GameObject;
		serverIns.GetComponent<RectTransform>().localPosition = new Vector3(0f,0f,0f);
		serverIns.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
		GameObject.Find ("Canvas").transform.GetChild (3).GetChild (0).gameObject.SetActive (false);
		GameObject.Find ("Canvas").transform.GetChild (3).GetChild (1).gameObject.SetActive (false);
		GameObject.Find ("Canvas").transform.GetChild (3).GetChild (2).GetChild (1).GetComponent<Text> ().text = Language.Instance.Get ("21089");
		talkFrame.gameObject.SetActive(true);
		talkFrame.transform.parent.GetChild (1).gameObject.SetActive (true);
		talkFrame.transform.parent.GetChild (1).GetChild (0).gameObject.SetActive (true);
		talkFrame.transform.parent.GetChild (2).gameObject.SetActive (true);
		talkFrame.transform.parent.GetChild (2).GetChild (1).GetComponent<Text> ().text = Language.Instance.Get ("21089");
		// The sprite is cleared so the look comes only from the loaded NPC materials, with the
		// child using the "_0" variant.
		talkFrame.transform.parent.GetChild (1).GetComponent<Image> ().sprite = null;
		talkFrame.transform.parent.GetChild (1).GetComponent<Image> ().material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand ("4004999", null);
		talkFrame.transform.parent.GetChild (1).GetChild (0).GetComponent<Image> ().material = AssetsBundleManage.Instance.LoadAbundleNpcMateStand ("4004999", "_0");
		talkFrame.transform.GetChild (1).GetComponent<Text> ().text = Language.Instance.Get ("21090");
	}
	private void PlayDia(string treeid,NpcModle npc,TaskDialog.PartyTaskDialog.PartyTaskDialogDelegate partyevent){
		
		// The first call builds the panel and triggers Blurback; later calls only reactivate it,
		// so subscribed handlers add up unless removed.
		if (changeDialog == null) {
			Debug.Log("PlayDia if");
			string path = "Prefab/MainMenu/Dialogs_Task_Plane"; 
			GameObject parent = HttpInitCreat.InitHttpInitCreat (path, GameObject.Find ("Canvas").transform, Vector3.zero, 0);
			Singleton<EventDispatch>.Instance.TriggerEvent<bool,bool>("Blurback",true,false);
			changeDialog = parent.GetComponent<TaskDialog.PartyTaskDialog>();
		} else {
			changeDialog.gameObject.SetActive (true);
		}
		Debug.Log("PlayDia");
		changeDialog.PartyTaskDialogEvent +=partyevent;
		changeDialog.Windows_Action(treeid,npc,false,false,false);
	}




}
