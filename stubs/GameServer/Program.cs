// Part of the game server stand-in (not the real server): starts it on 127.0.0.1.
// dotnet run --project stubs/GameServer -- [--port N] [--assets StreamingAssetsPath] [--account name:password]...
// The port may also come from the environment variable GAME_SERVER_PORT (default 10080).
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int envPort) ? envPort : Server.DefaultPort;
            string assets = null;
            List<string> accounts = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--assets": assets = args[i + 1]; break;
                    case "--account": accounts.Add(args[i + 1]); break;
                    default: Console.WriteLine("unknown argument " + args[i]); return;
                }
            }
            Server server = new Server(port, assets, accounts);
            server.Start();
            Console.WriteLine("game server stand-in on http://" + server.Ip + ":" + server.Port + "/ tables " + server.StreamingAssetsPath);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
