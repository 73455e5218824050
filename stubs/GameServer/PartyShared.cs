// Part of the game server stand-in (not the real server): player state the party commands use that
// another area also declares (sign: money_duel). Written the same way here so the party builds
// alone; at merge keep the other area's declaration and delete this file.
namespace GameServer
{
    public partial class Player
    {
        public int money_duel;
    }
}
