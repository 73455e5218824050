using System.Collections.Generic;
using Game.Sockets;

namespace Game.Party
{
    /// <summary>
    /// change_dress 请求: the clothes worn when leaving the dressing room from the main menu.
    /// </summary>
    [System.Serializable]
    public class ChangeDress : SerializeMode
    {
        public List<int> cloth_id_list;
        public ChangeDress(List<int> clothList)
        {
            Set();
            cloth_id_list = clothList;
        }
    }
}
