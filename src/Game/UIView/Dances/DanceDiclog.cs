/*
 * Runs a dance dialog panel. Set_Dialog takes one dialog tree node, fills the left and right
 * speaker portraits and the spoken text, then turns the node's jump type into an EventDiclog
 * notification: the next id, an option list, terms, finish, or rival win and fail ids. Option
 * buttons report the player's choice back through the same event via OptionSelect. Awake must run
 * before any show call, because it caches the child components that every other method uses.
 */
using Game.ModleMate;
using Game.Tool;
using UnityEngine;

namespace Game.UIView.Dances
{
	public class DanceDiclog : MonoBehaviour
	{
		private DanceStandView leftStand;
		private DanceStandView rightStand;
		private TalkWord playWord;
		private TalkGenOptMgr optionJump;

		/// <summary>
		/// Raised once for each dialog outcome. The layout of the string array depends on the jump
		/// kind, and isFinish is true only for JFinish. EventDiclogSmg does nothing when no handler
		/// is attached, so listeners must subscribe before Set_Dialog is called or the outcome is
		/// lost.
		/// </summary>
		public event DanceDiclog.DelDiclog EventDiclog;

		private void Awake()
		{
			// Children are fetched by fixed sibling index: 6 is the options, 4 the text, 3 the
			// left stand and 2 the right stand. Reordering the prefab hierarchy breaks these
			// lookups. Subscribing here routes every option click to OptionSelect.
			optionJump = transform.GetChild(6).GetComponent<TalkGenOptMgr>();
			optionJump.TGOMevent += new TalkGenOptMgr.TGOMdelegate(OptionSelect);
			playWord = transform.GetChild(4).GetComponent<TalkWord>();
			leftStand = transform.GetChild(3).GetComponent<DanceStandView>();
			rightStand = transform.GetChild(2).GetComponent<DanceStandView>();
		}

		/// <summary>
		/// Shows the NPC's stand sprite and family name on the left with no facial sprite, and
		/// hides the right stand. It passes -1 to SetWord instead of a node's jump type.
		/// </summary>
		public void NpcShowOption(DanceNPC npc, string word)
		{
			rightStand.gameObject.SetActive(false);
			gameObject.SetActive(true);
			NpcModle partyNpc = npc.PartyNpc;
			Sprite npcStand = HttpInitCreat.LoadSprite("AbundleNPC/Stand/" + partyNpc.npc_pic);
			leftStand.UpdateStandName(partyNpc.npc_familyname, npcStand, null, false);
			playWord.SetWord(word, -1);
		}

		/// <summary>
		/// Both stands are deactivated first. The left stand's name is then still set to the
		/// localized text for key 21057.
		/// </summary>
		public void NpcShowOption(string word)
		{
			leftStand.gameObject.SetActive(false);
			rightStand.gameObject.SetActive(false);
			gameObject.SetActive(true);
			leftStand.UpdateStandName(Singleton<Language>.Instance.Get("21057"), null, null, true);
			playWord.SetWord(word, -1);
		}

		/// <summary>
		/// Hides the text widget.
		/// </summary>
		public void TalkWordShow()
		{
			playWord.gameObject.SetActive(false);
		}

