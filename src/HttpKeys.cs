/// <summary>
/// Names the string keys that index fields of parsed HTTP responses. It has no methods and no
/// state; every member is a string. Members declared const are copied into each use site at compile
/// time and can serve as switch case labels, while static readonly members are read at run time and
/// cannot, so changing a member's form affects the code that uses it. Several member names differ
/// from their values, so go by the value when matching a field.
/// </summary>
public class HttpKeys
{
	///HTTP接收值，所有参数的索引key.	
	public static readonly string Key_data = "data";
	/// <summary>
	/// Key_data above holds "data", the literal that Mate.LindSimpleData and Mate.NodeSimple
	/// hard-code, so changing one does not change the other.
	/// </summary>
	public static readonly string Key_result = "result";
	public static readonly string Key_coin = "coin";	
	public static readonly string Key_diamond = "diamond";
	public static readonly string Key_intelligence = "intelligence";
	public static readonly string Key_intelligence_list = "intelligence_list";
	public static readonly string Key_exp = "exp";
	public static readonly string Key_heart = "heart";
	public static readonly string Key_power = "power";
	public static readonly string Key_powermax = "power_max";
	public static readonly string Key_level = "level";
	public static readonly string Key_name = "name";
	public static readonly string Key_num = "num";
	public static readonly string Key_score = "score";
	public static readonly string Key_flower = "flower";
	public static readonly string Key_Party_flower = "party_flower";
	/// <summary>
	/// These are the NPC counterparts of score and flower above, read from fields prefixed npc_.
	/// </summary>
	public static readonly string Key_npcscore = "npc_score";
	public static readonly string Key_npcflower = "npc_flower";
	public static readonly string Key_iswin = "is_win";
	/// <summary>
	/// Despite the list in their names, these two values are the singular "cloth" and "suit".
	/// </summary>
	public static readonly string Key_clothlist = "cloth";
	public static readonly string Key_suitlist = "suit";

	public static readonly string Key_awardlist = "award_list";
	public static readonly string Key_expitem = "exp_item";
	public static readonly string Key_npcfavor = "npc_favor";
	
	public static readonly string Key_task_list = "task_list";
	public static readonly string Key_task_item = "task_item";
	/// <summary>
	/// Key_task_level maps to "is_reach_level", not to a field named after the member.
	/// </summary>
	public static readonly string Key_task_level = "is_reach_level";
	public static readonly string Key_task_id = "task_id";
	public static readonly string Key_quest_gift = "quest_gift";
	/// <summary>
	/// Gift type, id and number are three separate fields, each read with its own key.
	/// </summary>
	public static readonly string Key_quest_gifttype = "quest_gift_type";
	public static readonly string Key_quest_giftid = "quest_gift_id";
	public static readonly string Key_quest_giftnum = "quest_gift_num";
	
	public static readonly string Key_type = "type";
	public static readonly string Key_param = "param";
	
	public static readonly string Key_npcid = "npc_id";
	/// <summary>
	/// Three dialog tree keys exist: this one, "quest_dialog_tree_id" and "party_dialog_tree_id";
	/// they read distinct fields.
	/// </summary>
	public static readonly string Key_treeid = "dialog_tree_id";
	public static readonly string Key_dialogtype = "dialog_type_list";

	public static readonly string Key_currentexp = "current_exp";
	public static readonly string Key_upexp = "level_up_exp";
	public static readonly string Key_isjump = "is_jump";

	public static readonly string Key_ismeet = "is_meet";
	public static readonly string Key_favor = "favor";
	public static readonly string Key_favorlevel = "favor_level";
	
	public static readonly string Key_isnpclike = "is_dress_npc_like";
	public static readonly string Key_meetnpclist = "meet_npc_list";	

	/// <summary>
	/// Key_favor_add reads the field "change_num".
	/// </summary>
	public static readonly string Key_favor_add = "change_num";

	public static readonly string Key_match = "is_match";
	public static readonly string Key_tag = "tag";

	public static readonly string Key_ip = "ip";
	public static readonly string Key_port = "port";
	
	public static readonly string Key_isouter = "is_outer";
	public static readonly string Key_feeling_npc = "feeling_changed_npc";
	/// <summary>
	/// Key_feeling_level ("npc_feeling_level") and Key_Feeling_level ("feeling_level") further down
	/// differ in name only by case, but they read different fields.
	/// </summary>
	public static readonly string Key_feeling_level = "npc_feeling_level";

