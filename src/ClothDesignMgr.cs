/*
 * Builds a table of clothing blueprints from the CSV text named by mDesign when the singleton is
 * constructed, and then serves lookups from it. Each data row with a nonzero blueprint id becomes
 * one ClothDesign, which holds a cloth id, six material slots (item id and count), a price, a
 * blueprint id and a name. Designs are keyed by cloth id, and the table is only filled in the
 * constructor. Callers can fetch a design by cloth id, list every cloth id, or find the cloth id
 * that belongs to a blueprint id.
 */
using System.Collections.Generic;
using Game.Tool;

//衣服上色的设计图
public class ClothDesign
{
    private int mClothID;                   //衣服ID
    private stuMaterail[] arrStuMaterail;   //合成材料ID

	/// <summary>
	/// The material array is stored as passed, and StuMaterail hands out that same reference, so a
	/// caller that changes an element changes the design.
	/// </summary>
	public ClothDesign(int id, stuMaterail[] aStuMaterail, int nGlod)
    {
        mClothID = id;
        arrStuMaterail = aStuMaterail;
        Gold = nGlod;
    }

    /// <summary>
    /// BlueId and BlueName are filled in by ReadClothDesign after the constructor runs.
    /// </summary>
    public int BlueId
    {
        get;
        set;
    }

    public string BlueName
    {
        get;
        set;
    }
    public int Gold
    {
        get;
        private set;
    }
    public int ClothID
    {
        get { return mClothID; }
    }
    public stuMaterail[] StuMaterail
    {
        get { return arrStuMaterail; }
    }
}

public class ClothDesignMgr : Singleton<ClothDesignMgr>
{
    public static readonly string mDesign = "Blueprint.csv";
    /// <summary>
    /// Keyed by cloth id; when several rows share a cloth id, the first row read is kept.
    /// </summary>
    private Dictionary<int, ClothDesign> mDicClothDesign; 

    public ClothDesignMgr()
    {
        mDicClothDesign = new Dictionary<int, ClothDesign>();
        ReadClothDesign();
    }

    /// <summary>
    /// Returns a new list on each call, so a caller that changes it does not change the table.
    /// </summary>
    public List<int> ListClothId
    {
        get
        {
            return new List<int>(mDicClothDesign.Keys);
        }
    }

    void ReadClothDesign()
    {
        string[] resultText = StreamTool.LoadStreamingText(mDesign);
        int count = resultText.Length;
        if (count <= 2)
        {
            return;
        }
        // dic turns a header name into a column index; a header name that is not in the file makes
        // the dic[...] lookups below throw KeyNotFoundException.
        Dictionary<string, int> dic = StreamTool.GetDataName(resultText[1]);
        string[] newstr = null;
        int itemId = 0;
        int itemNum = 0;
        int nBlueId = 0;
        int nClothId = 0;
        string str = string.Empty;//价格
        int nPrice = 0;
        for (int i = 2; i < count; ++i)
        {
            if (string.IsNullOrEmpty(resultText[i]))
            {
                continue;
            }
            // Fields are split on every comma, with no handling of quoted values.
            newstr = resultText[i].Split(',');
            // A blueprint id that fails to parse becomes 0, so that row is skipped.
            int.TryParse(newstr[dic[CreatReadHelp.blueId]], out nBlueId);
            if (nBlueId != 0)
            {
                // A new array is made for each row because the ClothDesign keeps a reference to
                // it.
                stuMaterail[] arrStuMaterail = new stuMaterail[6];
                int.TryParse(newstr[dic[CreatReadHelp.blueClot]], out nClothId);
                str = newstr[dic[CreatReadHelp.coin]];
                // The last character of the coin cell is dropped before parsing; for example,
                // "1205" would parse as 120.
                str = str.Remove(str.Length - 1, 1);
                int.TryParse(str, out nPrice);
                // A failed TryParse writes 0, so an empty slot becomes (0, 0) rather than keeping
                // the previous slot's values.
                int.TryParse(newstr[dic[CreatReadHelp.blueItem1]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum1]], out itemNum);
                arrStuMaterail[0] = new stuMaterail(itemId, itemNum);
                int.TryParse(newstr[dic[CreatReadHelp.blueItem2]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum2]], out itemNum);
                arrStuMaterail[1] = new stuMaterail(itemId, itemNum);
                int.TryParse(newstr[dic[CreatReadHelp.blueItem3]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum3]], out itemNum);
                arrStuMaterail[2] = new stuMaterail(itemId, itemNum);
                int.TryParse(newstr[dic[CreatReadHelp.blueItem4]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum4]], out itemNum);
                arrStuMaterail[3] = new stuMaterail(itemId, itemNum);
                int.TryParse(newstr[dic[CreatReadHelp.blueItem5]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum5]], out itemNum);
                arrStuMaterail[4] = new stuMaterail(itemId, itemNum);
                int.TryParse(newstr[dic[CreatReadHelp.blueItem6]], out itemId);
                int.TryParse(newstr[dic[CreatReadHelp.blueNum6]], out itemNum);
                arrStuMaterail[5] = new stuMaterail(itemId, itemNum);
                ClothDesign mClothDesign = new ClothDesign(nClothId, arrStuMaterail, nPrice);
                mClothDesign.BlueName = newstr[dic[CreatReadHelp.blueName]];
                mClothDesign.BlueId = nBlueId;
                if (!mDicClothDesign.ContainsKey(nClothId))
                {
                    mDicClothDesign.Add(nClothId, mClothDesign);
                }
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the ClothID of the first design whose BlueId matches, or 0 when
    /// none does.
    /// </summary>
    public int BuleIDDesignGet(int buleID)
    {
        int clothID = 0;
        foreach (var item in mDicClothDesign)
        {
            if (item.Value.BlueId == buleID)
            {
                clothID = item.Value.ClothID;
                break;
            }
        }
        return clothID;
    }

    /// <summary>
    /// Returns null when no design has this cloth id.
    /// </summary>
    public ClothDesign ClothDesignGet(int mClothId)
    {
        ClothDesign mClothDesign;
        mDicClothDesign.TryGetValue(mClothId, out mClothDesign);
        return mClothDesign;
    }
}
