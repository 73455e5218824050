namespace Game.Tool
{
    //获取途径
    public class StringField
    {
        /// <summary>
        /// These texts are matched exactly against table columns, resource paths and IDs. String
        /// comparison is case-sensitive, so "word_id" would not match WORD_ID. As consts they are
        /// compiled into every caller.
        /// </summary>
        public const string UIGOTO1 = "7-chufa";//冒险结算获取材料途径
        public const string UIGOTO2 = "7-chufa-1";//直接点击加入的方式获取材料

        public const string UIEASOU1 = "5_biaoqian_1";//卖春线关闭时的UI表现
        public const string UIEASOU2 = "5_biaoqian_2";//卖春线关闭时的UI表现

        public const string UIMOVE1 = "9_yidong_3";//移动线关闭的UI表现
        public const string UIMOVE2 = "9_yidong_4";//移动线关闭的UI表现

        public const string UIDRESS1 = "7_zhuangban_3";//换装线关闭的UI表现
        public const string UIDRESS2 = "7_zhuangban_4";//换装线关闭的UI表现

        public const string UICLEAR1 = "8_qingkong_4";//升级线关闭
        public const string UICLEAR2 = "8_qingkong_3";//升级线关闭
        #region  //party
        /// <summary>
        /// 派对ID
        /// </summary>
        public const string PartModleY_ID = "party_id";

        /// <summary>
        /// 派对名称
        /// </summary>
        public const string PartModleY_NAME = "party_name";

        /// <summary>
        /// 派对类型
        /// </summary>
        public const string PartModleY_TYPR = "party_type";

        /// <summary>
        /// 主题
        /// </summary>
        public const string PartModleY_THEME = "party_theme";
        /// <summary>
        /// 属性
        /// </summary>
        public const string PartModleY_ATTRIBUTE = "party_attribute";
        /// <summary>
        /// 阵营
        /// </summary>
        public const string PartModleY_FACTION = "party_faction";
        /// <summary>
        /// 派对难度级别
        /// </summary>
        public const string PartModleY_LEVEL = "party_level";
        /// <summary>
        /// 派对时间
        /// </summary>
        public const string PartModleY_TIME = "party_time";
        /// <summary>
        /// 舞会难度
        /// </summary>
        public const string PartModleY_DIFFICULTY = "party_difficulty";
        /// <summary>
        /// 派对地点描述
        /// </summary>
        public const string PartModleY_PLANCE = "party_place";
        /// <summary>
        /// 派对邀请函的文本
        /// </summary>
        public const string PartModleY_INVITATION = "party_invitationtext";
        /// <summary>
        /// 邀请函模板
        /// </summary>
        public const string PartModleY_ITEMPLATE = "party_invitationmod";
        /// <summary>
        /// 派对背景
        /// </summary>
        public const string PartModleY_BG = "party_background";
        /// <summary>
        /// 参加派对的NPCID
        /// </summary>
        public const string PartModleY_NPC = "party_npc";
        /// <summary>
        /// 参加派对的NPC朝向
        /// </summary>
        public const string PartModleY_NPCTURE = "turn";
        /// <summary>
        /// 最小开始树ID
        /// </summary>
        public const string PartModleY_INJECTREE = "party_injection_target_id";
        /// <summary>
        /// NPC类型
        /// </summary>
        public const string PartModleY_INJECNPC = "party_injection_target_type";
        /// <summary>
        /// 注入方式
        /// </summary>
        public const string PartModleY_INJECPOS = "party_injection_position";
        #endregion
        #region npc
        /// <summary>
        /// npcID
        /// </summary>
        public const string NPC_ID = "npc_id";
        /// <summary>
        /// 全名()
        /// </summary>
        public const string NPC_TNAME = "true_name";
        /// <summary>
        /// 名
        /// </summary>
        public const string NPC_FNAME = "npc_name1";
        /// <summary>
        /// 姓
        /// </summary>
        public const string NPC_SNAME = "npc_name2";
        /// <summary>
        /// 自称
        /// </summary>
        public const string NPC_CALLNAME = "npc_selfname";
        /// <summary>
        /// 昵称
        /// </summary>
        public const string NPC_NICKNAME = "npc_name3";
        /// <summary>
        /// 头衔
        /// </summary>
        public const string NPC_TITLE = "npc_title";
        /// <summary>
        /// 性別
        /// </summary>
        public const string NPC_SEX = "npc_sex";
        /// <summary>
        /// 阵营
        /// </summary>
        public const string NPC_FACTION = "npc_faction";
        /// <summary>
        /// 属性1
        /// </summary>
        public const string NPC_GOOD = "npc_good";
        /// <summary>
        /// 属性2
        /// </summary>
        public const string NPC_CHAOS = "npc_chaos";
        /// <summary>
        /// 属性3
        /// </summary>
        public const string NPC_NATURE = "npc_nature";
        /// <summary>
        /// 开朗数值
        /// </summary>
        public const string NPC_POLITICAL = "npc_political";
        /// <summary>
        /// 爱好1
        /// </summary>
        public const string NPC_HOBBY1 = "npc_hobby1";
        /// <summary>
        /// 爱好2
        /// </summary>
        public const string NPC_HOBBY2 = "npc_hobby2";
        /// <summary>
        /// 可攻略1
        /// </summary>
        public const string NPC_ATTRIBUTE1 = "npc_attribute1";
        /// <summary>
        /// 可攻略
        /// </summary>
        public const string NPC_ATTRIBUTE2 = "npc_attribute2";
        /// <summary>
        /// 关系度1
        /// </summary>
        public const string NPC_HEART1 = "npc_heart1";
        /// <summary>
        /// 关系度2
        /// </summary>
        public const string NPC_HEART2 = "npc_heart2";
        /// <summary>
        /// npc关注度
        /// </summary>
        public const string NPC_HEART3 = "npc_heart3";
        /// <summary>
        /// npc立绘图片
        /// </summary>
        public const string NPC_PIC = "npc_pic";
        /// <summary>
        /// npc头像图片
        /// </summary>
        public const string NPC_HEAD = "npc_head";
        /// <summary>
        /// npc背景故事
        /// </summary>
        public const string NPC_STORY = "npc_story";
        /// <summary>
        /// NPC是否展示
        /// </summary>
        public const string NPC_Type = "npc_show";
        /// <summary>
        /// NPC爱好1的谈论树
        /// </summary>
        public const string NPC_HOBBY1_TALK = "npc_hobby1_talk";
        /// <summary>
        /// NPC爱好2的谈论树
        /// </summary>
        public const string NPC_HOBBY2_TALK = "npc_hobby2_talk";
        /// <summary>
        /// NPC联动性感属性
        /// </summary>
        public const string NPC_SEXY = "sexy";
        /// <summary>
        /// NPC联动清纯属性
        /// </summary>
        public const string NPC_PURE = "pure";
        /// <summary>
        /// NPC联动活泼属性
        /// </summary>
        public const string NPC_LIVELY = "lively";
        /// <summary>
        /// NPC联动优雅属性
        /// </summary>
        public const string NPC_GRACE = "grace";
        /// <summary>
        /// NPC联动华丽属性
        /// </summary>
        public const string NPC_GORGEOUS = "gorgeous";
        /// <summary>
        /// NPC联动俭朴属性
        /// </summary>
        public const string NPC_SIMPLE = "simple";
        /// <summary>
        /// NPC联动成熟属性
        /// </summary>
        public const string NPC_MATURE = "mature";
        /// <summary>
        /// NPC联动温和属性
        /// </summary>
        public const string NPC_WARM = "warm";
        /// <summary>
        /// NPC联动冷淡属性
        /// </summary>
        public const string NPC_COOL = "cool";
        /// <summary>
        /// NPC联动可爱属性
        /// </summary>
        public const string NPC_LOVELY = "lovely";


        #endregion
        #region Tree
        /// <summary>
        /// 词条列表
        /// </summary>
        public const string TREE_Item = "Item";
        /// <summary>
        /// Word词条
        /// </summary>
        public const string WORD_ID = "word_Id";
        /// <summary>
        /// 族谱树
        /// </summary>
        public const string TREE_ID = "tree_Id";
        /// <summary>
        /// 族谱树分类
        /// </summary>
        public const string TREE_PLACE = "tree_Place";
        /// <summary>
        /// 词条分类
        /// </summary>
        public const string WORK_SORT_ID = "word_Sort_Id";
        /// <summary>
        /// 左边对话Npc名称
        /// </summary>
        public const string LEFT_NPC_NAME = "left_NPC_Name";
        /// <summary>
        /// 左边对话Npc立绘
        /// </summary>
        public const string LEFT_NPC_STAND = "left_NPC_Stand";
        /// <summary>
        /// 左边对话Npc立面
        /// </summary>
        public const string LEFT_NPC_FACIAL = "left_NPC_Facial";
        /// <summary>
        /// 右边对话Npc名称
        /// </summary>
        public const string RIGHT_NPC_NAME = "right_NPC_Name";
        /// <summary>
        /// 右边对话Npc立绘
        /// </summary>
        public const string RIGHT_NPC_STAND = "right_NPC_Stand";
        /// <summary>
        /// 右边对话Npc立面
        /// </summary>
        public const string RIGHT_NPC_FACIAL = "right_NPC_Facial";
        /// <summary>
        /// 背景音乐
        /// </summary>
        public const string TREE_MUSIC_ID = "music";

        /// <summary>
        /// 竞争胜利后跳转的剧情
        /// </summary>
        public const string TREE_WIN_WORDID = "compete_win_target";

        /// <summary>
        /// 竞争失败后跳转的剧情
        /// </summary>
        public const string TREE_FAIL_WORDID = "compete_lose_target";

        public const string WORD = "word";

        //选项表
        /// <summary>
        /// 词条跳转类型
        /// </summary>
        public const string JUMP_TYPE = "jump_Type";

        //镜头移动方式
        public const string DIRECT_ID = "direct_id";

        //背景
        public const string TREE_BACK = "background_id";

        //选项列表
        public const string OPTION = "Option";
        /// <summary>
        /// 选项跳转文本
        /// </summary>
        public const string OPTION_JUMP_WORD = "option_Jump_word";
        /// <summary>
        /// 选项跳转所需ID
        /// </summary>
        public const string OPTION_JUMP_ID = "option_Jump_id";

        //词条位置(对应cfg_term)
        public const string TERM = "Term";
        /// <summary>
        /// 材料的位置
        /// </summary>
        public const string TERMS_PLACE = "terms_Place";
        /// <summary>
        ///材料的要求
        /// </summary>
        public const string TERMS_GOAL = "terms_Goal";
        /// <summary>
        ///材料达成的效果
        /// </summary>
        public const string TERMS_REACH = "terms_Reach";
        /// <summary>
        /// 材料消耗的X
        /// </summary>
        public const string TERMS_PAR_X = "terms_Par_X";
        /// <summary>
        ///材料消耗的Y
        /// </summary>
        public const string TERMS_PAR_Y = "terms_Par_Y";

        //功能表tree_Features
        public const string FEATURES = "features";
        /// <summary>
        /// 派对开启的X
        /// </summary>
        public const string FEATURES_PAR_X = "features_Par_X";
        /// <summary>
        /// 派对开启的Y
        /// </summary>
        public const string FEATURES_PAR_Y = "features_Par_Y";

        #endregion

        #region  cfg_suit库字段
        /// <summary>
        /// 套装ID
        /// </summary>
        public const string DROP_GROUP = "drop_Group";
        /// <summary>
        /// The column text is "set_id". Every suit_* name maps to a set_* column or a bare one
        /// ("part", "tag"), so the C# name and the table text differ.
        /// </summary>
        public const string suit_id = "set_id";
        /// <summary>
        /// 套装名称
        /// </summary>
        public const string suit_name = "set_name";
        /// <summary>
        /// 描述
        /// </summary>
        public const string suit_flavor = "set_flavor";
        /// <summary>
        /// 稀有度类型
        /// </summary>
        public const string suit_type = "set_type";
        /// <summary>
        /// 稀有度
        /// </summary>
        public const string suit_rarity = "set_rarity";
        /// <summary>
        /// 图标
        /// </summary>
        public const string suit_icon = "set_icon";
        /// <summary>
        /// 申请组成比例
        /// </summary>
        public const string suit_part = "part";
        /// <summary>
        /// 装备标签
        /// </summary>
        public const string suit_tag = "tag";
        /// <summary>
        /// 给的技能
        /// </summary>
        public const string suit_skill = "set_skill";
        /// <summary>
        /// 是否开放Cg展示(直接主线任务)
        /// </summary>
        public const string suit_cg_open = "set_cg_open";
        /// <summary>
        /// CG展示名称
        /// </summary>
        public const string suit_cg_name = "set_cg_name";
        /// <summary>
        /// CG展示描述
        /// </summary>
        public const string suit_cg_text = "set_cg_text";
        /// <summary>
        /// CG展示对应的D图
        /// </summary>
        public const string suit_cg_dt = "set_cg_dt";
        /// <summary>
        /// CG 触发事件(主线任务ID)
        /// </summary>
        public const string suit_cg_quest = "set_cg_quest";
        /// <summary>
        /// CG触发等级
        /// </summary>
        public const string suit_cg_lv = "set_cg_lv";
        /// <summary>
        /// 主角Npc的ID
        /// </summary>
        public const string suit_cg_npc = "set_cg_npc";
        /// <summary>
        /// CG触发好感度
        /// </summary>
        public const string suit_cg_favor = "set_cg_npc_favor";
        /// <summary>
        /// 是否解锁套装
        /// </summary>
        public const string suit_set_open = "set_open";
        #endregion

        #region  cfg_rank库

        /// <summary>
        /// 二级等级解锁
        /// </summary>
        public const string lv2_Name = "lv2_name";
        /// <summary>
        /// 二级解锁等级(cfg_UI)
        /// </summary>
        public const string lv2_Check = "lv2_text";

        /// <summary>
        /// 三级等级解锁
        /// </summary>
        public const string lv3_Name = "lv3_name";
        /// <summary>
        /// 三级解锁等级(cfg_UI)
        /// </summary>
        public const string lv3_Check = "lv3_text";
        /// <summary>
        /// 四级等级解锁
        /// </summary>
        public const string lv4_Name = "lv4_name";
        /// <summary>
        /// 四级解锁等级(cfg_UI)
        /// </summary>
        public const string lv4_Check = "lv4_text";

        /// <summary>
        /// 五级等级解锁
        /// </summary>
        public const string lv5_Name = "lv5_name";
        /// <summary>
        /// 五级解锁等级(cfg_UI)
        /// </summary>
        public const string lv5_Check = "lv5_text";

        /// <summary>
        /// 六级等级解锁
        /// </summary>
        public const string lv6_Name = "lv6_name";
        /// <summary>
        /// 六级解锁等级(cfg_UI)
        /// </summary>
        public const string lv6_Check = "lv6_text";

        /// <summary>
        /// 七级等级解锁
        /// </summary>
        public const string lv7_Name = "lv7_name";
        /// <summary>
        /// 七级解锁等级(cfg_UI)
        /// </summary>
        public const string lv7_Check = "lv7_text";

        /// <summary>
        /// 八级等级解锁
        /// </summary>
        public const string lv8_Name = "lv8_name";
        /// <summary>
        /// 八级解锁等级(cfg_UI)
        /// </summary>
        public const string lv8_Check = "lv8_text";

        /// <summary>
        /// 九级等级解锁
        /// </summary>
        public const string lv9_Name = "lv9_name";
        /// <summary>
        /// 九级解锁等级(cfg_UI)
        /// </summary>
        public const string lv9_Check = "lv9_text";

        /// <summary>
        /// 十级等级解锁
        /// </summary>
        public const string lv10_Name = "lv10_name";
        /// <summary>
        /// 十级解锁等级(cfg_UI)
        /// </summary>
        public const string lv10_Check = "lv10_text";



        #endregion

        #region 套装标签库Tag
        /// <summary>
        /// 黄金 /金色：Gold
        /// </summary>
        public const string Tag_gold = "gold";
        /// <summary>
        /// 白色 /白色：White
        /// </summary>
        public const string Tag_white = "white";
        /// <summary>
        /// 黑色 /黑色：Black
        /// </summary>
        public const string Tag_black = "black";
        /// <summary>
        /// 粉色 /粉色 ：Pink
        /// </summary>
        public const string Tag_pink = "pink";
        /// <summary>
        /// 紫罗兰/紫色Purple
        /// </summary>
        public const string Tag_purple = "purple";

        /// <summary>
        /// 红色 /红色：Red
        /// </summary>
        public const string Tag_red = "red";
        /// <summary>
        ///  绿色/绿色： Green
        /// </summary>
        public const string Tag_green = "green";
        /// <summary>
        /// 银白/银色：Silver
        /// </summary>
        public const string Tag_silver = "silver";
        /// <summary>
        ///  黄色/黄色 ：Yellow
        /// </summary>
        public const string Tag_yellow = "yellow";
        /// <summary>
        ///  蓝色蓝色： Blue
        /// </summary>
        public const string Tag_blue = "blue";

        /// <summary>
        /// 皮毛/毛皮：Fur
        /// </summary>
        public const string Tag_fur = "fur";
        /// <summary>
        /// 塑料 /皮革：Leather
        /// </summary>
        public const string Tag_leather = "leather";
        /// <summary>
        /// 透明/透明：Transparent
        /// </summary>
        public const string Tag_transparent = "transparent";
        /// <summary>
        /// 丝绒/丝绒：Velvet
        /// </summary>
        public const string Tag_velvet = "velvet";
        /// <summary>
        /// 丝绸/丝绸：Silk
        /// </summary>
        public const string Tag_silk = "silk";
        /// <summary>
        /// 棉布/棉织物：Cotton
        /// </summary>
        public const string Tag_cotton = "cotton";
        /// <summary>
        /// 纱布/织物：Weave
        /// </summary>
        public const string Tag_weave = "weave";
        /// <summary>
        /// 毛料/羊毛织物：Wool
        /// </summary>
        public const string Tag_wool = "wool";



        /// <summary>
        /// 泳装 - > 相对于风格，更偏向于材质 ：maillot
        /// </summary>
        public const string Tag_maillot = "maillot";
        /// <summary>
        /// 紧身衣 - > 相对于风格，更偏向于材质： Tights
        /// </summary>
        public const string Tag_tights = "Tights";

        /// <summary>
        /// 大码/大号：Big
        /// </summary>
        public const string Tag_big = "big";
        /// <summary>
        /// 长/长袖：Long
        /// </summary>
        public const string Tag_long = "long";
        /// <summary>
        /// 露肩/裸肩：Shoulder
        /// </summary>
        public const string Tag_shoulder = "shoulder";
        /// <summary>
        /// 背部露空/抹胸：Offshoulder
        /// </summary>
        public const string Tag_offshoulder = "offshoulder";


        /// <summary>
        /// 花朵/鲜花：Flowers
        /// </summary>
        public const string Tag_flowers = "flowers";
        /// <summary>
        /// 花边/蕾丝：Lace
        /// </summary>
        public const string Tag_lace = "lace";
        /// <summary>
        /// 镀金属物/金属：Metal
        /// </summary>
        public const string Tag_metal = "metal";
        /// <summary>
        /// 刺绣/刺绣：Embroidery
        /// </summary>
        public const string Tag_embroidery = "embroidery";
        /// <summary>
        /// 镂空/镂空：Hollow
        /// </summary>
        public const string Tag_hollow = "hollow";
        /// <summary>
        /// 蝴蝶结/蝴蝶结：Ribbon
        /// </summary>
        public const string Tag_ribbon = "ribbon";
        /// <summary>
        /// 荷叶边/荷叶边：Flounce
        /// </summary>
        public const string Tag_flounce = "flounce";
        /// <summary>
        /// 宝石/宝石：Gem
        /// </summary>
        public const string Tag_gen = "gem";

        /// <summary>
        /// 3D /3D： 3d
        /// </summary>
        public const string Tag_3d = "3d";
        /// <summary>
        /// 古典/古典：Classical
        /// </summary>
        public const string Tag_classical = "classical";
        /// <summary>
        /// 中国/中国风：China
        /// </summary>
        public const string Tag_china = "china";
        /// <summary>
        /// 日本/日本风：Japan
        /// </summary>
        public const string Tag_japan = "japan";
        /// <summary>
        /// 自然/自然：Nature
        /// </summary>
        public const string Tag_nature = "nature";
        /// <summary>
        /// 条纹/条纹：Stripe
        /// </summary>
        public const string Tag_stripe = "stript";
        /// <summary>
        /// 纯色/纯色： Pure
        /// </summary>
        public const string Tag_pure = "pure";
        /// <summary>
        /// 丰富多彩的颜色/七彩：Colorful
        /// </summary>
        public const string Tag_colorful = "colorful";
        /// <summary>
        /// 强烈的对比度/强调：Contrast
        /// </summary>
        public const string Tag_contrast = "contrast";
        /// <summary>
        /// 棕色/棕色：Brown
        /// </summary>
        public const string Tag_brown = "brown";
        /// <summary>
        /// 流行的/流行风：Mage
        /// </summary>
        public const string Tag_mage = "mage";
        /// <summary>
        /// 洛丽塔：Lolita
        /// </summary>
        public const string Tag_lolita = "lolita";
        /// <summary>
        /// 战斗/战斗服：Battle
        /// </summary>
        public const string Tag_battle = "battle";
        /// <summary>
        /// 日常/日常：Daylife
        /// </summary>
        public const string Tag_daylife = "daylife";
        /// <summary>
        /// 近代的/近代：Modern
        /// </summary>
        public const string Tag_modern = "modern";
        /// <summary>
        /// 确定的/皇族：Royal
        /// </summary>
        public const string Tag_royal = "royal";
        /// <summary>
        /// 宗教/宗教：Religion
        /// </summary>
        public const string Tag_religion = "religion";

        /// <summary>
        /// 礼服/裙子：Dress
        /// </summary>
        public const string Tag_dress = "dress";
        /// <summary>
        /// 使类型/女佣：Maid
        /// </summary>
        public const string Tag_maid = "maid";
        /// <summary>
        /// 精灵/精灵：Elf
        /// </summary>
        public const string Tag_elf = "elf";
        /// <summary>
        /// 吉卜赛/吉卜赛：Gipsy
        /// </summary>
        public const string Tag_gipsy = "gipsy";
        /// <summary>
        /// 面具/面具：Mask
        /// </summary>
        public const string Tag_mask = "mask";
        /// <summary>
        /// 翅膀/翅膀：Wing
        /// </summary>
        public const string Tag_wing = "wing";
        /// <summary>
        /// 魔鬼/恶魔之蛇：Snake
        /// </summary>
        public const string Tag_snake = "snake";


        /// <summary>
        /// 香水 + 香水：Perfume + 
        /// </summary>
        public const string Tag_perfume = "perfume";
        /// <summary>
        /// 音乐/音乐：Music
        /// </summary>
        public const string Tag_music = "music";
        /// <summary>
        /// 齿轮/机械：Machine
        /// </summary>
        public const string Tag_machine = "machine";
        /// <summary>
        /// 植物/植物： Plant
        /// </summary>
        public const string Tag_plant = "plant";
        /// <summary>
        /// 海/海： Sea
        /// </summary>
        public const string Tag_sea = "sea";
        /// <summary>
        /// 鸟/鸟： Bird
        /// </summary>
        public const string Tag_bird = "bird";
        /// <summary>
        /// 罪恶/罪恶： Sin
        /// </summary>
        public const string Tag_sin = "sin";
        /// <summary>
        /// 食物/食物： Food
        /// </summary>
        public const string Tag_food = "food";
        /// <summary>
        /// 马戏团/马戏团：Circus
        /// </summary>
        public const string Tag_circus = "circus";
        /// <summary>
        /// 黑暗 + /黑暗：Dark +
        /// </summary>
        public const string Tag_dark = "dark";

        #endregion
        #region 套装部件库 cfg_Parts
        // 表面
        public const string Unit_front = "front";
        // 香水
        public const string Unit_perfume = "perfume";
        // 帽子
        public const string Unit_hat = "hat";
        // 面具
        public const string Unit_mask = "mask";
        // 头饰
        public const string Unit_hairpin = "hairpin";
        // 耳饰
        public const string Unit_earrings = "earrings";
        // 发型
        public const string Unit_hair = "hair";
        // 围巾
        public const string Unit_scarf = "scarf";
        // 眼镜
        public const string Unit_glass = "glass";
        // 纹身
        public const string Unit_tattoo = "tattoo";
        // 面部
        public const string Unit_face = "face";
        // 外套
        public const string Unit_coat = "coat";
        // 左手
        public const string Unit_leftglove = "leftglove";
        // 右手
        public const string Unit_rightglove = "rightglove";
        // 双手
        public const string Unit_bothhand = "bothhand";
        // 项链
        public const string Unit_necklace = "necklace";
        // 腰带
        public const string Unit_belt = "belt";
        // 裙子
        public const string Unit_dress = "dress";
        // 服装上
        public const string Unit_shirt = "shirt";
        // 服装下左
        public const string Unit_trousers1 = "trousers1";
        // 服装下上
        public const string Unit_trousers = "trousers";
        // 服装下右
        public const string Unit_trousers2 = "trousers2";
        // 屁股
        public const string Unit_ass = "ass";
        // 鞋子左右
        public const string Unit_shoes = "shoes";
        // 袜子左右
        public const string Unit_socks = "socks";
        // 肌肤左右
        public const string Unit_skin = "skin";
        // 左持物
        public const string Unit_lefthold = "lefthold";
        // 右持物
        public const string Unit_righthold = "righthold";
        // 双持物
        public const string Unit_bothhold = "bothhold";
        // 背部
        public const string Unit_back = "back";
        // 场地背景
        public const string Unit_background = "background";
        // 背包
        public const string Unit_bag = "bag";
        // 内衣上
        public const string Unit_bra = "bra";
        // 内衣下
        public const string Unit_underpants = "underpants";
        // 连衣裙后片
        public const string Unit_underdress = "underdress";
        //舞伴
        public const string Unit_PartModlener = "partner";

        //宠物正片
        public const string Unit_pet_front = "pet_front";
        //宠物后片
        public const string Unit_pet_back = "pet_back";
        //装饰物正片
        public const string Unit_furnishing_front = "furnishing_front";
        //装饰物后片
        public const string Unit_furnishing_back = "furnishing_back";


        #endregion

        #region  功能树表 cfg_features
        // 词条解锁功能
        public const string Features_hellear = "hellear";
        // 同于功能用的测试字段
        public const string Features_testtag = "testtag";
        // 获取一朵花
        public const string Features_flower = "flower";
        // 获取一个红心
        public const string Features_heart = "heart";
        // 获得好感度
        public const string Features_lovepoint = "lovepoint";
        // 提升好感度等级
        public const string Features_lovelevel = "lovelevel";
        //奖励物品
        public const string Features_loot = "loot";
        // 获取一个金币
        public const string Features_money = "coin";
        // 获取一个钻石
        public const string Features_diamond = "diamond";
        //美少女战士功能的调用
        public const string Features_beautybattle = "beautybattle";
        /// <summary>
        /// These feature keys have no note. Each value is the exact key text, e.g.
        /// Features_npcleave is "npc_leave" with the underscore.
        /// </summary>
        public const string Features_npcleave = "npc_leave";
        public const string Features_dance = "dance";
        public const string Features_exile = "exile";
        public const string Features_callnpc = "callnpc";
        public const string Features_endParty = "endparty";
        public const string Features_givemission = "givemission";
        public const string Features_finishmission = "finishmission";
        //派对生成
        public const string Features_creatParty = "creatparty";

        //派对推进时间
        public const string Features_time = "time";

        // 添加任务触发
        public const string Features_questtrigger = "add_quest_trigger";

        //设置初遇时间
        public const string Features_setfirstmeet = "set_first_meet";

        //强制结束对话
        public const string FeaturesEndTalk = "end_talk";
        //播放音乐
        public const string FeaturesPlayMusic = "play_music";

        public const string FeaturesChangeFlagCount = "change_flag_counter";
        public const string FeaturesSetFlagCount = "set_flag_counter";

        //触发CG
        public const string FeaturesCG = "event_cg";
        public const string FeaturesCGClose = "event_cg_close";

        #endregion
        #region 对话是否触发功能 cfg_tree_Facilities_Button
        /// <summary>
        /// TremNpcID, TremNpcSEX, TremNpcFACTION, TremNpcNATURE, TremNpcGOOD, TremNpcCHAOS and
        /// TremNpcPOLITICAL hold the same text as the matching NPC_* constants. One switch cannot
        /// list both names as separate cases.
        /// </summary>
        public const string TremNpcID = "npc_id";
        public const string TremNpcSEX = "npc_sex";
        public const string TremNpcFACTION = "npc_faction";
        public const string TremWinPC = "winnpc";
        public const string TremNpcfeelHIGH = "npcfeel_high";
        public const string TremNpcfeelLOW = "npcfeel_low";
        public const string TremNpclikeHIGH = "npclike_high";
        public const string TremNpclikeLOW = "npclike_low";
        public const string TremFriendshipHIGH = "friendship_high";
        public const string TremFriendshiplOW = "friendship_low";
        public const string TremNpcNATURE = "npc_nature";
        public const string TremNpcGOOD = "npc_good";
        public const string TremNpcCHAOS = "npc_chaos";
        public const string TremNpcPOLITICAL = "npc_political";
        public const string TremFashionHIGH = "fashion_high";
        public const string TremFashionLOW = "fashion_low";
        //新增
        public const string Tremquesting = "questing";
        public const string Tremflag_counter_high = "flag_counter_high";
        public const string Tremflag_counter_low = "flag_counter_low";
        public const string Tremflag_counter_equal = "flag_counter_equal";
        #endregion

        /// <summary>
        /// This is the same text as UI_FreeCloth. Changing one without the other sends them to
        /// different folders.
        /// </summary>
        public const string Frame = "UI/FreeCloth/";

        /// <summary>
        /// Folder prefixes end in "/" so a file name is appended directly, e.g. Npc_stand + "abc"
        /// gives "AbundleNPC/Stand/abc".
        /// </summary>
        public const string UIsuit = "AbundleIcon/110/";//服装套装前缀
        /// <summary>
        /// Npc_stand and Npc_Facial sit under this prefix: Npc_Path + "Stand/" equals Npc_stand.
        /// </summary>
        public const string Npc_Path = "AbundleNPC/";//立绘前缀
        public const string Npc_stand = "AbundleNPC/Stand/";//立绘前缀
        public const string Npc_Facial = "AbundleNPC/Facial/";//立面前缀
        public const string Dance_back = "AbundleCloth/AbundleBack/";

        public const string DATATXTPATH = "Config/Cfgtxt/";

        public const string Cloth_tag = "UI/Tag/";

        public const string Dance_ui = "UI/Dance/";
        public const string Task_ui = "UI/UIPartyMain/UITask/";
        public const string GenList = "UI/UIPartyMain/GenList/";
        public const string Npc_ui = "UI/UIPartyMain/Npc/";
        public const string Materia_ui = "UI/UIPartyMain/Materia/";
        public const string UI_Lottery = "UI/UIPartyMain/Lottery/";
        public const string UI_FreeCloth = "UI/FreeCloth/";
        public const string UICloth_icon = "UI/3_UI/";
        public const string UINATUREPATH = "UI/2_UI/";
        public const string Decut_rival = "UI/UIRival/";
        /// <summary>
        /// The folder constants below already start with this prefix. Adding Prefab again to
        /// Invitation would give "Prefab/Prefab/Invitation/".
        /// </summary>
        public const string Prefab = "Prefab/";
        public const string Invitation = "Prefab/Invitation/";
        public const string Loots = "Prefab/Award/";
        public const string MainMenu = "Prefab/MainMenu/";
        public const string Scence = "Prefab/ScenePath/";
        public const string Party = "Prefab/Party/";
        public const string Rival = "Prefab/Rival/";
        public const string Shop = "Prefab/Shop/";
        public const string Talk = "Prefab/Talk/";
        public const string Systems = "Prefab/System/";
        public const string TaskView = "Prefab/TaskView/";

        /// <summary>
        /// These are full asset paths with no trailing slash, unlike the folder prefixes above, so
        /// nothing is appended to them.
        /// </summary>
        public const string UICreat_UpTrue = "UI/UICreat/3_shuxing_3";
        public const string UICreat_UpFalse = "UI/UICreat/3_shuxing_4";

        #region  //Prefab对应的名称

        /// <summary>
        /// These are prefab names. From Prefab_task_plane down they carry their own subfolder:
        /// Prefab + "MainMenu/Task_Plane" gives "Prefab/MainMenu/Task_Plane", while MainMenu + it
        /// would repeat the folder.
        /// </summary>
        public const string Prefab_task_push = "Task_Push";//主线任务推送
        /// <summary>
        /// Same text as Prefab_task_finish below, so both names load one prefab.
        /// </summary>
        public const string Prefab_Task_Finish = "Task_Finish";//结局任务推送
        public const string Prefab_task_reward = "Task_Reward";//任务领据弹出
        public const string Prefab_task_rewardlist = "Task_RewardList";//任务奖励物品
        public const string Prefab_task_desails = "Task_Details";//任务详细信息
        public const string Prefab_task_briefly = "Task_Briefly";//任务简要信息
        public const string Prefab_task_finish = "Task_Finish";//任务完成
        public const string Prefab_npc_list = "Npc_List";//NPC列表
        public const string Prefab_npc_item = "Npc_Item";//NPC列表项
        public const string Prefab_npc_infomation = "Npc_Infomation";//NPC详细信息
        public const string Prefab_npc_favor_reward = "Npc_Favor_Reward";//NPC好感度领据
        public const string Prefab_Find_Npc = "Talk_Find_Table";//NPC查找
        public const string Prefab_Level_up = "Level_Up";//升级提示
        public const string Prefab_Gen_item = "Gen_Item";//族谱项
        public const string Prefab_Gen_select = "Gen_Select";//族谱筛选列表
        public const string Prefab_dialogs_plane = "Dialogs_Task_Plane";//任务弹窗图
        public const string Prefab_task_plane = "MainMenu/Task_Plane";//任务界面
        public const string Prefab_Gen_plane = "MainMenu/Gen_Plane";//族谱界面
        public const string Prefab_MateriaSuit = "MainMenu/MateriaSuit";//材料套装界面
        public const string Prefab_Shop = "MainMenu/Shop";//商城界面
        public const string PrefabFrameBackPlane = "MainMenu/FrameBackPlane";//设置界面
        public const string Prefab_Mail = "MailBox/MailBoxPlane";//信箱界面
        public const string Prefab_Friends = "Friend/MainMenu_Friends";//好友界面
        public const string Prefab_Sgin = "MainMenu/SignUIForm";//每日签到界面
        public const string Prefab_Seven = "MainMenu/WeekSignUIForm";//七日签到界面
        public const string Prefab_Active = "TaskView/ActiveUIForm";//活动界面
        public const string Prefab_SpecialOffersView = "MainMenu/_SpecialOffersView";//限时礼包界面

        #endregion

        #region   TALK       聊天气泡显示对应文件夹

        /// <summary>
        /// Chat IDs are consecutive: Dialogs_Chat_n holds 5000000 + n for n from 1 to 10.
        /// </summary>
        public const string Dialogs_Chat_1 = "5000001";
        public const string Dialogs_Chat_2 = "5000002";
        public const string Dialogs_Chat_3 = "5000003";
        public const string Dialogs_Chat_4 = "5000004";
        public const string Dialogs_Chat_5 = "5000005";
        public const string Dialogs_Chat_6 = "5000006";
        public const string Dialogs_Chat_7 = "5000007";
        public const string Dialogs_Chat_8 = "5000008";
        public const string Dialogs_Chat_9 = "5000009";
        public const string Dialogs_Chat_10 = "5000010";

        /// <summary>
        /// Gen IDs do not follow the suffix order (Gen_2 is 5000015, Gen_3 is 5000013) and skip
        /// 5000011. Reach them by name, not by adding to a base.
        /// </summary>
        public const string Dialogs_Gen_1 = "5000012";
        public const string Dialogs_Gen_2 = "5000015";
        public const string Dialogs_Gen_3 = "5000013";
        public const string Dialogs_Gen_4 = "5000014";
        public const string Dialogs_Gen_5 = "5000016";
        public const string Dialogs_Gen_6 = "5000018";
        public const string Dialogs_Gen_7 = "5000019";
        public const string Dialogs_Gen_8 = "5000020";
        public const string Dialogs_Gen_9 = "5000017";
        public const string Dialogs_Gen_10 = "5000021";

        /// <summary>
        /// Each name repeats its own value, so changing a value means renaming the constant.
        /// </summary>
        public const string P5000023 = "5000023";
        public const string P5000033 = "5000033";
        public const string P5000034 = "5000034";
        public const string P5000035 = "5000035";
        public const string P5000044 = "5000044";
        public const string P5000047 = "5000047";
        public const string P5000048 = "5000048";
        public const string P5000049 = "5000049";
        public const string P5000051 = "5000051";
        public const string P5000052 = "5000052";
        public const string P5000053 = "5000053";
        public const string P5000054 = "5000054";
        public const string P5000059 = "5000059";
        #endregion
    }
}
