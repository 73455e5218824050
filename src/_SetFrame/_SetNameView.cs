/*
 * Input dialog with two modes chosen by the "type" entry passed to Enter: 1 saves the current
 * outfit under the typed name, 2 renames the player. Both modes reject an empty name. They also
 * reject any name changed by the banned-word check, loading the word list on first use. Saving
 * sends a request and marks IsSetSave until SaveSmgCall returns, and a successful reply commits
 * the pending outfit through PlayerSet.AddDress.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Sockets;
using System.Collections.Generic;

namespace _SetFrame{
	public class _SetNameView : UIBaseMono{
		public static readonly UIContent content = new UIContent(string.Empty);
		private bool isSetSave;
		public bool IsSetSave{
			get{return isSetSave;}
		}
		private int typeInput;
		void Awake()
		{
			AddOnClick ("Set_Save", SetInput);
			AddOnClick ("Set_Exit", SetExit);
			UIBaseMono.GetObject<InputField>("Set_Input", gameObject).characterLimit = 20;
		}
		/// <summary>
		/// Enter the specified content.
		/// </summary>
		/// <param name="content">Content.</param>
		public override void Enter(UIContent content){
			base.Enter (content);
			// Every entry except "type" is written to the Text child named by its key.
			Dictionary<string,string> mDic = UIContent.GetUISemeegs (content.SmgUpdata);
			foreach(var pair in mDic){
				if (pair.Key != "type") {
					UIBaseMono.GetObject<UnityEngine.UI.Text> (pair.Key, gameObject).text = pair.Value;
				}else{
					typeInput = Game.Tool.FontTool.tryParse(pair.Value);
				}
			}
		}
		private void SetInput()
		{
			// Any type other than 1 or 2 makes the save button do nothing.
			if (typeInput == 1) {
				SetSave ();
			} else if (typeInput == 2) {
				SetName ();
			}
		}

		private void SetName()
		{
            if (CannotUseWord.mDicPbz.Count == 0)
            {
                CannotUseWord.LoadStreamingText("pbz.txt");
            }
			InputField inputField = UIBaseMono.GetObject<InputField> ("Set_Input", gameObject);
			string name = inputField.text;
			if (string.IsNullOrEmpty (name)) {
				HttpLoop.Instance.ErrorSmgPrompt (0, transform, Singleton<Language>.Instance.Get ("21389"));
				return;
			}
			string nameFind = CheckCannotUseWord.CheckNamePbz (name);
			// A name that comes back changed from the banned-word check contained blocked words,
			// so it is refused instead of saved in altered form.
			if (nameFind != name) {
				HttpLoop.Instance.ErrorSmgPrompt (0, transform, Singleton<Language>.Instance.Get ("21390"));
				return;
			}
			// Only the local player record is updated; no request is sent in this method.
			UserPlayer.Instance.muserMatch.Name = name;
		}

		private void SetExit()
		{
			Exit (content);
		}
		/// <summary>
		/// Sets the save.
		/// </summary>
		private void SetSave()
		{
            if (CannotUseWord.mDicPbz.Count == 0)
            {
                CannotUseWord.LoadStreamingText("pbz.txt");
            }
            InputField inputField = UIBaseMono.GetObject<InputField>("Set_Input", gameObject);
            string name = inputField.text;
            if (string.IsNullOrEmpty(name)) {
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21391"));
                return;
            }
            string nameFind = CheckCannotUseWord.CheckNamePbz(name);
			if(nameFind != name){
                HttpLoop.Instance.ErrorSmgPrompt(0, transform, Singleton<Language>.Instance.Get("21392"));
                return;
			}
            // The dialog closes before the worn-list check, so the prompts after this point are
            // attached to the parent transform.
            SetExit();
			List<IconModle> cWDlist = PartModleData.instance.cWDlist;
			int length = cWDlist.Count;
			// 判断是否为空
			if(length == 0){
                // "请先穿上服装再保存"
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21393"));
                return;
			}
			List<int> id = new List<int>();
            // Icon choice: the default is ClothModle.ID_2. A kind-3 item always overrides it, and
            // the last one seen wins. A kind-5 item is used only if no kind-3 or kind-5 item came
            // before it. For example, kinds [5 (id 40), 3 (id 12)] give 12, and [3 (id 12), 5 (id
            // 40)] give 12.
            string icon = Game.ModleMate.ClothModle.ID_2.ToString();
            bool isSubnature = false;
            for (int i = 0; i < length; i++)
            {
                id.Add(cWDlist[i].id);
				if (cWDlist [i].kindId == 3) {
					isSubnature = true;
					icon = cWDlist [i].id.ToString ();
				} else if (cWDlist [i].kindId == 5) {
					if (!isSubnature) {
						icon = cWDlist [i].id.ToString ();
						isSubnature = true;
					}
				}
            }
            string smg = PlayerSet.GetSmg(name, icon, id);
            if (string.IsNullOrEmpty(smg)){
                // "没有保存位置可以保存了"
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21394"));
            }
			else{
				isSetSave = true;
                // GetSmg runs a second time here and rebuilds the static pending record from the
                // id list, which the first call has already filtered.
                new HttpPublishClient(PlayerSet.GetSmg(name, icon, id), "save_dress", SaveSmgCall, 1);
			}
		}
		/// <summary>
		/// Saves the smg call.
		/// </summary>
		/// <param name="smg">Smg.</param>
		/// <param name="error">Error.</param>
		private void SaveSmgCall(string smg,int error)
		{
			Debug.Log (error);
			// The pending flag is cleared for both success and failure before either prompt is
			// shown.
			isSetSave = false;
            if (error == 0){
                PlayerSet.AddDress();
                HttpLoop.Instance.ErrorSmgPrompt(0, transform.parent, Singleton<Language>.Instance.Get("21395"));
            }
            else{
				HttpLoop.Instance.ErrorSmgPrompt (error,transform.parent);
			}
		}
	}
}
