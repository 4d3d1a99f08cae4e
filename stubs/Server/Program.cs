// Stand-in for the game's servers: starts the gateway, HTTP API, config tables and socket on 127.0.0.1.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        /// <summary>
        /// Usage: Server [--port N] [--socket-port N] [--data DIR] [--version V] [--login-version V] [--site-id N] [--servers N] [--agreement 1] [--notice 1] [--union-red-packet GEMS] [--setting KEY=VALUE]... [--gameplay KEY=VALUE]... [--lua-cmd CHUNK] [--push-quit S] [--bag-capacity N] [--forge-kit N] [--lottery-coins N] [--energy-drinks N] [--gift-boxes N] [--energy N]
        /// A --setting sets a row of the game settings table the server gives (cnf_client_game_settings: a toggle as 1 or 0).
        /// A --servers lists N servers in the gateway's server list (Local#1, Local#2...; 1 by default).
        /// An --agreement 1 has the agreement address ask each device to accept the terms until it has; a --notice 1 makes the announcement's notice every site's.
        /// A --union-red-packet leaves, in each guild founded, its founder's red packet of that many gems for five members to grab.
        /// A --gameplay sets a row of the gameplay table (cnf_gameplay: a key and its data).
        /// A --lua-cmd turns the gateway's Lua on and has the socket push the chunk to each player after its login (Scmd30666 LuaCmd);
        /// the client's updater fetches the Lua scripts (stubs/Server/lua) from lua/. A --push-quit pushes the quit S seconds after the login.
        /// A --bag-capacity sets the bag room of a new player (40); a --forge-kit gives it N more iron swords, a sword plan and two amulets;
        /// a --lottery-coins N silver and N gold coins; an --energy-drinks N energy drinks; a --gift-boxes N gift boxes.
        /// An --energy sets a new player's single-player energy (10).
        /// The HTTP port defaults to 8090, the socket port to the HTTP port + 1, the player files
        /// to ServerData under the working folder. Runs until Ctrl+C.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 8090;
            int socketPort = 0;
            string data = Path.Combine(Directory.GetCurrentDirectory(), "ServerData");
            string version = GameServer.DefaultVersion;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--socket-port": socketPort = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--data": data = args[i + 1]; break;
                    case "--version": version = args[i + 1]; break;
                    case "--login-version": Api.LoginVersion = args[i + 1]; break;
                    case "--gameplay": GameServer.Gameplay[args[i + 1].Split('=')[0]] = args[i + 1].Substring(args[i + 1].IndexOf('=') + 1); break;
                    case "--agreement": GameServer.AskAgreement = args[i + 1] == "1"; break;
                    case "--notice": GameServer.NoticeAllSites = args[i + 1] == "1"; break;
                    case "--union-red-packet": Api.UnionRedPacketGems = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--servers": Api.Servers = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--site-id": Api.SiteId = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--lua-cmd": ChatServer.LuaCmd = args[i + 1]; break;
                    case "--push-quit": ChatServer.QuitAfter = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--setting": GameServer.Settings[args[i + 1].Split('=')[0]] = args[i + 1].Substring(args[i + 1].IndexOf('=') + 1); break;
                    case "--forge-kit": Api.ForgeSwords = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--lottery-coins": Api.LotteryCoins = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--energy-drinks": Api.EnergyDrinks = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--gift-boxes": Api.GiftBoxes = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--bag-capacity": Api.NewBagCapacity = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--energy": Api.NewEnergy = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (socketPort == 0)
            {
                socketPort = port + 1;
            }

            using (GameServer server = new GameServer(port, socketPort, data, version))
            {
                server.Start();
                Console.WriteLine("Server stand-in: gateway " + server.GatewayUrl + ", socket 127.0.0.1:" + socketPort + ", players in " + data);
                ManualResetEvent quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                quit.WaitOne();
            }
            return 0;
        }
    }
}
