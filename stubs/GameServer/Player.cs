// Part of the game server stand-in (not the real server): the state of one player, kept in memory per uid,
// and the username accounts. Each feature adds its own fields to Player in its own file (partial class);
// a field's initializer is its starting value.
namespace GameServer
{
    public partial class Player
    {
        public string uid;
        public string token;
        // 新玩家: level 1, exp 0, 5000 coin, 100 diamond, power 100 of 100
        public int level = 1;
        public int exp = 0;
        public int coin = 5000;
        public int diamond = 100;
        public int power = 100;
        public int power_max = 100;

        public Player(string uid)
        {
            this.uid = uid;
        }
    }

    public class Account
    {
        public string Name;
        public string Password;
        public string Uid;
    }
}
