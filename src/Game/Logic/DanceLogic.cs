using System.Collections.Generic;
using UnityEngine;
using Game.ModleMate;

namespace Game.Logic
{
    /// <summary>
    /// 派对舞逻辑: the party chosen on the invitation or address screens (or resumed by
    /// continue_chapter) through the "SetCurDance" event, its time, influence and love counters
    /// with their events, the NPCs whose affection rose there, its music queue and background.
    /// Made at start-up so that continue_chapter's "SetCurDance" is heard.
    /// </summary>
    public class DanceLogic : Singleton<DanceLogic>
    {
        public delegate void DanceDelegate();
        public delegate void LoveNumDelegate(int num);

        public event DanceDelegate InfluenceEvent;
        public event DanceDelegate TimeEvent;
        public event LoveNumDelegate LoveNumEvent;

        private Dance currDance;
        private string currDanceId;
        //派对背景, also the music_type of its dance music
        private string danceBG;
        private Material sprBack;
        private int danceTime;
        private int danceInfluence;
        private int danceLoveNum;
        private List<DanceNPC> currAllLoveNpc = new List<DanceNPC>();
        private List<DanceMusicMeta> listMusic;
        private Stack<int> sortMusic;

        public DanceLogic()
        {
            EventDispatch.Instance.AddEvent<Dance, string>("SetCurDance", SetCurDance);
        }

        /// <summary>
        /// 设置当前舞会; song is the party's background (null when it has none)
        /// </summary>
        private void SetCurDance(Dance dance, string song)
        {
            currDance = dance;
            currDanceId = dance.Id;
            danceBG = song;
            sprBack = null;
            listMusic = null;
            sortMusic = null;
            currAllLoveNpc.Clear();
            isTaegetShow = false;
            IsRavilWinFail = false;
            RivalFlower = 0;
            mCurrDanceNpc = null;
            DanceLoveNum = 0;
            DanceInfluence = 0;
            DanceTime = dance.Time;
        }

        public Dance CurrDance
        {
            get { return currDance; }
        }

        public string mCurrDanceId
        {
            get { return currDanceId; }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        public int DanceTime
        {
            get { return danceTime; }
            set
            {
                danceTime = value;
                if (TimeEvent != null)
                {
                    TimeEvent();
                }
            }
        }

        /// <summary>
        /// 人气(鲜花)
        /// </summary>
        public int DanceInfluence
        {
            get { return danceInfluence; }
            set
            {
                danceInfluence = value;
                if (InfluenceEvent != null)
                {
                    InfluenceEvent();
                }
            }
        }

        /// <summary>
        /// 本次派对获得的爱心
        /// </summary>
        public int DanceLoveNum
        {
            get { return danceLoveNum; }
            set
            {
                danceLoveNum = value;
                if (LoveNumEvent != null)
                {
                    LoveNumEvent(danceLoveNum);
                }
            }
        }

        public void AddInfluence(int num)
        {
            DanceInfluence = danceInfluence + num;
        }

        /// <summary>
        /// The party screen shows the influence it finds without flowers: true once the party has
        /// some (a resumed party, or coming back to the screen).
        /// </summary>
        public bool IsFirstEnter
        {
            get { return danceInfluence > 0; }
        }

        /// <summary>
        /// 目标界面已自动打开过
        /// </summary>
        public bool isTaegetShow { get; set; }

        /// <summary>
        /// 好感上升的Npc
        /// </summary>
        public List<DanceNPC> CurrAllLoveNpc
        {
            get { return currAllLoveNpc; }
        }

        /// <summary>
        /// 当前舞会中的Npc
        /// </summary>
        public DanceNPC GetItemCurrAllLoveNpc(string npcId)
        {
            if (currDance == null || currDance.NPC == null)
            {
                return null;
            }
            List<DanceNPC> list = currDance.NPC;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].NPCId == npcId)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 好感变化: the NPC takes the new level and joins the love list
        /// </summary>
        public void AddCurrLoveNpc(DanceLoves love)
        {
            DanceNPC npc = love.DanceNpcs;
            npc.Anity = love.LevelLv;
            if (!currAllLoveNpc.Contains(npc))
            {
                currAllLoveNpc.Add(npc);
            }
        }

        /// <summary>
        /// 好感/情报/跳舞对话: the party type picks the outcome for the NPC
        /// </summary>
        public void NpcGenFavorDanceDialog(DanceNPC npc, string hobby)
        {
            ((IDanceType)currDance).LoveUpDialog(npc, hobby);
        }

        /// <summary>
        /// 女仆舞会: the NPCs there are known by name
        /// </summary>
        public static bool IsGrilToDanceType()
        {
            Dance dance = Instance.CurrDance;
            return dance != null && dance.Type == Dance.rBarsType;
        }

        /// <summary>
        /// 舞会结束: true when the party was at a special address (not a normal party), so the
        /// player goes back to the address map
        /// </summary>
        public bool ClearCurrDance()
        {
            bool isSpecial = currDance != null && currDance.Type != Dance.rPartyType;
            if (currDance != null && currDance.NPC != null)
            {
                for (int i = 0; i < currDance.NPC.Count; i++)
                {
                    currDance.NPC[i].CrearBpc();
                }
            }
            currDance = null;
            currDanceId = null;
            danceBG = null;
            sprBack = null;
            listMusic = null;
            sortMusic = null;
            currAllLoveNpc.Clear();
            isTaegetShow = false;
            mCurrDanceNpc = null;
            danceTime = 0;
            danceInfluence = 0;
            danceLoveNum = 0;
            return isSpecial;
        }

        /// <summary>
        /// 下一首舞曲: the party's tracks in a random order, null once all were played
        /// </summary>
        public DanceMusicMeta GetNextMusicToSort()
        {
            if (sortMusic == null)
            {
                ConfigDanceMusic.ReadConfigDanceMusic();
                listMusic = ConfigDanceMusic.GetCurrentMusicTag(danceBG);
                sortMusic = ConfigDanceMusic.RangeIndex(0, listMusic.Count);
            }
            if (sortMusic.Count == 0)
            {
                return null;
            }
            return listMusic[sortMusic.Pop()];
        }

        /// <summary>
        /// 舞曲界面
        /// </summary>
        public RectTransform damceMusic { get; set; }

        /// <summary>
        /// 派对背景
        /// </summary>
        public Material SprBackTuextur
        {
            get
            {
                if (sprBack == null && !string.IsNullOrEmpty(danceBG))
                {
                    sprBack = Singleton<AssetsBundleManage>.Instance.LoadAbundleMateBack(danceBG, danceBG);
                }
                return sprBack;
            }
        }

        /// <summary>
        /// 正在跳舞(对决)的Npc, set by the party driver
        /// </summary>
        public DanceNPC mCurrDanceNpc { get; set; }

        /// <summary>
        /// 派对场景里的PVP模型
        /// </summary>
        public DancePvp mDancePvp
        {
            get { return Object.FindObjectOfType<DancePvp>(); }
        }

        /// <summary>
        /// 对手对决的胜负
        /// </summary>
        public bool IsRavilWinFail { get; set; }

        /// <summary>
        /// 对手对决赢得的鲜花
        /// </summary>
        public int RivalFlower { get; set; }
    }
}
