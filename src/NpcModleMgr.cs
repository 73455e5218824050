/*
 * Loads NPC definitions from Npc.csv once, when the singleton is constructed, and serves lookups
 * and random name picks. Before reading, the constructor adds three fixed IDs to DanceNPC lists.
 * ReadData then maps header names to columns, builds one NpcModle per data row, and adds IDs to
 * DanceNPC.NorFavor or NorLove according to the npc_show value. GetNpcModle and NpcPic search the
 * list linearly by ID, and RangeNpcName draws random NPCs of the same sex as a given one.
 */
using System.Collections.Generic;
using Game.Tool;
using Game.ModleMate;
using UnityEngine;
/*
 *NPC库对象
 */
public class NpcModleMgr : Singleton<NpcModleMgr>
{
    private List<NpcModle> npc;


    public NpcModleMgr()
    {
        Game.ModleMate.DanceNPC.BoyRival.Add("4000009");
        Game.ModleMate.DanceNPC.BoyRival.Add("4000071");
        Game.ModleMate.DanceNPC.NorDance.Add("4000019");

        ReadData();
    }




    /// <summary>
    /// 获取NPC数据
    /// </summary>
    public List<NpcModle> Npc
    {
        get
        {
            return npc;
        }
    }


    /// <summary>
    /// Picks up to nNum distinct random NPCs that share the sex of id, excluding id itself and NPCs
    /// of show type 2. It returns their npc_familyname values and passes out their npc_firstname
    /// values in matching order.
    /// </summary>
    public string[] RangeNpcName(int nNum, string id, out string[] selId)
    {
        int ml_Count = npc.Count;
        // nNum is forced to at least 1 and below the NPC count, so with 5 NPCs a request for 8
        // becomes 4.
        nNum = nNum <= 0 ? 1 : nNum;
        if (nNum >= ml_Count)
        {
            nNum = ml_Count - 1;
        }
        Dictionary<int, int> ml_dic_rangeNum = new Dictionary<int, int>();

        string[] arr = new string[nNum];
        selId = new string[nNum];
        int ml_Random = 0;

        string sex = string.Empty;
        NpcModle model = GetNpcModle(id);
        if(model!=null)
        {
            sex = model.npc_sex;
        }
        // Loops until enough matches are found or every NPC has been tried; when fewer eligible
        // NPCs exist than nNum, the arrays are shortened to the matches found. If id is unknown,
        // sex stays empty and only NPCs whose npc_sex is empty can match.
        while (nNum>0 && ml_dic_rangeNum.Count < ml_Count)
        {
            ml_Random = UnityEngine.Random.Range(0, ml_Count);
            // The dictionary is used as a set of tried indices so no NPC is returned twice.
            if (!ml_dic_rangeNum.ContainsKey(ml_Random)
                && npc[ml_Random].npc_sex == sex && npc[ml_Random].npc_id!=id
				&& npc[ml_Random].mTypeFavor != 2
			)
            {

                ml_dic_rangeNum.Add(ml_Random,0);
                // nNum is decremented before writing, so the first match fills the last slot; with
                // nNum 3, slots 2, 1 and 0 are filled in that order.
                nNum--;
                arr[nNum] = npc[ml_Random].npc_familyname;
                selId[nNum] = npc[ml_Random].npc_firstname;
            }
            else if (!ml_dic_rangeNum.ContainsKey(ml_Random))
            {
                // Rejected indices are stored with value 1 so they count toward the tried total
                // and the loop can end.
                ml_dic_rangeNum.Add(ml_Random, 1);
            }
        }

        if (nNum > 0)
        {
            // Unfilled slots sit at the front, so keeping everything from index nNum onward drops
            // them. With 3 requested and 2 found, GetRange(1, 2) keeps slots 1 and 2.
            arr = new List<string>(arr).GetRange(nNum, arr.Length - nNum).ToArray();
            selId = new List<string>(selId).GetRange(nNum, selId.Length - nNum).ToArray();
        }

        return arr;
        
    }


