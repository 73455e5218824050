/*
 * Wraps a Dance for read-only access and adds a settable PInvil flag that starts false; neither
 * member changes the wrapped dance.
 */
using Game.Logic;

namespace Game.ModleMate
{
    public class PartyDance
    {	
		private Dance dance  ;

        public PartyDance(Dance pParty)  
        { 
			dance   = pParty ; 
        }

        /// <summary>
        /// 机构
        /// </summary>
        public Dance Dance_Party { get { return dance ; } }

        private bool pInvil=false;

        public bool PInvil
        {
            get { return pInvil; }
            set { pInvil = value; }
        }
    }
}
