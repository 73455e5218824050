namespace Game.Award {
    using UnityEngine;
    using ModleMate;
    /// <summary>
    /// Month card reward: shows the card's icon and text; no balance is changed here.
    /// </summary>
    public class AwardMonthCard : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardMonthCard() : base("Loots_Materia") {
            mEventName = "AwardMonthCardEnd";
            EventDispatch.Instance.AddEvent(mEventName, new System.Action<bool>(AwardDestroy));
        }

        /// <summary>
        /// Clears the panel before running the callback when destroying.
        /// </summary>
        protected override void AwardDestroy(bool isDestory) {
            if (isDestory) {
                mAwardGame = null;
            }

            if (mAction != null) {
                mAction();
            }else {
                Debug.Log("None");
            }
           
          
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            MoonCard mMoonCard = MoonCards.GetMoonCard(mGoodId);
            // An unknown card shows nothing and never raises the end event, so the callback does
            // not run.
            if (mMoonCard != null) {
                mMateriaReward.SetMateriaShow(mMoonCard.icon, mMoonCard.text, num, mEventName);
            }
        }
    }
}
