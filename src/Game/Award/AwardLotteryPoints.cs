namespace Game.Award {
    using UnityEngine;
    using ModleMate;
    /// <summary>
    /// Lottery points reward; one instance per point type, each listening on its own event name.
    /// </summary>
    public class AwardLotteryPoints : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;
        private string mPointsType;

        public AwardLotteryPoints( string points_type ) : base("Loots_Materia") {
            mPointsType = points_type;
            // The type is appended so the three instances never receive each other's end events.
            mEventName = "AwardLotteryPointsEnd" + mPointsType;
            EventDispatch.Instance.AddEvent(mEventName, new System.Action<bool>(AwardDestroy));
        }

        /// <summary>
        /// Clears the panel first, then runs the completion callback.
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

            string textId = string.Empty;
            string icon = string.Empty;
            // An unmatched type leaves textId and icon empty, credits nothing, yet still shows the
            // panel.
            switch( mPointsType ) {
                case AwardMgr.TypeLotteryPointsHeart: textId = "21423"; icon = "1_huobi_10";mUserPlay.LoveAmple += num;break;
                case AwardMgr.TypeLotteryPointsDiamond: textId = "21424"; icon = "1_huobi_9"; mUserPlay.MasonryAmple += num; break;
                case AwardMgr.TypeLotteryPointsActivity: textId = "21425"; icon = "1_huobi_8"; mUserPlay.MusicAmple += num; break;
            }
            mMateriaReward.SetMateriaShow(icon, Language.Instance.Get(textId), num, mEventName);
        }
    }
}
