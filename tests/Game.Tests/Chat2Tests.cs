using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Guild chat, horn and soldiers through the socket and the server stand-in.
    public class Chat2Tests : IDisposable
    {
        readonly string mData = Path.Combine(Path.GetTempPath(), "chat2-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (SocketMessageCenter.instance != null) SocketMessageCenter.instance.clearSocket();
            new VillageTests().Dispose();
            Directory.Delete(mData, true);
        }

        static bool Frames(Func<bool> done)
        {
            for (Stopwatch sw = Stopwatch.StartNew(); sw.Elapsed.TotalSeconds < 5; Thread.Sleep(5))
            {
                Engine.Tick(0.02f);
                if (done()) return true;
            }
            return false;
        }

        /// <summary>The server stand-in's socket on a free port, and the game's socket logged in to it as the player p-1.</summary>
        Server.ChatServer Socket()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Server.ChatServer server = new Server.ChatServer(port, new Server.Players(mData));
            server.Start();
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            SocketMessageCenter center = new GameObject("SocketMessageCenter").AddComponent<SocketMessageCenter>();
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_SERVER, "127.0.0.1");
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_PORT, port);
            center.CreateRequestSocket("p-1", "Alice");
            FieldInfo loggedIn = typeof(SocketMessageCenter).GetField("isLogin", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(Frames(() => (bool)loggedIn.GetValue(center)));
            return server;
        }

        // A guild member's message typed in the chat the settings choose (NewChat 0: ChatManager) goes through the socket
        // (Ccmd11100); the server passes it to the guild's players (Scmd11150), the sender among them, whose list shows it.
        [Fact]
        public void GuildMessageTypedInTheChatComesBackFromTheGuildToTheList()
        {
            new GameObject("DalteRen").AddComponent<DalteRen>();
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            new GameObject("UI").AddComponent<UIRoot>();
            ChatManager chat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ChatManager")).GetComponent<ChatManager>();
            GuildInfoData guild = PlayerManager.instance.Player.GuildInfo;
            guild.HasGuild = true;
            guild.GuildID = "u-1";
            chat.SetGuildStatus(true);
            using (Socket())
            {
                chat.ipMsg.text = string.Empty;
                chat.SendMessage("OnClickSendMessage");
                chat.ipMsg.text = "hello";
                chat.SendMessage("OnClickSendMessage");
                Assert.True(Frames(() => chat.messageList.Count > 0));
            }
            MsgChat shown = Assert.IsType<MsgChat>(Assert.Single(chat.messageList));
            Assert.Equal("hello", shown.lblMessage.text);
        }
    }
}
