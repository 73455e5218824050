using System.Collections.Generic;
using Game.ModleMate;
using Game.Sockets;

namespace Game.Party
{
    /// <summary>
    /// set_competition_dress 请求: the contest outfit (cloth ids) under the name the player gave.
    /// </summary>
    [System.Serializable]
    public class SetCompetitionDress : SerializeMode
    {
        public string name;
        public List<int> cloth_id_list;
        public SetCompetitionDress(List<ClothModle> clothList, string dressName)
        {
            Set();
            name = dressName;
            cloth_id_list = new List<int>();
            for (int i = 0; i < clothList.Count; i++)
            {
                cloth_id_list.Add(clothList[i].CCDid);
            }
        }
    }
}
