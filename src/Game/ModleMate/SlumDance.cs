/*
 * Slum dance type that, on top of the base Dance data, decides what a conversation yields each
 * time LoveUpDialog runs. Each call sets danceOption to 1, 2 or 3 and acts on the NPC: 1 adds a
 * general dialog for the hobby, 2 raises m_Favor by one, and 3 sets the NPC's dance dialog flag.
 * The outcome depends on the previous danceOption, the NPC's sex, the static DanceNPC id lists and
 * a random roll. SpcialFunc returns one of two fixed strings by name.
 */
using Game.Logic;
using UnityEngine;

namespace Game.ModleMate
{
    public class SlumDance : Dance, IDanceType, IDanceSpcial
    {
        private string id;
        private string mLovePool = "5000023";

        public SlumDance(string danceID)
        {
            Id = danceID;
            // configType and Type both report rSlumType, and SpcialFunc("DanceType") returns
            // configType.
            configType = rSlumType;

        }

        public string Type
        {
            get { return rSlumType; }
        }

        public string ID
        {
            get { return id; }
            private set { id = value; }
        }


        /// <summary>
        /// Returns false without changing anything for a null NPC or an id in NorLove; otherwise
        /// returns true. danceOption is not per NPC, so the value one call leaves behind steers the
        /// next call, whichever NPC it is for.
        /// </summary>
        public bool LoveUpDialog(DanceNPC _danceNpc, string _hobby)
        {
            if (_danceNpc == null)
            {
                return false;
            }

            string id = _danceNpc.NPCId;
            if (DanceNPC.IsNorLove(id))
            {
                return false;
            }
            DanceNPC d_npc = _danceNpc;
            int roll = 0;
            bool minFavor = DanceNPC.IsNorFavor(id);
            bool normal = false;
            // Normal NPCs only ever get outcomes 1 and 2. NorFavor ids always get 1; otherwise 1
            // and 2 alternate, and from any other previous value a roll below 50 out of 0..99
            // picks 1.
            if (DanceNPC.IsNorDance(id) || (d_npc.PartyNpc.npc_sex == "女" && !DanceNPC.IsGireDance(id)))
            {
                normal = true;
            }
            Debug.Log("LoveUpDialog : " + danceOption);
            if (normal)
            {
                if (minFavor)
                {
                    danceOption = 1;
                    d_npc.AddGen(_hobby);
                }
                else if (danceOption == 1)
                {
                    danceOption = 2;
                    d_npc.m_Favor++;
                }
                else if (danceOption == 2)
                {
                    danceOption = 1;
                    d_npc.AddGen(_hobby);
                }
                else
                {
                    roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 50)
                    {
                        danceOption = 1;
                        d_npc.AddGen(_hobby);
                    }
                    else
                    {
                        danceOption = 2;
                        d_npc.m_Favor++;
                    }
                }
                Debug.Log("LoveUpDialog : " + danceOption);
                return true;
            }
            // Other NPCs can reach the dance outcome 3. NorFavor ids alternate between 1 and 3.
            // For the rest, after 1 or 2 an even roll picks between the two other outcomes.
            if (minFavor)
            {
                if (danceOption == 1)
                {
                    danceOption = 3;
                    d_npc.NpcDanceDialog.IsDances = true;
                }
                else if (danceOption == 3)
                {
                    danceOption = 1;
                    d_npc.AddGen(_hobby);
                }
                else
                {
                    roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 50)
                    {
                        danceOption = 1;
                        d_npc.AddGen(_hobby);
                    }
                    else
                    {
                        danceOption = 3;
                        d_npc.NpcDanceDialog.IsDances = true;
                    }
                }
            }
            else
            {
                if (danceOption == 1)
                {
                    roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 50)
                    {
                        danceOption = 2;
                        d_npc.m_Favor++;
                    }
                    else
                    {
                        danceOption = 3;
                        d_npc.NpcDanceDialog.IsDances = true;
                    }
                }
                else if (danceOption == 2)
                {
                    roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 50)
                    {
                        danceOption = 1;
                        d_npc.AddGen(_hobby);
                    }
                    else
                    {
                        danceOption = 3;
                        d_npc.NpcDanceDialog.IsDances = true;
                    }
                }
                else
                {
                    // Range(0, 150) yields 0..149, so 0..49, 50..99 and 100..149 give outcomes 1,
                    // 2 and 3 with equal chance. This branch covers the starting value and any
                    // value other than 1 and 2.
                    roll = UnityEngine.Random.Range(0, 150);
                    if (roll < 50)
                    {
                        danceOption = 1;
                        d_npc.AddGen(_hobby);
                    }
                    else if (roll < 100)
                    {
                        danceOption = 2;
                        d_npc.m_Favor++;
                    }
                    else
                    {
                        danceOption = 3;
                        d_npc.NpcDanceDialog.IsDances = true;
                    }
                }
            }
            Debug.Log("LoveUpDialog : " + danceOption);
            return true;
        }



        /// <summary>
        ///  特殊方法 
        /// </summary>
        public string SpcialFunc(string typeName)
        {
            // Unrecognized names return an empty string.
            string strSpcial = string.Empty;
            if (typeName == "LovePool")
            {
                strSpcial =   mLovePool;
            }
            else if (typeName == "DanceType")
            {
                strSpcial = configType;
            }
            return strSpcial;
        }
    }
}
