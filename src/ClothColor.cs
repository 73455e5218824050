/*
 * Plain data holders for loaded cloth entries: a per-team list of cloth ids, material id and count
 * pairs, and a ClothColor record with id, team, materials, name and gold.
 */
using System.Collections.Generic;

public class CreatGlod
{
    int mGlodId;
    List<int> lisClothId;

    /// <summary>
    /// The team number is stored as mGlodId, and the id list starts empty; callers fill it through
    /// LisClothId.
    /// </summary>
    public CreatGlod(int team)
    {
        mGlodId = team;
        lisClothId = new List<int>();
    }

    public List<int> LisClothId
    { get { return lisClothId; } }
}

public struct stuMaterail
{

    public int Id { get; private set; }
    public int Num { get; private set; }

    public stuMaterail(int id, int num)
    {
        Id = id;
        Num = num;
    }

}

public class ClothColor
{

    int mClothID;
    stuMaterail[] arrStuMaterail;

    int mTeam;

    public ClothColor(int id,int team, stuMaterail[] aStuMaterail)
    {
        mClothID = id;
        mTeam = team;
        // The array is kept by reference, so StuMaterail returns this same instance.
        arrStuMaterail = aStuMaterail;
    }

    public int ClothID
    { get { return mClothID; } }

 

    public int Team
    { get { return mTeam; } }


    public stuMaterail[] StuMaterail
    { get { return arrStuMaterail; } }

    public string Name { get; set; }

    public int Gold { get; set; }

}

public class ColorMgr { }
public class PartMgr { }
