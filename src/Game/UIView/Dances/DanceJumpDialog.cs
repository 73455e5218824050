/*
 * Hides this jump dialog on confirm, finds DanceManage on the grandparent on first use, and has it
 * check the hobby answer before reopening the NPC menu.
 */
using Game.Manage;
using UnityEngine;

namespace Game.UIView.Dances
{
	public class DanceJumpDialog : MonoBehaviour
	{
		private DanceManage danceManage;

		public void OnShow(bool isShow)
		{
			this.gameObject.SetActive(isShow);
		}

		public void JumpDown()
		{
			this.OnShow(false);
			if (this.danceManage == null)
			{
				this.danceManage = transform.parent.parent.GetComponent<DanceManage>();
			}
			this.danceManage.isHobbyAskCorrect();
			this.danceManage.NpcMenuView();
		}
	}
}
