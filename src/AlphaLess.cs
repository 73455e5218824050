/*
 * Fades two localized captions in and out on this object's Text, one after the other, then shows
 * and starts the dialog under Canvas child 3 and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaLess : MonoBehaviour {
	int num;
	bool isadd;
	Text mText;
	void Start () {
		isadd = true;
		num = 0;
		mText = GetComponent<Text>();
		GameObject.Find ("Canvas").transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/Teach/black");
	}
	void Update () {
		if(num == 0 && isadd == true){
			mText.text = Language.Instance.Get("21087") + "\n" + Language.Instance.Get("20259");
			// Alpha overshoots to 1.3 so the text holds fully visible for a while; at 0.007 per
			// frame, rising from 0 takes about 186 frames.
			mText.color += new Color(0,0,0,0.007f);
			if(mText.color.a > 1.3f){
				isadd = false;
			}
		}
		if(num == 0 && isadd == false){
			mText.color -= new Color(0,0,0,0.007f);
			if(mText.color.a < -0.3f){
				isadd = true;
				num = 1;
			}
		}
		if(num == 1 && isadd == true){
			mText.text = Language.Instance.Get("21088");
			mText.color += new Color(0,0,0,0.007f);
			if(mText.color.a > 1.3f){
				isadd = false;
			}
		}
		if(num == 1 && isadd == false){
			mText.color -= new Color(0,0,0,0.007f);
			if(mText.color.a < -0.3f){
				GameObject.Find ("Canvas").transform.GetChild (3).gameObject.SetActive (true);
				GameObject.Find ("Canvas").transform.GetChild (3).GetComponent<PlayDialogTree> ().PlayForthDialog ();
				Destroy (this);
			}
		}
	}	
}
