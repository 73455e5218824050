/*
 * Serializable base holding a store ID; BuyProduct builds on it by adding a product ID.
 */
namespace Game.Sockets
{
    //绑定键值
    [System.Serializable]
    public class ShopLottery : SerializeMode
    {
        //获取商店信息，商店ID
        public int store_id;

        public ShopLottery(int storeid)
        {
            Set();

            store_id = storeid;
        }
    }
}
