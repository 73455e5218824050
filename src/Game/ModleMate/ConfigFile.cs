namespace Game.ModleMate
{
    /// <summary>
    /// 配置表文件名 (StreamingAssets)
    /// </summary>
    public static class ConfigFile
    {
        //头像表: name, icon, text
        public const string fileHead = "Head.csv";
        //道具(素材)表: item_id, item_name, item_icon, item_text, item_diamond
        public const string fileMateria = "Materia.csv";
    }
}
