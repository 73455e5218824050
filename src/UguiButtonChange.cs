using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Uguis the button change.
/// </summary>
public class UguiButtonChange : MonoBehaviour {
	public delegate void OnclickDelegate();
	public event OnclickDelegate OnclickEvent;
	/// <summary>
	/// The index curr.
	/// </summary>
	private int indexCurr = -1;
	[HideInInspector]
	private Button[] buttonArray;
	private Button current;
	private bool isFirst; // 是否被创建可以被初始化;
	private bool isSaveIndexCurr;
	/// <summary>
	/// Gets the index curr.
	/// </summary>
	/// <value>The index curr.</value>
	public int IndexCurr{
		get{return indexCurr;}
		// The event fires only when the index actually changes, so reselecting the current tab
		// raises nothing.
		private set{
			if(indexCurr != value){
				indexCurr = value;
				if(OnclickEvent != null){
					OnclickEvent();
				}
			}
		}
	}

	void Awake()
	{
		if(buttonArray == null){
			buttonArray = GetComponentsInChildren<Button>();
		}
		// The first button starts as the current tab and is disabled to mark it selected.
		current = buttonArray[0];
		current.interactable = false;
	}
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		if (!isFirst) {
			isFirst = true;
			int count = buttonArray.Length;
			for (int i = 0; i < count; i++) {
				Button btn = buttonArray [i];
				if (btn != null) {
					// Meeting a button with this name hides it and skips it, so that button gets
					// no click listener.
					if (btn.name == "UIScheme_Btn") {
						btn.gameObject.SetActive (false);
						continue;
					}
				}
				// Copying i keeps each closure bound to its own index rather than the loop's final
				// value.
				int index = i;
				btn.onClick.AddListener (
					() => {
						OnclickChange (btn, index);
					}
				);
			}				
		}
		// Unless OnClickIndexCurr was called, each enable resets to the first tab and raises the
		// event if the index was not already 0.
		if (current != null && !isSaveIndexCurr) {
			ExitReset ();
			IndexCurr = 0;
			Debug.Log ("indexCurr = " + indexCurr);
		}
	}
	/// <summary>
	/// exit set the native state
	/// </summary>
	public void ExitReset()
	{
		if(current != null){
			current.interactable = true;
		}
		current = buttonArray[0];
		current.interactable = false;
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		int count = buttonArray.Length;
		for (int i = 0; i < count; i++) {
			buttonArray[i].onClick.RemoveAllListeners();
		}
	}
	/// <summary>
	/// Buttons the content.
	/// </summary>
	/// <param name="contentId">Content identifier.</param>
	public void ButtonContent(string[] contentId)
	{
		if(contentId == null || contentId.Length == 0){
			ButtonDestroy();
			return;
		}
		int count = buttonArray.Length;
		Language language = Language.Instance;
		for (int i = 0; i < count; i++) {
			if (i < contentId.Length) {
				buttonArray [i].GetComponentInChildren<Text> ().text = language.Get (contentId [i]);
			} else {
				// Buttons beyond the supplied ids are destroyed but stay in buttonArray as
				// destroyed objects.
				Destroy (buttonArray [i].gameObject);
			}
		}
	}
	/// <summary>
	/// Buttons the destroy.
	/// </summary>
	public void ButtonDestroy()
	{
		int count = buttonArray.Length;
		for (int i = 0; i < count; i++) {
			Destroy (buttonArray [i].gameObject);
		}
	}
	/// <summary>
	/// Statue the command.
	/// </summary>
	/// <param name="value">Value.</param>
	public void OnclickShow(int value)
	{
		if (buttonArray == null) {
			buttonArray = GetComponentsInChildren<Button> ();
		}
		if (buttonArray != null && buttonArray.Length > value && buttonArray [value] != null) {
			OnclickChange (buttonArray [value], value);
		}
	}
	/// <summary>
	/// Ons the click index curr. custom suit select to save IndexCurr
	/// </summary>
	public void OnClickIndexCurr()
	{
		isSaveIndexCurr = true;
	}
	/// <summary>
	/// Onclicks the change.
	/// </summary>
	private void OnclickChange(Button next,int index)
	{
		// The previous tab is enabled again before the new one is disabled, so only one tab is
		// ever non-interactable.
		if(current != null){
			current.interactable = true;
		}		
		current = next;
		current.interactable = false;
		IndexCurr = index;
	}
}
