/*
 * Provides a base NPC menu built from child buttons. A subclass calls UpdateOption to cache the
 * buttons, their starting positions and their click handlers, then overrides NpcMeunOption to lay
 * them out. A click hides the menu and raises EventNpcOption with the button's index. For NPC ids
 * in a fixed list, the first button is rewired to open a shop whose id comes from the list
 * position. An ExitSpecialShop event reopens the menu afterwards.
 */
using System;
using Game.ModleMate;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UIView.Dances
{
	public class DanceMuenNpc : MonoBehaviour
	{
		protected Button[] mNpcOption;
		protected Vector3[] vNpcOption;
		protected RectTransform[] rNpcOption;
		protected GameObject gNpcOption;
		protected Text tDialogNameTex;
		private GameObject shopSpecial;
		/// <summary>
		/// Only the first optionNum buttons are hidden and stored in rNpcOption. vNpcOption keeps
		/// the start position of every button.
		/// </summary>
		protected int optionNum = 8;
		/// <summary>
		/// The position in this list decides the shop id, so reordering entries changes which shop
		/// each NPC opens.
		/// </summary>
		private static readonly string[] npcShop = new string[]
		{
			"4000049",
			"-1",
			"4000050",
			"4000053",
			"4000046"
		};

		public event DanceMuenNpc.DelNpcOption EventNpcOption;

		protected void UpdateOption()
		{
			this.gNpcOption = base.gameObject;
			this.mNpcOption = base.gameObject.GetComponentsInChildren<Button>();
			int num = this.mNpcOption.Length;
			this.vNpcOption = new Vector3[num];
			this.rNpcOption = new RectTransform[this.optionNum];
			for (int i = 0; i < num; i++)
			{
				// The index is copied to a local so that each click handler captures its own value
				// rather than the shared loop variable.
				int option = i;
				RectTransform component = this.mNpcOption[i].GetComponent<RectTransform>();
				if (option < this.optionNum)
				{
					this.rNpcOption[i] = component;
					component.gameObject.SetActive(false);
				}
				this.vNpcOption[i] = component.anchoredPosition3D;
				this.mNpcOption[i].onClick.AddListener(delegate
				{
					this.OnNpcOption(option);
				});
			}
			// Needs at least two buttons. The name label is taken from the second one.
			this.tDialogNameTex = this.mNpcOption[1].GetComponentInChildren<Text>();
			Singleton<EventDispatch>.Instance.AddEvent("ExitSpecialShop", new Action(this.ShowNpcMenu));
		}

		protected void OnDestroy()
		{
			int num = this.mNpcOption.Length;
			for (int i = 0; i < num; i++)
			{
				this.mNpcOption[i].onClick.RemoveAllListeners();
			}
			this.mNpcOption = null;
			Singleton<EventDispatch>.Instance.RemoveEvent("ExitSpecialShop", new Action(this.ShowNpcMenu));
		}

		/// <summary>
		/// Re-enables the parent's first child, that child's second child, and this menu. It runs
		/// when the shop raises ExitSpecialShop.
		/// </summary>
		protected void ShowNpcMenu()
		{
			Transform child = base.transform.parent.GetChild(0);
			child.GetChild(1).gameObject.SetActive(true);
			child.gameObject.SetActive(true);
			base.gameObject.SetActive(true);
		}

		protected bool NpcIsSpecialShop(string npcID)
		{
			int num = DanceMuenNpc.npcShop.Length;
			for (int i = 0; i < num; i++)
			{
				if (DanceMuenNpc.npcShop[i] == npcID)
				{
					this.mNpcOption[0].onClick.RemoveAllListeners();
					// The shop id is 4010001 plus the list position. For example, NPC "4000050" at
					// index 2 opens shop 4010003.
					int index = 4010001 + i;
					this.mNpcOption[0].onClick.AddListener(delegate
					{
						base.transform.parent.GetChild(0).gameObject.SetActive(false);
						base.gameObject.SetActive(false);
						this.ShopNpcShow(index);
					});
					return true;
				}
			}
			return false;
		}

		private void ShopNpcShow(int id)
		{
			Debug.Log("神秘商店ID：" + id);
			if (this.shopSpecial == null)
			{
				// The first call instantiates the shop prefab under the parent. Later calls
				// reactivate the same instance before the show-shop event is triggered.
				this.shopSpecial = HttpInitCreat.InitHttpInitCreat("Prefab/System/ShopSystem", base.transform.parent, Vector3.zero, 0);
			}
			else
			{
				this.shopSpecial.SetActive(true);
			}
			Singleton<EventDispatch>.Instance.TriggerEvent<int>(HandlerID.Handl_ShowShop, id);
		}

		/// <summary>
		/// Places the shop button at the slot optionPos and returns the next slot down, so the
		/// caller can lay out the remaining buttons after it. For example, optionPos 5 moves button
		/// 0 to vNpcOption[5] and returns 4. With no match, the slot is left unchanged.
		/// </summary>
		protected int NpcMenuSpecial(int optionPos, DanceNPC danceNpc)
		{
			if (danceNpc != null && this.NpcIsSpecialShop(danceNpc.NPCId))
			{
				this.mNpcOption[0].gameObject.SetActive(true);
				this.rNpcOption[0].anchoredPosition3D = this.vNpcOption[optionPos];
				optionPos--;
			}
			else
			{
				this.mNpcOption[0].gameObject.SetActive(false);
			}
			return optionPos;
		}

		protected virtual void OnNpcOption(int value)
		{
			// Hides the whole menu before notifying, so a handler that wants it visible must
			// reactivate it.
			this.gNpcOption.SetActive(false);
			if (this.EventNpcOption != null)
			{
				this.EventNpcOption(value);
			}
		}

		public virtual void NpcMeunOption(DanceNPC danceNpc, string danceName)
		{
		}

		public delegate void DelNpcOption(int option);
	}
}
