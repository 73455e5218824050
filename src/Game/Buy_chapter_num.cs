using Game.Sockets;

namespace Game
{
    /// <summary>
    /// 特殊副本次数购买 (buy_chapter_num): the player and the kind of venue, named as the server
    /// names it in amount_dict and reset_chance ("arena", "bar", "slum", "maid", "church", "tower").
    /// </summary>
    [System.Serializable]
    public class Buy_chapter_num : SerializeMode
    {
        public string chapter_type;

        public Buy_chapter_num(eSpecialDance special)
        {
            Set();
            // eTower -> "tower"
            chapter_type = special.ToString().Substring(1).ToLower();
        }
    }
}
