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
        static T Answered<T>(T evt, Hashtable recv) where T : NSSnsEvent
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
            Assert.Equal("No battles yet.", mail.m_BattleLogTip.text);
            mail.transform.Find("Mail/Tabs/Inbox2").gameObject.SendMessage("OnClick");

            InboxSysGiftCardUI card = mail.m_BattleLogGrid.GetComponentInChildren<InboxSysGiftCardUI>();
            Assert.Equal("m-1", card.mMailData.MailId);
            Assert.Equal("Welcome!", card.m_Message.text);
        }
    }
}
