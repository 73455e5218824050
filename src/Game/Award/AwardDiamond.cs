namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Diamond reward: adds num to Masonry and shows the diamond icon with its localized name.
    /// </summary>
    public class AwardDiamond : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardDiamond() : base("Loots_Materia") {
            mEventName = "AwardDiamondEnd";
            EventDispatch.Instance.AddEvent("AwardDiamondEnd", new System.Action<bool>(AwardDestroy));

        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            // One panel per reward type, created lazily under the first parent passed in.
            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }
            // Credited before display, so the balance is updated even if the panel never closes
            // normally.
            mUserPlay.Masonry += num;

            mMateriaReward.SetMateriaShow("1_huobi_3", Language.Instance.Get("20010"), num, mEventName);
        }

    }
}
