/*
 * Event name constants passed to EventDispatch, where handlers are matched by these string values.
 */
namespace Game.Tool
{
    public class HandlerID
    {
        /// <summary>
        /// Values are compared as plain strings, so two fields with equal values would address the
        /// same event.
        /// </summary>
        public static readonly string Hand_Instantce = "Instantce";

        /// <summary>
        /// 销毁
        /// </summary>
        public static readonly string Handle_Destroy = "InitDestroy";

        public static readonly string Ha_RefreshShop = "RefreshShop";

        public static readonly string Ha_RefreshProm = "RefreshPrompt";

        public static readonly string Handl_ShowShop = "ShowShop";

        public static readonly string Hand_NpcSprite = "NpcSprite";

        public static readonly string Hand_ShopLogic = "ShopLogic";

        public static readonly string Han_IShopLogic = "IShopLogic";

        public static readonly string Han_ShopPrompt = "ShopPrompt";

        //开蛋
        public static readonly string Han_LotEggOpen = "LotteryEggOpen";
        public static readonly string Han_OpenEggEft = "OpenEggEft";

        //十连抽结束
        public static readonly string Han_LoTenClose = "LotteryTenClose";

        //十连抽光波
        public static readonly string Han_LotTenJump = "LotteryTenJump";

        //新人教程
        public static readonly string Hand_DebutJump = "DebutJump";

        //切记花带
        public static readonly string Ha_DecutFlower = "DecutFlower";

        public static readonly string Handl_DanceSmg = "DanceSmg";

        //反射初始化Npc菜单
        public static readonly string Han_NpcMeunSel = "DanceNpcMeunSelect";

        public static readonly string Han_NpcMeuChat = "DanceNpcMeunChat";

        //反射初始化各部更换按钮 
        public static readonly string Hand_CreatPartModle = "CreatPartModle";

        public static readonly string H_CreatIconSel = "CreatIconSel";

        /// <summary>
        /// HttpInitCreat registers its (LoadEnumPath, Transform, string, Vector3) creator under
        /// this name, and HttpCheck.SocketLoad raises it for the loading prefab. The string-only
        /// Handle_Destroy event removes what it created.
        /// </summary>
        public static readonly string Hand_CreatInit = "InitCreat";

        //抽卡动画for招募页面
        public static readonly string Ha_LotteryAnim = "LotteryAnim";
        
        //教程：开第一次翻牌动画
        public static readonly string Han_OpenOneEft = "Han_OpenOneEft";

        public static readonly string Hand_OpenClose = "Hand_OpenClose";

        #region ERROR_HTTP
        /// <summary>
        /// 请求失败
        /// </summary>
        public static readonly string Hand_ErrorWebRequest = "ErrorWebRequest";
        #endregion
    }
}
