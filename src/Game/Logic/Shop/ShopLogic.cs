/*
 * Holds the shop catalogue as a lazily created singleton. Construction reads store records from
 * StoreStream under consecutive ids starting at 4010001 and builds one goods table per store. The
 * second store's table is built as StoreBilYLLl, the third as StoreBilLBEl, and every other as
 * StoreBilJD. Price factors per shop live in a static map, so SetShopPercent can fill them before
 * or after the singleton exists. The lookup methods share the currStore field as a one-entry
 * cache. ShopGoodInfomation packs one item of a store into a seven-slot string array for display.
 */
using Game.Modles.Shop;
using Game.Tool;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Logic.Shop
{
    public class ShopLogic
    {
        //商店最后一层
        public class PercentShop
        {
            /// <summary>
            /// Holds the price factor left after discount, in percent, as a mutable object so an
            /// existing entry is updated in place.
            /// </summary>
            public int Percent;
        }

        static ShopLogic instance;
        //首张背包的 Key ID
        StoreStream.Store currStore;
        StoreStream stores;

        StoreBilJD storeJD;

        StoreBilYLLl storeYLL;

        StoreBilLBEl storeLBE;

        public const string desgin0_3 = "3_shejitu_1";

        public const string desgin4_6 = "3_shejitu_2";

        //首张背包的 第一个物品  ID
        int firstNumber = 4010001;

        /// <summary>
        /// Static, so discounts set through SetShopPercent survive independently of the instance
        /// and apply to every later price query.
        /// </summary>
        static Dictionary<int, PercentShop> mDicPercent = new Dictionary<int, PercentShop>();

        Dictionary<int, StoreBilStream> mStoreBil = new Dictionary<int, StoreBilStream>();
        /// <summary>
        /// 讲背包商店数据初始  初始化这里
        /// </summary>
        private ShopLogic()
        {
            EventDispatch.Instance.AddEvent<int>(HandlerID.Hand_ShopLogic, ShopLogicSend);
            stores = new StoreStream();

            // Store ids are assumed consecutive. With stores.Count = 3 the keys are 4010001 (JD),
            // 4010002 (YLLl) and 4010003 (LBEl). An id missing inside that range is skipped, and
            // ids past Count are never read.
            for (int i = 0, j = stores.Count; i < j; i++)
            {
                if (stores.StoreTryGet(4010001 + i, out currStore))
                {
                    if (i == 1)
                    {
                        storeYLL = new StoreBilYLLl(currStore.TableName);
                        mStoreBil.Add(4010001 + i, storeYLL);
                    }
                    else if (i == 2)
                    {
                        storeLBE = new StoreBilLBEl(currStore.TableName);
                        mStoreBil.Add(4010001 + i, storeLBE);
                    }
                    else
                    {
                        storeJD = new StoreBilJD(currStore.TableName);
                        mStoreBil.Add(4010001 + i, storeJD);
                    }
                }
            }

            //普通商店(获取商店列表)
            storeJD = (StoreBilJD)mStoreBil[4010001];

        }

        /// <summary>
        /// 传递一个 ShopLogic_Init 用来初始化数据
        /// </summary>
        /// <param name="args"></param>
        void ShopLogicSend(int args)
        {
            //准备初始数据
            EventDispatch.Instance.TriggerEvent<ShopLogic>(HandlerID.Han_IShopLogic, instance);
        }

        /// <summary>
        ///  仓库的前置通道
        /// </summary>
        public static void InitReset()
        {
            // Repeated calls keep the first instance, so the constructor's event subscription
            // happens only once.
            if (instance == null)
            {
                instance = new ShopLogic();
            }
        }

        /// <summary>
        /// 提前设置珍稀商店中各个商店的物品概率  
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="_percent"></param>
        public static void SetShopPercent(int shopId, int _percent = 0)
        {
            Debug.Log("神秘商店ID : " + shopId);

            if (mDicPercent.ContainsKey(shopId))
            {
                // The argument is the discount and the stored value is what remains. _percent 20
                // gives a factor of 80, and the default 0 gives 100, meaning full price. A later
                // call for the same shop replaces the earlier factor.
                mDicPercent[shopId].Percent = 100 - _percent;
            }
            else
            {
                PercentShop mNewShop = new PercentShop();
                mNewShop.Percent = 100 - _percent;
                mDicPercent.Add(shopId, mNewShop);
            }
        }

        public string ShopName(int value)
        {
            string nameStr = string.Empty;

            // Cache hit: the name comes from currStore without a lookup. On a miss an empty string
            // is returned when the id is unknown.
            if (currStore != null && currStore.Id == value)
            {
                return currStore.Name;
            }

            if (stores.StoreTryGet(value, out currStore))
            {
                nameStr = currStore.Name;
            }

            return nameStr;
        }

        public int ShopNpcID(int value)
        {
            string nameStr = string.Empty;

            int npcID = 0;

            // Unlike the name and content lookups, this one does not return on a cache hit. It
            // still queries stores, and a successful lookup decides the result. An unknown id with
            // no cache hit yields 0.
            if (currStore != null && currStore.Id == value)
            {
                npcID = currStore.NpcId;
            }

            if (stores.StoreTryGet(value, out currStore))
            {
                npcID = currStore.NpcId;
            }

            return npcID;
        }

        public string ShopInfomation(int value)
        {
            string nameStr = string.Empty;

            // Same cache-then-lookup pattern as ShopName, returning the store's Content text.
            if (currStore != null && currStore.Id == value)
            {
                return currStore.Content;
            }

            if (stores.StoreTryGet(value, out currStore))
            {
                nameStr = currStore.Content;
            }

            return nameStr;
        }

        public string[] ShopGoodInfomation(int value, int storeId)
        {
            //额外添加是否有上升空间    //名称  //件数    //货币种类  //图片类型 imageConfig  cloth
            string[] goodInfomation = new string[7];

            int percent = 100;
            //重新设置 珍稀商店的志交换系数
            if (mDicPercent.ContainsKey(storeId))
            {
                // Shops never passed to SetShopPercent keep the factor 100.
                percent = mDicPercent[storeId].Percent;
            }
            Debug.Log("神秘商店ID : " + storeId + " :" + percent);

            if (currStore != null)
            {
                StoreBil currStoreBil;

                if (mStoreBil.ContainsKey(storeId))
                {
                    currStoreBil = mStoreBil[storeId].GetStoreBil(value);
                }
                else
                    return goodInfomation;

                if (currStoreBil != null)
                {
                    // Slot 6 keeps the raw goods type because slot 0 is overwritten below for
                    // every recognised type.
                    goodInfomation[6] = goodInfomation[0] = currStoreBil.GoodsType;
                    goodInfomation[1] = currStoreBil.GoodsId.ToString();
                    goodInfomation[2] = currStoreBil.GoodsNum.ToString();
                    goodInfomation[3] = currStoreBil.CoinType;
                    // The price is truncated toward zero. A price of 300 with factor 50 gives 150,
                    // and a price of 99 with factor 50 gives 49.5, shown as "49".
                    goodInfomation[4] = ((int)(currStoreBil.GoodsPrice * (percent / 100f))).ToString();

                    if (goodInfomation[0] == "info")
                    {
                        //不上掺水文件了  用生产接口
                        string prefixKey;
                        // For "info" goods the generator returns the icon into slot 5 and a prefix
                        // key through the out parameter, which replaces slot 0.
                        goodInfomation[5] = ModleMate.GenStream.Instance.GetGenIcon(currStoreBil.GoodsId, out prefixKey);
                        goodInfomation[0] = prefixKey;

                    }
                    else if (goodInfomation[0] == "material")
                    {
                        ModleMate.Materia currMateria = ModleMate.MateriaStream.Instance.GetMateria(currStoreBil.GoodsId);
                        goodInfomation[5] = currMateria.MateriaName;
                        // For "material" goods slot 5 holds the material name and slot 0 a
                        // Resources path built from the material's icon.
                        goodInfomation[0] = "UI/UIPartyMain/Materia/" + currMateria.Icon;
                    }
                    else if (goodInfomation[0] == "blueprint")
                    {
                        int desCloth = ClothDesignMgr.Instance.BuleIDDesignGet((int)currStoreBil.GoodsId);
                        // A design lookup result of 0 is treated as having no design, and both
                        // display slots are left empty.
                        if (desCloth == 0)
                        {
                            goodInfomation[5] = string.Empty;
                            goodInfomation[0] = string.Empty;
                        }
                        else
                        {
                            goodInfomation[5] = string.Empty;
                            goodInfomation[0] = desCloth.ToString();
                        }
                    }
                    else if (goodInfomation[0] == "cloth")
                    {
                        goodInfomation[5] = string.Empty;
                        // For "cloth" goods slot 0 repeats the goods id so the caller can resolve
                        // the cloth model itself. Unrecognised types leave slot 0 as the raw type.
                        goodInfomation[0] = currStoreBil.GoodsId.ToString();
                    }
                }
            }
            return goodInfomation;
        }
    }
}
