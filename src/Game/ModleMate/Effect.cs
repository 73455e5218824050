/*
 * Holds one cloth's effect record from the effect table: up to two effect ids with a three-value
 * position for each, plus two bundle-name fields that are set only through their properties.
 */
namespace Game.ModleMate
{
    public class Effect
    {
        private int EftClothId;
        private string EftEffectId;
        private string EftEffectId2;
        private float[] arrEftPos1;
        private float[] arrEftPos2;
        private string eftAbundl1;
        private string eftAbundl2;

        /// <summary>
        /// eftPos must have at least two entries; index 0 goes with the first id and index 1 with
        /// the second.
        /// </summary>
        public Effect(int eftClothId, string eftEffectId, string effect2, float[][] eftPos)
        {
            EftClothId = eftClothId;
            EftEffectId = eftEffectId;
            EftEffectId2 = effect2;
            arrEftPos1 = eftPos[0];
            arrEftPos2 = eftPos[1];
            // A cloth with a second effect is added to EnchantMgr's DicEnchant while the table
            // loads.
            if (!string.IsNullOrEmpty(effect2))
            {
                Singleton<EnchantMgr>.Instance.DicEnchant.Add(eftClothId);
            }
        }

        public int EftClothID
        {
            get { return EftClothId; }
        }

        public string EftEffectID
        {
            get { return EftEffectId; }
        }

        public string EftEffectID2
        {
            get { return EftEffectId2; }
        }

        public float[] EftPartyPOS
        {
            get { return arrEftPos1; }
        }

        public float[] EftDancePOS
        {
            get { return arrEftPos2; }
        }

        public string EftAbundl1
        {
            get { return eftAbundl1; }
            set { eftAbundl1 = value; }
        }

        public string EftAbundl2
        {
            get { return eftAbundl2; }
            set { eftAbundl2 = value; }
        }
    }
}
