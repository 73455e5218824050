namespace Game.ModleMate
{
    #region 元数据定义
    /// <summary>
    /// 跳舞音乐元数据类
    /// 继承自MetaType，定义游戏资源中跳舞音乐的属性
    /// </summary>
    public class DanceMusicMeta : MetaType
    {
        /// <summary>
        /// 属性1
        /// </summary>
        private string attribute_1;
        /// <summary>
        /// 属性2
        /// </summary>
        private string attribute_2;
        /// <summary>
        /// 构造函数，初始化DanceMusicMeta实例
        /// </summary>
        /// <param name="id">音乐的唯一标识符</param>
        public DanceMusicMeta(int id)
        {
            // The identifier is fixed only here, on the inherited Id; Attribute_1 and Attribute_2
            // stay null until a caller assigns them through their properties.
            this.Id = id;
        }
        /// <summary>
        /// 获取或设置属性1
        /// </summary>
        public string Attribute_1 { get => attribute_1; set => attribute_1 = value; }
        /// <summary>
        /// 获取或设置属性2
        /// </summary>
        public string Attribute_2 { get => attribute_2; set => attribute_2 = value; }
    }
    #endregion
}
