namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Outfit reward; TaskClothReward on the Loots_Cloth prefab shows the item and raises the end
    /// event.
    /// </summary>
    public class AwardCloth : AwardBase, IAwardType {

        public AwardCloth() : base("Loots_Cloth") {
            mEventName = "AwardClothEnd";
            EventDispatch.Instance.AddEvent("AwardClothEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num)
        {
            mAction = action;

            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
            }

            // Reactivated each call because a reused panel may have been hidden after the last
            // reward.
            mAwardGame.SetActive(true);
            TaskClothReward mTaskCloth = mAwardGame.GetComponent<TaskClothReward>();

            // No currency is added here; the outfit is shown by id, and any granting is left to
            // TaskClothReward.
            mTaskCloth.Cloth_Loots(mGoodId.ToString(), num, false, false, mEventName);
        }
    }
}
