/*
 * Connects the serialized buy and fail buttons to the private Buy and Fail handlers when the
 * component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkPromptParty : MonoBehaviour {

	[SerializeField] private Button promptBuy;
	[SerializeField] private Button promptFail;

	void Start()
	{
		promptBuy.onClick.AddListener (() => Buy());

		promptFail.onClick.AddListener (() => Fail());
	}

	private void Buy()
	{

	}

	private void Fail()
	{

	}

}
