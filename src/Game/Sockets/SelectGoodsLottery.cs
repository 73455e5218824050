/*
 * Adds an item ID to the inherited pool type, so one payload names both the pool and the item.
 */
namespace Game.Sockets
{
    [System.Serializable]
    public class SelectGoodsLottery : DrawGoodsLottery
    {
        //pool_type :  已存在
        public int item_id;

        public SelectGoodsLottery(string type, int id) : base(type)
        {
            Set();

            item_id = id;
        }
    }
}
