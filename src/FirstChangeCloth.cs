/*
 * Shows tutorial overlays on a clothing screen. In the FirstChangeCloth situation it hooks the
 * Exit button to mark step1 done and queue the GameNewName scene, and shows a tutorial image whose
 * button swaps it for a second image. Separately, when step2 is 4 it shows another image and
 * records step2 as 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstChangeCloth : MonoBehaviour {
	private string Path = "UI/Teach/";
	void Awake () {
		// Runs before Start, resetting frienduid to 0.
		SaveFriendsInformation.frienduid = 0;
	}
	void Start () {
		
		GameObject exitButton = GameObject.Find ("Exit");
		if (SituationSave.situation == "FirstChangeCloth") {
			exitButton.GetComponent<Button> ().onClick.AddListener (BackToSceneNew);
			GameObject teachImage = Instantiate (Resources.Load ("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find ("ForeCanvas").transform) as GameObject;
			teachImage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			teachImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			teachImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/Teach/1_xinshouyindao_19");
			// Removing DestroyParent keeps it from wiring its destroy-parent click handler onto
			// this image.
			Destroy(teachImage.GetComponent<DestroyParent>());
			teachImage.transform.GetChild (0).GetComponent<Button> ().onClick.AddListener (() => {
				PlayTeach20(teachImage);
			});
		}
		if (SaveTeachInfo.TeachInfoDic["step2"] == 4) {
			LoadTeachImage ("1_xinshouyindao_5");
		}
	}
	void PlayTeach20(GameObject self){
		// The first image is only hidden, not destroyed; the new one stacks on ForeCanvas.
		self.SetActive (false);
		GameObject teachImage = Instantiate (Resources.Load ("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find ("ForeCanvas").transform) as GameObject;
		teachImage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		teachImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		teachImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/Teach/1_xinshouyindao_20");
	}

	void BackToSceneNew(){
		// Matches the FinishedChange case handled in CheckSituation.Start.
		SituationSave.situation = "FinishedChange";
		new HttpTeachInfoSet(UserPlayer.Instance.uid,"step1",1);
		PartyScreenLoad.senceName = "GameNewName";
	}
	void LoadTeachImage(string spritePath){
		GameObject teachImage = Instantiate (Resources.Load ("Prefab/NewPlayerTeach/PrefabTeachImage") as GameObject, GameObject.Find ("ForeCanvas").transform) as GameObject;
		teachImage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		teachImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		teachImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> (Path + spritePath);
		// Only this sprite name records step2 as 5, matching the step2 == 4 check in Start.
		if (spritePath == "1_xinshouyindao_5") {
			new HttpTeachInfoSet (UserPlayer.Instance.uid, "step2", 5);
		}
	}
}
