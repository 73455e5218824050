namespace Game.Award {
    using UnityEngine;
    using Game.ModleMate;
    /// <summary>
    /// Blueprint reward: resolves the outfit model and shows a blueprint icon chosen by rarity.
    /// </summary>
    public class AwardDegian : AwardBase, IAwardType {

        private MateriaReward mMateriaReward;
        private MateriaStream mMateriaStream;

        public AwardDegian() : base("Loots_Materia") {
            mEventName = "AwardDegianEnd";
            mMateriaStream = MateriaStream.Instance;
            EventDispatch.Instance.AddEvent("AwardDegianEnd", new System.Action<bool>(AwardDestroy));
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            mAction = action;

            if (mAwardGame == null) {
                Debug.Log(mEventName);
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero, 0);
                mMateriaReward = mAwardGame.AddComponent<MateriaReward>();
            }


            // Ids above 6000000 are blueprint ids and are mapped to their outfit id before lookup.
            if (mGoodId > 6000000)
            {
                mGoodId = ClothDesignMgr.Instance.BuleIDDesignGet(mGoodId);
            }


            ClothModle mMateria = Game.ModleMate.ClothModleMgr.Instance.ClothIdToClothModleGet(mGoodId);
            // Unknown outfit: the completion callback runs without showing anything, and the panel
            // is kept.
            if (mMateria == null) {
                AwardDestroy(false);
                return;
            }
            mAwardGame.SetActive(true);
            // Rarity above 3 uses icon "3_shejitu_2", else "3_shejitu_1"; the name gets a
            // localized suffix.
            mMateriaReward.SetMateriaShow("3_shejitu_" + (mMateria.CCDrarity > 3 ? 2 : 1), mMateria.CCDname+ Language.Instance.Get("21000"), num, mEventName);
        }
    }
}
