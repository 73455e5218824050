

/*
 * Holds one reward entry as type, id and amount strings, and names the reward type strings it is
 * matched against. The setters treat an empty string as no reward. An empty amount is stored as
 * "0". An empty type clears the id and zeroes the amount while leaving the previously stored type
 * in place.
 */
namespace Game.ModleMate
{
    public class RewardTask
    {
        string rewardType;
        public string rewardId ;
        string rewardNum;
        public string Rewardtype
        {
            get { return rewardType; }
            set {
                // Only an exact empty string takes this branch; null is not equal to string.Empty
                // and is stored as the type.
                if (value == string.Empty)
                {
                    rewardId = string.Empty;
                    rewardNum = "0";
                }
                else
                {
                    rewardType = value;
                }
            }
        }

        public string RewardNum
        {
            get { return rewardNum; }
            set {

                // A null amount is stored as null, not "0", because only the empty string is
                // matched.
                if (value == string.Empty)
                {
                    rewardNum = "0";
                }
                else
                {
                    rewardNum = value;
                }
            }
        }
    }

    public class RewardType
    {
        public const string moneyType = "coin";
        public const string clothType = "cloth";
        public const string favorType = "npc_favor";
        public const string favorTypeLv = "npc_favor_lv";
        public const string ticket = "ticket";
        public const string igone = "money_enchant";

        //控制抽奖发奖 放置命名修改
        public const string lottery_points_heart = "lottery_points_heart";
        public const string lottery_points_diamond = "lottery_points_diamond";
        public const string lottery_points_activity = "lottery_points_activity";
    } 

}
