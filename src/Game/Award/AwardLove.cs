namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Heart reward: adds num to Love and shows the heart icon with its localized name.
    /// </summary>
    public class AwardLove : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardLove() : base("Loots_Materia") {
            mEventName = "AwardLoveEnd";
            EventDispatch.Instance.AddEvent("AwardLoveEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            // Created once and reused until the end event destroys it.
            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            // Credited immediately, before display.
            mUserPlay.Love += num;
           
            mMateriaReward.SetMateriaShow("1_huobi_6", Language.Instance.Get("21001"), num, mEventName);
        }
    }
}
