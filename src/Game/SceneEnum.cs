
namespace Game
{
	namespace Tool
	{
		public enum SceneEnum
		{	
			/// <summary>
			/// 主菜单场景
			/// </summary>
			SceneMain,

			/// <summary>
			/// 邀请场景
			/// </summary>
			SceneInvat,

			/// <summary>
			/// 约会场景
			/// </summary>
			SceneParty,

			/// <summary>
			/// 掀开衣服
			/// </summary>
			SceneDecut,

			/// <summary>
			///舞池
			/// </summary>
			SceneDance,

			/// <summary>
			/// 开始
			/// </summary>
			SceneStart,

			/// <summary>
			/// 对手
			/// </summary>
			SceneRival,

			/// <summary>
			/// 导致失败胜利
			/// </summary>
			SceneOverDo,

			/// <summary>
			/// 创建角色
			/// </summary>
			SceneCreat,
		}
	}
}
