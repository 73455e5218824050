/*
 * Plain holder for two public integers, flower and timer.
 */
namespace Game.ModleMate
{
    public class FlowerTimer
    {
        public int flower;
        public int timer;
    }
}
