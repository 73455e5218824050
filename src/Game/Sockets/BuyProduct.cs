/*
 * Serializable data holder pairing a product ID with the store ID kept by its ShopLottery base.
 */
using System;

namespace Game.Sockets
{
    //购买商品
    [System.Serializable]
    public class BuyProduct : ShopLottery
    {
        //商店ID store_id
        public int product_id;//商品ID

        public BuyProduct(int storeid, int productid) : base(storeid)
        {
            Set();

            this.product_id = productid;
        }
    }
}
