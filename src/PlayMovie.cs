/*
 * Plays P1_1.mp4 full screen on black with hidden controls at start.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    Debug.Log("aaaaaaaaaaaa");
	    Handheld.PlayFullScreenMovie("P1_1.mp4", Color.black, FullScreenMovieControlMode.Hidden);
	}
}
