/*
 * Adds an integer free-chance value to the pool type inherited from DrawGoodsLottery; both are
 * serializable fields.
 */
namespace Game.Sockets
{
    [System.Serializable]
    public class DrawLottery : DrawGoodsLottery
    {
        public int is_free_chance;

        public DrawLottery(string type, int free_chance) : base(type)
        {
            Set();

            is_free_chance = free_chance;
        }
    }
}
