namespace Game.Award {

    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Loots_Gen reward: the whole panel is a button that closes it; LootsGen fills the content.
    /// </summary>
    public class AwardGen : AwardBase, IAwardType {

        public AwardGen() : base("Loots_Gen") {
            mEventName = "AwardGenEnd";
            EventDispatch.Instance.AddEvent("AwardGenEnd", new System.Action<bool>(NorCatchExit));
        }

        /// <summary>
        /// On a destroying end event the click handler is detached first so the old panel cannot
        /// call back.
        /// </summary>
        void NorCatchExit( bool isCatch ){
            if ( isCatch && mAwardGame != null) {
                mAwardGame.GetComponent<Button>().onClick.RemoveListener( OnClickExit );
            }
            this.AwardDestroy( isCatch );
        }

        /// <summary>
        /// Clicking hides the panel but keeps it, so the next AwardShow can reuse it.
        /// </summary>
        void OnClickExit(){
            if (mAwardGame != null) {
                mAwardGame.SetActive( false );
            }
          
            this.AwardDestroy( false );
        }

        void IAwardType.AwardShow(int mGoodId, Transform mParent, System.Action action, int num) {
            if (mAwardGame != null) {
                Debug.Log(mAwardGame);
            }
            mAction = action;

            if (mAwardGame == null) {
                // The click listener is added only at creation, so reuse never stacks duplicate
                // handlers.
                mAwardGame = Game.Tool.HttpInitCreat.InitHttpInitCreat(path, mParent, Vector3.zero);
                mAwardGame.GetComponent<Button>().onClick.AddListener( this.OnClickExit );
                
            }

            mAwardGame.SetActive(true);
            mAwardGame.GetComponent<LootsGen>().LootsInf(mGoodId.ToString(), mEventName, num);
        }

    }
}
