/*
 * Dialog for deleting saved outfits. Enter lists PlayerSet's outfits as pooled toggle rows.
 * Confirming removes the ticked outfits locally at once, takes off a removed outfit if it is being
 * worn, and sends the delete request. If the server reports an error, the callback puts the
 * removed outfits and their slots back. mListSetRemove carries the removed models between the
 * confirm and the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Sockets;
using UnityEngine.UI;

namespace _SetFrame{
	public class _SetRemoveView : UIBaseMono {
		/// <summary>
		/// Built once when the type is first used, with the localized title text.
		/// </summary>
		public static readonly UIContent content = new UIContent(Singleton<Language>.Instance.Get("21422"));
		/// <summary>
		/// custom remove send to service
		/// </summary>
		[System.Serializable]
		public class SetRemove : SerializeMode{
			public List<int> dress_num_list;
			/// <summary>
			/// Only the model ids are sent; a null list serializes as an empty id list.
			/// </summary>
			public SetRemove(List<IconModle> _dress_num)
			{
				dress_num_list = new List<int> ();
				if (_dress_num != null) {
					int count = _dress_num.Count;
					for (int i = 0; i < count; i++) {
						dress_num_list.Add (_dress_num [i].id);
					}
				}
				Set ();
			}
		}
		/// <summary>
		/// Set send service 
		/// </summary>
		public class SetCustomRemove{
			public int id;
			public Toggle toggle;
			private bool isActive;
			public bool IsActive{
				get{
					return isActive;
				}
				// Setting the flag also shows or hides the row's toggle, so hidden pooled rows are
				// skipped when confirming.
				set{
					isActive = value;
					toggle.gameObject.SetActive (value);
				}
			}
		}
		private List<SetCustomRemove> mSetRemove;
		private List<IconModle> mListSetRemove;
		private bool isSetSave;
		public bool IsSetSave{
			get{return isSetSave;}
		}
		void Awake()
		{
			mSetRemove = new List<SetCustomRemove> ();
			mListSetRemove = new List<IconModle> ();
			AddOnClick ("Set_Custom", RemoveCustomSet);
			AddOnClick ("Set_Cancel", ExitRemoveCustomSetWindows);
			// Awake fills the rows itself by calling Enter with the title text.
			content.SmgUpdata = Singleton<Language>.Instance.Get ("21422");
			Enter (content);
		}
		/// <summary>
		/// view enter
		/// </summary>
		/// <param name="content">Content.</param>
		public override void Enter(UIContent content){
			base.Enter (content);
			Dictionary<string,string> mDic = UIContent.GetUISemeegs (content.SmgUpdata);
			foreach(var pair in mDic){
				Debug.Log (pair.Value);
				UIBaseMono.GetObject<UnityEngine.UI.Text> (pair.Key, gameObject).text = pair.Value;
			}
            List<IconModle> mIconModle = PlayerSet.mListSet;
            int count = mIconModle.Count;
			GridLayoutGroup grid = UIBaseMono.GetObject<GridLayoutGroup> ("Set_Group", gameObject);
            for (int i = 0; i < count; i++) {
				// Rows are created from the prefab only when the pool is smaller than the outfit
				// count, and existing rows are reused and unticked.
				if (mSetRemove.Count <= i) {
					SetCustomRemove custom = new SetCustomRemove ();
					GameObject go = Game.Tool.HttpInitCreat.InitHttpInitCreat("Prefab/MainMenu/SuitTypeItem",grid.transform, Vector3.zero, 0);
					custom.toggle = go.GetComponent<Toggle> ();
					mSetRemove.Add (custom);
				}
				mSetRemove [i].id = mIconModle[i].id;
				mSetRemove [i].toggle.isOn = false;
				mSetRemove [i].IsActive = true;
				UIBaseMono.GetObject<Text> ("Label", mSetRemove [i].toggle.gameObject).text = mIconModle [i].clothName;
			}
			// With no outfits, the delete button is disabled.
			UIBaseMono.GetObject<Button> ("Set_Custom", gameObject).interactable = !(count == 0);
			for(int i = count;i < mSetRemove.Count;i++){
				mSetRemove [i].IsActive = false;
			}
			// The height grows 91 units per row plus 36; for example, 3 outfits give 309.
			grid.GetComponent<RectTransform> ().sizeDelta = new Vector2(746,36 + ((91) * count));
		}
		/// <summary>
		/// remove custom
		/// </summary>
		private void RemoveCustomSet()
		{
            int count = mSetRemove.Count;
			mListSetRemove.Clear ();
			IconModle wearModle = PartModleData.instance.TypeValue (302);
			for (int i = 0; i < count; i++) {
				SetCustomRemove remove = mSetRemove [i];
				if (remove.IsActive) {
					if (remove.toggle.isOn) {
						// Type 302 is the currently worn custom outfit; deleting it also removes
						// it from the worn list.
						if (wearModle != null && wearModle.id == remove.id) {
							PartModleData.instance.cWDlist.Remove (wearModle);
							wearModle.clothWear = false;
						}
						IconModle modle = PlayerSet.RemoveDress (remove.id);
						if(modle != null){
							mListSetRemove.Add (modle);
						}
					}
				}
			}
			if (PlayerSet.isSetShow) {
				Manage.MenuManage.Instance.Set_Index (302);
			}
            // The local removal has already happened, so the reply is used only to roll back on
            // failure.
            new HttpPublishClient(JsonUtility.ToJson(new SetRemove(mListSetRemove)),"delete_dress", RemoveDressCallSmg, 1);
            isSetSave = true;
			Exit (content);
		}

		/// <summary>
		/// remove exit
		/// </summary>
		private void ExitRemoveCustomSetWindows()
		{
			Exit (content);
		}
		/// <summary>
		/// remove dress smg call
		/// </summary>
		/// <param name="smg">Smg.</param>
		/// <param name="error">Error.</param>
		public void RemoveDressCallSmg(string smg,int error){
			Debug.Log (smg);
			isSetSave = false;
			if (error == 0) {
				HttpLoop.Instance.ErrorSmgPrompt (0,transform.parent,Singleton<Language>.Instance.Get("21455"));
			} else {
				// On failure every removed model is added back to the end of the list and its slot
				// id-1 is marked used again.
				HttpLoop.Instance.ErrorSmgPrompt (error,transform.parent,null);
				int length = mListSetRemove.Count;
				for(int i = 0;i < length;i++){
					PlayerSet.mListSet.Add (mListSetRemove [i]);
					PlayerSet.SetId [mListSetRemove[i].id - 1] = 1;
				}
			}
			mListSetRemove.Clear ();
		}
	}
}
