namespace Game.Award
{
    public class NormalConfig
    {
        /// <summary>
        /// 成长礼包奖励个数 (GrowingGiftMod keeps nine slots)
        /// </summary>
        public const int MAX_GROWING_GIFT = 9;
    }
}
