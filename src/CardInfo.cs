/*
 * Declares an empty public class CardInfo, with no fields or methods.
 */
using Game;
using Game.Sockets;
public class CardInfo
{
}
