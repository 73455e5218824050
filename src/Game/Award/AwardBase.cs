namespace Game.Award {
    using UnityEngine;

    /// <summary>
    /// Shared state for reward handlers: prefab path, end event name, reused panel and completion
    /// callback.
    /// </summary>
    public class AwardBase {
        protected string path;
        protected string mEventName;
        GameObject AwardGame;
        protected System.Action mAction;

        /// <summary>
        /// Bound once when the type loads, so UserPlayer.Instance must exist by then.
        /// </summary>
        protected static UserPlayer mUserPlay = UserPlayer.Instance;

        protected AwardBase( string mPath ) {
            path = "Prefab/Award/" + mPath; 
        }

        /// <summary>
        /// Both set and get move the panel to last sibling so it draws above its siblings on every
        /// use.
        /// </summary>
        protected GameObject mAwardGame {
            set {
                AwardGame = value;
                if( AwardGame != null ) {
                    AwardGame.transform.SetAsLastSibling();
                }
            }
            get {
                if(AwardGame != null) {
                    AwardGame.transform.SetAsLastSibling();
                }
                return AwardGame;
            }
        }

        /// <summary>
        /// Runs the callback before clearing the panel, so the callback still sees the old one.
        /// </summary>
        protected virtual void AwardDestroy(bool isDestory) {
            if (mAction != null) {
                mAction();
            }else {
                Debug.Log("None");
            }
           
           
            if (isDestory) {
                mAwardGame = null;
            }
        }

        /// <summary>
        /// Called from AwardMgr.Get so a stale callback is never run for a new reward.
        /// </summary>
        public void ResetAction() {
            mAction = null;
        }
    }
}
