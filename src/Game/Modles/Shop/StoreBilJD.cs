/*
 * Sets the inherited bill path to AbundleShop/<path>.csv, then loads it immediately.
 */
using Game.Tool;
using Game.ModleMate;
namespace Game.Modles.Shop
{
    public class StoreBilJD : StoreBilStream
    {

        public StoreBilJD(string path)
        {
            Path = "AbundleShop/" + path + ".csv";
            StoreBilStreamIO();
        }



    }



}
