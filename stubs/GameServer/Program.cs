// Stand-in for the game's server: a console program on 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>Starts the game server and the resource server; returns them so tests can stop them.</summary>
        public static (Server, Http) Start(int port, int httpPort, string www)
        {
            Server server = new Server(port, new World(1));
            Login.Register(server);
            RoleHandlers.Register(server);
            Bag.Register(server);
            Social.Register(server);
            Play.Register(server);
            Battle.Register(server);
            Mail.Register(server);
            Tasks.Register(server);
            Shop.Register(server);
            Friends.Register(server);
            Ranking.Register(server);
            Chat.Register(server);
            Arena.Register(server);
            Recharge.Register(server);
            IdleBattle.Register(server);
            Guilds.Register(server);
            Guilds.RegisterFuncs(server);
            Guilds.RegisterStage(server);
            Hell.Register(server);
            Search.Register(server);
            Pack.Register(server);
            Equip.Register(server);
            CheckIn.Register(server);
            Skills.Register(server);
            Explore.Register(server);
            Soul.Register(server);
            Wings.Register(server);
            Regenerate.Register(server);
            KingTasks.Register(server);
            NewbieTasks.Register(server);
            Activities.Register(server);
            Apple.Register(server);
            Mine.Register(server);
            Suit.Register(server);
            Valley.Register(server);
            Mercenaries.Register(server);
            Sell.Register(server);
            Smelt.Register(server);
            Gems.Register(server);
            Reroll.Register(server);
            Seal.Register(server);
            IdleReport.Register(server);
            Elite.Register(server);
            Rating.Register(server);
            AccountBind.Register(server);
            Shops.Register(server);
            Luck.Register(server);
            DevilTrade.Register(server);
            server.Start();
            Http http = new Http(httpPort, www, server.Port);
            http.Start();
            return (server, http);
        }

        public static int Main(string[] args)
        {
            int port = 7001, httpPort = 8081;
            string www = Path.Combine(AppContext.BaseDirectory, "www");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                    case "--www": www = args[i + 1]; break;
                    default: Console.Error.WriteLine("usage: GameServer [--port N] [--http-port N] [--www DIR]"); return 2;
                }
            }
            Start(port, httpPort, www);
            Console.WriteLine("game server on 127.0.0.1:" + port + ", server list and announcement on http://127.0.0.1:" + httpPort + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
