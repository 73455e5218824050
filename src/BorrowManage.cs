/*
 * Switches a panel between menu mode and borrow mode: the host object's button enters borrow mode
 * and littleDress returns to menu mode. ButtonMutex sets which buttons are usable and how high
 * their first child sits.
 */
using System;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

public class BorrowManage : MonoBehaviour
{
	[SerializeField]
	private Button littleDress;

	[SerializeField]
	private Button changeBig;

	[SerializeField]
	private Button trashBin;

	[SerializeField]
	private Transform Object_Menu;

	[SerializeField]
	private Transform Object_Icon;

	[SerializeField]
	private Transform Object_Back;

	private void Awake()
	{
		// Players at level 3 or below lose this control entirely, since it is destroyed before any
		// listener is added.
		if (UserPlayer.Instance.Level <= 3)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		// Listeners run in the order added, so the button states change before SaveBorrow.
		GetComponent<Button>().onClick.AddListener(delegate
		{
			ButtonMutex(false, true, false, false, 15f, 29f);
		});
		GetComponent<Button>().onClick.AddListener(SaveBorrow);
		littleDress.GetComponent<Button>().onClick.AddListener(delegate
		{
			ButtonMutex(true, false, true, true, 29f, 15f);
		});
		littleDress.GetComponent<Button>().onClick.AddListener(EndBorrow);
		if (UserPlayer.Instance.Level < 17)
		{
			// Below level 17, a prompt effect is attached under child 0 of this object.
			GameObject gameObject = HttpInitCreat.InitHttpInitCreat("Effect/Eft_Par/UI/Eft_UI_Prompt_04", null, Vector3.zero, 0);
			gameObject.transform.SetParent(base.transform.GetChild(0));
			gameObject.transform.localScale = new Vector3(192f, 192f, 192f);
		}
	}

	/// <summary>
	/// For example, entering borrow mode sets this object's child 0 to y 15 and littleDress's child
	/// 0 to y 29.
	/// </summary>
	private void ButtonMutex(bool heart, bool dress, bool big, bool trash, float heartx, float dressx)
	{
		GetComponent<Button>().interactable = heart;
		littleDress.interactable = dress;
		changeBig.interactable = big;
		trashBin.interactable = trash;
		base.transform.GetChild(0).localPosition = new Vector3(0f, heartx, 0f);
		littleDress.transform.GetChild(0).localPosition = new Vector3(0f, dressx, 0f);
	}

	private void SaveBorrow()
	{
		// While in borrow mode, clicks pass through the back graphic; EndBorrow turns its raycasts
		// back on.
		Object_Back.GetComponent<NonDrawingGraphic>().raycastTarget = false;
		Object_Menu.gameObject.SetActive(value: false);
		Object_Icon.gameObject.SetActive(value: true);
		Object_Icon.transform.GetChild(0).gameObject.SetActive(value: false);
		Object_Icon.transform.GetChild(3).gameObject.SetActive(value: true);
		new BorrowGetter();
	}

	private void EndBorrow()
	{
		Object_Back.GetComponent<NonDrawingGraphic>().raycastTarget = true;
		Object_Menu.gameObject.SetActive(value: true);
		Object_Icon.gameObject.SetActive(value: false);
		Object_Icon.transform.GetChild(0).gameObject.SetActive(value: true);
		Object_Icon.transform.GetChild(3).gameObject.SetActive(value: false);
	}
}
