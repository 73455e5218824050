/*
 * Serializable message holding one push string; the constructor calls the inherited Set() first,
 * then stores the string.
 */
using Game;
using Game.Sockets;


[System.Serializable]
public class SetPushMode : SerializeMode
{

    public string push_field = null;
    public SetPushMode(string push)
    {
        Set();
        this.push_field = push;
    }
}
