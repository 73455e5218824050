/*
 * Describes a dance as a data object with configuration fields, plus two of its concrete kinds,
 * party and tower, that each decide the outcome of one affection round. DanceTypeGet maps the Type
 * string to the matching subclass by casting the instance itself, so an object resolves only under
 * the type constant its constructor stored. Both LoveUpDialog versions read and write the static
 * danceOption held in Dance. That value records the last outcome: 1 after AddGen, 2 after
 * m_Favor++, 3 after setting NpcDanceDialog.IsDances. It steers the next random draw, including
 * across the repeated calls made by CountionDance.CreatTreeDialog.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game;
using Game.Sockets;
using Game.Tool;
using UnityEngine;

namespace Game.ModleMate
{
    /// <summary>
    /// 舞会
    /// </summary>
    public class Dance : Modle
    {
        public int NumCount = 0;
        /// <summary>
        /// Values of Type, compared by DanceTypeGet; rBarsType is "maid", the value
        /// LovePools.MainDialog also checks.
        /// </summary>
        public const string rPartyType = "party";
        public const string rBarsType = "maid";
        public const string rSlumType = "slum";
        public const string rTowerType = "tower";
        public const string rBarType = "bar";
        private string nCurrCreatTime;
        //---------------------------------------------------
        //参考字段
        private string configId;
        private string configBG;
        private string configName;
        /// <summary>
        /// Set only by subclass constructors; Type exposes it read-only, and SpcialFunc returns it
        /// for "DanceType".
        /// </summary>
        protected string configType;
        private string configTitle;
        private string configNature;
        private string configFamliy;
        private int configLevel;
        private int configStar;
        private int configdiff;
        private int configTime;
        private int configTimes;
        private int nPoewrCost;
        private string configInvitations;
        private string configITemplate;
        private int configPos;
        private List<DanceNPC> configNpc;
        private List<DanceTakle> configTakle;
        private int randomImage;
        private int randomScentence;
        public int unlimited;
        //货币（0为军票，1为炸弹）
        public int passport;
        private string taskName = string.Empty;
        /// <summary>
        /// Static and shared by every Dance subclass, so the last LoveUpDialog outcome of any dance
        /// carries into the next call on any other; it starts at 0, and no method in this file sets
        /// it back to 0.
        /// </summary>
        protected static int danceOption = 0;

        /// <summary>
        /// 随机图片
        /// </summary>
        public int RandomImage
        {
            get { return randomImage; }
            set { randomImage = value; }
        }

        /// <summary>
        /// 随机语句
        /// </summary>
        public int RandomScentence
        {
            get { return randomScentence; }
            set { randomScentence = value; }
        }

        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }

        public string Id
        {
            get { return configId; }
            set { configId = value; }
        }

        public string BG
        {
            get { return configBG; }
            set { configBG = value; }
        }

        public string Name
        {
            get { return configName; }
            set { configName = value; }
        }

        public string Type
        {
            get { return configType; }
        }

        public string Title
        {
            get { return configTitle; }
            set { configTitle = value; }
        }

        //属性
        public string Nature
        {
            get { return configNature; }
            set { configNature = value; }
        }
        //所属阵营
        public string Famliy
        {
            get { return configFamliy; }
            set { configFamliy = value; }
        }

        public int Level
        {
            get { return configLevel; }
            set { configLevel = value; }
        }

        public int Star
        {
            get { return configStar; }
            set { configStar = value; }
        }

        public int Time
        {
            get { return configTime; }
            set { configTime = value; }
        }

        /// <summary>
        /// 次数
        /// </summary>
        public int Times
        {
            get { return configTimes; }
            set { configTimes = value; }
        }

        public int Diff
        {
            get { return configdiff; }
            set { configdiff = value; }
        }

        /// <summary>
        /// 邀请函
        /// </summary>
        public string Invitations
        {
            get { return configInvitations; }
            // Null or empty input is ignored and the previous value is kept; otherwise each caret
            // becomes a comma, so "a^b" is stored as "a,b".
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string item = value.Replace("^", ",");
                    configInvitations = item;
                }
            }
        }

        /// <summary>
        /// 邀请函模板
        /// </summary>
        public string ITemplate
        {
            get { return configITemplate; }
            set { configITemplate = value; }
        }

        public int Pos
        {
            get { return configPos; }
            set { configPos = value; }
        }
        /// 体力
        public int PowerCost
        {
            get { return nPoewrCost; }
            set { nPoewrCost = value; }
        }

        public string CurrCreatTime
        {
            get { return nCurrCreatTime; }
            set { nCurrCreatTime = value; }
        }

        public List<DanceNPC> NPC
        {
            // Returns the stored list, or null when none was assigned; CountionDance assigns it
            // from CurrAllDanceNpc.
            get
            {
                if (configNpc != null)
                {
                    return configNpc;
                }
                return null;
            }
            set
            {
                configNpc = value;
            }
        }

        public List<DanceTakle> Takle
        {
            get
            {
                if (configTakle != null)
                {
                    return configTakle;
                }
                return null;
            }
            set
            {
                configTakle = value;
            }
        }

        /// <summary>
        /// 生成舞会
        /// </summary>
        /// <param name="dance"></param>
        /// <returns></returns>
        public static IDanceType DanceTypeGet(Dance dance)
        {
            // Each case casts with as, so the result is null if the object's class does not match
            // its Type; an unknown Type also yields null.
            switch (dance.Type)
            {
                case rPartyType:
                    return dance as PartysDance;
                case rBarsType:
                    return dance as BarsDance;
                case rTowerType:
                    return dance as TowerDance;
                case rSlumType:
                    return dance as SlumDance;
                case rBarType:
                    return dance as BarDance;
            }
            return null;
        }
    }

    /// <summary>
    /// 跳舞
    /// </summary>
    public class PartysDance : Dance, IDanceType, IDanceSpcial
    {
        /// <summary>
        /// This field has the same name as the inherited Id property, so inside the class Id refers
        /// to this field, and ID returns the constructor argument rather than configId.
        /// </summary>
        string Id;
        /// <summary>
        /// Pool id returned for "LovePool"; LovePools stores the pool with this id under
        /// TalkPoolEnum.TPElove.
        /// </summary>
        private string mLovePool = "5000023";
        public PartysDance(string danceID)
        {
            Id = danceID;
            // Storing the party constant makes the inherited Type, and therefore DanceTypeGet,
            // resolve this object as a PartysDance.
            configType = Dance.rPartyType;
        }

        //入口参数:"LovePool" 失恋池
        public string SpcialFunc(string typeName)
        {
            // "LovePool" yields the pool id, "DanceType" yields the type string, and any other
            // name yields an empty string.
            string sLovePool = string.Empty;
            if (typeName == "LovePool")
            {
                sLovePool = mLovePool;
            }
            else if (typeName == "DanceType")
            {
                sLovePool = configType;
            }
            return sLovePool;
        }

        public bool LoveUpDialog(DanceNPC _danceNpc, string _hobby)
        {
            // Returns false for a null NPC or one flagged by IsNorLove, leaving danceOption
            // unchanged; every other path updates danceOption and returns true.
            if (_danceNpc == null)
            {
                return false;
            }
            string _npcId = _danceNpc.NPCId;
            if (DanceNPC.IsNorLove(_npcId))
            {
                return false;
            }
            DanceNPC danceNpc = _danceNpc;
            int rnd = 0;
            //多次选跳舞 

            bool isNorFavor = DanceNPC.IsNorFavor(_npcId);
            bool isToDance = false;
            // The dance branch covers NPCs flagged IsNorDance, and female NPCs not flagged
            // IsGireDance; it never produces outcome 3.
            if (DanceNPC.IsNorDance(_npcId) || (danceNpc.PartyNpc.npc_sex == "女" && !DanceNPC.IsGireDance(_npcId)))
            {
                isToDance = true;
            }
            UnityEngine.Debug.Log("LoveUpDialog : " + danceOption);
            if (isToDance)
            {
                // In the dance branch, an NPC flagged IsNorFavor always gets outcome 1.
                if (isNorFavor)
                {
                    danceOption = 1;
                    danceNpc.AddGen(_hobby);
                }
                else
                {
                    // Otherwise the outcomes alternate: after 1 comes 2, after 2 comes 1, and
                    // after 0 or 3 a 50/50 draw picks either.
                    if (danceOption == 1)
                    {
                        danceOption = 2;
                        danceNpc.m_Favor++;
                    } else if (danceOption == 2)
                    {
                        danceOption = 1;
                        danceNpc.AddGen(_hobby);
                    }
                    else
                    {
                        rnd = UnityEngine.Random.Range(0, 100);
                        if (rnd < 50)
                        {
                            danceOption = 1;
                            danceNpc.AddGen(_hobby);
                        }
                        else
                        {
                            danceOption = 2;
                            danceNpc.m_Favor++;
                        }
                    }
                   
                }
                UnityEngine.Debug.Log("LoveUpDialog : " + danceOption);
                return true;
            }
            // Outside the dance branch, an IsNorFavor NPC alternates between 1 and 3, with a 50/50
            // draw after 0 or 2.
            if (isNorFavor)
            {
                if (danceOption == 1)
                {
                    danceOption = 3;
                    danceNpc.NpcDanceDialog.IsDances = true;
                } else if (danceOption == 3)
                {
                    danceOption = 1;
                    danceNpc.AddGen(_hobby);
                }
                else
                {
                    rnd = UnityEngine.Random.Range(0, 100);
                    if (rnd < 50)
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
            else
            {
                // Other NPCs never repeat outcome 1 or 2 directly: after 1 the draw is between 2
                // and 3, and after 2 it is between 1 and 3.
                if (danceOption == 1)
                {
                    rnd = UnityEngine.Random.Range(0, 100);
                    if (rnd < 50)
                    {
                        danceOption = 2;
                        danceNpc.m_Favor++;
                    }
                    else
                    {
                        danceOption = 3;
                        danceNpc.NpcDanceDialog.IsDances = true;
                    }
                }
                else if (danceOption == 2)
                {
                    rnd = UnityEngine.Random.Range(0, 100);
                    if (rnd < 50)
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
                    // After 0 or 3 all three outcomes are possible: Range(0, 150) gives 0 to 149,
                    // so 0–49 gives 1, 50–99 gives 2 and 100–149 gives 3, one third each.
                    rnd = UnityEngine.Random.Range(0, 150);
                    if (rnd < 50)
                    {
                        danceOption = 1;
                        danceNpc.AddGen(_hobby);
                    }
                    else if (rnd < 100)
                    {
                        danceOption = 2;
                        danceNpc.m_Favor++;
                    }
                    else
                    {
                        danceOption = 3;
                        danceNpc.NpcDanceDialog.IsDances = true;
                    }
                }
            }

            UnityEngine.Debug.Log("LoveUpDialog : "+ danceOption);
            return true;
        }

        public string ID
        {
            get { return Id; }
            private set { Id = value; }
        }

        /// <summary>
        /// Returns the party constant, the same value the constructor stores in configType.
        /// </summary>
        public string Type
        {
            get
            {
                return Dance.rPartyType;
            }
        }
    }

    /// <summary>
    /// Uses the same pool id and SpcialFunc as PartysDance, but its LoveUpDialog only ever produces
    /// outcomes 1 and 2.
    /// </summary>
    public class TowerDance : Dance, IDanceType, IDanceSpcial
    {
        string Id;
        private string mLovePool = "5000023";
        public TowerDance(string danceID)
        {
            Id = danceID;
            configType = Dance.rTowerType;
        }

        //入口参数:"LovePool" 失恋池
        public string SpcialFunc(string typeName)
        {
            string sLovePool = string.Empty;
            if (typeName == "LovePool")
            {
                sLovePool = mLovePool;
            }
            else if (typeName == "DanceType")
            {
                sLovePool = configType;
            }
            return sLovePool;
        }

        public bool LoveUpDialog(DanceNPC _danceNpc, string _hobby)
        {
            if (_danceNpc == null)
            {
                return false;
            }
            string _npcId = _danceNpc.NPCId;
            if (DanceNPC.IsNorLove(_npcId))
            {
                return false;
            }
            DanceNPC danceNpc = _danceNpc;
            // An NPC flagged IsNorFavor always gets outcome 1.
            if (DanceNPC.IsNorFavor(_npcId))
            {
                danceNpc.AddGen(_hobby);
                Dance.danceOption = 1;
                return true;
            }
            // randomValue runs from 0 to 65; below 33, or after outcome 2, the result is 1, and
            // otherwise it is 2. For example, after outcome 1 a value of 40 gives 2 and a value of
            // 12 gives 1 again.
            int randomMode = 66;
            int randomValue = UnityEngine.Random.Range(0,randomMode);
            if ( randomValue < 33 || Dance.danceOption == 2)
            {
                Dance.danceOption = 1;
                danceNpc.AddGen(_hobby);

            } else if ( Dance.danceOption == 1 || ( randomValue < 66))
            {
                Dance.danceOption = 2;
                danceNpc.m_Favor++;
            }
            else
            {
                return false;
            }
            return true;
        }

        public string ID
        {
            get { return Id; }
            private set { Id = value; }
        }
        /// <summary>
        /// Returns the tower constant, matching the configType set in the constructor.
        /// </summary>
        public string Type
        {
            get
            {
                return Dance.rTowerType;
            }
        }
    }
}
