namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Igold reward, also used for enchant money: adds num to Ingot and shows its panel.
    /// </summary>
    public class AwardIgold : AwardBase, IAwardType {

        private MateriaReward mMateriaReward;

        public AwardIgold() : base("Loots_Materia") {
            mEventName = "AwardIgoldEnd";
            EventDispatch.Instance.AddEvent("AwardIgoldEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            if (mAwardGame == null) {
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }

            // Credited at once, before the panel is displayed.
            mUserPlay.Ingot += num;

            mMateriaReward.SetMateriaShow("1_huobi_5", Language.Instance.Get("20011"), num, mEventName);
        }
    }
}
