namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Stamina reward: adds num to Power; SetPostion can move the panel after it exists.
    /// </summary>
    public class AwardPower : AwardBase , IAwardType {
        private MateriaReward mMateriaReward;

        public AwardPower() : base("Loots_Materia"){
            mEventName = "AwardPowerEnd";
            EventDispatch.Instance.AddEvent("AwardPowerEnd", new System.Action<bool>( AwardDestroy ));
        }

        /// <summary>
        /// Does nothing before the first AwardShow, since the panel is not created yet.
        /// </summary>
        public void SetPostion(Vector3 vPos) {
            if (mAwardGame != null) {
                mAwardGame.GetComponent<RectTransform>().anchoredPosition3D = vPos;
            }
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }
            // Credited before the panel is displayed.
            mUserPlay.Power += num;
            
            mMateriaReward.SetMateriaShow("1_huobi_1", Language.Instance.Get("20012"),  num, mEventName);
        }

     }
}
