namespace Game.Award {

    using UnityEngine;
    using Game.ModleMate;

    /// <summary>
    /// Material reward: looks the material up by id, adds to its held count and shows it.
    /// </summary>
    public class AwardMetaril : AwardBase , IAwardType {
        private MateriaReward mMateriaReward;
        private MateriaStream mMateriaStream;

        public AwardMetaril() : base("Loots_Materia") {
            mEventName = "AwardMateriaEnd";
            mMateriaStream = MateriaStream.Instance;
            EventDispatch.Instance.AddEvent("AwardMateriaEnd", new System.Action<bool>(AwardDestroy));
        }

        /// <summary>
        /// Clears the panel reference first when destroying, then runs the callback.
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
                Debug.Log(mAwardGame);
                // Created with the overload that takes no last argument, unlike most other
                // rewards.
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            Materia mMateria = mMateriaStream.GetMateria(mGoodId);

            // Unknown material: callback runs and nothing is shown or credited; the panel is kept.
            if ( mMateria == null ) {
                AwardDestroy( false );
                return;
            }
            Debug.Log(mEventName + ":" + mMateria.Id);
            mAwardGame.SetActive(true);

            // HoldNum is changed on the stream's own Materia object, so the stored count is
            // updated.
            mMateria.HoldNum += num;
            mMateriaReward.SetMateriaShow(mMateria.Icon.ToString(), mMateria.MateriaName, num, mEventName);
        }

    }
}
