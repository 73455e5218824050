/*
 * Implements the bar-type dance. It stores a dance id and tags the inherited config type with
 * Dance.rBarType. SpcialFunc answers string lookups for the love pool id and the type.
 * LoveUpDialog picks one of three rewards for a dance NPC on each call: option 1 calls AddGen with
 * the hobby, option 2 adds one to m_Favor, and option 3 sets NpcDanceDialog.IsDances. The chosen
 * option is kept in the inherited danceOption field, and the next call reads it, so in most
 * branches the last option is not picked again.
 */
using UnityEngine;
using System;
using Game.Tool;

namespace Game.ModleMate
{
    public class BarDance : Dance, IDanceType, IDanceSpcial
    {
        /// <summary>
        /// Backing field for the ID property, which has a private setter; the constructor sets it.
        /// </summary>
        string Id;

        //爱神接收池
        string mLovePool = "5000023";
        /// <summary>
        /// Sets both the id and configType, so SpcialFunc can answer the "DanceType" key as soon as
        /// the object exists.
        /// </summary>
        public BarDance(string danceID)
        {
            Id = danceID;
            configType = Dance.rBarType;
        }

        /// <summary>
        /// Returns the love pool id for "LovePool" and the config type for "DanceType". Any other
        /// key, including null, gives an empty string.
        /// </summary>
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
        //达到纯爱值对该舞供应者进行对话
        public bool LoveUpDialog(DanceNPC _danceNpc, string _hobby)
        {
            // A null NPC returns false and leaves danceOption unchanged.
            if (_danceNpc == null)
            {
                return false;
            }
			
            string _nid = _danceNpc.NPCId;
            //只有纯爱舞
            if (DanceNPC.IsNorLove(_nid))
            {
                return false;
            }
			//检测如果超出纯爱值
            DanceNPC danceNpc = _danceNpc;
            int baifen = 0;
            // The favor and canDance flags together select one of four branches below.
            bool favor = DanceNPC.IsNorFavor(_nid);
            bool canDance = false;
            // canDance holds when IsNorDance is true, or when the NPC's npc_sex equals the literal
            // here and IsGireDance is false.
            if (DanceNPC.IsNorDance(_nid) || (danceNpc.PartyNpc.npc_sex == "女" && !DanceNPC.IsGireDance(_nid)))
            {
                canDance = true;
            }
			// Logs the option left by the previous call, before this call updates it.
			Debug.Log ("LoveUpDialog : " + danceOption);
            if (canDance)
            {
                // Only options 1 and 2 occur here. If favor is also set, option 1 is forced every
                // time. Otherwise 1 and 2 alternate, and any other previous value (such as 0 or 3
                // from another branch) is settled by a coin flip.
                if (favor)//只有纯爱
                {
                    danceOption = 1;//直接对白亲密度起升
                    danceNpc.AddGen(_hobby);
                }
                else if (danceOption == 1)//没有爱心只有纯爱那下次就是加好感
                {
                    danceOption = 2;
                    danceNpc.m_Favor += 1;
                }
                else if (danceOption == 2)
                {
                    danceOption = 1;
                    danceNpc.AddGen(_hobby);
                }
                else
                {
                    // Integer Range excludes its maximum, so baifen is 0..99 and the < 50 test
                    // splits it evenly.
                    baifen = UnityEngine.Random.Range(0, 100);
                    if (baifen < 50)
                    {
                        danceOption = 1;
                        danceNpc.AddGen(_hobby);
                    }
                    else
                    {
                        danceOption = 2;
                        danceNpc.m_Favor += 1;
                    }
                }
				Debug.Log ("LoveUpDialog : " + danceOption);
                return true;
            }
            else
            {
                // The choice here is between options 1 and 3. They alternate, and any other
                // previous value gets a 50/50 pick.
                if (favor)//当时只有爱心怎么给
                {
                    if (danceOption == 1)//直接曲线救国去加爱心
                    {
                        danceOption = 3;
                        danceNpc.NpcDanceDialog.IsDances = true;
                    }
                    else if (danceOption == 3)
                    {
                        danceOption = 1;
                        danceNpc.AddGen(_hobby);
                    }
                    else
                    {
                        baifen = UnityEngine.Random.Range(0, 100);
                        if (baifen < 50)
                        {
                            danceOption = 1;
                            danceNpc.AddGen(_hobby);
                        }
                        else
                        {
                            danceOption = 3;
                            danceNpc.NpcDanceDialog.IsDances = true;
                        }
                    }
                }
                else//两个都不是
                {
                    // With neither flag set, a previous 1 leads to option 2 or 3, and a previous 2
                    // leads to option 1 or 3, each at 50/50.
                    if (danceOption == 1)//亲密度和爱心都成功不
                    {
                        baifen = UnityEngine.Random.Range(0, 100);
                        if (baifen < 50)
                        {
                            danceOption = 2;
                            danceNpc.m_Favor += 1;
                        }
                        else
                        {
                            danceOption = 3;
                            danceNpc.NpcDanceDialog.IsDances = true;
                        }
                    }
                    else if (danceOption == 2)
                    {
                        baifen = UnityEngine.Random.Range(0, 100);
                        if (baifen < 50)
                        {
                            danceOption = 1;
                            danceNpc.AddGen(_hobby);
                        }
                        else
                        {
                            danceOption = 3;
                            danceNpc.NpcDanceDialog.IsDances = true;
                        }
                    }
                    else
                    {
                        // Any other previous value draws from 0..149, which gives each option one
                        // third: 0..49 is option 1, 50..99 is option 2 and 100..149 is option 3.
                        // For example, baifen 120 sets option 3 and marks the dialog with
                        // IsDances.
                        baifen = UnityEngine.Random.Range(0, 150);
                        if (baifen < 50)
                        {
                            danceOption = 1;
                            danceNpc.AddGen(_hobby);
                        }
                        else if (baifen < 100)
                        {
                            danceOption = 2;
                            danceNpc.m_Favor += 1;
                        }
                        else
                        {
                            danceOption = 3;
                            danceNpc.NpcDanceDialog.IsDances = true;
                        }
                    }
                }
				Debug.Log ("LoveUpDialog : " + danceOption);
                return true;
            }
        }
        /// <summary>
        /// Public id with a private setter; it reads the field the constructor set.
        /// </summary>
        public string ID 
        {
            private set { Id = value; }
            get { return Id; }
        }
        public string Type
        {
            // Returns the shared constant directly, not the configType field.
            get { return rBarType; }
        }
    }
}
