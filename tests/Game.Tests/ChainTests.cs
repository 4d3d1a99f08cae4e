using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start chain as the README's start command runs it: the player stand-in (stubs/Player) from the
    /// boot scene's LuaGateway to the village of 2dtest, against the server stand-in (stubs/Server), each a
    /// child process as a person would start them; the server on free ports of 127.0.0.1, which a copy of
    /// Assets/Resources in the player's working folder names in its ServerConfig.
    /// </summary>
    public class ChainTests
    {
        const int LimitSeconds = 120;
        /// <summary>The player's line for the town center, the heart of the village in the server's answer.</summary>
        const string TownCenter = "Building BID_TownCenter";

        [Fact]
        public void StartCommandLoadsEachSceneInTurnAndBuildsTheVillage()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
            // the stand-ins are built beside the tests, in the same configuration
            string bin = Path.GetRelativePath(Path.Combine(root, "tests", "Game.Tests"), AppContext.BaseDirectory);
            string work = Path.Combine(Path.GetTempPath(), "chain-tests-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(root, "Assets", "Resources"), resources = Path.Combine(work, "Assets", "Resources");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(resources, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            int port = FreePortPair();
            string config = Path.Combine(resources, "ServerConfig.asset");
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "809[01]", m => (port + m.Value[3] - '0').ToString()));

            // each building of a new player's village, as the server stand-in hands it out
            int village = ((System.Text.Json.Nodes.JsonObject)Server.Village.NewPlayer("uid", "device", 1)["buildings"]).Count;
            List<string> lines = new List<string>();
            ManualResetEventSlim serverUp = new ManualResetEventSlim();
            ManualResetEventSlim built = new ManualResetEventSlim();
            Process server = null, player = null;
            try
            {
                server = Start(Path.Combine(root, "stubs", "Server", bin, "Server.dll"), "--port " + port + " --data ServerData", work, line => serverUp.Set());
                Assert.True(serverUp.Wait(TimeSpan.FromSeconds(30)), "the server stand-in did not start");
                player = Start(Path.Combine(root, "stubs", "Player", bin, "Player.dll"), "--seconds " + LimitSeconds + " --click curServerCard@4", work, line =>
                {
                    if (!line.StartsWith("Loading scene ") && !line.StartsWith("Building ")) return;
                    lock (lines)
                    {
                        lines.Add(line);
                        if (lines.Count(l => l.StartsWith("Building BID_")) == village) built.Set();
                    }
                });
                player.EnableRaisingEvents = true;
                player.Exited += (s, e) => built.Set();
                built.Wait(TimeSpan.FromSeconds(LimitSeconds + 10));
            }
            finally
            {
                foreach (Process p in new[] { player, server })
                {
                    if (p == null) continue;
                    if (!p.HasExited) p.Kill(true);
                    p.WaitForExit();
                }
                Directory.Delete(work, true);
            }

            lock (lines)
            {
                Assert.Equal(new[] { "Gateway", "VersionCheck", "Start", "Login", "2dtest" },
                    lines.Where(l => l.StartsWith("Loading scene ")).Select(l => l.Substring("Loading scene ".Length)));
                Assert.Equal(village, lines.Count(l => l.StartsWith("Building BID_")));
                Assert.Contains(lines, l => l.StartsWith(TownCenter));
            }
        }

        /// <summary>A free port P of 127.0.0.1 whose P + 1 is free too: the server's HTTP and socket ports.</summary>
        static int FreePortPair()
        {
            while (true)
            {
                TcpListener first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                try
                {
                    TcpListener next = new TcpListener(IPAddress.Loopback, port + 1);
                    next.Start();
                    next.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    first.Stop();
                }
            }
        }

        /// <summary>Runs a built program with dotnet in the folder, handing each line it prints to onLine.</summary>
        static Process Start(string dll, string args, string folder, Action<string> onLine)
        {
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            p.OutputDataReceived += (s, e) => { if (e.Data != null) onLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
    }
}
