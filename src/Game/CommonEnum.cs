using System;

namespace Game
{
	namespace Tool
	{
		public enum JumpTypeEnum
		{
			//直接进入舞池
			JTEdirect = 0,

			//选项后进入舞池
			JTEoption = 1,

			//剧情后进入舞池
			JTEterm = 2,

			//进入对方场景
			JTErival = 3,
		}

		/// <summary>
		/// 性格数据枚举
		/// </summary>
		public enum NatureEnum
		{
			cNEsexy = 0,
			cNEpure,
			cNElively,
            cNEgrace,
            cNEgorgeous,
            cNEsimple,
            cNEmature,
            cNElovely,
            cNEwarm,
            cNEcool,
			//预留属性1
			ReserveValue1,
			//预留属性2
			ReserveValue2,

			CENnull = -1,
		}

		/// <summary>
		/// 预加载资源类型
		/// </summary>
		public enum LoadEnumPath
		{
			/// <summary>
			/// 通用预制件
			/// </summary>
			Prefabs,

			/// <summary>
			/// 邀请舞会
			/// </summary>
			Invitation,

			/// <summary>
			/// 战利品
			/// </summary>
			Loots,

			/// <summary>
			/// 主页
			/// </summary>
			MainMenu,

			/// <summary>
			/// 舞会
			/// </summary>
			Party,

			/// <summary>
			/// 邀请场景
			/// </summary>
			Rival,

			/// <summary>
			/// 所有场景切换
			/// </summary>
			ScenePath,

			/// <summary>
			/// 商店
			/// </summary>
			Shop,

			/// <summary>
			/// 对话
			/// </summary>
			Talk,
			/// <summary>
			/// 系统
			/// </summary>
			Systems,
		}
		/// <summary>
		/// 阵营
		/// </summary>
		public enum FactionEnum
		{
			FEnone,
			FEfaction1,
			FEfaction2,
			FEfaction3,
			FEfaction4,
		}
		/// <summary>
		/// 主题
		/// </summary>
		public enum ThemeEnum
		{
			TEnone,
			TEgold,
			TEwhite,
			TEblack,
			/// <summary>
			/// 粉色
			/// </summary>
			TEpink,
			/// <summary>
			/// 紫色
			/// </summary>
			TEpurple,
			/// <summary>
			/// 红色
			/// </summary>
			TEred,
			/// <summary>
			/// 藏青色
			/// </summary>
			TEblue = 10,
		}
		/// <summary>
		/// 库相关的
		/// </summary>
		public enum TalkPoolEnum
		{
			TPElove,
			TPEHobby,
			TPEgen,
			TPEchat,
			/// <summary>
			/// 厌恶
			/// </summary>
			TPEdisincline,
			/// <summary>
			/// 压制
			/// </summary>
			TPEforce,
			/// <summary>
			/// 活跃
			/// </summary>
			TPEactive,
			TPEFavor,
			/// <summary>
			/// 舞会前对话池
			/// </summary>
			TPEDanceFore,
			/// <summary>
			/// 舞会后对话池
			/// </summary>
			TPEDanceBack,
			TPENpcDialogGril,
			TPEEnchant,

			TPEEndTime,
			TPEEndInful,
			TPEEndActive,
			TPERecover,
		}

		public enum eOperation
		{
			NONE = -1,
			IOS = 0,
			ANDROID = 1,
			PANSU = 2,
		}
	}
}
namespace Game
{
	namespace ModleMate
	{
		public interface IDanceSpcial
		{
			/// <summary>
			/// 获取对应特色舞会数据表
			/// </summary>
			/// <param name="typeName">Type name.</param>
			string SpcialFunc(string typeName);
		}

		public interface IDanceType:IDanceSpcial
		{
			/// <summary>
			/// 数据类型
			/// </summary>
			/// <value>The type.</value>
			string Type { get; }

			/// <summary>
			/// 对应ID
			/// </summary>
			/// <value>The identifier.</value>
			string ID { get; }

			/// <summary>
			/// 对话界面加速对话亲密度
			/// </summary>
			/// <param name="_danceNpc">Dance NPC.</param>
			/// <param name="_hobby">Hobby.</param>
			bool LoveUpDialog(DanceNPC _danceNpc,string _hobby);
		}
	}
}
