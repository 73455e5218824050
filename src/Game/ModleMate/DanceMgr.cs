/*
 * Builds a registry of dance objects from two CSV tables when DanceMgr is constructed and hands
 * them out by id. ReadData first reads PartyHen.csv, then Party.csv. For each row, CreatDance
 * turns the type string into one of five dance classes and stores it under its id, and the row's
 * fields are copied onto the returned object. Party.csv rows also get up to fifteen DanceNPC
 * entries, built from NpcModleMgr models, plus DanceTakle entries. Columns are located by header
 * name, so every name the code asks for must be present or the lookup throws.
 */
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;
using Game.Logic;

namespace Game.ModleMate
{
    public class DanceMgr : Singleton<DanceMgr>
    {
        /// <summary>
        /// Maps a dance id to its dance object; it is filled only during construction.
        /// </summary>
        private Dictionary<string, IDanceType> dicIDanceType;

        public IDanceType TaskDance;
        private string jsonString;

        private NpcModleMgr mNpcMgr;
        public DanceMgr()
        {
            dicIDanceType = new Dictionary<string, IDanceType>();
            // NpcModleMgr is fetched before ReadData, which needs it to build NPC models.
            mNpcMgr = Singleton<NpcModleMgr>.Instance;
            ReadData();
        }


        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public IDanceType DanceTypeGet(string danceId)
        {
            IDanceType state = null;
            dicIDanceType.TryGetValue(danceId, out state);
            return state;
        }

        /// <summary>
        /// Unknown type strings, including ones that differ only in case, return null. An id
        /// already in the registry keeps its first object: a new instance is still created and
        /// returned, but it is not stored.
        /// </summary>
        private Dance CreatDance(string danceId, string type)
        {
            Dance dancePool = null;
            switch (type)
            {
                case "party":
                    {
                        PartysDance party1 = new PartysDance(danceId);
                        if (!dicIDanceType.ContainsKey(danceId))
                        {
                            dicIDanceType.Add(danceId, party1);
                        }
                        dancePool = party1;
                    }
                    break;
                case "maid":
                    {
                        BarsDance party = new BarsDance(danceId);
                        if (!dicIDanceType.ContainsKey(danceId))
                        {
                            dicIDanceType.Add(danceId, party);
                        }
                        dancePool = party;
                    }
                    break;
                case "tower":
                    {
                        TowerDance party = new TowerDance(danceId);
                        if (!dicIDanceType.ContainsKey(danceId))
                        {
                            dicIDanceType.Add(danceId, party);
                        }
                        dancePool = party;
                    }
                    break;
                case "slum":
                    {
                        SlumDance party = new SlumDance(danceId);
                        if (!dicIDanceType.ContainsKey(danceId))
                        {
                            dicIDanceType.Add(danceId, party);
                        }
                        dancePool = party;
                    }
                    break;
                case "bar":
                    {
                        BarDance party = new BarDance(danceId);
                        if (!dicIDanceType.ContainsKey(danceId))
                        {
                            dicIDanceType.Add(danceId, party);
                        }
                        dancePool = party;
                    }
                    break;
                default:
                    break;
            }
            return dancePool;
        }

