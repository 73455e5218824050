/*
 * Holds one shop entry: the Id inherited from Metadata, a count and price fixed at construction,
 * settable goods type and coin type strings, and a goods id that can be written only while it is
 * still zero.
 */
using Game.ModleMate;

namespace Game.Modles.Shop
{
    /// <summary>
    /// 常规商场商品信息
    /// </summary>
    public class StoreBil : Metadata
    {
        //商品型类
        string goodsType;
        //商品id
        int goodsId;
        //商品数
        int goodsNum;
        //购买方式
        string coinType;
        //购买价格
        int goodsPrice;

        public StoreBil(int id, int num, int price)
        {
            this.Id = id;
            goodsNum = num;
            goodsPrice = price;
        }

        public string GoodsType
        {
            get { return goodsType; }
            set { goodsType = value; }
        }

        public string CoinType
        {
            get { return coinType; }
            set { coinType = value; }
        }

        public int GoodsId
        {
            get { return goodsId; }
            set
            {
                //确保物品只增加一次
                if (goodsId == 0)
                {
                    // A nonzero goods id is kept and later writes are ignored; assigning 0 leaves
                    // the field open for another write.
                    goodsId = value;
                }
            }
        }

        public int GoodsNum
        {
            get { return goodsNum; }
        }

        public int GoodsPrice
        {
            get { return goodsPrice; }
        }
    }
}
