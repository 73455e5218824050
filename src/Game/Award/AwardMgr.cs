namespace Game.Award {
    using System.Collections.Generic;


    /// <summary>
    /// Maps server reward type strings to handlers; each handler owns one reused reward panel.
    /// </summary>
    public class AwardMgr {
        public const string TypeCion = "coin";
        public const string TypeDiamond = "diamond";
        public const string TypeLove = "heart";
        public const string TypeIgone = "igone";
        public const string TypePower = "power";
        public const string TypeMetaril = "material";
        public const string TypeGen = "intelligence";
        public const string TypeLottery = "lottery";
        public const string TypeCloth = "cloth";
        public const string TypeDegian = "blueprint";
        public const string TypeEnchant = "money_enchant";
        public const string TypeBattle = "money_battle";
        public const string TypeCompetition = "money_competition";
        public const string TypeTicket = "ticket";  //车票奖励
        public const string TypeSet = "set";
        public const string TypeInfo = "info";//简介
        public const string TypeMonthCard = "month_card";//月卡信礼物
        public const string TypeLotteryPointsHeart = "lottery_points_heart";
        public const string TypeLotteryPointsDiamond = "lottery_points_diamond";
        public const string TypeLotteryPointsActivity = "lottery_points_activity";
        public const string TypeMoneyDule = "money_duel";
        private static Dictionary<eAwardType, IAwardType> mDicAward;

        public AwardMgr() { }

        /// <summary>
        /// Idempotent; a second call returns early so event listeners are not registered twice.
        /// </summary>
        public static void Creat() {

            if (mDicAward != null) {
                return;
            }

            mDicAward = new Dictionary<eAwardType, IAwardType>();

            mDicAward.Add(eAwardType.eCoin, new AwardCoin());
            mDicAward.Add(eAwardType.eDiamond, new AwardDiamond());
            mDicAward.Add(eAwardType.eLove, new AwardLove());
            mDicAward.Add(eAwardType.eIgold, new AwardIgold());
            mDicAward.Add(eAwardType.ePower, new AwardPower());
            mDicAward.Add(eAwardType.eGen, new AwardGen());
            mDicAward.Add(eAwardType.eMetaril, new AwardMetaril());
            mDicAward.Add(eAwardType.eLottery, new AwardLottery());
            mDicAward.Add(eAwardType.eCloth, new AwardCloth());
            mDicAward.Add(eAwardType.eDegian, new AwardDegian());
            mDicAward.Add(eAwardType.eBattle, new AwardBattle());
            mDicAward.Add(eAwardType.eCompetition, new AwardCompetition());
            mDicAward.Add(eAwardType.eMonthCard, new AwardMonthCard());
            // Three separate instances so each point type has its own event name and panel.
            mDicAward.Add(eAwardType.eLotteryPointsHeart, new AwardLotteryPoints(TypeLotteryPointsHeart));
            mDicAward.Add(eAwardType.eLotteryPointsDiamond, new AwardLotteryPoints(TypeLotteryPointsDiamond));
            mDicAward.Add(eAwardType.eLotteryPointsActivity, new AwardLotteryPoints(TypeLotteryPointsActivity));
        }

        /// <summary>
        /// Throws if Creat has not run yet, because mDicAward is still null.
        /// </summary>
        public static void ResetAction() {
            foreach( var item in mDicAward ) {
                AwardBase mAwardBase = item.Value as AwardBase;
                if( mAwardBase != null ) {
                    mAwardBase.ResetAction();
                }
            }
        }

        /// <summary>
        /// Returns null for types with no handler, such as eNone; Creat must have run first.
        /// </summary>
        public static IAwardType Get(eAwardType eAward) {
            IAwardType mAward = null;

            mDicAward.TryGetValue(eAward, out mAward);

            // Clears any callback left over from the previous reward before the caller sets a new
            // one.
            if( mAward != null ) {
                ((AwardBase)mAward).ResetAction();
            }
            return mAward;
        }

        /// <summary>
        /// Several strings share a handler: enchant goes to igold, ticket to lottery, info to gen,
        /// duel to battle.
        /// </summary>
        public static eAwardType GetType(string type) {
            switch (type) {
                case AwardMgr.TypeCion:
                    return eAwardType.eCoin;
                case AwardMgr.TypeDiamond:
                    return eAwardType.eDiamond;
                case AwardMgr.TypeLove:
                    return eAwardType.eLove;
                case AwardMgr.TypeIgone:
                    return eAwardType.eIgold;
                case AwardMgr.TypePower:
                    return eAwardType.ePower;
                case AwardMgr.TypeCloth:
                    return eAwardType.eCloth;
                case AwardMgr.TypeMetaril:
                    return eAwardType.eMetaril;
                case AwardMgr.TypeGen:
                    return eAwardType.eGen;
                case AwardMgr.TypeLottery:
                    return eAwardType.eLottery;
                case AwardMgr.TypeDegian:
                    return eAwardType.eDegian;
                case AwardMgr.TypeEnchant:
                    return eAwardType.eIgold;
                case AwardMgr.TypeTicket:
                    return eAwardType.eLottery;
                case AwardMgr.TypeBattle:
                    return eAwardType.eBattle;
                case AwardMgr.TypeCompetition:
                    return eAwardType.eCompetition;
                case AwardMgr.TypeInfo:
                    return eAwardType.eGen;
                case AwardMgr.TypeMonthCard:
                    return eAwardType.eMonthCard;
                case AwardMgr.TypeLotteryPointsHeart:
                    return eAwardType.eLotteryPointsHeart;
                case AwardMgr.TypeLotteryPointsDiamond:
                    return eAwardType.eLotteryPointsDiamond;
                case AwardMgr.TypeLotteryPointsActivity:
                    return eAwardType.eLotteryPointsActivity;
                case AwardMgr.TypeMoneyDule:
                    return eAwardType.eBattle;
                // Unknown strings, including "set", give eNone, and Get then returns null.
                default:
                    return eAwardType.eNone;
            }
        }
    }
}
