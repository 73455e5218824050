/*
 * Loads two static lookup tables from CSV files: bundle reward lists keyed by ID, and mall items
 * keyed by ID. Each loader runs once, skips the first two rows and blank lines, and keeps the
 * first row for a repeated ID. Mall rows also carry gift settings and sale and open dates, which
 * the shop panel combines with server data.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Tool;
using Game.UserData;
using System;
using Game.ModleMate;

public class BigBagVersion
{
	public int ID;
	public List<RewardTask> mLisBigBag;
	public static Dictionary<int, BigBagVersion> mDicBigBag;

	public static void ReadBigBagVersion()
	{
		if (mDicBigBag != null)
			return;
		string[] arr = StreamTool.LoadStreamingText("BigBag.csv");
		mDicBigBag = new Dictionary<int, BigBagVersion>();

		int length = 0;
		if (arr != null && arr.Length > 2)
		{
			length = arr.Length;
			for (int i = 2; i < length; i++)
			{
				if (string.IsNullOrEmpty(arr[i]))
					continue;
				string[] mArr = arr[i].Split(',');
				BigBagVersion bvs = new BigBagVersion();
				bvs.ID = FontTool.tryParse(mArr[0]);
				if (mDicBigBag.ContainsKey(bvs.ID))//已存在，跳出循环，不录入数据
					continue;
				bvs.mLisBigBag= new List<RewardTask>();

				// Columns 1 to 30 hold up to ten type, id, amount triplets; e.g. entry j=2 reads
				// columns 7, 8 and 9, and entries with an empty type cell are skipped.
				for (int j = 0;j<10;j++)
				{
					if (string.IsNullOrEmpty(mArr[j*3+1]))
						continue;
					RewardTask rTask = new RewardTask();
					rTask.Rewardtype = mArr[j*3+1];
					rTask.rewardId = mArr[j*3+2];
					rTask.RewardNum = mArr[j*3+3];
					bvs.mLisBigBag.Add(rTask);
				}
				mDicBigBag.Add(bvs.ID, bvs);
			}
		}
	}
}

public class MallVersion
{
	public int ID;
	public string name;
	public string type;
	private string _info;
	public int bigID;
	public int num;
	public int price; 
	/// <summary>
	/// Purchases left, filled from server data; -1 means unlimited.
	/// </summary>
	public int numBuy;
	public int baseNum;
	public DateTime startDay;
	public DateTime endDay;
	public int open;
	public int sale;
	public DateTime saleclose;
	public DateTime saleDay;
	public int saleOpen;
	public int sort;
	public string icon;

	//礼包
	public string GiftType;
	public int GiftId;
	public int GiftNum;
	public int GiftTime;

	/// <summary>
	/// Stored with '^' turned into commas, since cells are split on commas; a null or empty value
	/// leaves the earlier text.
	/// </summary>
	public string info{
		get{return  _info;}
		set{
			if(!string.IsNullOrEmpty(value))
			{
				_info = value.Replace ('^', ',');
			}
		}
	}
	public static Dictionary<int, MallVersion> mDicMall;

	public static void ReadBigBagVersion()
	{
		if (mDicMall != null)
			return;
		string[] arr = StreamTool.LoadStreamingText("Mall.csv");
		mDicMall = new Dictionary<int, MallVersion>();

		int length = 0;
		if (arr != null && arr.Length > 2)
		{
			length = arr.Length;
			for (int i = 2; i < length; i++)
			{
				if (string.IsNullOrEmpty(arr[i]))
					continue;
				string[] mArr = arr[i].Split(',');
				MallVersion bvs = new MallVersion();
				bvs.ID = FontTool.tryParse(mArr[0]);
				if (mDicMall.ContainsKey(bvs.ID))//已存在，跳出循环，不录入数据
					continue;
				bvs.name = mArr[1];
				bvs.type = mArr[2];
				// "/n" in the cell becomes a real line break.
				bvs.info = mArr[3].Replace("/n", "\n");
				bvs.bigID = FontTool.tryParse(mArr[4]);
				bvs.num = FontTool.tryParse(mArr[5]);
				bvs.price = FontTool.tryParse(mArr[6]);
				bvs.baseNum = FontTool.tryParse(mArr[7]);

				if(!string.IsNullOrEmpty(mArr[9]))
					DateTime.TryParse(mArr[9].Replace("_", "-"), out bvs.startDay);
				if(!string.IsNullOrEmpty(mArr[10]))
					DateTime.TryParse(mArr[10].Replace("_", "-"), out bvs.endDay);

				// Column 17 is the sale end and 18 the sale start, the reverse of the open-date
				// column order.
				if(!string.IsNullOrEmpty(mArr[17]))
					DateTime.TryParse(mArr[17].Replace("_", "-"), out bvs.saleclose);

				if(!string.IsNullOrEmpty(mArr[18]))
					DateTime.TryParse(mArr[18].Replace("_", "-"), out bvs.saleDay);

				bvs.open = FontTool.tryParse(mArr[11]);

				//礼包
				bvs.GiftType = mArr[12];
				bvs.GiftId = FontTool.tryParse(mArr[13]);
				bvs.GiftNum = FontTool.tryParse(mArr[14]);
				bvs.GiftTime = FontTool.tryParse(mArr[15]);

				Debug.Log(bvs.open);
					bvs.sale = FontTool.tryParse(mArr[16]);
					// saleOpen from CSV is replaced by the server discount when mall data arrives.
					bvs.saleOpen = FontTool.tryParse(mArr[19]);
					bvs.sort = FontTool.tryParse(mArr[20]);
					// Drops the cell's last character.
					bvs.icon = mArr[21].Remove(mArr[21].Length -1,1);
				mDicMall.Add(bvs.ID, bvs);
			}
		}
	}
}
