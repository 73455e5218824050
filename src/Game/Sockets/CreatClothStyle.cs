/*
 * Extends the two IDs taken by CreatStyleMode with a serializable type string set from the
 * constructor.
 */
namespace Game.Sockets
{
    [System.Serializable]
    public class CreatClothStyle : CreatStyleMode
    {
        public string type;

        public CreatClothStyle(int str_id, int tar_id, string types) : base(str_id, tar_id)
        {
            type = types;
        }
    }
}
