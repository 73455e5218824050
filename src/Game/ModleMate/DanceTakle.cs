namespace Game.ModleMate
{
    /// <summary>
    /// One injection entry from the party sheet: target id, target type and position, all raw from
    /// the cells.
    /// </summary>
    public class DanceTakle
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        private string _ConfigTakleId;

        /// <summary>
        /// 配置NPC
        /// </summary>
        private string _ConfigTakleNpc;

        /// <summary>
        /// 出场位置
        /// </summary>
        private int _ConfigTaklePos;

        /// <summary>
        /// 配置ID
        /// </summary>
        public string TakleId
        {
            get { return _ConfigTakleId; }
            set { _ConfigTakleId = value; }
        }

        /// <summary>
        /// 配置NPCId
        /// </summary>
        public string TakleNpc
        {
            get { return _ConfigTakleNpc; }
            set { _ConfigTakleNpc = value; }
        }

        /// <summary>
        /// 出场位置
        /// </summary>
        public int TaklePos
        {
            get { return _ConfigTaklePos; }
            set { _ConfigTaklePos = value; }
        }
    }
}
