/*
 * Plays a short passer-by sequence on this image. EnabledPass shows the image and calls Passerby
 * every 0.6 s. The first three calls each pick an unused random material, mirror the image on
 * alternate steps and start a fade out and back. The fourth call hides the image, clears the picks
 * and stops the repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TalkPasserby : MonoBehaviour {


	private GameObject intance;

	private Image TalkPassImg;

	private RectTransform TalkPassRect;

	private Vector3 V3Pass = new Vector3(0,180,0);

	private List<int> weight;

	private int count;

	void Awake()
	{
		weight = new List<int> ();
		TalkPassImg = gameObject.GetComponent<Image> ();
        intance = gameObject;
        TalkPassRect = intance.GetComponent<RectTransform>();

		TalkPassImg.color = new Color (255,255,255,0f);
    }
	public void EnabledPass()
	{
		gameObject.SetActive (true);

		if (null == TalkPassImg)
		{
			TalkPassImg = gameObject.GetComponent<Image> ();
		}
		TalkPassImg.color = new Color (255,255,255,255);
	
		InvokeRepeating ("Passerby", 0,0.6f);
	}

	private bool PassRange(int value)
	{
		for (int i = 0, j = weight.Count; i < j; i++)
		{
			if (weight[i] == value)
			{
				return true;
			}
		}
		return false;
	}
	private void Passerby()
	{
		if (count < 3)
		{
			StartCoroutine("PasserbyIE");
			count++;
			// A count of 1 or 3 turns the image 180° about Y, and a count of 2 resets it.
			TalkPassRect.localRotation = Quaternion.Euler(V3Pass * (count % 2));
			int w = Random.Range(1,7);
			// Retries draw from 1 to 5 because Random.Range's int upper bound is exclusive. At
			// most two values are taken at that point, so a free one always exists.
			while(PassRange(w))
			{
				w = Random.Range(1,6);
			}
			weight.Add (w);
			TalkPassImg.material = Resources.Load ("UI/Dance/Walk/Pass_" + w.ToString()) as Material;

		}
		else
		{
			TalkPassImg.color = new Color (255,255,255,0);
			weight.Clear ();

			CancelInvoke();
			count = 0;
		}


	}

	private IEnumerator PasserbyIE()
	{
		yield return new WaitForSeconds (0.33f);

		// After 0.33 s the image fades toward zero over 1 s. Another 0.33 s later, a fade back to
		// full over 0.33 s replaces the first fade.
		TalkPassImg.CrossFadeAlpha (0, 1, true);

		yield return new WaitForSeconds (0.33f);

		TalkPassImg.CrossFadeAlpha (1, 0.33f, true);

	}

}
