/*
 * Declares an HttpCheck subclass that adds nothing; all its behavior is inherited.
 */
using Game.Tool;

namespace Game.Sockets
{
    public class HttpDanceGame : HttpCheck
    {

    }
}