	public static readonly string Key_special_dialog = "quest_dialog_tree_id";
	public static readonly string Key_treeidParty = "party_dialog_tree_id";
	public static readonly string Key_randomchapter = "random_chapter";
	public static readonly string Key_randomlist = "random_chapter_id_list";
	public static readonly string Key_Amount_Dict = "amount_dict";
	public static readonly string Key_normallist = "normal_chapter";
	public static readonly string Key_awardflower = "award_flower";
	public static readonly string Key_Feeling_level = "feeling_level";

	/// <summary>
	/// This member is declared const, unlike the static readonly fields around it, so it can label
	/// a switch case.
	/// </summary>
	public const string Key_friendship_npc_id ="friendship_npc_id";

	

	public static readonly string Key_Collect_Complete = "is_collect_complete";
	public static readonly string Key_Suit_Award = "is_get_suit_award";

	//邮箱
	public const string KeyReceiverId = "receiver_id";
	/// <summary>
	/// The mailbox extra fields for type, number, id and data are each separate keys.
	/// </summary>
	public const string KeyExtraType = "extra_type";
	public const string KeyExtraNum = "extra_num";
	public const string KeyExtraId = "extra_id";
	public const string KeyTitle = "title";
	public const string KeyContent = "content";
	public const string KeySendTime = "send_time";
	public const string KeyExtraData = "extra_data";
	public const string KeyId = "id";
	/// <summary>
	/// This is the only value here written in mixed case rather than lower snake case.
	/// </summary>
	public const string KeyExtraNor = "ExtraNor";
	
	public static readonly string Key_Item_Id = "item_id";
	public static readonly string Key_Award_Type = "award_type";

	public static readonly string Key_User_Pvpinfo = "user_pvp_info";
	public static readonly string Key_Enemy_PvpInfo = "enemy_pvp_info";
	public static readonly string Key_Enemy_UserId = "enemy_user_id";
	public static readonly string Key_Enemy_ClothIdList = "enemy_cloth_id_list";
	/// <summary>
	/// It has the same value, "name", as Key_name, so either member reads the same field.
	/// </summary>
	public static readonly string Key_Enemy_Name = "name";

	//每日签到
	public const string Key_daily_checkin = "daily_checkin";
	public const string Key_special_checkin = "special_checkin";
	public const string KeyGoods = "goods";
	public const string KeyCurrency = "currency";

	//交易界面
	public const string Key_trade_id = "trade_id";
	public const string Key_trade_gift = "trade_gift";

	//推荐界面 
	public const string KeyFriendsNum = "friends_num";

	//界面参数
	public const string Key_loot_ref = "loot_ref";
	/// <summary>
	/// There are three numbered loot keys and no fourth, so a loop over them must stop at 3.
	/// </summary>
	public const string Key_npc_trade_loot1 = "npc_trade_loot1";
	public const string Key_npc_trade_loot2 = "npc_trade_loot2";
	public const string Key_npc_trade_loot3 = "npc_trade_loot3";
	
	public const string Key_is_finish = "is_finish";
	public const string Key_refresh_time = "refresh_time";
	public const string Key_blueprint = "blueprint";
	public const string Key_draw_diamond = "draw_diamond";
	public const string Key_commom_task = "commom_task";
	
	public const string Key_trans_form_color = "trans_form_color";

	/// <summary>
	/// This member is static readonly within a run of const keys.
	/// </summary>
	public static readonly string Key_MoneyEnchant = "money_enchant";

	//好友界面
	public const string Key_portrait = "portrait";
	public const string Key_nickname = "nickname";
	public const string Key_introduction = "self_introduction";
	public const string Key_friendship_level = "friendship_level";

	public const string Key_trans_form_style = "trans_form_style";

	public const string Key_liveness_num = "liveness_num";
	public const string Key_login_num = "login_num";

	public const string Key_draw_heart = "draw_heart";

	public const string Key_liveness = "liveness";

	//新闻界面
	public const string Key_intelunlock = "intel_unlock";
	/// <summary>
	/// The four unlock flags are numbered 1 to 4, each built as "is_unlock_" plus the number.
	/// </summary>
	public const string Key_unlock1 = "is_unlock_1";
	public const string Key_unlock2 = "is_unlock_2";
	public const string Key_unlock3 = "is_unlock_3";
	public const string Key_unlock4 = "is_unlock_4";

	//上线 
	public const string Key_version = "version";
	public const string Key_downloadUrl = "download_url";
	public const string Key_Token = "token";

}