    public NpcModle GetNpcModle(string  id)
    {
        for(int i = 0;i<npc.Count;i++)
        {
            if (npc[i].npc_id == id)
            {
                return npc[i];
            }
        }
        return null;
    }



    public string NpcPic(int value)
    {
        string str = string.Empty;
        // Converts the numeric ID to text for the lookup and returns an empty string when no NPC
        // matches.
        NpcModle model = GetNpcModle(value.ToString());
        if(model!=null)
        {
            str = model.npc_pic;
        }
        return str;
    }



    private void ReadData()
    {
        string[] karr_Npc = StreamTool.LoadStreamingText("Npc.csv"); //npc类csv档名
        // Row 1 holds the column names. StreamTool.GetDataName maps them to indices, so fields
        // below are read by name rather than fixed position. Data starts at row 2.
        string str = karr_Npc[1];
        string[] arrName;
        Dictionary<string, int> diName = StreamTool.GetDataName(str);
        Debug.Log("Npc配置文档...");
        int con = karr_Npc.Length;
        npc = new List<NpcModle>();
        for (int i = 2; i < con; i++)
        {
            str = karr_Npc[i];
            arrName = str.Split(',');
            // Rows with at most one field, such as blank lines, are skipped.
            if (arrName == null || arrName.Length <= 1)
            {
                continue;
            }

            NpcModle hitem = new NpcModle();
            Dictionary<NatureEnum, int> dic_nature = hitem.Npc_DicNature;
            hitem.npc_id = arrName[diName["npc_id"]];
            hitem.npc_true_name = arrName[diName["true_name"]];
            hitem.npc_firstname = arrName[diName["npc_name1"]];
            hitem.npc_familyname = arrName[diName["npc_name2"]];
            hitem.npc_selfname = arrName[diName["npc_selfname"]];
            hitem.npc_nickname = arrName[diName["npc_name3"]];
            hitem.npc_title = arrName[diName["npc_title"]];

            // Sex is stored as the labels from Set_Sex, which RangeNpcName compares.
            hitem.npc_sex = Set_Sex(arrName[diName["npc_sex"]]);

            hitem.npc_faction = arrName[diName["npc_faction"]];
            hitem.npc_good = arrName[diName["npc_good"]];
            hitem.npc_chaos = arrName[diName["npc_chaos"]];
            hitem.npc_nature = arrName[diName["npc_nature"]];
            hitem.npc_political = arrName[diName["npc_political"]];
            hitem.npc_hobby1 = FontTool.Set_Hobby(arrName[diName["npc_hobby1"]]);
            hitem.npc_hobby2 = FontTool.Set_Hobby(arrName[diName["npc_hobby2"]]);
            hitem.npc_attribute1 = Set_Nature(arrName[diName["npc_attribute1"]]);
            hitem.npc_attribute2 = Set_Nature(arrName[diName["npc_attribute2"]]);
            int parseNum = 0;
            // int.TryParse writes 0 on failure, so parseNum carries nothing over from the previous
            // column.
            int.TryParse(arrName[diName["npc_heart1"]], out parseNum);
            hitem.npc_heart1 = parseNum;
            int.TryParse(arrName[diName["npc_heart2"]],out parseNum);
            hitem.npc_heart2 = parseNum;
            int.TryParse(arrName[diName["npc_heart3"]],out parseNum);
            hitem.npc_heart3 = parseNum;
            hitem.npc_pic = arrName[diName["npc_pic"]];
            hitem.npc_npc_head = arrName[diName["npc_head"]];
            // npc故事替換
            hitem.npc_story = arrName[diName["npc_story"]].Replace('^', ',');
            hitem.npc_hobby1_talk = arrName[diName["npc_hobby1_talk"]];
            hitem.npc_hobby2_talk = arrName[diName["npc_hobby2_talk"]];
            int type = 1;
            string type_str = arrName[diName["npc_show"]];
            // The last character of npc_show is removed when the cell is longer than one
            // character. A failed parse sets type to 0, replacing the initial 1.
            if(type_str != null && type_str.Length>1)
            {
                type_str = type_str.Remove(type_str.Length - 1, 1);
            }
            int.TryParse( type_str,out type);

            // Show type 2 registers the NPC in NorFavor and type 3 in NorLove; RangeNpcName skips
            // type 2.
            if (type == 2)
            {
                DanceNPC.NorFavor.Add(hitem.npc_id);
            }
            else if(type ==3)
            {
                DanceNPC.NorLove.Add(hitem.npc_id);
            }
            hitem.mTypeFavor = type;


            // Blank nature cells become -1 through DetectionStringNull, which ranks them below any
            // real score.
            dic_nature.Add(NatureEnum.cNEsexy,DetectionStringNull(arrName[diName["sexy"]]));
            dic_nature.Add(NatureEnum.cNEpure, DetectionStringNull(arrName[diName["pure"]]));
            dic_nature.Add(NatureEnum.cNElively, DetectionStringNull(arrName[diName["lively"]]));
            dic_nature.Add(NatureEnum.cNEgrace, DetectionStringNull(arrName[diName["grace"]]));
            dic_nature.Add(NatureEnum.cNEgorgeous, DetectionStringNull(arrName[diName["gorgeous"]]));
            dic_nature.Add(NatureEnum.cNEsimple, DetectionStringNull(arrName[diName["simple"]]));
            dic_nature.Add(NatureEnum.cNEmature, DetectionStringNull(arrName[diName["mature"]]));
            dic_nature.Add(NatureEnum.cNElovely, DetectionStringNull(arrName[diName["lovely"]]));
            dic_nature.Add(NatureEnum.cNEwarm, DetectionStringNull(arrName[diName["warm"]]));
            dic_nature.Add(NatureEnum.cNEcool, DetectionStringNull(arrName[diName["cool"]]));

            // Ten natures are always added, so the top two picks below always exist. List.Sort is
            // unstable, so equal scores may come out in either order.
            if (dic_nature.Count > 0)
            {
                List<KeyValuePair<NatureEnum, int>> list = new List<KeyValuePair<NatureEnum, int>>(dic_nature);
                list.Sort(delegate (KeyValuePair<NatureEnum, int> s1, KeyValuePair<NatureEnum, int> s2)
                {
                    return s2.Value.CompareTo(s1.Value);
                });

                hitem.m_Nature1 = list[0].Key;
                hitem.m_Nature2 = list[1].Key;
            }

            npc.Add(hitem);
        }
    }


