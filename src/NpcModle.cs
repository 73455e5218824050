/*
 * Carries an NPC's profile strings, two nature attributes and three heart values, together with
 * progression fields for level, experience, type favor and unlocks. Setting Npc_Favor above zero
 * turns IsFirst on for good. NpcNeet returns true only when the dance type is not "maid" and favor
 * is 0.
 */
using System.Collections.Generic;

using Game.Tool;
/// <summary>
/// 只是单纯的存储 读 写
/// </summary>
public class NpcModle {

	public NpcModle(){
		npc_DicNature = new Dictionary<NatureEnum, int>();
		// Four unlock entries, all 0 at first.
		isUnlock = new int[4];
	}
	/// <summary>
	/// 当前等级
	/// </summary>
	public int level;
	/// <summary>
	/// 当前进度
	/// </summary>
	public int curr_exp;
	/// <summary>
	/// 类型的好感度
	/// </summary>
	public int mTypeFavor =1;
	/// <summary>
	/// 是否开放新的礼物类获取
	/// </summary>
	public int[] isUnlock;
	/// <summary>
	/// 升级所需的类型好感度
	/// </summary>
	public int upexp =10;

	public string npc_true_name{
		get;set;
	}

	public string npc_pic{
		get;set;
	}

	public string npc_npc_head{
		get;set;
	}

	public string npc_id{
		get;set;
	}

	public string npc_firstname{
		get;set;
	}

	public string npc_familyname{
		get;set;
	}

	public string npc_selfname{
		get;set;
	}

	public string npc_nickname{
		get;set;
	}

	public string npc_title{
		get;set;
	}

	public string npc_sex{
		get;set;
	}

	public string npc_faction{
		get;set;
	}

	public string npc_good{
		get;set;
	}

	public string npc_chaos{
		get;set;
	}

	public string npc_nature{
		get;set;
	}

	public string npc_political{
		get;set;
	}

	public string npc_hobby1{
		get;set;
	}

	public string npc_hobby2{
		get;set;
	}

	public NatureEnum npc_attribute1{
		get;set;
	}

	public NatureEnum npc_attribute2{
		get;set;
	}

	public int npc_heart1{
		get;set;
	}

	public int npc_heart2{
		get;set;
	}

	public int npc_heart3{
		get;set;
	}

	public string npc_hobby1_talk{
		get;set;
	}

	public string npc_hobby2_talk{
		get;set;
	}

	private string stroy;
	public string npc_story{ 
		get{
			return stroy;
		} 
		set{
			// Null or empty values leave the story unchanged. Otherwise each caret becomes a
			// comma.
			if(!string.IsNullOrEmpty(value)){
				string temp = value.Replace("^",",");
				stroy = temp;
			}
		}
	}

	/// <summary>
	/// For example, "maid" gives false at any favor, and any other type gives true only while
	/// Npc_Favor is 0.
	/// </summary>
	public bool NpcNeet(string danceType){
		bool isNeed = false;
		if("maid" == danceType){
			isNeed = false;
		}
		else if(npc_Favor==0){
			isNeed = true;
		}
		return isNeed;
	}

	private bool isFirst;
	public bool IsFirst{ 
		get{
			return isFirst;}
	}

	public NatureEnum m_Nature1 { get; set; }

	public NatureEnum m_Nature2 { get; set; }

	private int npc_Favor;
	public int Npc_Favor{ 
		get{ 
			return npc_Favor; 
		} set{ 
			// IsFirst only ever turns on, so setting favor back to 0 or below leaves it true.
			npc_Favor = value;
			if(npc_Favor>0){
				isFirst = true;
			}
		} 
	}

	/// <summary>
	/// Created empty in the constructor and exposed without a setter, so callers fill this same
	/// instance.
	/// </summary>
	private Dictionary<NatureEnum, int> npc_DicNature;
	public Dictionary<NatureEnum,int> Npc_DicNature{
		get{ 
			return npc_DicNature; }
	}
}
