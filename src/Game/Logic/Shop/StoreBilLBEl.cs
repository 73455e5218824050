/*
 * Goods table for one store, loaded from "AbundleShop/<table name>.csv"; Path is set before
 * StoreBilStreamIO runs because the base loader reads from it.
 */
using Game.Modles.Shop;

namespace Game.Logic.Shop
{
    public class StoreBilLBEl : StoreBilStream
    {
        //StreamingAssets路径区分
        public StoreBilLBEl(string path)
        {
            Path = "AbundleShop/" + path + ".csv";
            StoreBilStreamIO();
        }
    }
}
