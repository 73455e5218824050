namespace Game.Sockets
{
    public class LogoUIForm
    {
        /// <summary>
        /// The port argument of HttpPublishClient: 1 sends to the game server (URL), any other
        /// value to the gateway (NETURL).
        /// </summary>
        public static class EmsgType
        {
            public const int CHAT_MSG = 1;
        }
    }
}
