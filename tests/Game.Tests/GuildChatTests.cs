using System;
using System.Collections;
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
    public class GuildChatTests : IDisposable
    {
        readonly string mData = Path.Combine(Path.GetTempPath(), "chat2-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (SocketMessageCenter.instance != null) SocketMessageCenter.instance.clearSocket();
            new VillageTests().Dispose();
            if (Directory.Exists(mData)) Directory.Delete(mData, true);
        }

        internal static bool Frames(Func<bool> done)
        {
            for (Stopwatch sw = Stopwatch.StartNew(); sw.Elapsed.TotalSeconds < 5; Thread.Sleep(5))
            {
                Engine.Tick(0.02f);
                if (done()) return true;
            }
            return false;
        }

        Server.ChatServer Socket()
        {
            return Socket(new Server.Players(mData), "p-1", "Alice");
        }

        /// <summary>The server stand-in's socket (its players') on a free port, and the game's socket logged in to it as the player uid.</summary>
        internal static Server.ChatServer Socket(Server.Players players, string uid, string name)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Server.ChatServer server = new Server.ChatServer(port, players);
            server.Start();
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            SocketMessageCenter center = new GameObject("SocketMessageCenter").AddComponent<SocketMessageCenter>();
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_SERVER, "127.0.0.1");
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_PORT, port);
            center.CreateRequestSocket(uid, name);
            FieldInfo loggedIn = typeof(SocketMessageCenter).GetField("isLogin", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(Frames(() => (bool)loggedIn.GetValue(center)));
            return server;
        }

        /// <summary>The chat the settings choose (NewChat 0: 2dtest's ChatManager) of a member of the guild u-1.</summary>
        static ChatManager GuildChat()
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
            return chat;
        }

        // A guild member's message typed in the chat the settings choose (NewChat 0: ChatManager) goes through the socket
        // (Ccmd11100); the server passes it to the guild's players (Scmd11150), the sender among them, whose list shows it.
        [Fact]
        public void GuildMessageTypedInTheChatComesBackFromTheGuildToTheList()
        {
            ChatManager chat = GuildChat();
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

        // The guild's messages are kept with it: a member's next login joins the guild's chat (Ccmd11010) and gets them with the
        // join (Scmd11000), and its chat lists them; a join again on that connection (as a guild's join sends a second) brings
        // none twice.
        [Fact]
        public void GuildsEarlierMessageIsListedOnceForAMemberJoiningItsChat()
        {
            ChatManager chat = GuildChat();
            using (Socket())
            {
                chat.ipMsg.text = "hello";
                chat.SendMessage("OnClickSendMessage");
                Assert.True(Frames(() => chat.messageList.Count > 0));
                chat.ClearMessage();
                SocketMessageCenter.instance.clearSocket();
                SocketMessageCenter.instance.CreateRequestSocket("p-1", "Alice");
                Assert.True(Frames(() => chat.messageList.Count > 0));
                SocketMessageCenter.instance.SendJoinGuild();
                chat.ipMsg.text = "bye";
                chat.SendMessage("OnClickSendMessage");
                Assert.True(Frames(() => chat.messageList.Count > 1));
            }
            Assert.Equal(new[] { "hello", "bye" }, chat.messageList.ConvertAll(m => Assert.IsType<MsgChat>(m).lblMessage.text));
        }

        // A player joining the guild: the members' chats (NewChat 0) list the socket's notice (Scmd11151, op 10) from its prefab,
        // and the chat's later messages are listed after it.
        [Fact]
        public void GuildJoinNoticeIsListedInTheOldChat()
        {
            ChatManager chat = GuildChat();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject center = new GameObject("SocketMessageCenter");
            center.SetActive(false);
            SocketMessageCenter socket = center.AddComponent<SocketMessageCenter>();
            socket.Scmd11151Handler(new protocol.s2c.Scmd11151 { e_op_type = 10, f_target_id = "p-2", g_target_name = "Bob", d_message_id = "m-1" });
            socket.Scmd11150Handler(new protocol.s2c.Scmd11150 { c0_player_id = "p-2", c1_player_name = "Bob", e_message = "hello", d_message_id = "m-2" });

            Assert.Equal(Conf.LangMappingKeys.GetString("NT_JOIN"), Assert.IsType<MsgNotify>(chat.messageList[0]).lblMessage.text);
            Assert.IsType<MsgChat>(chat.messageList[1]);
        }

        // The chat the settings choose (NewChat 0) opened by its move button, a guild message unread: the chat shows, its unread
        // tip goes, and the move button closes it again.
        [Fact]
        public void MoveButtonOpensAndClosesTheOldChat()
        {
            ChatManager chat = GuildChat();
            ScrollView scroll = chat.scrollControl = chat.gameObject.AddComponent<ScrollView>();
            scroll.clipMoveShow = new AnimationClip { name = "MoveShow" };
            scroll.clipMoveHide = new AnimationClip { name = "MoveHide" };
            Engine.FillBlankParts(scroll);
            Engine.FillBlankParts(chat);
            GameObject center = new GameObject("SocketMessageCenter");
            center.SetActive(false);
            center.AddComponent<SocketMessageCenter>().Scmd11150Handler(new protocol.s2c.Scmd11150 { c0_player_id = "p-2", c1_player_name = "Bob", e_message = "hello", d_message_id = "m-1", b_sendTime = int.MaxValue });
            Assert.True(chat.ChatTip.activeSelf);

            chat.SendMessage("OnClickMove");
            Assert.True(scroll.isDisplay);
            Assert.False(chat.ChatTip.activeSelf);
            chat.SendMessage("OnClickMove");
            Assert.False(scroll.isDisplay);
        }

        // A fellow's red packet from the socket (Scmd11154) in a member's chat (NewChat 0) leaves his soldier request (Scmd11152) listed.
        [Fact]
        public void FellowsRedPacketLeavesHisSoldierRequestInTheOldChat()
        {
            ChatManager chat = GuildChat();
            GameObject center = new GameObject("SocketMessageCenter");
            center.SetActive(false);
            SocketMessageCenter socket = center.AddComponent<SocketMessageCenter>();
            socket.Scmd11152Handler(new protocol.s2c.Scmd11152 { c0_player_id = "p-2", c1_player_name = "Bob", d_message_id = "m-1", f_max = 10 });
            socket.Scmd11154Handler(new protocol.s2c.Scmd11154 { c0_player_id = "p-2", c1_player_name = "Bob", d_message_id = "m-2", f_max = 5, g_desc = "A gift for the guild" });

            Assert.Contains(chat.messageList, m => m.MessageID == "m-1");
        }

        // A member's chat (NewChat 0) shows a fellow member's soldier request from the socket (Scmd11152); its donate button opens
        // the panel of the camp's soldiers, a press on the footman's card sends it (union.sendSoldierV2), and the server's answer
        // takes it out of the camp and counts it on the panel.
        [Fact]
        public void MemberSendsTheCampsFootmanToAFellowMembersRequest()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            MilitaryCamp camp = ArmyTests.Place<MilitaryCamp>(village, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 30);
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // the footman's prefab: its model with the animation under Root, and its shadow
            GameObject footman = new GameObject("AID_Footman", typeof(AttackComponent));
            new GameObject("Root").AddComponent<AnimControl>().transform.parent = footman.transform;
            new GameObject("Shadow").transform.parent = footman.transform;
            (prefabs[WOEObjectID.AID_Footman] = footman.AddComponent<Footman>()).objectID = WOEObjectID.AID_Footman;
            camp.CreateArmy(WOEObjectID.AID_Footman, new MapPos(30, 30));
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            new GameObject("UI").AddComponent<UIRoot>();
            ChatManager chat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ChatManager")).GetComponent<ChatManager>();
            chat.transform.parent = GameObject.Find("UI").transform;
            new GameObject("NewChatManagerV2").AddComponent<NewChatManagerV2>().SoldierSelect = chat.SoldierSelect;
            PlayerManager.instance.Player.GuildInfo.HasGuild = true;
            string request = "army-" + Guid.NewGuid().ToString("N"); // the counts sent to a request stay in the player's prefs
            GameObject socket = new GameObject("SocketMessageCenter");
            socket.SetActive(false);
            socket.AddComponent<SocketMessageCenter>().Scmd11152Handler(new protocol.s2c.Scmd11152 { c0_player_id = "p-2", c1_player_name = "Bob", d_message_id = request, f_max = 10 });

            Assert.IsType<MsgSendSoldier>(Assert.Single(chat.messageList)).SendMessage("OnClickSendSoldier");
            SendSelectSoldier card = chat.SoldierSelect.GetComponentInChildren<SendSelectSoldier>();
            card.SendMessage("OnPress", true);
            Engine.Tick(0.5f);
            card.SendMessage("OnPress", false);
            SendSoldierEvent sent = new SendSoldierEvent();
            sent.setData(request, "p-2", WOEObjectID.AID_Footman);
            SnsGameManager.instance.snsReceived(SocialTests.Answered(sent, new Hashtable { ["ret"] = true }));

            Assert.Empty(camp.militaryList);
            Assert.Equal("Donated Troops:1/5", chat.SoldierSelect.GetComponent<SendSoldierPanel>().lblNum.text);
        }
    }
}
