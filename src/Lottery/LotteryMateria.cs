namespace Lottery
{
    using Game.ModleMate;

    /// <summary>
    /// A material of a prize list: the material and how many of it the chosen list gives.
    /// </summary>
    public class LotteryMateria : MateriaIcon
    {
        private Materia lotMateria;

        public LotteryMateria(int id)
        {
            base.Id = id;
        }

        /// <summary>
        /// Set to null, it is looked up again by id in the material table on the next read.
        /// </summary>
        public Materia LotMateria
        {
            get
            {
                if (this.lotMateria == null)
                {
                    this.lotMateria = MateriaStream.Instance.GetMateria(base.Id);
                }
                return this.lotMateria;
            }
            set
            {
                this.lotMateria = value;
            }
        }
    }
}