    /// <summary>
    /// Uses the same name mapping as EnterDance.NatureIndex but returns the enum directly; unknown
    /// names give CENnull.
    /// </summary>
    private NatureEnum  Set_Nature(string str)
    {
        switch (str)
        {
            case "sexy":
                return NatureEnum.cNEsexy;
            case "pure":
                return NatureEnum.cNEpure;
            case "lively":
                return NatureEnum.cNElively;
            case"grace":
                return NatureEnum.cNEgrace;
            case "gorgeous":
                return NatureEnum.cNEgorgeous;
            case "simple":
                return NatureEnum.cNEsimple;
            case "mature":
                return NatureEnum.cNEmature;
            case"lovely":
                return NatureEnum.cNElovely;
            case"warm":
                return NatureEnum.cNEwarm;
            case"cool":
                return NatureEnum.cNEcool;
        }
        return NatureEnum.CENnull;
    }

    private int DetectionStringNull(string str)
    {
        // Blank or null cells give -1. Other text goes through int.Parse, which throws
        // FormatException when it is not a number.
        if (str == string.Empty || str == null)
        {
            return -1;
        }
        return int.Parse(str);
    }
    private string Set_Sex(string str)
    {
        // Codes 1 and 2 map to the male and female labels; anything else becomes the unknown
        // label.
        switch (str)
        {
            case "1":
                return "男";
            case "2":
                return "女";
            default:
                return "不详";
        }
    }

}
