/*
 * Keeps the player's saved outfits in static state: 21 numbered slots in SetId, where 1 means used
 * and 0 means free, plus the list of outfit models in mListSet. GetAllDressSmg rebuilds both from
 * the server's list. GetSmg picks a free slot and stores a pending save record. AddDress commits
 * that record after the server accepts it, and RemoveDress frees a slot locally. Callers must call
 * GetSmg before AddDress, because the pending record is shared between them.
 */
using UnityEngine;
using SimpleJSON;
using Game.Sockets;
using Game.ModleMate;
using System.Collections.Generic;
using Manage;

namespace _SetFrame{
	public class PlayerSet {
		public static bool isSetShow = false;
		public static int[] SetId = new int[21];
		public static List<IconModle> mListSet = new List<IconModle>();
		private static setHttp setHttps;
		[System.Serializable]
		public class setHttp : SerializeMode{
			public int dress_num;
			public string name;
			public string icon;
			public List<int> cloth_id_list;
			public setHttp()
			{
				Set ();
			}
		}
		/// <summary>
		/// set the player set suit
		/// </summary>
		/// <returns>The smg.</returns>
		/// <param name="name">Name.</param>
		/// <param name="cloth_id_list">Cloth identifier list.</param>
		public static string GetSmg(string name,string icon,List<int> cloth_id_list)
		{
			setHttps = null;
			// The first free slot at index i becomes dress number i+1. For example, SetId
			// {1,1,0,...} gives 3. If no break happens, length stays 21 and an empty string is
			// returned with no pending record.
			int length = PlayerSet.SetId.Length;
			for (int i = 0; i < length; i++) {
				if (SetId [i] == 0) {
					length = i+1;
					break;
				}
			}
			if (length == PlayerSet.SetId.Length) {
				return string.Empty;
			}
			setHttps = new setHttp ();
			setHttps.dress_num = length;
			setHttps.name = name;
			setHttps.icon = icon;
			int count = cloth_id_list.Count;
			// Ids of 21 or below are removed from the caller's own list, which is then stored, so
			// the caller sees the filtered list. Iterating backwards keeps the removals from
			// skipping entries.
			for (int i = count - 1; i >= 0; i--) {
				if(cloth_id_list[i] <= 21){
					cloth_id_list.Remove (cloth_id_list [i]);
				}
			}
			setHttps.cloth_id_list = cloth_id_list;
			Debug.Log (JsonUtility.ToJson (setHttps));
			return JsonUtility.ToJson (setHttps);
		}
		/// <summary>
		/// get all dress
		/// </summary>
		/// <param name="smg">Smg.</param>
		/// <param name="error">Error.</param>
		public static void GetAllDressSmg(string smg,int error)
		{
			Debug.Log (smg);
			mListSet.Clear ();
			// On an error the list stays empty and SetId is left unchanged.
			if (error != 0) {
				return;
			}
			JSONNode list = JSONNode.Parse (smg) ["data"];
			JSONClass listKeyGroup = (JSONClass)list;
			string[] mKeys = listKeyGroup.Keys ();
			// An empty data object means the player has no outfits, so all 21 slots are marked
			// free.
			if (mKeys == null || mKeys.Length == 0) {
				for (int i = 0; i < 21; i++) {
					SetId [i] = 0;
				}
				return;
			}
			int count = mKeys.Length;
			for(int i = 0;i < count;i++){
				Debug.Log(Game.Tool.FontTool.tryParse(mKeys[i]));
				IconModle mModle = IconRead.Intante.FindIconId (Game.Tool.FontTool.tryParse(mKeys [i]));
				Debug.Log (mModle);
				if (mModle != null) {
					mModle.SuitCloth.name = mModle.clothName = list [mKeys [i]] ["name"];
					mModle.suitID.Clear ();
					JSONClass listInner = (JSONClass)list [mKeys [i]] ["cloth_list"];
					string[] mKeysInner = listInner.Keys ();
					int countInner = mKeysInner.Length;
					for (int j = 0; j < countInner; j++) {
						mModle.suitID.Add (Game.Tool.FontTool.tryParse (mKeysInner [j]));
					}
                    mModle.SuitCloth.suitPartModle = mModle.suitID;
					SuitModleMgr.Instance.SortNaturePlayerSet (mModle.SuitCloth);
					IconModle mIconModle = IconRead.Intante.FindIconId (list[mKeys[i]]["icon"].AsInt);
					if (mIconModle != null) {
						mModle.loadAbundle = mIconModle.loadAbundle;
						mModle.clothSprName = mIconModle.clothSprName;
					}
					mModle.clothWear = false;
					// Key k marks slot k-1; slots are not cleared first, so only keys present in
					// the reply are set.
					SetId [Game.Tool.FontTool.tryParse (mKeys [i])-1] = 1;
					mListSet.Add (mModle);
				}
			}
		}
		/// <summary>
		/// Sets the player set dress.
		/// </summary>
		public static void AddDress()
		{
			// Without a pending record from GetSmg there is nothing to commit. The record is
			// cleared afterwards so a repeated callback cannot add it twice.
			if (setHttps == null) {
				return;
			}
			IconModle mModle = IconRead.Intante.FindIconId (setHttps.dress_num);
			Debug.Log (mModle);
			if (mModle != null) {
				mModle.SuitCloth.name = mModle.clothName = setHttps.name;
				mModle.suitID = setHttps.cloth_id_list;
                mModle.SuitCloth.suitPartModle = mModle.suitID;
				SuitModleMgr.Instance.SortNaturePlayerSet (mModle.SuitCloth);
				IconModle mIconModle = IconRead.Intante.FindIconId (Game.Tool.FontTool.tryParse(setHttps.icon));
				if (mIconModle != null) {
					mModle.loadAbundle = mIconModle.loadAbundle;
					mModle.clothSprName = mIconModle.clothSprName;
				}
				mModle.clothWear = false;
				SetId [setHttps.dress_num - 1] = 1;
				mListSet.Add (mModle);
			}
			setHttps = null;
			// When the outfit view is open, it is refreshed through menu index 302.
			if (isSetShow) {
				MenuManage.Instance.Set_Index (302);
			}
		}
		/// <summary>
		/// remove dress
		/// </summary>
		/// <returns>The dress.</returns>
		public static IconModle RemoveDress(int value)
		{
			// Removal is linear by id and frees slot id-1; returning inside the loop avoids
			// iterating a modified list. Null means no outfit had that id.
			int count = mListSet.Count;
			IconModle removeIcon = null;
			for (int i = 0; i < count; i++) {
				if (mListSet [i].id == value) {
					removeIcon = mListSet [i];
					mListSet.Remove (removeIcon);
					PlayerSet.SetId [value - 1] = 0;
					return removeIcon;
				}
			}
			return removeIcon;
		}
	}
}
