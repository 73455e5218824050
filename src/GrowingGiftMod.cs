/*
 * Holds growing-gift bundles read from GrowingBag.csv, each with an id, a name, a purchase state
 * and nine reward slots. ReadGrowingGift clears a static dictionary and refills it, finding
 * columns by the header names on the second line. GetGrowingGiftMod loads the table when the
 * dictionary is empty and returns the bundle for an id, or null. The nested enums list the numeric
 * states for purchase, claiming and the claim button.
 */
using System.Collections.Generic;
using Game.Tool;

public class GrowingGiftMod
{
    private static Dictionary<int, GrowingGiftMod> GrowingGiftDic = new Dictionary<int, GrowingGiftMod>();
    private int id;
    public int Id { get { return id; } }

    private string name;
    public string Name { get { return name; } }

    /// <summary>
    /// Nine slots. ReadGrowingGift fills them from column sets 1 to 9 into indexes 0 to 8.
    /// </summary>
    private GrowingGift[] giftStruct = new GrowingGift[9] ;

	private int isBuy ;
	public int IsBuy {
		get { 
			return isBuy; 
		} 
		set { 
			isBuy = value; 
		} 
	} 
    public GrowingGiftMod(int id, string name)
    {
        this.id = id;
        this.name = name;
    }

    public GrowingGift GetGrowingGift(int index)
    {
        // An out-of-range index gets a fresh empty GrowingGift rather than null. An in-range slot
        // that was never set returns null.
        if (index < 0 || index >= 9)
            return new GrowingGift ();
        return giftStruct[index];
    }

    public void SetGrowingGift(int index, GrowingGift gift)
    {
        // Writes outside 0 to 8 are ignored.
        if (index < 0 || index >= 9)
            return;
        giftStruct[index] = gift;
    }

    public class GrowingGift
    {
        private int lv;
        public int Lv { get { return lv; } }

        private string type;
        public string Type { get { return type; } }

        private int id;
        public int Id { get { return id; } }

        private int num;
        public int Num { get { return num; } }

        /// <summary>
        /// Holds an IsHaveState value as an int and is 0 by default.
        /// </summary>
        private int isHave;
        public int IsHave
        {
            get { return isHave; }
            set { isHave = value; }
        }

        public GrowingGift()
        {

        }

        public GrowingGift(int lv, string type, int id, int num,int isHave = 0)
        {
            this.lv = lv;
            this.type = type;
            this.id = id;
            this.num = num;
            this.isHave = isHave;
        }

    }

    // The values of IsBuyState and ButtonState index the panel's SpritePackerAtla sprites.
    //礼包购买状态
    public enum IsBuyState
    {
        IsBuy = 0,      //可购买
        IsHave = 1,     //已购买
    }

    //奖励领取状态 (GrowingGift.IsHave)
    public enum IsHaveState
    {
        None = 0,       //不可领取
        IsCanGet = 1,   //可领取
        IsGet = 2,      //已领取
    }

    //领取按钮图
    public enum ButtonState
    {
        CanGet = 0,
        Have = 1,
        Level = 2,
    }

    public static void ReadGrowingGift()
    {
        GrowingGiftDic.Clear();
        string[] allLine = StreamTool.LoadStreamingText("GrowingBag.csv");
        string idStr = "growing_id" ;
        string nameStr = "growing_name";
        string lvStr = "growing_lv";
        string typeStr = "growing_gift_type";
        string giftStr = "growing_gift_id";
        string numStr = "growing_gift_num";

        Dictionary<string, int> dataName = StreamTool.GetDataName(allLine[1]);
        for (int i = 2; i < allLine.Length; i++)
        {
            string[] str = allLine[i].Split(',');
            GrowingGiftMod gift = new GrowingGiftMod(FontTool.tryParse(str[dataName[idStr]]), str[dataName[nameStr]]);
            GrowingGiftMod tempGift ;
            // A repeated id keeps its first row, and the later row is skipped before any slot is
            // parsed.
            if (GrowingGiftDic.TryGetValue(gift.id, out tempGift))
                continue;

            GrowingGiftDic.Add(gift.Id, gift);
			gift.IsBuy = 3 ; 
            for (int j = 1; j < 10; j++)
            {
                // Slot j reads the columns with j appended. For example, j = 3 reads growing_lv3,
                // growing_gift_type3, growing_gift_id3 and growing_gift_num3, and stores the
                // result at index 2.
                int tempLv = FontTool.tryParse(str[dataName[lvStr + j]]);
                string tempType = str[dataName[typeStr + j]];
                int tempGiftID = FontTool.tryParse(str[dataName[giftStr + j]]);
                int tempNum = 0 ;
                if (j == 9)
                {
                    string numStr1 = str[dataName[numStr + j]];
                    // Only the slot-9 count drops its final character before parsing. An empty
                    // field stays empty instead of throwing.
                    numStr1 = numStr1.Length > 0 ? numStr1.Remove(numStr1.Length - 1, 1) : string.Empty;
                    tempNum = FontTool.tryParse(numStr1);
                }
                else
                    tempNum = FontTool.tryParse(str[dataName[numStr + j]]);
                
                gift.SetGrowingGift(j - 1, new GrowingGift(tempLv, tempType, tempGiftID, tempNum));
            }
        }
    }

    public static GrowingGiftMod GetGrowingGiftMod(int id)
    {
        // An empty dictionary triggers a reload, so a table that yields no rows is read again on
        // every lookup.
        if (GrowingGiftDic.Count <= 0)
            ReadGrowingGift();
        GrowingGiftMod mod = null;
        if (GrowingGiftDic.TryGetValue(id, out mod))
            return GrowingGiftDic[id];
        return mod;
    }
}
