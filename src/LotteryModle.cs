/*
 * Declares a Lottery record with an integer id; number, ample-number, charge and limit values; and
 * two strings, TypeLottery and AmimeLottery. LotteryModle holds these records in a private
 * dictionary keyed by int, which the constructor creates empty.
 */
using System.Collections.Generic;
using Game.Tool;

public class LotteryModle
{
    /// <summary>
    /// Created empty by the constructor and visible only inside this class.
    /// </summary>
    private Dictionary<int, Lottery> dicLottery ;
    public LotteryModle()
    {
		dicLottery= new Dictionary<int, Lottery>();

    }

    private void LoadLotteryFile()
    {

    }

    /// <summary>
    /// Plain settable record. None of the setters check their values.
    /// </summary>
    public class Lottery
    {
        private int idLottery;

        public int IdLottery
        {
            get { return idLottery; }
            set { idLottery = value; }
        }

        private string typeLottery;

        public string TypeLottery
        {
            get { return typeLottery; }
            set { typeLottery = value; }
        }

        private int numLottery;

        public int NumLottery
        {
            get { return numLottery; }
            set { numLottery = value; }
        }

        private int ampleNumLottery;

        public int AmpleNumLottery
        {
            get { return ampleNumLottery; }
            set { ampleNumLottery = value; }
        }

        private int chargeLottery;

        public int ChargeLottery
        {
            get { return chargeLottery; }
            set { chargeLottery = value; }
        }

        private int limiteLottery;

        public int LimiteLottery
        {
            get { return limiteLottery; }
            set { limiteLottery = value; }
        }

        private string amimeLottery;

        public string AmimeLottery
        {
            get { return amimeLottery; }
            set { amimeLottery = value; }
        }
    }
}
