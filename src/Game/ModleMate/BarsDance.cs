/*
 * Implements the bars-type dance. It shares the IDanceType and IDanceSpcial contracts with the bar
 * dance, but its LoveUpDialog only adds one to the NPC's SpicalGril counter. SpcialFunc maps
 * "LovePool" to this type's pool id and "DanceType" to the inherited config type; any other key
 * gives an empty string.
 */
using System;
using Game.Tool;

namespace Game.ModleMate
{
    public class BarsDance : Dance, IDanceType, IDanceSpcial
    {
        private string id;
        //爱神接收池
        string mLovePool = "5000051";

        public BarsDance(string danceID)
        {
            Id = danceID;
            configType = Dance.rBarsType;
        }
        public string Type
        {
            get { return rBarsType; }
        }
        public string ID
        {
            private set { id = value; }
            get { return id; }
        }
        public bool LoveUpDialog(DanceNPC _danceNpc, string _hobby)
        {
            if (_danceNpc == null)
            {
                return false;
            }
            // Returns false only for a null NPC; every other NPC is incremented and true is
            // returned.
            _danceNpc.SpicalGril = _danceNpc.SpicalGril + 1;
            return true;
        }
        public string SpcialFunc(string typeName)
        {
            string value = string.Empty;
            if (typeName == "LovePool")
            {
                value = mLovePool;
            }
            else if (typeName == "DanceType")
            {
                value = configType;
            }
            return value;
        }
    }
}
