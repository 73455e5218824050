/*
 * Reads Set.csv into Suit records keyed by id, then adds 20 empty set-suit placeholders (ids 1 to
 * 20, kind 302) to a second dictionary. Each suit keeps its part ids, and a completion count is
 * tracked against them. The suit's three leading nature indices are computed by summing the nature
 * values of its parts from the cloth table. The constructor takes the cloth table before reading,
 * because the nature calculation needs it.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Tool;
using Game.ModleMate;
using System;
/// <summary>
/// Suit.
/// </summary>
public class Suit
{
	/// <summary>
	/// The identifier.
	/// </summary>
	public int id;

	/// <summary>
	/// The name.
	/// </summary>
	public string name;
    /// <summary>
    /// The abundle.
    /// </summary>
     public string AbundleName;
	/// <summary>
	/// The skill.
	/// </summary>
	public string skill;

	private string _flavor;
	/// <summary>
	/// Sets the flavor.
	/// </summary>
	/// <value>The flavor.</value>
	public string flavor
	{
		// The setter calls Replace on value, so a null flavor throws. Each '^' becomes ',', as
		// commas separate the file's columns.
		set
		{
			string msg = value.Replace("^", ",");
			_flavor = msg;
		}
		get
		{
			return _flavor;
		}
	}

	/// <summary>
	/// The icon.
	/// </summary>
	public string icon;

	/// <summary>
	/// The kind.
	/// </summary>
	public int kind;
	/// <summary>
	/// The rarity.
	/// </summary>
	public int rarity;
	/// <summary>
	/// The skill.
	/// </summary>
	public int mSkill;

	/// <summary>
	/// The suit part modle.
	/// </summary>
	public List<int> suitPartModle;
    /// <summary>
    /// 组合词条
    /// </summary>
    public List<string> tag;
    /// <summary>
    /// 性格
    /// </summary>
   public List<int> nature;

    /// <summary>
    /// 完成度
    /// </summary>
    public int nFinishNum;
    /// <summary>
    /// 完成度
    /// </summary>
    public int nFinish;
    //套装类型
    public string mType;
    public bool cgopen;
    public string cgName;
    public string cgText;
    public string cgDt;
    public int cgQuestID;
    public int cgLv;
    public int cgNpcID;
    public int cgNpcFavor;
    //开放程度

    public int set_open;

	/// <summary>
	/// Initializes a new instance of the <see cref="Suit"/> class.
	/// </summary>
	public Suit()
	{

	}
    //检查是否有该部件
	public bool FindSuitPartModle(int id)
	{
        // Runs a linear search over the part ids, and a null suitPartModle throws here.
        for (int i = suitPartModle.Count, j = 0; j < i; j++)
        {
            if (suitPartModle[j] == id)
            {
                return true;
            }
        }
        return false;
       
	}
    //计算完成度
    public void SetFinish()
    {
        if (nFinishNum<0)
        {
            nFinishNum = 0;
        }
        if (suitPartModle.Count!=0)
        {
            nFinish = (int)(nFinishNum*1f / suitPartModle.Count*1000);
        }
        
        
    }

	/// <summary>
	/// nature holds indices chosen by Nature, so this compares the enum's integer value with those
	/// indices.
	/// </summary>
	public bool ForenThreeNatureIsHave(NatureEnum e_nature)
	{
		int num = (int)e_nature;
		for (int i=nature.Count,j = 0; j < i; j++)
		{
			if (nature[j] == num)
			{
				return true;
			}
		}
		return false;

	}
}

/// <summary>
/// Suit modle mgr.
/// </summary>
public class SuitModleMgr : Singleton<SuitModleMgr>
{
	private Dictionary<int, ClothModle> csv;
    private List<int> listSuitKeys;
    private Dictionary<int, Suit> dicSuit;
	private Dictionary<int, Suit> dicSetSuit;
    public SuitModleMgr()
	{
        dicSuit = new Dictionary<int, Suit>();
		dicSetSuit = new Dictionary<int, Suit>();
		csv = ClothModleMgr.Instance.DicClothes;
		Read();
	}
	public Dictionary<int, Suit> DicSuit
	{
		get
		{
			return dicSuit;
		}
	}
	public Dictionary<int, Suit> DicSetSuit
	{
		get
		{
			return dicSetSuit;
		}
	}
    public List<int> SuitKeys
    {
        get
        {
            return listSuitKeys;
        }
    }
    /// <summary>
    /// Clears every set-suit placeholder and resets completion on all table suits. Read does not
    /// run again, so DicSetSuit stays empty afterwards.
    /// </summary>
    public static void Crear()
	{
		Instance.dicSetSuit.Clear();
		foreach (KeyValuePair<int, Suit> value in Instance.dicSuit)
		{
			value.Value.nFinishNum = 0;
			value.Value.nFinish = 0;
		}

	}

    public Suit GetSuit(int id)
    {
        Suit suit = null;
		dicSuit.TryGetValue(id, out suit);
        return suit;
    }

    /// <summary>
    /// 读套装表
    /// 排序套装性格
    /// </summary>
    /// <param name="suit">Suit.</param>
    public void SortNaturePlayerSet(Suit suit)
    {
        if (suit==null)
        {
			return;
        }
        suit.nature = Nature(suit.suitPartModle);
    }

//检查套装部件
public void FindSuitPartModle(int id, int add = 0)
	{
        for (int i =listSuitKeys.Count, j = 0; j < i; j++)
        {
			Suit tmpSuit = dicSuit[listSuitKeys[j]];
            if (tmpSuit.FindSuitPartModle(id))
            {
                if (add == -1&&tmpSuit.nFinishNum>0)
                {
                    tmpSuit.nFinishNum--;
                }
                if (add == 1&&tmpSuit.nFinishNum != tmpSuit.suitPartModle.Count)
                {
                    tmpSuit.nFinishNum++;
                }
                tmpSuit.SetFinish();

            }
        }
	}
    /// <summary>
    /// Sums the ten nature values of every part found in the cloth table, then returns up to three
    /// indices of the largest sums, highest first. Parts missing from the table add nothing, and
    /// with no parts found the result is empty.
    /// </summary>
    private List<int> Nature(List<int> list)
    {
        if (list==null)
        {
			return new List<int>();
        }
        // byte 7 根据服饰获取到的性格 和玩家的服饰融合再次计算
        List<int> mNatureList =new List<int>();
        for(int i = 0; i < list.Count; i++)
        {
            int key = list[i];
            if (this.csv.ContainsKey(key))
            {
                ClothModle tmpcloth = this.csv[key];
				int numtemp = mNatureList.Count;
                {
                    // The first cloth found seeds the ten totals, and later cloths add to them
                    // index by index.
                    if (numtemp == 0)
                    {
                        for (int l = 0; l < 10; l++)
                        {
                            mNatureList.Add(tmpcloth.CCDnature[(NatureEnum)l]);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            mNatureList[j] += tmpcloth.CCDnature[(NatureEnum)j];
                        }
                    }
                }
               
            }
        }  //获取性格值

        List<int> listNature = new List<int>();
        int count = mNatureList.Count;
        int indmax1 = -1;
        int indmax2 = -1;
       
        // Each pass picks the largest remaining sum above zero while excluding the indices already
        // chosen, and ties go to the lower index. If no remaining sum is above zero, index 0 is
        // chosen. For example, sums [5,0,9,2,0,...] give 2, 0, 3. The third pick is added in the
        // else branch, which then leaves the loop.
        for (int i = 0; i < count; i++)
        {
            int num = 0;
            int result = 0;
            for (int j = 0; j < count; j++)
            {
                if (j != indmax1 && j != indmax2 && mNatureList[j] > result)
                {
                    result = mNatureList[j];
                    num = j;
                }
            }
            if (indmax1 == -1)
            {
                indmax1 = num;
            }
            else if (indmax2 == -1)
            {
                indmax2 = num;
            }
            else
            {
				listNature.Add(num);
                break;
            }
            listNature.Add(num);
        }
		return listNature;
    }

	private void Read()
	{
		string[] readList = StreamTool.LoadStreamingText("Set.csv");
      
        string strLineTitle = readList[1];
        string[] strTitle = strLineTitle.Split(',');
        int tmpCount = strTitle.Length;
        Dictionary<string, int> tmpKeyTitle = new Dictionary<string, int>();
        for (int i = 0; i < tmpCount; i++)
        {
            string strTitleVar = strTitle[i];
            if (!string.IsNullOrEmpty(strTitleVar))
            {
                if (!tmpKeyTitle.ContainsKey(strTitleVar))
                {
                    if (i == tmpCount-1)
                    {
                        strTitleVar = strTitleVar.Remove(strTitleVar.Length-1,1);
                    }
                    tmpKeyTitle.Add(strTitleVar, i);
                }
            }
        }
		Debug.Log("套装配置文档...");
		tmpCount = readList.Length;
		Debug.Log(tmpCount);
		for (int lineIndex = 2; lineIndex < tmpCount; lineIndex++)
		{
			string strLine = readList[lineIndex];
			if (string.IsNullOrEmpty(strLine))
			{
				continue;
			}
			string[] itemArray = strLine.Split(',');

            

            int id = 0;
            // An unparseable set_id becomes 0, and that row is still stored under id 0.
            int.TryParse(itemArray[tmpKeyTitle["set_id"]],out id);
            string name =  itemArray[tmpKeyTitle["set_name"]];
            string flavor = itemArray[tmpKeyTitle["set_flavor"]];
            string mType = itemArray[tmpKeyTitle["set_type"]];
			// Every table suit gets kind 110, which is the suit bucket used by IconModleMgr.
			int kind = 110 ;
            int rarity = 0;
            int.TryParse(itemArray[tmpKeyTitle["set_rarity"]], out rarity);
            string icon =  itemArray[tmpKeyTitle["set_icon"]];
            List<int> suitPartModle = new List<int>();
            // Reads columns part1 to part14, keeping only non-zero ids in column order.
            for (int i = 1; i < 15; i++)
            {
                int tmpSuitPart = 0;
                int.TryParse( itemArray[tmpKeyTitle["part" + i]],out tmpSuitPart );
                if (tmpSuitPart != 0)
                {
                    suitPartModle.Add(tmpSuitPart);
                }
            }
          
            List<string> tag = new List<string>();
            // Reads tag1 to tag3. A tag column beyond the row's length gives an empty string, so
            // the list always has three entries.
            for (int i = 1; i <4; i++)
            {
                int tmptag = -1;
                string tmpstr = string.Empty;
                 tmptag= tmpKeyTitle["tag" + i];
                if (tmptag  < itemArray.Length)
                {
                     tmpstr = itemArray[tmpKeyTitle["tag" + i]];
                }
                tag.Add(tmpstr);
            }
            
            List<int> nature =Nature(suitPartModle);

            int mskill = FontTool.tryParse(itemArray[tmpKeyTitle["set_reward_num"]]);
           
            Suit suit = new Suit();
            suit.cgopen = (FontTool.tryParse(itemArray[tmpKeyTitle["set_cg_open"]]) == 1);
            suit.cgName = itemArray[tmpKeyTitle["set_cg_name"]];
            suit.cgText = itemArray[tmpKeyTitle["set_cg_text"]];
            suit.cgDt = itemArray[tmpKeyTitle["set_cg_dt"]];
            suit.cgQuestID = FontTool.tryParse(itemArray[tmpKeyTitle["set_cg_quest"]]);
            suit.cgLv = FontTool.tryParse(itemArray[tmpKeyTitle["set_cg_lv"]]);
            suit.cgNpcID = FontTool.tryParse(itemArray[tmpKeyTitle["set_cg_npc"]]);
            // The last character of set_open is removed before parsing. Any exception here, such
            // as an empty field, sets set_open to 1.
            try
            {
                string tmpstr = itemArray[tmpKeyTitle["set_open"]];
                tmpstr = tmpstr.Remove(tmpstr.Length-1,1);
                suit.set_open = FontTool.tryParse(tmpstr);
				Debug.Log(id);
            }
            catch
            {
                suit.set_open = 1;
            }
            string tmpstr1 = itemArray[tmpKeyTitle["set_cg_npc_favor"]];
            suit.cgNpcFavor = FontTool.tryParse(tmpstr1);
            suit.id = id;
            suit.name = name;
            suit.AbundleName = itemArray[tmpKeyTitle["abundle"]];
            suit.flavor = flavor;
            suit.mType = mType;
            suit.kind = kind;
            suit.rarity = rarity;
            suit.icon = icon;
            suit.suitPartModle = suitPartModle;
            suit.nature = nature;
            suit.tag = tag;
            suit.mSkill = mskill;
            // When an id appears twice, the first row is kept.
            if (!dicSuit.ContainsKey(id))
            {
                dicSuit.Add(id, suit);
            }
        }
        // SuitKeys is a snapshot of the table suits only, and it is taken before the placeholders
        // are added to the other dictionary.
        this.listSuitKeys = new List<int>(dicSuit.Keys);
		// Builds 20 blank set-suit placeholders with ids 1 to 20 and empty lists, so code reading
		// them finds no null fields apart from flavor's stored value.
		for (int i = 0; i < 20; i++)
		{
			Suit suit = new Suit();
			suit.id = i + 1;
			suit.name = string.Empty;
			suit.AbundleName = string.Empty;
			suit.flavor = string.Empty;
			suit.mType = string.Empty;
			suit.kind = 302;
			suit.rarity = 0;
			suit.icon = string.Empty;
			suit.suitPartModle = new List<int>();
			suit.nature = new List<int>();
			suit.tag = new List<string>();
			suit.mSkill = 0;
			if (!dicSetSuit.ContainsKey(suit.id))
			{
				dicSetSuit.Add(suit.id, suit);
			}
		}
	}
}
