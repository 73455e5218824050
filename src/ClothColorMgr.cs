/*
 * Loads two comma-separated tables from streaming assets into shared lookups. Each row with a
 * nonzero cloth id becomes a ClothColor keyed by that id, and the id is appended to the CreatGlod
 * group for its team. ReadClothColor and ReadPartColor parse rows the same way but read different
 * files and column names, and both write into the same two dictionaries, so they share one cloth
 * id key space. The getters return null for unknown keys, so they see data only after a read
 * method has run.
 */
using System.Collections.Generic;
using Game.Tool;
using UnityEngine;

public class ClothColorMgr<T> : Singleton<ClothColorMgr<T>>,IPartColorMgr
{
    /// <summary>
    /// Add is used for this dictionary, so a cloth id may appear only once across both files.
    /// </summary>
    Dictionary<int, ClothColor> mDicClothColor;
    Dictionary<int, CreatGlod> mDicCreatGlod;

    public ClothColorMgr()
    {
        mDicClothColor = new Dictionary<int, ClothColor>();
        mDicCreatGlod = new Dictionary<int, CreatGlod>();
    }

    public void ReadClothColor()
    {
        Debug.Log("换色配置文档...");
        string[] arr = StreamTool.LoadStreamingText("TransformColor.csv");

        // A missing file, or one with fewer than two lines, loads nothing. A file with exactly two
        // lines has no data rows.
        if (arr == null || arr.Length < 2)
        {
            return;
        }

        //存储列
        Dictionary<string, int> dicDataName = StreamTool.GetDataName(arr[1]);


        //存储值

        ClothColor corItmeInreacasing = null;


        // These locals are reused from row to row, but each TryParse sets its target to 0 on
        // failure, so no value carries over from the previous row.
        int _value_ClothId = 0;
        string _value_string_Name = string.Empty;
        int _value_Gold = 0;
        int _value_Team = 0;

        char split = ',';
        for (int i = 2; i < arr.Length; i++)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            // The header indexes map straight onto these fields. A column name missing from the
            // header throws KeyNotFoundException, and a row with too few fields throws
            // IndexOutOfRangeException.
            string[] sub = arr[i].Split(split);

            int.TryParse(sub[dicDataName["cloth_id"]], out _value_ClothId);

            // An empty or non-numeric cloth id parses to 0, and the whole row is skipped.
            if (_value_ClothId != 0)
            {
                _value_string_Name = sub[dicDataName["color_name"]];

                int.TryParse(sub[dicDataName["coin"]], out _value_Gold);

                int tid = dicDataName["color_team"];
                string strTeam = sub[tid];
                // The final character is dropped only when the team column is the last field. A
                // last field of "12" followed by one more character parses as 12, but a plain "12"
                // becomes 1. An empty last field makes Remove throw.
                if (sub.Length - 1 == tid)
                {
                    strTeam = strTeam.Remove(strTeam.Length - 1);
                }

                int.TryParse(strTeam, out _value_Team);

                int _value_Materia_Id = 0;
                int _value_Materia_Num = 0;
                // Always six slots, one for each item1 to item6 column pair. An id or count that
                // does not parse becomes 0; the array does not get shorter.
                stuMaterail[] arrMaterialData=new stuMaterail[6];

                int.TryParse(sub[dicDataName["color_item1"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item1_num"]], out _value_Materia_Num);
                arrMaterialData[0] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["color_item2"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item2_num"]], out _value_Materia_Num);
                arrMaterialData[1] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["color_item3"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item3_num"]], out _value_Materia_Num);
                arrMaterialData[2] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["color_item4"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item4_num"]], out _value_Materia_Num);
                arrMaterialData[3] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["color_item5"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item5_num"]], out _value_Materia_Num);
                arrMaterialData[4] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["color_item6"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["color_item6_num"]], out _value_Materia_Num);
                arrMaterialData[5] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                corItmeInreacasing = new ClothColor(_value_ClothId, _value_Team, arrMaterialData);
                corItmeInreacasing.Gold = _value_Gold;
                corItmeInreacasing.Name = _value_string_Name;
                // A repeated cloth id throws ArgumentException here. That stops the rest of the
                // file, but rows already added are kept.
                mDicClothColor.Add(_value_ClothId, corItmeInreacasing);

                CreatGlod cg;
                // The group is created the first time a team appears; later rows for that team
                // only append to it.
                if(!mDicCreatGlod.TryGetValue(_value_Team,out cg))
                {
                    cg = new CreatGlod(_value_Team);
                    mDicCreatGlod.Add(_value_Team, cg);
                }

                cg.LisClothId.Add(_value_ClothId);
              
            }
        }

    }


    /// <summary>
    /// Parses TransformStyle.csv the same way, using the transform_* columns. It fills the same
    /// dictionaries, so a cloth id already loaded by ReadClothColor throws at Add, and a team group
    /// can hold ids from both files.
    /// </summary>
    public void ReadPartColor()
    {
        Debug.Log("改造配置文档...");
        string[] arr = StreamTool.LoadStreamingText("TransformStyle.csv");

        if (arr == null || arr.Length < 2)
        {
            return;
        }
        //存储列
        Dictionary<string, int> dicDataName = StreamTool.GetDataName(arr[1]);


        //存储值

        ClothColor corItmeInreacasing = null;


        int _value_ClothId = 0;
        string _value_string_Name = string.Empty;
        int _value_Gold = 0;
        int _value_Team = 0;

        char split = ',';
        for (int i = 2; i < arr.Length; i++)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            string[] sub = arr[i].Split(split);

            int.TryParse(sub[dicDataName["cloth_id"]], out _value_ClothId);

            if (_value_ClothId != 0)
            {
                _value_string_Name = sub[dicDataName["transform_name"]];

                int.TryParse(sub[dicDataName["coin"]], out _value_Gold);

                int tid = dicDataName["transform_team"];
                string strTeam = sub[tid];
                if (sub.Length - 1 == tid)
                {
                    strTeam = strTeam.Remove(strTeam.Length - 1);
                }

                int.TryParse(strTeam, out _value_Team);

                int _value_Materia_Id = 0;
                int _value_Materia_Num = 0;
                stuMaterail[] arrMaterialData = new stuMaterail[6];

                int.TryParse(sub[dicDataName["transform_item1"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item1_num"]], out _value_Materia_Num);
                arrMaterialData[0] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["transform_item2"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item2_num"]], out _value_Materia_Num);
                arrMaterialData[1] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["transform_item3"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item3_num"]], out _value_Materia_Num);
                arrMaterialData[2] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["transform_item4"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item4_num"]], out _value_Materia_Num);
                arrMaterialData[3] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["transform_item5"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item5_num"]], out _value_Materia_Num);
                arrMaterialData[4] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                int.TryParse(sub[dicDataName["transform_item6"]], out _value_Materia_Id);
                int.TryParse(sub[dicDataName["transform_item6_num"]], out _value_Materia_Num);
                arrMaterialData[5] = new stuMaterail(_value_Materia_Id, _value_Materia_Num);

                corItmeInreacasing = new ClothColor(_value_ClothId, _value_Team, arrMaterialData);
                corItmeInreacasing.Gold = _value_Gold;
                corItmeInreacasing.Name = _value_string_Name;
                mDicClothColor.Add(_value_ClothId, corItmeInreacasing);

                CreatGlod cg;
                if (!mDicCreatGlod.TryGetValue(_value_Team, out cg))
                {
                    cg = new CreatGlod(_value_Team);
                    mDicCreatGlod.Add(_value_Team, cg);
                }

                cg.LisClothId.Add(_value_ClothId);
            }
        }
    }


    /// <summary>
    /// Returns a new list, so callers can change it without touching the dictionary. An empty list
    /// means no rows have been loaded.
    /// </summary>
    public List<int> ClothColorAllIdGet()
    {
         return new List<int>(mDicClothColor.Keys);
    }


    public ClothColor ClothColorIdGet(int id)
    {
        ClothColor cc = null;
        mDicClothColor.TryGetValue(id, out cc);

        return cc;
    }

    /// <summary>
    /// The argument is a team number, not a cloth id. Returns null when no loaded row named that
    /// team.
    /// </summary>
    public CreatGlod CreatGlodIdGet(int id)
    {
        CreatGlod c = null;
        mDicCreatGlod.TryGetValue(id, out c);

        return c;
    }
}
