namespace Lottery
{
    /// <summary>
    /// A cloth of a prize list: its icon and how many of it the chosen list gives.
    /// </summary>
    public class LotteryIcon : MateriaIcon
    {
        private IconModle lottIcon;

        public LotteryIcon(int id)
        {
            base.Id = id;
        }

        /// <summary>
        /// Set to null, it is looked up again by id in the icon table on the next read.
        /// </summary>
        public IconModle LottIcon
        {
            get
            {
                if (this.lottIcon == null)
                {
                    this.lottIcon = IconRead.Intante.FindIconId(base.Id);
                }
                return this.lottIcon;
            }
            set
            {
                this.lottIcon = value;
            }
        }

        /// <summary>
        /// 衣服类型 (kindId of the icon)
        /// </summary>
        public int TypeIcon
        {
            get
            {
                return this.LottIcon.kindId;
            }
        }
    }
}