        private void ReadDataParty()
        {
            string[] strTexts = StreamTool.LoadStreamingText("PartyHen.csv");
            string text = strTexts[1];
            string[] strArr = text.Split(',');
            int lenth = strArr.Length;
            Dictionary<string, int> dicSortType = new Dictionary<string, int>();
            for (int i = 0; i < lenth; i++)
            {
                string strType = strArr[i];
                // Empty header cells are skipped and a repeated name keeps its first column. Only
                // a non-empty last header is trimmed by one character.
                if (!string.IsNullOrEmpty(strType) && !dicSortType.ContainsKey(strType))
                {
                    if (i == lenth - 1)
                    {
                        strType = strType.Remove(strType.Length - 1);
                    }
                    dicSortType.Add(strType, i);
                }
            }

            int cont = strTexts.Length;
            Dance danceMeta = null;
            for (int j = 2; j < cont; j++)
            {
                text = strTexts[j];
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                strArr = text.Split(',');
                // Despite the local names, type holds the partyhen_id column and is passed as the
                // dance id, while danceId holds the type column. This matches CreatDance's
                // parameter order.
                string type = strArr[dicSortType["partyhen_id"]];
                string danceId = strArr[dicSortType["partyhen_type"]];
                danceMeta = CreatDance(type, danceId);
                // Rows with an unknown type create nothing and are otherwise ignored.
                if (danceMeta != null)
                {
                    danceMeta.Id = type;
                    danceMeta.Name = strArr[dicSortType["partyhen_text"]];
                    danceMeta.Invitations = strArr[dicSortType["partyhen_invitationtext"]];
                    danceMeta.ITemplate = strArr[dicSortType["partyhen_invitationmod"]];
                    danceMeta.unlimited = FontTool.tryParse(strArr[dicSortType["partyhen_unlimited"]]);
                    danceMeta.PowerCost = FontTool.tryParse(strArr[dicSortType["partyhen_power_cost"]]);
                }
            }

        }
        private void ReadData()
        {
            // PartyHen.csv is read first. For an id present in both tables, the registry keeps the
            // PartyHen object, and the Party.csv fields land on an instance that is not stored.
            ReadDataParty();
            string[] strTexts = StreamTool.LoadStreamingText("Party.csv");
            string text = strTexts[1];
            string[] strArr = text.Split(',');
            int lenth = strArr.Length;
            Dictionary<string, int> dicSortType = new Dictionary<string, int>();
            for (int i = 0; i < lenth; i++)
            {
                string strType = strArr[i];
                if (!string.IsNullOrEmpty(strType) && !dicSortType.ContainsKey(strType))
                {
                    if (i == lenth - 1)
                    {
                        strType = strType.Remove(strType.Length - 1);
                    }
                    dicSortType.Add(strType, i);
                }
            }

            Debug.Log("舞会配置文档...");
            int cont = strTexts.Length;
            Debug.Log(cont);
            Dance danceMeta = null;
            for (int j = 2; j < cont; j++)
            {
                text = strTexts[j];
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                // Every row except the last loses its final character before splitting; the last
                // row is split as is.
                if (j != cont - 1)
                {
                    text = text.Remove(text.Length - 1);
                }

                strArr = text.Split(',');
                string danceType = strArr[dicSortType["party_type"]];
                string danceId = strArr[dicSortType["party_id"]];

                danceMeta = CreatDance(danceId, danceType);

                if (danceMeta == null)
                {
                    continue;
                }
                danceMeta.Id = strArr[dicSortType["party_id"]];
                danceMeta.Name = strArr[dicSortType["party_name"]];
                danceMeta.BG = strArr[dicSortType["party_background"]];
                danceMeta.Title = strArr[dicSortType["party_theme"]];
                danceMeta.Nature = strArr[dicSortType["party_attribute"]];
                danceMeta.Famliy = strArr[dicSortType["party_faction"]];
                int lv = 0;
                // lv is reused, and a failed TryParse writes 0, so an unparsable level,
                // difficulty, time or place becomes 0 instead of keeping the previous value.
                int.TryParse(strArr[dicSortType["party_level"]], out lv);
                danceMeta.Level = lv;
                int.TryParse(strArr[dicSortType["party_difficulty"]], out lv);
                danceMeta.Diff = lv;
                int.TryParse(strArr[dicSortType["party_time"]], out lv);
                danceMeta.Time = lv;
                int.TryParse(strArr[dicSortType["party_place"]], out lv);
                danceMeta.Pos = lv;
                danceMeta.Invitations = strArr[dicSortType["party_invitationtext"]];
                danceMeta.ITemplate = strArr[dicSortType["party_invitationmod"]];
                int power = 0;
                int.TryParse(strArr[dicSortType["party_power_cost"]], out power);
                danceMeta.PowerCost = power;

                List<DanceNPC> npcs = new List<DanceNPC>();
                danceMeta.NPC = npcs;
                // Reads party_npc1 to party_npc15 and their matching turn columns. Blank NPC cells
                // are skipped, and the turn number is stored as NPCIdSort.
                for (int k = 0; k < 15; k++)
                {
                    string npc = strArr[dicSortType["party_npc" + (1 + k)]];
                    int toNext = 0;
                    int.TryParse(strArr[dicSortType["party_npc" + (1 + k) + "turn"]], out toNext);
                    if (npc != string.Empty && npc != null)
                    {
                        Debug.Log("DanceMgr.cs:   " + npc + "  index:   " + strArr[0]);
                        if (npc == "4000085")
                        {
                            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!UP  ");
                        }
                        // DanceNPC's constructor reads the model's id and sex, so a lookup that
                        // gives null fails there.
                        NpcModle npcModel = mNpcMgr.GetNpcModle(npc);
                        DanceNPC dnpc = new DanceNPC(npcModel);
                        dnpc.NPCId = npc;
                        dnpc.NPCIdSort = toNext;
                        npcs.Add(dnpc);
                    }
                }

                List<DanceTakle> takles = new List<DanceTakle>();
                danceMeta.Takle = takles;
                for (int k = 0; k < 5; k++)
                {
                    int pos = 0;
                    int index = 1 + k;
                    int.TryParse(strArr[dicSortType["party_injection_position" + index]], out pos);
                    string id = strArr[dicSortType["party_injection_target_id" + index]];
                    string npcId = strArr[dicSortType["party_injection_target_type" + index]];
                    // Split never returns null entries, so this test always passes and each row
                    // gets exactly five DanceTakle objects, blank ones included.
                    if (id != null || npcId != null || pos != 0)
                    {
                        DanceTakle dt = new DanceTakle();
                        dt.TakleId = id;
                        dt.TakleNpc = npcId;
                        dt.TaklePos = pos;
                        takles.Add(dt);
                    }
                }
            }
        }
    }
}
