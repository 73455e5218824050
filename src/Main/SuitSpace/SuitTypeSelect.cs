using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Tool;
namespace Main.SuitSpace{
	/// <summary>
	/// choose the single suit item
	/// </summary>
	public class SuitTypeSelect : MonoBehaviour {
		/// <summary>
		/// Button roles are fixed by child order: index 4 exits, 1 selects all, 2 clears, 3
		/// confirms; index 0 is never wired here.
		/// </summary>
		private Button bExit;
		private Button bAllSelect;
		private Button bNorSelect;
		private Button bSelect;
		private GridLayoutGroup gGroupToggle;
		private List<Toggle> listToggleItem;
		/// <summary>
		/// send del to MainSuit
		/// </summary>
		public DelSelect SuitTypeDel = null;
		void Awake()
		{
			SetMonoObject();
			listToggleItem = new List<Toggle>();
		}
		/// <summary>
		/// Every time the panel is shown, all toggles start checked.
		/// </summary>
		void OnEnable()
		{
			OnClickAllSelect();
		}
		void OnDestroy()
		{
			SuitTypeDel = null;
			OnClickCall.RemoveOnClick(bExit,OnClickExit);
			OnClickCall.RemoveOnClick(bAllSelect,OnClickAllSelect);
			OnClickCall.RemoveOnClick(bNorSelect,OnClickNorSelect);
			OnClickCall.RemoveOnClick(bSelect,OnClickSelect);
		}
		/// <summary>
		/// init button event
		/// </summary>
		private void SetMonoObject()
		{
			// GetComponentsInChildren returns an empty array rather than null, so fewer than five
			// buttons throws at the index reads below.
			Button[] bGo = gameObject.GetComponentsInChildren<Button>();
			gGroupToggle = gameObject.GetComponentInChildren<GridLayoutGroup>();
			if (bGo == null) {
				Destroy(gameObject);
			}
			bExit = bGo[4];
			bAllSelect = bGo[1];
			bNorSelect = bGo[2];
			bSelect = bGo[3];
			OnClickCall.AddOnClick(bExit,OnClickExit);
			OnClickCall.AddOnClick(bAllSelect,OnClickAllSelect);
			OnClickCall.AddOnClick(bNorSelect,OnClickNorSelect);
			OnClickCall.AddOnClick(bSelect,OnClickSelect);
		}
		/// <summary>
		/// click exit
		/// </summary>
		private void OnClickExit()
		{
			gameObject.SetActive(false);
			AllNorSelect(false);
		}
		/// <summary>
		/// set all items to select
		/// </summary>
		private void OnClickAllSelect()
		{
			AllNorSelect(true);
		}
		/// <summary>
		/// set all items to no select
		/// </summary>
		private void OnClickNorSelect()
		{
			AllNorSelect(false);
		}
		/// <summary>
		/// send all to del
		/// </summary>
		private void OnClickSelect()
		{
			// Ids sent to the delegate are toggle positions, matching the order of the options
			// last passed to SetSuitTypeItem.
			List<int> listId = new List<int>();
			int lenght = listToggleItem.Count;
			for (int i = 0; i < lenght; i++) {
				Toggle t = listToggleItem[i];
				if(t.isOn){
					listId.Add(i);
				}
			}
			if (SuitTypeDel != null) {
				SuitTypeDel(listId);
			}
			gameObject.SetActive(false);
		}
		/// <summary>
		/// set all items to isOption
		/// </summary>
		/// <param name="isOption">true select is true or select false</param>
		private void AllNorSelect(bool isOption)
		{
			int lenght = listToggleItem.Count;
			for (int i = 0; i < lenght; i++) {
				listToggleItem[i].isOn = isOption;
			}
		}
		/// <summary>
		/// toggle event listiner
		/// </summary>
		/// <param name="toggle">Toggle.</param>
		/// <param name="isValue">If set to <c>true</c> is value.</param>
		private void ToggleEvent(Toggle toggle, bool isValue)
		{
			Debug.Log(isValue);
		}
		/// <summary>
		/// suitable suit item
		/// </summary>
		/// <param name="listOption">List option.</param>
		public void SetSuitTypeItem(string[] listOption)
		{
			int count = listOption.Length;
			// Existing toggles are reused and only missing ones are created; surplus toggles from
			// a longer earlier list stay and still count in OnClickSelect.
			int index = listToggleItem.Count;
			for (int i = 0; i < count; i++) {
				Toggle trans = null;
				if(index > i){
					trans = listToggleItem[i];
				}
				else{
					GameObject go = HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitTypeItem",gGroupToggle.transform, Vector3.zero, 0);
					trans = go.GetComponent<Toggle>();
					listToggleItem.Add(trans);
				}
				trans.GetComponentInChildren<Text>().text = FontTool.GetSuitTypeChina(listOption[i]);
			}
			// Height is 18 + 88 per row - 20; for 3 options that is 18 + 264 - 20 = 262.
			gGroupToggle.GetComponent<RectTransform>().sizeDelta = new Vector2(746,18 + ((88) * count) - 20);
		}
		public delegate void DelSelect(List<int> listLine);
	}
}
