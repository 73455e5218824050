/*
 * Runs a scrolling broadcast banner. HttpRevice shows the background and text, sets the text, and
 * sizes the strip to the message. Update then slides it left by 5 units per frame until it has
 * moved its full width, waits half a second, and hides both objects. While no banner is running, a
 * timer replays the static SmgCtx message every 120 seconds if that message is not empty.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game.Tip{
	public class TrumprtUIWindows : MonoBehaviour {
	
		private GameObject trumpetBgGame;
		private GameObject trumpetAnimGame;
		private RectTransform trumpetRect;
		private Vector3 trumpetVect3;
		private Text trumpetCxt;
		private bool isTrumpet = false;
		private float floTrumpet = 0;
		private float animTrumpet = 0;
		private int posDeltah = 0;
		private void Awake()
		{
			trumpetBgGame = transform.GetChild (0).gameObject;
			trumpetAnimGame = transform.GetChild (1).gameObject;
			trumpetRect = trumpetAnimGame.GetComponent<RectTransform> ();
			trumpetCxt = trumpetAnimGame.transform.GetChild (1).GetComponent<Text> ();
			trumpetVect3 = new Vector3 (1080, 717,0);
		}
		public static string SmgCtx;
		private void Update()
		{
			floTrumpet += Time.deltaTime;
			// The timer keeps counting during a banner but only fires once the banner is idle, and
			// it restarts from zero each time it fires.
			if (floTrumpet > 120 && !isTrumpet) {
				floTrumpet = 0;
				if(!string.IsNullOrEmpty(SmgCtx)){
					HttpRevice(SmgCtx);
				}
			}
			if(isTrumpet){
				animTrumpet += Time.deltaTime;
				// posDeltah is the distance still to travel. For a 10-character message it is 1080
				// + 10*35 = 1430, which takes 286 frames at 5 units per frame.
				if(posDeltah > 0){
					trumpetVect3.x -= 5;
					posDeltah -= 5;
					if(posDeltah <= 0)
					{
						// Resetting here makes the 0.5 s hold in the else branch count from the
						// moment scrolling ends, not from when the banner started.
						animTrumpet = 0;
					}
					trumpetRect.anchoredPosition3D = trumpetVect3;
				}else if(animTrumpet >= 0.5f){
					animTrumpet = 0;
					isTrumpet = false;
					trumpetBgGame.gameObject.SetActive(false);
					trumpetAnimGame.gameObject.SetActive(false);
				}
			}
		}
		public void HttpRevice(string smg)
		{
			trumpetVect3.x = 1080;
			trumpetRect.anchoredPosition3D = trumpetVect3;
			trumpetBgGame.gameObject.SetActive (true);
			trumpetAnimGame.gameObject.SetActive (true);
			trumpetCxt.text = smg;
			// The width is the screen start offset of 1080 plus 35 per character. The text and the
			// strip are both resized to it so the whole message scrolls past.
			posDeltah = 1080 + (int)smg.Length * 35;
			trumpetCxt.GetComponent<RectTransform> ().sizeDelta = new Vector2(posDeltah,75);
			trumpetAnimGame.GetComponent<RectTransform> ().sizeDelta = new Vector2(posDeltah,100);
			isTrumpet = true;
		}
	}
}
