namespace Game.Award {

    using UnityEngine;

    /// <summary>
    /// Competition currency reward; only shows the panel and never changes a player balance here.
    /// </summary>
    public class AwardCompetition : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardCompetition() : base("Loots_Materia") {
            mEventName = "AwardCompetitionEnd";
            EventDispatch.Instance.AddEvent("AwardCompetitionEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            // Panel created on first use; AwardDestroy with true on the end event clears it for
            // rebuild.
            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            mMateriaReward.SetMateriaShow("1_huobi_7", Language.Instance.Get("21426"), num, mEventName);
        }
    }
}
