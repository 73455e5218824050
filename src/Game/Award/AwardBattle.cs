namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Reward for the battle currency: adds to ActiveIngot and shows the shared material panel.
    /// </summary>
    public class AwardBattle : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardBattle() : base("Loots_Materia") {
            mEventName = "AwardBattleEnd";
            EventDispatch.Instance.AddEvent("AwardBattleEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            // The panel and its MateriaReward are built once and reused until the end event clears
            // mAwardGame.
            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            // The amount is credited before the panel is shown, so closing the panel does not
            // affect the credit.
            mUserPlay.ActiveIngot += num;
            
            mMateriaReward.SetMateriaShow("1_huobi_4", Language.Instance.Get("20251"), num, mEventName);
        }
    }
}
