/*
 * Request body for buying a store product, serialized with JsonUtility, which writes public fields
 * such as buy_num and product_id.
 */
using System;
using Game.Sockets;

[Serializable]
public class ShopMaterial : ShopLottery
{
    public int buy_num;
    public int product_id;

    public ShopMaterial(int storeid,int productid,int num) : base(storeid)
    {
        Uid = user.uid;
        this.buy_num = num;
        this.product_id = productid;
    }
}
