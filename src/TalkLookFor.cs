/*
 * Represents one NPC entry in the look-for grid: a portrait, a name, a state icon and a click
 * button. SetTLFitem fills all of them and records the id and state that TalkLookOption reads back
 * to find and update entries. SetTLFstate changes only the state and the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;

public class TalkLookFor : MonoBehaviour {

	public Image TLFnpcTopImg;

	public Button TLFnpcTopBtn;

	public GameObject TLFnpcStateObj;

	public Text TLFnpcNameTex;

	private Image TLFnpcStateImg;

	private string TLFnpcTopId;

	private NpcState TLFnpcState;

	public string TLFnpcTopID { get { return TLFnpcTopId; } }

	public NpcState TLFnpcSTate { get { return TLFnpcState; } }

	void Awake()
	{
		TLFnpcStateImg = TLFnpcStateObj.GetComponent<Image>();
	}

	public void SetTLFstate(NpcState state,Sprite TLFnpcStateStr)
	{
		TLFnpcState = state;
		if (TLFnpcStateStr != null)
		{
			TLFnpcStateObj.SetActive (true);
			TLFnpcStateImg.sprite = TLFnpcStateStr;
		}
		else
		{
			TLFnpcStateObj.SetActive (false);
		}
	}
	// npc 必要信息的加载
	public void SetTLFitem(string npcHead, string TLFnpcNameStr, Sprite TLFnpcStateStr,NpcState state , string TLFnpcId)
	{
		// A null name clears the label, so a reused entry does not keep the old name.
		if (TLFnpcNameStr != null)
		{
			TLFnpcNameTex.text = TLFnpcNameStr;
		}
		else
		{
			TLFnpcNameTex.text = string.Empty;
		}

		if (TLFnpcStateStr != null)
		{
			TLFnpcStateObj.SetActive (true);
			TLFnpcStateImg.sprite = TLFnpcStateStr;
		}
		else
		{
			TLFnpcStateObj.SetActive (false);
		}
		// If the head name is null, the previous portrait stays on the image.
		if (npcHead != null)
		{
			Sprite SpriteTexture = Singleton<AssetsBundleManage>.Instance.LoadAbundleNpcPic (npcHead);

			TLFnpcTopImg.sprite = SpriteTexture;
		}

		TLFnpcTopId = TLFnpcId;		

		TLFnpcState = state;
	}
}
