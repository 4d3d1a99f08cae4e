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

        /// <summary>A press on the village's button that 2dtest wires to BuildUI's handler, window the UI it opens.</summary>
        static void Click(GameObject window, string handler)
        {
            GameObject ui = new GameObject("BuildUI");
            ui.SetActive(false);
            BuildUI buildUI = ui.AddComponent<BuildUI>();
            buildUI.NewsUI = window;
            typeof(BuildUI).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(buildUI, null);
        }

        // The news button opens the news window, which asks for the system news and shows each as a card.
        [Fact]
        public void NewsButtonShowsTheServersNews()
        {
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            PlayerManager.instance.announcemnets.Clear();
            GameObject news = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/NewsUI"));
            news.SetActive(false);
            Click(news, "OnNewsClick");
            Assert.True(news.activeSelf);

            ArrayList data = new ArrayList { new Hashtable { { "id", "1" }, { "title", "Welcome" }, { "content", "Server opens" }, { "msg_type", 0 }, { "sent_ts", 100 }, { "display_weight", 0 } } };
            news.GetComponent<AnnounceLog>().snsReceived(Answered(new GetNewsByLangEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "data", data } }));
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            AnnounceCardUI card = Assert.Single(news.GetComponent<AnnounceLog>().announceList);
            Assert.Equal("Welcome", card.txtTitle.text);
            Assert.Equal("Server opens", card.txtMessage.text);
        }
    }
}
