namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Coin reward: adds num to Coin and shows the coin icon with its localized name.
    /// </summary>
    public class AwardCoin : AwardBase , IAwardType {

        private MateriaReward mMateriaReward;

        public AwardCoin() : base("Loots_Materia") {
            mEventName = "AwardCoinEnd";
            EventDispatch.Instance.AddEvent("AwardCoinEnd", new System.Action<bool>(AwardDestroy));
        }
         void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            // MateriaReward is added only when the panel is first created, so it is never added
            // twice.
            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            // Credited immediately; a negative num would subtract coins just as plainly.
            mUserPlay.Coin += num;

            mMateriaReward.SetMateriaShow("1_huobi_2", Language.Instance.Get("20009"), num, mEventName);
        }


    }
}
