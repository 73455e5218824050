namespace Game.Award {
    using UnityEngine;
    using ModleMate;
    /// <summary>
    /// Ticket reward: adds num to the ticket's count and shows the ticket's own icon and name.
    /// </summary>
    public class AwardLottery : AwardBase, IAwardType {
        private MateriaReward mMateriaReward;

        public AwardLottery() : base("Loots_Materia") {
            mEventName = "AwardLotteryEnd";
            EventDispatch.Instance.AddEvent(mEventName, new System.Action<bool>(AwardDestroy));
        }

        /// <summary>
        /// Clears the panel reference before calling the callback, unlike the base, so the callback
        /// sees it gone.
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

           // An unknown id makes mTicket null; nothing is credited and the panel shows no ticket, so
           // the callback still runs when it is closed.
           Ticket mTicket =  Tickets.GetTicketToID(mGoodId);
            if (mTicket == null) {
                mAwardGame.SetActive(true);
                mMateriaReward.SetMateriaShow(string.Empty, string.Empty, num, mEventName);
                return;
            }

            mTicket.Num += num;
            mAwardGame.SetActive(true);

            string iconName = mTicket.TextureId;
            mMateriaReward.SetMateriaShow(iconName, mTicket.Name, num, mEventName);
        }
    }
}
