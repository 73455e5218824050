/*
 * Adds a selection count to Metadata that starts at 1 and is replaced by SetSelectNum with the
 * lottery gift count for this item's Id.
 */
namespace Lottery
{
    using Game.ModleMate;

    public class MateriaIcon : Metadata
    {
        private int selectNum = 1;

        public int SelectNum
        {
            get
            {
                return this.selectNum;
            }
        }

        public void SetSelectNum(int type)
        {
            this.selectNum = UserPlayer.Instance.LotteryGift.GetNum(type, base.Id);
        }
    }
}
