/*
 * Serializable data holder carrying a pool type string, set after calling SerializeMode's Set.
 */
namespace Game.Sockets
{
    [System.Serializable]
    public class DrawGoodsLottery : SerializeMode
    {
        public string pool_type;

        public DrawGoodsLottery(string type)
        {
            Set();

            pool_type = type;
        }
    }
}
