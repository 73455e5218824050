/*
 * Constructing it builds a SerializeMode and calls its Set method.
 */
using Game.Sockets;

public class GetPlayerCards{

    public GetPlayerCards()
    {
        SerializeMode mode=new SerializeMode();
        mode.Set();
    }
}
