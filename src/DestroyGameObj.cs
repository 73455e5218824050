/*
 * Turns off the game camera's blur, then destroys the given object.
 */
using UnityEngine;

public class DestroyGameObj : MonoBehaviour {
	public void DrstroyP(GameObject obj){
		GameObject.Find ("UI_Root").GetComponent<PartyPlayerDont> ().game_Camera.GetComponent<RapidBlurEffect> ().BlurIs = false;
		Destroy (obj);
	}
}
