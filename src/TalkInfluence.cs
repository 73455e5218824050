/*
 * Shows an influence count as text and as a fill bar, and animates changes to it. FlowerReset adds
 * one and flashes Effect for 0.5 s. SetInflen sets the count directly. SetInfluence only ever
 * lowers it and plays feedback when it does.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;


public class TalkInfluence : MonoBehaviour {
	[SerializeField]
	public GameObject Effect;

	public Animator TIAinm;

	public Text number;

	public Image m_flower_bar;

	private WaitForSeconds effWait = new WaitForSeconds(0.5f);

	private RectTransform flower;

	private GameObject flower_game;

	private int flower_curr_num;

	private bool isEff;

	private NetChange flower_mode;

	void Awake()
	{
		TIAinm.enabled = false;
	}

	void OnDestroy()
	{
		Destroy (this.gameObject);
	}

	public void FlowerReset()
	{
		// While a flash is running, further calls only count up and do not restart it.
		if (!isEff) {
			isEff = true;	
			Effect.SetActive (true);

			StartCoroutine ("EffectActive");
		}

		flower_curr_num ++;

		SetInfluenceTex ();
	}

	private IEnumerator EffectActive()
	{
		yield return effWait;
		Effect.SetActive (false);
		isEff = false;
	}

	private void SetInfluenceTex()
	{
		if (number != null) 
		{
			number.text = flower_curr_num.ToString ();
			// Each point fills 2.5% of the bar, so 40 points fill it; Image clamps higher values.
			m_flower_bar.fillAmount =  flower_curr_num * 0.025f;
		}
	}
	public void SetInflen(int inf)
	{
		flower_curr_num = inf;
		SetInfluenceTex ();
	}
	public bool SetInfluence(int inf)
	{
		if (flower_curr_num > inf)
		{
			flower_curr_num = inf;
			SetInfluenceTex ();
			if (null == TIAinm)
			{
				return true;
			}
			if (TIAinm.enabled == false) 
			{
				TIAinm.enabled = true;
			}

			TIAinm.Play (0);
			EffectManager.Instance.PlayEffect("Effect_0");
		}
		// Returns false only when the new value is zero, whether or not it lowered the count.
		if (inf == 0) 
		{
			return false;
		}

		return true;
	}
}