		/// <summary>
		/// A null tree ends the dialog, and the finish event is raised before the panel is hidden.
		/// genOption records the side that last took a speaker. The right-side branches run after
		/// the left ones, so when both sides are filled, options are built for the right side.
		/// eftNew reaches UpdateLoveEft only on a side that shows the passed npc.
		/// </summary>
		public void Set_Dialog(Trees tree, DanceNPC npc, int eftNew)
		{
			if (tree == null)
			{
				this.IsFinishDiclog();
				gameObject.SetActive(false);
				return;
			}
			GenOption genOption = GenOption.NoneGN;
			string npcName = string.Empty;
			string head = string.Empty;
			string expression = string.Empty;
			if (npc != null)
			{
				NpcModle partyNpc = npc.PartyNpc;
				npcName = partyNpc.npc_familyname;
				head = partyNpc.npc_pic;
			}
			// The left side has four cases. The literal marker string in both the name and stand
			// fields shows the localized name for key 21057 with no sprites. "-1" in both, with a
			// non-null npc, shows that NPC's stand, the node's facial sprite and the NPC's Anity.
			// Null in both hides the stand. Anything else is used as a literal name and asset
			// names, which includes a "-1" pair when npc is null.
			if (tree.Left_NPC_Name == "主角" && tree.Left_NPC_Stand == "主角")
			{
				leftStand.UpdateStandName(Singleton<Language>.Instance.Get("21057"), null, null, true);
				genOption = GenOption.LeftGN;
			}
			else if (tree.Left_NPC_Name == "-1" && tree.Left_NPC_Stand == "-1" && npc != null)
			{
				genOption = GenOption.LeftGN;
				Sprite npcStand = HttpInitCreat.LoadSprite("AbundleNPC/Stand/" + head);
				Sprite sprite = HttpInitCreat.LoadSprite("AbundleNPC/Facial/" + tree.Left_NPC_Facial);
				leftStand.UpdateStandName(npcName, npcStand, sprite, false);
				leftStand.UpdateLoveEft(npc.Anity, eftNew);
			}
			else if (tree.Left_NPC_Name == null && tree.Left_NPC_Stand == null)
			{
				leftStand.gameObject.SetActive(false);
			}
			else
			{
				genOption = GenOption.LeftGN;
				Sprite npcStand2 = HttpInitCreat.LoadSprite("AbundleNPC/Stand/" + tree.Left_NPC_Stand);
				Sprite sprite = HttpInitCreat.LoadSprite("AbundleNPC/Facial/" + tree.Left_NPC_Facial);
				leftStand.UpdateStandName(tree.Left_NPC_Name, npcStand2, sprite, false);
				// A speaker named by the node has no Anity value, so the love effect is reset with
				// zeros.
				leftStand.UpdateLoveEft(0, 0);
			}
			// The right side follows the same rules, minus the player-marker case.
			if (tree.Right_NPC_Name == "-1" && tree.Right_NPC_Stand == "-1" && npc != null)
			{
				genOption = GenOption.RightGN;
				Sprite npcStand3 = HttpInitCreat.LoadSprite("AbundleNPC/Stand/" + head);
				Sprite sprite2 = HttpInitCreat.LoadSprite("AbundleNPC/Facial/" + tree.Right_NPC_Facial);
				rightStand.UpdateStandName(npcName, npcStand3, sprite2, false);
				rightStand.UpdateLoveEft(npc.Anity, eftNew);
			}
			else if (tree.Right_NPC_Name == null && tree.Right_NPC_Stand == null)
			{
				rightStand.gameObject.SetActive(false);
			}
			else
			{
				genOption = GenOption.RightGN;
				Sprite npcStand4 = HttpInitCreat.LoadSprite("AbundleNPC/Stand/" + tree.Right_NPC_Stand);
				Sprite sprite2 = HttpInitCreat.LoadSprite("AbundleNPC/Facial/" + tree.Right_NPC_Facial);
				rightStand.UpdateStandName(tree.Right_NPC_Name, npcStand4, sprite2, false);
				rightStand.UpdateLoveEft(0, 0);
			}
			int jump_Type = tree.Jump_Type;
			string direct_id = tree.Direct_id;
			playWord.SetWord(tree.Word, jump_Type);
			gameObject.SetActive(true);
			// The feature event fires before the jump event below. Listeners therefore receive
			// [Features, Features_Par_X, Features_Par_Y] first for the same node.
			if (tree.Features != null)
			{
				string[] content = new string[]
				{
					tree.Features,
					tree.Features_Par_X,
					tree.Features_Par_Y
				};
				this.EventDiclogSmg(EdanceJump.JFeature, content, false);
			}
			// 0 sends the next id, 1 builds option buttons on the side in genOption, 2 handles
			// terms, 3 finishes, and 4 sends [WinWordId, FailWordId]. Any other value raises
			// nothing more.
			switch (jump_Type)
			{
			case 0:
				this.IsDirectDiclog(direct_id);
				break;
			case 1:
				optionJump.TGOMoptionInst(tree.Option, genOption);
				break;
			case 2:
				this.TermSelect(tree.Terms);
				break;
			case 3:
				this.IsFinishDiclog();
				break;
			case 4:
			{
				string[] content2 = new string[]
				{
					tree.WinWordId,
					tree.FailWordId
				};
				this.EventDiclogSmg(EdanceJump.Jrival, content2, false);
				break;
			}
			}
		}

		private void EventDiclogSmg(EdanceJump jump, string[] content, bool isFinis = false)
		{
			if (this.EventDiclog != null)
			{
				this.EventDiclog(jump, content, isFinis);
			}
		}

		private void IsDirectDiclog(string nextID)
		{
			string[] content = new string[]
			{
				nextID
			};
			this.EventDiclogSmg(EdanceJump.Jdirect, content, false);
		}

		private void IsFinishDiclog()
		{
			// Content is null here, so handlers must not index it for JFinish.
			this.EventDiclogSmg(EdanceJump.JFinish, null, true);
		}

		private void OptionSelect()
		{
			// Wordid is read when the click arrives, so it reflects the option just chosen.
			string[] content = new string[]
			{
				optionJump.Wordid
			};
			this.EventDiclogSmg(EdanceJump.Jselect, content, false);
		}

		/// <summary>
		/// With zero or one term, this raises Jterm with null content. Otherwise each term is
		/// flattened into five consecutive slots and Jselect is raised. For example, two terms give
		/// a 10-element array, with the second term's Terms_Reach at index 5 and its Terms_Par_Y at
		/// index 9.
		/// </summary>
		private void TermSelect(Terms[] terms)
		{
			string[] content = null;
			if (terms.Length <= 1)
			{
				this.EventDiclogSmg(EdanceJump.Jterm, content, false);
				return;
			}
			content = new string[terms.Length * 5];
			for (int i = 0; i < terms.Length; i++)
			{
				int num = i * 5;
				content[num] = terms[i].Terms_Reach;
				content[num + 1] = terms[i].Terms_Goal;
				content[num + 2] = terms[i].Terms_Place;
				content[num + 3] = terms[i].Terms_Par_X;
				content[num + 4] = terms[i].Terms_Par_Y;
			}
			this.EventDiclogSmg(EdanceJump.Jselect, content, false);
		}

		public delegate void DelDiclog(EdanceJump type, string[] content, bool isFinish = false);
	}
}
