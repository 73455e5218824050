/*
 * Two item catalogs for clothing. IconRead is the full catalog: it turns every suit, every
 * set-suit placeholder and every cloth from the suit and cloth managers into an IconModle keyed by
 * id. IconModleMgr holds the player's owned items, which it copies from that catalog by id into a
 * flat dictionary and into per-kind buckets. It also keeps per-kind lists of matching clothes
 * received from the server. IconModle is the shared record, and it derives its frame sprite and
 * type path from the rarity and kind written into it.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using Game.Tool;
using Game.Sockets;
using Game.ModleMate;

//byte 读取表的道具
public class IconRead
{
	Dictionary<int, IconModle> dataDic;
	static string path;
	private static IconRead intante;
	ClothModleMgr CCSVobj;
	
	/// <summary>
	/// ClothModleMgr.Instance is fetched before ReaderData, which reads its DicClothes through
	/// CCSVobj.
	/// </summary>
	private IconRead()
	{
		dataDic = new Dictionary<int, IconModle>();
		CCSVobj = ClothModleMgr.Instance;
		ReaderData();
	}

	//instance
	public static IconRead Intante
	{
		get
		{
			if (intante == null)
			{
				intante = new IconRead();
			}
			return intante;
		}
	}
	/// <summary>
	/// Finds the icon identifier.在Icon字典里面获得Icon Model
	/// </summary>
	/// <returns>The icon identifier.</returns>
	/// <param name="val">Value.</param>
	public IconModle FindIconId(int val)
	{
		IconModle tmpIcon = null;
		dataDic.TryGetValue(val, out tmpIcon);
		return tmpIcon;
	}
	/// <summary>
	/// Finds the icon modle type.根据传入的kindId 在Icon字典里面获取该类型的Icon Models
	/// </summary>
	/// <returns>The icon modle type.</returns>
	/// <param name="kindId">Kind identifier.</param>
	public List<IconModle> FindListIconModle(int kindId)
	{
		List<IconModle> dic = new List<IconModle>();
		foreach (KeyValuePair<int, IconModle> itr in dataDic)
		{
			if (itr.Value.kindId == kindId)
			{
				dic.Add(itr.Value);
			}
		}
		return dic;
	}
	/// <summary>
	/// Compares against TypePath, the grouping derived from kindId by FontTool.GetClothesType, not
	/// against kindId itself.
	/// </summary>
	public List<IconModle> FindListIconType(int kindId)
	{
		List<IconModle> list = new List<IconModle>();
		foreach (KeyValuePair<int, IconModle> itr in dataDic)
		{
			if (itr.Value.TypePath == kindId)
			{
				list.Add(itr.Value);
			}
		}
		return list;
	}
	/// <summary>
	/// Readers the data.
	/// </summary>
	public void ReaderData()
	{
		List<int> keys = null;
		// SuitKeys is a snapshot taken when the suit table was read. The ContainsKey check below
		// skips any id no longer in DicSuit.
		keys = SuitModleMgr.Instance.SuitKeys;
		IconModle tmpIconModle;
		Suit data;
		int id;
		for (int i = 0; i < keys.Count; i++)
		{
			id = keys[i];
			if (SuitModleMgr.Instance.DicSuit.ContainsKey(id))
			{
				data = SuitModleMgr.Instance.DicSuit[id];
				tmpIconModle = new IconModle();
				tmpIconModle.id = id;
				tmpIconModle.loadAbundle = data.AbundleName;
				// Table suits get kind 110 and the 20 set placeholders get 302, as assigned by
				// SuitModleMgr.Read.
				tmpIconModle.kindId = data.kind;
				tmpIconModle.clothName = data.name;
				tmpIconModle.clothSprName = data.icon;
				tmpIconModle.clothWear = false;
				tmpIconModle.rarity = data.rarity;
				tmpIconModle.suitID = data.suitPartModle;
				tmpIconModle.SuitCloth = data;
				dataDic.Add(id, tmpIconModle);
			}
		}
		keys = null;
		keys = new List<int>(SuitModleMgr.Instance.DicSetSuit.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			id = keys[i];
			if (SuitModleMgr.Instance.DicSetSuit.ContainsKey(id))
			{
				data = SuitModleMgr.Instance.DicSetSuit[id];
				tmpIconModle = new IconModle();
				tmpIconModle.id = id;
				tmpIconModle.loadAbundle = data.AbundleName;
				tmpIconModle.kindId = data.kind;
				tmpIconModle.clothName = data.name;
				tmpIconModle.clothSprName = data.icon;
				tmpIconModle.clothWear = false;
				tmpIconModle.rarity = data.rarity;
				tmpIconModle.suitID = data.suitPartModle;
				tmpIconModle.SuitCloth = data;
				dataDic.Add(id, tmpIconModle);
			}
		}
		// 读取配饰表的数据
		keys = null;
		keys = new List<int>(ClothModleMgr.Instance.DicClothes.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			id = keys[i];
			ClothModle cloth;
			if (CCSVobj.DicClothes.ContainsKey(id))
			{
                cloth = CCSVobj.DicClothes[id];
				tmpIconModle = new IconModle();
				tmpIconModle.id = id;
				tmpIconModle.loadAbundle = cloth.AbundleName;
				// For cloths, the kind comes from CCDType, and listTitle holds the cloth's color
				// list. Suit entries leave listTitle unset.
				tmpIconModle.kindId = cloth.CCDType;
				tmpIconModle.clothName = cloth.CCDname;
				tmpIconModle.clothSprName =  cloth.CCDIcon;
				tmpIconModle.clothWear = false;
				tmpIconModle.rarity = cloth.CCDrarity;
				tmpIconModle.listTitle = cloth.CCDcolor;
				tmpIconModle.Cloth = cloth;
				dataDic.Add(id, tmpIconModle);
			}
		}	
	}

}

//byte 服饰有关道具
public class IconModleMgr
{
	/// <summary>
	/// These are the owned items, keyed by id. The dictionary is replaced wholesale by ReaderData.
	/// </summary>
	Dictionary<int, IconModle> dataDic;
	Dictionary<int, List<int>> ornamentsDic; //Int 搭配的首饰类型型 list服饰类型
	Dictionary<int, List<IconModle>> matchClothDic;//匹配服饰Int类型  list服饰
	/// <summary>
	/// These are the owned items grouped by kindId. The buckets are pre-created for kinds 1 to 39
	/// and 110 by SetDicList.
	/// </summary>
	Dictionary<int, List<IconModle>> mIconDicList;
	static string path;
	private UserPlayer userPalyer;
	private static IconModleMgr intante;
	ClothModleMgr CCSVobj;
	/// <summary>
	/// The constructor only prepares empty buckets and the fixed ornament map. Owned items stay
	/// empty until ReaderData or SetClothIconNum adds them.
	/// </summary>
	private IconModleMgr()
	{
		dataDic = new Dictionary<int, IconModle>();
		CCSVobj = ClothModleMgr.Instance;
		userPalyer = UserPlayer.Instance;
		ornamentsDic = new Dictionary<int, List<int>>();
		matchClothDic = new Dictionary<int, List<IconModle>>();
		mIconDicList = new Dictionary<int, List<IconModle>>();
		SetDicList();
		AddClothDic(ornamentsDic);
	}

	//instance
	public static IconModleMgr Intante
	{
		get
		{
			if (intante == null)
			{
				intante = new IconModleMgr();
			}
			return intante;
		}
	}

	/// <summary>
	/// Drops the current instance and immediately builds a fresh one through Intante. The result is
	/// a new manager with empty owned data.
	/// </summary>
	public static void Clear()
	{
		if (intante != null)
		{
			intante = null;
		}
		IconModleMgr target = Intante;

	}


	/// <summary>
	/// Maps a group key (104, 6, 102, 103, 105, 106 or 107) to the kind ids in that group. For
	/// example, 104 covers kinds 9, 10, 11, 22 and 24.
	/// </summary>
	public Dictionary<int, List<int>> OrnamentsDic
	{
		get { return ornamentsDic; }
	}
	/// <summary>
	/// Removes the icon.
	/// </summary>
	/// <param name="val">Value.</param>
	public void RemoveIcon(int val)
	{
		if (dataDic.ContainsKey(val))
		{
			IconModle icon = dataDic[val];
			dataDic.Remove(icon.id);
			userPalyer.ClothPlayerList.Remove(icon.id);
			// Only items added through AddIcon reach dataDic, and AddIcon accepts only kinds that
			// have a bucket, so this indexer finds the kind.
			mIconDicList[icon.kindId].Remove(icon);
		}
	}
	/// <summary>
	/// Finds the icon identifier.
	/// </summary>
	/// <returns>The icon identifier.</returns>
	/// <param name="val">Value.</param>
	public IconModle FindIconId(int val)
	{
		if (dataDic.ContainsKey(val))
		{
			return dataDic[val];
		}
		return null;
	}
	public List<IconModle> FindListIconModle(int kindId)
	{
		List<IconModle> list = new List<IconModle>();
		// TryGetValue overwrites list with null on a miss, so an unknown kind returns null, not
		// the empty list created above.
		if (mIconDicList.TryGetValue(kindId, out list))
		{

		}
		return list;

	}
	public List<IconModle> FindIconListFromMatchClothList(int kindId)
	{
		List<IconModle> list = new List<IconModle>();
		// This method likewise returns null for kinds without a bucket. Before the first
		// successful server reply, matchClothDic is empty, so every kind returns null.
		if (matchClothDic.TryGetValue(kindId, out list))
		{

		}
		return list;
	}
	/// <summary>
	/// Sets the dic list.
	/// </summary>
	private void SetDicList()
	{
		// Creates buckets for kinds 1 to 39, plus kind 110, which suits use. Kind 302, used by the
		// set placeholders, has no bucket.
		for (int i = 1; i < 40; i++)
		{
			List<IconModle> list = new List<IconModle>();
			mIconDicList.Add(i, list);
		}
		List<IconModle> list1 = new List<IconModle>(); ;
		mIconDicList.Add(110, list1);
	}

	/// <summary>
	/// Adds the cloth dic.
	/// </summary>
	/// <param name="mDic">M dic.</param>
	private void AddClothDic(Dictionary<int, List<int>> mDic)
	{
		List<int> hat = new List<int>();
		hat.Add(9);
		hat.Add(10);
		hat.Add(11);
		hat.Add(22);
		hat.Add(24);
		mDic.Add(104, hat);
		List<int> hairs = new List<int>();
		hairs.Add(31);
		hairs.Add(6);
		mDic.Add(6, hairs);
		List<int> face = new List<int>();
		face.Add(13);
		face.Add(14);
		mDic.Add(102, face);
		List<int> glass = new List<int>();
		glass.Add(15);
		glass.Add(16);
		glass.Add(17);
		mDic.Add(103, glass);
		List<int> neck = new List<int>();
		neck.Add(18);
		neck.Add(19);
		neck.Add(20);
		mDic.Add(105, neck);
		List<int> waist = new List<int>();
		waist.Add(23);
		waist.Add(25);
		waist.Add(28);
		waist.Add(29);
		waist.Add(30);
		waist.Add(38);
		waist.Add(39);
		mDic.Add(106, waist);
		List<int> access = new List<int>();
		access.Add(32);
		access.Add(33);
		access.Add(34);
		mDic.Add(107, access);
	}

	/// <summary>
	/// Adds the icon.
	/// </summary>
	/// <param name="icon">Icon.</param>
	private void AddIcon(IconModle icon)
	{
		int type = icon.kindId;
		// Only kinds 110 and 1 to 39 are stored, and any other kind is ignored completely.
		// dataDic.Add throws on an id that is already owned. The loop below keeps a bucket from
		// holding the same id twice.
		if (type == 110 || (type > 0 && type < 40))
		{
			dataDic.Add(icon.id, icon);
			List<IconModle> list = mIconDicList[type];
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].id == icon.id)
				{
					return;
				}
			}
			list.Add(icon);
		}

	}



	/// <summary>
	/// Updates the owned count of item id. When isCount is 2 and the item is owned, the count plus
	/// one goes to the player's cloth list update rather than into icon.Num. Otherwise, an owned
	/// item gets Num set to num. An unowned item is looked up in the catalog, added, reported to
	/// the player, and appended to ClothPlayerList when isCount is 1 or more.
	/// </summary>
	public void SetClothIconNum(int id, int num, int isCount)
	{
		//默认为0
		if (id == ClothModle.ID_1 || id == ClothModle.ID_3 || id == ClothModle.ID_2 || id == ClothModle.ID_4)
		{
			return;
		}
		IconModle icon;
        //默认为0
        if (id == 0)
        {
			return;
        }
        if (dataDic.TryGetValue(id, out icon))
		{
			int tmpnum = 0;
			if (isCount == 2)
			{
				tmpnum = icon.Num + 1;
				{
					userPalyer.listClothesUpdata(id, tmpnum, false, false, false);
				}
			}
			else
			{
				icon.Num = num;
			}

		}
		else
		{
			icon = IconRead.Intante.FindIconId(id);
			if (icon != null)
			{
				AddIcon(icon);
				// Passes false as the third argument when isCount is 2 and true otherwise. For
				// example, isCount 0 gives true and no ClothPlayerList entry, while isCount 1
				// gives true and an entry.
				userPalyer.listClothesUpdata(id, num, isCount == 2 ? false : true, false, false);
				if (isCount >= 1)
				{
					// This append happens even when AddIcon skipped the item because of its kind.
					userPalyer.ClothPlayerList.Add(id);
				}
			}
		}
	}

	/// <summary>
	/// Handles the server's matching-clothes reply. On a non-zero error it shows the prompt and
	/// returns, leaving the previous match lists untouched. On success it resets the buckets,
	/// clears PartManage and sorts each returned id into its kind's bucket. It then notifies
	/// IconManger.
	/// </summary>
	public void MatchClothFromServer(string smg,int error)
	{
		Debug.Log(smg);
		if (error != 0)
		{
			HttpLoop.Instance.ErrorSmgPrompt(error);
			return;
		}
		AddIconAtMatchClothDic();
        if (PartManage.Instance != null)
        {
			PartManage.Instance.ClearPMPC();
		}
		JSONArray varJsonArray = (JSONArray)JSONNode.Parse(smg)[HttpKeys.Key_data];
		// A missing data array counts as zero ids, so the buckets stay empty but are still reset.
		int varCount = (varJsonArray == null) ? 0 : varJsonArray.Count;
		for (int varIndex = 0; varIndex < varCount; varIndex++)
		{
			IconModle icon = IconRead.Intante.FindIconId(varJsonArray[varIndex].AsInt);
			if (icon == null)
			{
				continue;
			}
			List<IconModle> tmpList;
			// Ids whose kind has no bucket, such as suit kind 110, are dropped here because the
			// buckets cover only 1 to 39.
			if (matchClothDic.TryGetValue(icon.kindId, out tmpList))
			{
					tmpList.Add(icon);
			}
		}
		if (Logic.Party.IconManger.instance != null)
		{
			Logic.Party.IconManger.instance.UpdataMatch();
		}
	}
	/// <summary>
	/// 添加
	/// </summary>
	private void AddIconAtMatchClothDic()
	{

		// Rebuilds fresh buckets for kinds 1 to 39 on every call, so old matches never carry over.
		matchClothDic.Clear();
		for (int i = 1; i < 40; i++)
		{
			List<IconModle> list = new List<IconModle>();
			matchClothDic.Add(i, list);
		}
	}

	/// <summary>
	/// Adds the icon at match list.
	/// 
	/// </summary>
	private void AddIconAtMatch(List<int> value)
	{

		for (int i = 0; i < value.Count; i++)
		{
			IconModle tmpIconModle = IconRead.Intante.FindIconId(value[i]);
			if (tmpIconModle == null)
			{
				continue;
			}
			if (tmpIconModle.kindId > 0 && tmpIconModle.kindId < 40)
			{
				matchClothDic[tmpIconModle.kindId].Add(tmpIconModle);
			}
		}
	}
	/// <summary>
	/// 完全读取玩家数据 
	/// </summary>
	public void ReaderData()
	{
		dataDic =new Dictionary<int, IconModle>();
		List<int> tmp = userPalyer.ClothPlayerList;
		for (int i = 0; i < tmp.Count; i++)
		{
			int tmpvar = tmp[i];
			IconModle t = IconRead.Intante.FindIconId(tmpvar);
			if (t != null)
			{
				AddIcon(t);
			}
		}
	}
}


public class IconModle
{
	public int id;
	private int type;
	public string clothSprName;
	private int Rarity;
	private string uiFrame;
	private int typePath;
	private ClothModle cloth;
	private Suit suit;
	public string loadAbundle;
	public string clothName;
	public List<string> listTitle;//颜色
	/// <summary>
	/// 服装列表 ID
	/// </summary>
	public List<int> suitID;
	public bool clothWear;
	public IconModle() { }


	public bool IsEnchant { get; set; }


	/// <summary>
	/// 道具数量
	/// </summary>
	public int Num
	{
		get
		{
			if (cloth == null)
			{
				return 0;
			}
			return cloth.Num;
		}
		set
		{
			if (cloth != null)
				cloth.Num = value;
		}
	}
	public ClothModle Cloth
	{
		get { return cloth; }
		set { cloth = value; }
	}

	public Suit SuitCloth
	{
		get { return suit; }
		set { suit = value; }
	}
	/// <summary>
	/// Returns -1 when the entry has no cloth, otherwise the cloth's IsNewGet value.
	/// </summary>
	public int IsNewGetIcon
	{
		get
		{
			if (Cloth == null)
			{
				return -1;
			}
			return Cloth.IsNewGet;
		}
	}
	/// <summary>
	/// Gets or sets the type of the kind.
	/// </summary>
	/// <value>The type of the kind.</value>
	public int kindId
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
			typePath = Game.Tool.FontTool.GetClothesType(type);

		}
	}

	/// <summary>
	/// Setting the rarity also picks the frame sprite: below 3 gives frame_0, 3 to 4 gives frame_1,
	/// and 5 or more gives frame_2. For example, rarity 4 gives "UI/FreeCloth/frame_1".
	/// </summary>
	public int rarity
	{
		get
		{
			return Rarity;
		}
		set
		{
			Rarity = value;
			if (Rarity < 3)
			{
				uiFrame = "UI/FreeCloth/frame_0";
			}
			else if (Rarity < 5)
			{
				uiFrame = "UI/FreeCloth/frame_1";
			}
			else
			{
				uiFrame = "UI/FreeCloth/frame_2";
			}

		}
	}
	public string UiFrame
	{
		get
		{
			return uiFrame;
		}

	}

	public int TypePath
	{
		get
		{
			return typePath;
		}
	}
}
