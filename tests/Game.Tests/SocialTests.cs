using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // News, mail and the leaderboards as the village's buttons open them; the scene's parts from 2dtest's prefabs.
    public class SocialTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>Puts the server's answer into the event, as the network library does.</summary>
        internal static T Answered<T>(T evt, Hashtable recv) where T : NSSnsEvent
        {
            object data = typeof(NSSnsEvent).GetField("snsData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(evt);
            data.GetType().GetField(NSSnsDefs.F_recvData).SetValue(data, recv);
            evt.decode();
            return evt;
        }

        /// <summary>A press on the village's button that 2dtest wires to BuildUI's handler; news, the news window it opens.</summary>
        static void Click(string handler, GameObject news = null)
        {
            GameObject ui = new GameObject("BuildUI");
            ui.SetActive(false);
            BuildUI buildUI = ui.AddComponent<BuildUI>();
            buildUI.NewsUI = news;
            typeof(BuildUI).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(buildUI, null);
        }

        /// <summary>2dtest's guild and rank window, held by CocGameManager, and the guild manager that asks the server for its lists.</summary>
        static EmpireAndRankUI RankWindow()
        {
            new GameObject("DalteRen").AddComponent<DalteRen>();
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(GuildManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            game.enabled = false;
            GameObject window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI"));
            window.SetActive(false);
            return game.empireAndRankUI = window.GetComponent<EmpireAndRankUI>();
        }

        // The news button opens the news window, which asks for the system news and shows each as a card.
        [Fact]
        public void NewsButtonShowsTheServersNews()
        {
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            PlayerManager.instance.announcemnets.Clear();
            GameObject news = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/NewsUI"));
            news.SetActive(false);
            Click("OnNewsClick", news);
            Assert.True(news.activeSelf);

            ArrayList data = new ArrayList { new Hashtable { { "id", "1" }, { "title", "Welcome" }, { "content", "Server opens" }, { "msg_type", 0 }, { "sent_ts", 100 }, { "display_weight", 0 } } };
            news.GetComponent<AnnounceLog>().snsReceived(Answered(new GetNewsByLangEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "data", data } }));
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            AnnounceCardUI card = Assert.Single(news.GetComponent<AnnounceLog>().announceList);
            Assert.Equal("Welcome", card.txtTitle.text);
            Assert.Equal("Server opens", card.txtMessage.text);
        }
    
        // The rank button opens the guilds' ranking; its players' tab shows the players the server ranks.
        [Fact]
        public void RankButtonShowsTheGuildsAndItsPlayersTabThePlayers()
        {
            EmpireAndRankUI ranks = RankWindow();
            Click("OnClickRank");
            ArrayList unions = new ArrayList { new Hashtable { { "union_id", "u-1" }, { "name", "Legion" }, { "repute", 120 }, { "cur_num", 2 }, { "max_num", 20 }, { "flag", 3 }, { "level", 1 }, { "rank", 1 } } };
            GuildManager.instance.snsReceived(Answered(new GetTopUnionsEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "unions", unions } }));
            Assert.Equal("Legion", ranks.m_TopListGrid.GetComponentInChildren<EmpireTopCardUI>().m_MainName.text);

            ranks.transform.Find("Rank/Tabs/TopPlayer2").gameObject.SendMessage("OnClick");
            ArrayList players = new ArrayList { new Hashtable { { "uid", "p-2" }, { "nickname", "Bob" }, { "union_id", "u-1" }, { "name", "Legion" }, { "flag", 3 }, { "achieve_point", 120 }, { "exp", 0 }, { "rank", 1 } } };
            GuildManager.instance.snsReceived(Answered(new LBGetTopEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "players", players } }));

            PlayerTopCardUI card = ranks.m_TopListGrid.GetComponentInChildren<PlayerTopCardUI>();
            Assert.Equal(EmpireAndRankUI.Page.TopPlayers, ranks.CurrentPage);
            Assert.Equal("Bob", card.m_MainName.text);
            Assert.Equal("Legion", card.m_EmpireName.text);
        }
    
        // The mail button opens the battle log; its inbox tab shows the mails the login fetched, a gift with its message.
        [Fact]
        public void MailButtonsInboxShowsTheMails()
        {
            EmpireAndRankUI mail = RankWindow();
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            ArrayList gifts = new ArrayList { new Hashtable { { "id", 401 }, { "num", 100 } } };
            ArrayList data = new ArrayList { new Hashtable { { "msg_guid", "m-1" }, { "msg_type", 1 }, { "sent_ts", 100 }, { "content", "Welcome!" }, { "attach", gifts } } };
            Answered(new GetAllMailEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "data", data } }).getData();

            Click("OnClickGuildOpen");
            Assert.Equal(EmpireAndRankUI.Page.BattleLog, mail.CurrentPage);
            Assert.Equal("No battle log", mail.m_BattleLogTip.text);
            mail.transform.Find("Mail/Tabs/Inbox2").gameObject.SendMessage("OnClick");

            InboxSysGiftCardUI card = mail.m_BattleLogGrid.GetComponentInChildren<InboxSysGiftCardUI>();
            Assert.Equal("m-1", card.mMailData.MailId);
            Assert.Equal("Welcome!", card.m_Message.text);
        }
    
        /// <summary>2dtest's old chat under the UI root, which the settings (NewChat 0) choose.</summary>
        static ChatManager OldChat()
        {
            new GameObject("DalteRen").AddComponent<DalteRen>();
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            GameObject ui = new GameObject("UI");
            ui.AddComponent<UIRoot>();
            ChatManager chat = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ChatManager")).GetComponent<ChatManager>();
            chat.transform.parent = ui.transform;
            Engine.Tick(0.02f);
            return chat;
        }

        // The chat the settings choose (NewChat 0: ChatManager): with a guild, a guild message from the socket shows in its list.
        [Fact]
        public void GuildMessageFromTheSocketShowsInTheOldChat()
        {
            ChatManager chat = OldChat();
            PlayerManager.instance.Player.GuildInfo.HasGuild = true;
            chat.SetGuildStatus(true);

            protocol.s2c.Scmd11150 msg = new protocol.s2c.Scmd11150();
            msg.c0_player_id = "p-2";
            msg.c1_player_name = "Bob";
            msg.d_message_id = "m-1";
            msg.e_message = "attack at dawn";
            GameObject socket = new GameObject("SocketMessageCenter");
            socket.SetActive(false);
            socket.AddComponent<SocketMessageCenter>().Scmd11150Handler(msg);

            MsgChat shown = Assert.IsType<MsgChat>(Assert.Single(chat.messageList));
            Assert.Same(chat.msgGrid.transform, shown.transform.parent);
            Assert.Equal("Bob", shown.lblPlayerName.text);
            Assert.Equal("attack at dawn", shown.lblMessage.text);
        }
    
        // A guild's officer invites a ranked player without a guild from the player's popup: the invitation goes by mail.
        [Fact]
        public void GuildOfficerInvitesARankedPlayerFromItsPopup()
        {
            EmpireAndRankUI ranks = RankWindow();
            GuildInfoData guild = PlayerManager.instance.Player.GuildInfo;
            guild.HasGuild = true;
            guild.GuildID = "u-1";
            guild.Job = 4;
            guild.RequirementId = -1;
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            Click("OnClickRank");
            ranks.transform.Find("Rank/Tabs/TopPlayer2").gameObject.SendMessage("OnClick");
            ArrayList players = new ArrayList { new Hashtable { { "uid", "p-2" }, { "nickname", "Bob" }, { "union_id", "" }, { "flag", 0 }, { "achieve_point", 50 }, { "exp", 0 }, { "rank", 1 }, { "server_id", 0 } } };
            GuildManager.instance.snsReceived(Answered(new LBGetTopEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "players", players } }));

            ranks.m_TopListGrid.GetComponentInChildren<PlayerTopCardUI>().SendMessage("OnClick");
            Assert.True(ranks.m_PopupUI.m_BtnInvite.activeSelf);
            ranks.m_PopupUI.m_BtnInvite.SendMessage("OnClick");
            GuildManager.instance.snsReceived(Answered(new SendUnionMailEvent(), new Hashtable { { "code", 0 }, { "return", 1 } }));

            Assert.False(ranks.m_PopupUI.gameObject.activeSelf);
            Assert.Contains("Empire invition had been sent.", tips.GetComponent<UILabel>().text);
        }
    
        // Without a guild the old chat's send takes the typed text and sends nothing (there is no socket here to send to).
        [Fact]
        public void OldChatWithoutAGuildSendsNothing()
        {
            ChatManager chat = OldChat();
            chat.ipMsg.text = "hello";
            typeof(ChatManager).GetMethod("OnClickSendMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chat, null);
            Assert.Equal(string.Empty, chat.ipMsg.text);
            Assert.Empty(chat.messageList);
        }
    }
}
