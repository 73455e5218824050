/*
 * Restores an unfinished dance from a server reply and keeps that state in static fields shared by
 * every caller. ContinueChapterSmg parses the reply and records the clothes and each NPC's
 * progress. It then finds the dance definition through DanceMgr, fills it from the chapter info
 * and announces it with the SetCurDance event. While filling the dance it calls CurrAllDanceNpc,
 * which builds the NPC list and runs extra affection rounds through CreatTreeDialog, so chapterNpc
 * must be loaded before that call. GetListClothModle and the read-only properties expose the
 * parsed state afterwards, and ResetIsCountion clears the unfinished flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using Game.Logic;
using Game.Sockets;
using Game.Tool;
using System.Security.Cryptography;

namespace Game.ModleMate
{
    public class CountionDance
    {
        //舞会主场景 
        public const string MAIN = "main";
        //舞会开始场景 
        public const string BEGIN = "begin";
        //舞会结束场景 
        public const string END = "end";

        /// <summary>
        /// One NPC's progress in the chapter, filled field by field from the matching keys under
        /// chapter_npc; npc_id comes from the JSON key itself.
        /// </summary>
        public class ChapterNpc
        {
            public int npc_id;
            public int fight_times;
            public int feeling;
            public int is_meet;
            public int feeling_level;
            public int feeling_level_used;
        }

        /// <summary>
        /// Chapter id taken from current_chapter and used to look up the dance definition; like
        /// every field here it is static, so only one restored chapter exists at a time.
        /// </summary>
        private static string chapterId;
        //舞会剩余时间
        private static int partyTime;
        //舞会影响力 
        private static int partyFlower;
        //舞会穿着服饰Id
        private static string[] clothList;
        //回合 
        private static string chapterStatus = null;
        //章节目标
        private static string[] chapterTarget;
        //舞会参会Npc
        private static ChapterNpc[] chapterNpc;
        //好感总值 
        private static int loveNum;
        //是否有未完成舞会 
        private static bool isCountion;

        //连舞会穿着服装
        public static string[] ClothList
        {
            get {
                return clothList;
            }
        }

        //是否有未完成舞会
        public static bool IsCountion
        {
            get {
                return isCountion;
            }
        }

        ///舞会开始状态
        public static string ChapterStatus
        {
            get { return chapterStatus; }
        }

        //好感总值 
        public static int LoveNum
        {
            get { return loveNum; }
        }

        //继续舞会
        public static void ContinueChapterSmg(string smg,bool _isContion = false)
        {
            // ContinueChapterSmg is the only place that resets loveNum; later steps add
            // dance_heart and each counted NPC's feeling_level to it.
            loveNum = 0;
            Debug.Log(_isContion);
            // A false flag clears the unfinished-dance state and skips parsing, leaving the other
            // static fields as the previous call left them.
            if (!_isContion)
            {
                isCountion = _isContion;
                return;
            }
            JSONNode msg_value = null;
            // A reply that fails to parse also marks no unfinished dance.
            try
            {
                msg_value = JSONNode.Parse(smg)[HttpKeys.Key_data];
            }
            catch
            {
                isCountion = false;
                return;
            }
            chapterId = (string)msg_value["current_chapter"]["chapter_id"];
            ///舞会剩余时间
            partyTime = msg_value["party_time"].AsInt;
            ///舞会影响力
            partyFlower = msg_value["party_flower"].AsInt;
            ///当前章节信息
            chapterStatus = (string)msg_value["current_chapter"]["status"];
            ///舞会穿着服饰信息
            JSONArray msg_cloth_list = msg_value["current_chapter"]["cloth_list"].AsArray;
            //舞会时间
            Debug.Log("舞会时间：" + partyTime);
            Debug.Log("舞会影响力：" + partyFlower);
            ///舞会穿着服饰ID
            int count = msg_cloth_list == null ? 0 : msg_cloth_list.Count;
            // A missing cloth_list gives an empty clothList rather than null, so GetListClothModle
            // then returns an empty list.
            clothList = new string[count];
            for (int i = 0; i < count; i++)
            {
                Debug.Log("舞会穿着服装：" + (string)msg_cloth_list[i]);
                clothList[i] = (string)msg_cloth_list[i];
            }
            ///舞会参加NPC
            JSONClass msg_chapter_npc = msg_value["chapter_npc"] as JSONClass;
            string[] keys = msg_chapter_npc.Keys();
            count = keys == null ? 0 : keys.Length;
            chapterNpc = new ChapterNpc[count];
            for (int i = 0; i < count; i++)
            {
                ChapterNpc npcItem = new ChapterNpc();
                Debug.Log("舞会NPC列表：" + keys[i]);
                // The NPC id is parsed from the object key with FontTool.tryParse, and the
                // remaining fields are read from the object under that key.
                npcItem.npc_id = FontTool.tryParse(keys[i]);
                npcItem.feeling = msg_chapter_npc[keys[i]]["feeling"].AsInt;
                npcItem.fight_times = msg_chapter_npc[keys[i]]["fight_times"].AsInt;
                npcItem.is_meet = msg_chapter_npc[keys[i]]["is_meet"].AsInt;
                npcItem.feeling_level = msg_chapter_npc[keys[i]]["feeling_level"].AsInt;
                npcItem.feeling_level_used = msg_chapter_npc[keys[i]]["feeling_level_used"].AsInt;
                chapterNpc[i] = npcItem;
            }

            Debug.Log("连舞会ID："+ chapterId);
            // The chapter id selects the dance definition; when none is found, the dance fields,
            // influence and NPC requests below are all skipped, yet isCountion still ends true.
            IDanceType dType =Singleton<DanceMgr>.Instance.DanceTypeGet(chapterId);
            if (dType != null)
            {
                Debug.Log("断线重连舞会ID： " + dType.Type);
            }
            GameStartLogic.Instance.Invitation.DanceUserListClear();
            if (dType != null)
            {
                Dance mDance = dType as Dance;
                string sBG = null;
                if (!string.IsNullOrEmpty(mDance.BG))
                {
                    sBG = mDance.BG;
                }
                
                JSONNode msg_chapter_info = msg_value["current_chapter"]["chapter_info"];
                string Family = (string)msg_chapter_info["party_faction"];
                int m_Diff = msg_chapter_info["party_difficulty"].AsInt;
                string m_Nature = (string)msg_chapter_info["party_attribute"];
                string m_BG = (string)msg_chapter_info["party_background"];
                string m_Title = (string)msg_chapter_info["party_theme"];
                int m_Level = msg_chapter_info["level"].AsInt;
                int sTime = msg_chapter_info["party_time"].AsInt;
                int nPowerCost = msg_chapter_info["party_power_cost"].AsInt;
                // dance_heart is added before CurrAllDanceNpc runs, so with dance_heart 3 and two
                // counted NPCs at feeling_level 2 and 4, loveNum ends at 9.
                loveNum += msg_chapter_info["dance_heart"].AsInt;
                // Time takes the top-level party_time read earlier, not the value inside
                // chapter_info.
                mDance.Time = partyTime;
                mDance.Level = m_Level;
                // Building the NPC list also adds to loveNum and may run extra LoveUpDialog
                // rounds, so it must come after chapterNpc is filled above.
                mDance.NPC = CurrAllDanceNpc(mDance);
                mDance.BG = m_BG;
                mDance.Diff = m_Diff;
                mDance.Nature = m_Nature;
                mDance.Title = m_Title;
                mDance.Famliy = Family;
                mDance.PowerCost = nPowerCost;
                GameStartLogic.Instance.Invitation.DanceUserListClear();
                string sbgm = null;
                if (!string.IsNullOrEmpty(mDance.BG))
                {
                    sbgm = mDance.BG;
                }

                // Listeners receive the dance and its background, read after BG was overwritten
                // with party_background; the second argument is null when that value is empty.
                Singleton<EventDispatch>.Instance.TriggerEvent("SetCurDance",mDance,sbgm);
                //设置影响力;
                Singleton<DanceLogic>.Instance.AddInfluence(partyFlower);
                // This loop handles only NPCs with a positive feeling_level and feeling_level_used
                // 0; NPCs with a positive feeling_level_used were handled in CurrAllDanceNpc.
                for (int nC = chapterNpc == null ? 0 : chapterNpc.Length, i = 0; i < nC; i++)
                {
                    ChapterNpc itemNpc = chapterNpc[i];
                    if(itemNpc == null || itemNpc.npc_id == 0)
                    {
                        continue;
                    }
                    if (itemNpc.feeling_level <= 0 || itemNpc.feeling_level_used != 0)
                    {
                        continue;
                    }
                    // Only NPCs for which DanceLogic.GetItemCurrAllLoveNpc returns an entry get
                    // the npc_happy special-dialog request, which passes that NPC's NpcTaskDialog.
                    DanceNPC dNpc = Singleton<DanceLogic>.Instance.GetItemCurrAllLoveNpc(itemNpc.npc_id.ToString());
                    if (dNpc != null)
                    {
                        SpecialMode Smode = new SpecialMode(UserPlayer.Instance.uid, Singleton<DanceLogic>.Instance.mCurrDanceId, itemNpc.npc_id.ToString(), "npc_happy");
                        string js = JsonUtility.ToJson(Smode);
                        new HttpPublishClient(js, "has_special_dialog", dNpc.NpcTaskDialog, 1);
                    }
                    // An NPC with is_meet 0 is also appended to CurrAllLoveNpc; the feeling_level
                    // test repeats what the guard above already ensures.
                    if (dNpc != null && itemNpc.feeling_level > 0 && itemNpc.is_meet == 0)
                    {
                        Singleton<DanceLogic>.Instance.CurrAllLoveNpc.Add(dNpc);
                    }
                }
            }

            // Reached whenever parsing succeeded, whether or not a dance definition was found.
            isCountion = true;
        }

        //舞会Npc
        public static List<DanceNPC> CurrAllDanceNpc(Dance dance)
        {
            // Each listed NPC becomes a new DanceNPC built from its NpcModle; null entries and id
            // 0 are skipped, and an empty or missing chapterNpc yields an empty list.
            List<DanceNPC> ls = new List<DanceNPC>();
            //Npc好感度 
            for (int nC = chapterNpc == null ? 0 : chapterNpc.Length, i = 0; i < nC; i++)
            {
                ChapterNpc npcitem = chapterNpc[i];
                if (npcitem == null || npcitem.npc_id == 0)
                {
                    continue;
                }
                NpcModle nmodel = Singleton<NpcModleMgr>.Instance.GetNpcModle(npcitem.npc_id.ToString());
                DanceNPC npc = new DanceNPC(nmodel);
                npc.NPCId = nmodel.npc_id;
                if (npc.NpcRival != null && npcitem.fight_times != 0)
                {
                    DialogTreeModle NpcRivalDialog;
                    npc.NpcRival.GetTreesObject(out NpcRivalDialog);
                }
                // NPCs flagged by IsNorLove get affection 0 and add nothing to loveNum; the rest
                // take their feeling_level.
                if (DanceNPC.IsNorLove(npc.NPCId))
                {
                    //好感度;
                    npc.Anity = 0;
                }
                else
                {
                    //好感度;
                    npc.Anity = npcitem.feeling_level;
                    // Each call adds to loveNum again, and only ContinueChapterSmg resets it, so
                    // calling this twice counts each NPC twice.
                    loveNum += npcitem.feeling_level;
                    npc.isTaskDialog = npcitem.feeling_level_used > 0;
                    // With feeling_level 5 and feeling_level_used 2, CreatTreeDialog runs 3
                    // LoveUpDialog rounds; when feeling_level_used is not below feeling_level, the
                    // count is zero or less and nothing runs.
                    if (npcitem.feeling_level_used > 0)
                    {
                        int dcount = npcitem.feeling_level - npcitem.feeling_level_used;
                        CreatTreeDialog(npc, dance, dcount);
                    }

                }
                npc.NPCIdSort = 0;
                ls.Add(npc);
            }
            return ls;
        }

        /// <summary>
        /// Runs count rounds of the dance's LoveUpDialog, each with hobby1 or hobby2 chosen 50/50
        /// because Random.Range(0, 2) returns 0 or 1; the explicit cast throws InvalidCastException
        /// if the dance does not implement IDanceType.
        /// </summary>
        private static void CreatTreeDialog(DanceNPC mpdle, Dance m_Dance, int count)
        {
            for (int i = 0; i < count; i++)
            {
                //选择Npc爱好话题池
                string hobby = mpdle.PartyNpc.npc_hobby1;
                int randos = UnityEngine.Random.Range(0, 2);
                if (randos == 1)
                {
                    hobby = mpdle.PartyNpc.npc_hobby2;
                }
                ((IDanceType)m_Dance).LoveUpDialog(mpdle, hobby);
            }
        }

        /// <summary>
        /// 舞会穿着服饰
        /// </summary>
        /// <returns></returns>
        public static List<ClothModle> GetListClothModle()
        {
            // Cloth ids are parsed with FontTool.tryParse and looked up in ClothModleMgr; ids with
            // no model are dropped, so the list can be shorter than clothList.
            List<ClothModle> ls = new List<ClothModle>();
            for (int nC = clothList == null ? 0 : clothList.Length, i = 0; i < nC; i++)
            {
                ClothModle cItem = Singleton<ClothModleMgr>.Instance.ClothIdToClothModleGet(FontTool.tryParse(clothList[i]));
                if (cItem != null)
                {
                    ls.Add(cItem);
                }
            }
            return ls;
        }

        /// <summary>
        /// 重置没有未完成舞会
        /// </summary>
        public static void ResetIsCountion()
        {
            // Only the flag is cleared; the parsed chapter data stays until the next
            // ContinueChapterSmg.
            isCountion = false;
        }
    }
}
