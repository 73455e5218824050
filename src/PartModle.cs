/*
 * Loads unit rows from Config_Unit.csv into a list of PartModle records, each holding a name, a
 * hierarchy, a hierarchy id and a base speed. The manager answers lookups by hierarchy id with a
 * linear scan that returns the first match, or -1 when none matches.
 */
using Game.ModleMate;
using Game.Tool;
using System;
using System.Collections.Generic;

public class PartModleMgr : Singleton<PartModleMgr>
{
	private static PartModleMgr instance;
	List<PartModle> container;
	public PartModleMgr()
	{
		container = new List<PartModle>();
		StreamToolPartModle();
	}
	public List<PartModle> Container
	{
		get { return container; }
	}

	/// <summary>
	/// Despite the name, this searches by HierarchyId and returns the matching row's Hierarchy
	/// value.
	/// </summary>
	public int GetPartModleHierarchyId(int id)
	{
		int len = container.Count;
		for (int i = 0; i < len; i++)
		{
			if (container[i].HierarchyId == id)
			{
				return container[i].Hierarchy;
			}
		}
		return -1;
	}

	public int GetParBaseSpeed(int id)
	{
		int len = container.Count;
		for (int i = 0; i < len; i++)
		{
			if (container[i].HierarchyId == id)
			{
				return container[i].BaseSpeed;
			}
		}
		return -1;
	}

	public void StreamToolPartModle()
	{
		// When the file cannot be loaded, the list stays empty and both lookups return -1.
		string[] tmpString = StreamTool.LoadStreamingText("Config_Unit.csv");
		if (tmpString == null)
		{
			return;
		}
		int arrayNum = tmpString.Length;
		// Row 0 is skipped as the header. Columns are read by fixed position, with column 3
		// unused.
		for (int i = 1; i < arrayNum; i++)
		{
			if (string.IsNullOrEmpty(tmpString[i]))
			{
				continue;
			}
			string[] arrayPartModel = tmpString[i].Split(',');
			string name = arrayPartModel[0];
			// int.Parse throws FormatException on a non-numeric field, which aborts the whole load
			// partway through.
			int hierarchy = int.Parse(arrayPartModel[1]);
			int hierarchyId = int.Parse(arrayPartModel[2]);
			int basespeed = int.Parse(arrayPartModel[4]);
			PartModle partModle = new PartModle(name, hierarchy, hierarchyId, basespeed);
			container.Add(partModle);
		}
	}
}


public class PartModle
{
	private string name;
	private int hierarchy;
	private int hierarchyId;
	private int baseSpeed;
	public PartModle(string name, int hierarchy, int hierarchyId, int basespeed)
	{
		this.name = name;
		this.hierarchy = hierarchy;
		this.hierarchyId = hierarchyId;
		this.baseSpeed = basespeed;
	}
	public string Name
	{
		get
		{
			return name;
		}
	}
	public int Hierarchy
	{
		get
		{
			return hierarchy;
		}
	}
	public int HierarchyId
	{
		get
		{
			return hierarchyId;
		}
	}

	public int BaseSpeed
	{
		get
		{
			return baseSpeed;
		}
	}

}
