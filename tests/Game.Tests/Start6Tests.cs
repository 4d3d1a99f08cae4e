using System;
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Settings, start, accounts and developer tools (step 6): the village scene as VillageTests sets it up.
    public class Start6Tests : IDisposable
    {
        public void Dispose()
        {
            Gdb.IsDebug = true;
            new SettingsTests().Dispose();
        }

        // A feedback text that begins with '#' is a support command: "#gdb off" switches the debug log off and answers in the box (FeedBackUI.OnClickSubmit returns before the report).
        [Fact]
        public void SupportCommandInTheFeedbackBoxRunsInPlaceOfAReport()
        {
            VillageTests.NewVillage();
            FeedBackUI feedback = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/FeedBackUI")).GetComponent<FeedBackUI>();
            Engine.Tick(0.02f);
            feedback.inputContext.text = "#gdb off";

            feedback.SendMessage("OnClickSubmit");

            Assert.False(Gdb.IsDebug);
            Assert.Equal("gdb off", feedback.inputContext.text);
            Assert.True(feedback.goGdbRoot.activeSelf);
        }

        // The option window's sound switch turned off is kept in the player's prefs, as the music's is.
        [Fact]
        public void SoundSwitchedOffIsKept()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            OptionUI options = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/OptionUI")).GetComponent<OptionUI>();
            Engine.Tick(0.02f);

            options.chkSE.SendMessage("OnClick");

            Assert.Equal(0f, PlayerPrefs.GetFloat("seVolume"));
            Assert.Equal("Off", options.lblSoundChecked.text);
        }

        // A feedback history item selected shows its report in the detail: the second of two.
        [Fact]
        public void FeedbackHistoryItemSelectedShowsItsReport()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            FeedBackUI feedback = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/FeedBackUI")).GetComponent<FeedBackUI>();
            Engine.Tick(0.02f);
            PlayerManager.instance.feedbackDataList.Add(new FeedbackData { id = "1", reason = "10001@The farm is slow", dealResult = string.Empty });
            PlayerManager.instance.feedbackDataList.Add(new FeedbackData { id = "2", reason = "10001@The mine is slow", dealResult = string.Empty });
            feedback.SendMessage("OnClickHistory");
            feedback.snsReceived(new GetReportsEvent());

            feedback.HistoryParent.GetComponentsInChildren<FeedBackInfo>()[1].SendMessage("OnSelectClick");

            Assert.Equal("The mine is slow", feedback.displayContext.text);
        }

        // The server list: the select button lists the gateway's two servers, and the second one's card chosen is the player's server.
        [Fact]
        public void OtherServerChosenFromTheListIsThePlayersServer()
        {
            VillageTests.NewVillage();
            SelectServerUI select = new GameObject("SelectServerUI").AddComponent<SelectServerUI>();
            Engine.FillBlankParts(select);
            select.cardRoot.gameObject.SetActive(true); // the list's grid is shown in the scene
            ArrayList servers = new ArrayList();
            for (int id = 1; id <= 2; id++)
            {
                servers.Add(new Hashtable { ["name"] = "Local#" + id, ["players"] = 1, ["online"] = 1, ["server_id"] = id, ["wb_town_limit"] = 0 });
            }
            GetVirtualServersEvent evt = SocialTests.Answered(new GetVirtualServersEvent(), new Hashtable { ["code"] = 0, ["last_play"] = 1, ["servers"] = servers });
            evt.getData();
            bool chosen = false;
            select.Init(() => chosen = true, evt);

            select.SendMessage("EnterSelectServer");
            ServerCard[] cards = select.cardRoot.GetComponentsInChildren<ServerCard>(true);
            cards[1].SendMessage("OnClick");

            Assert.Equal(2, cards.Length);
            Assert.True(chosen);
            Assert.Equal(2, PlayerManager.instance.Player.SERVER_ID);
        }

        // The agreement the server asks for (code 1): the login's agreement window shows its terms with the accept and decline
        // buttons, and the accept hands the manager 1 (accepted), which it then posts.
        [Fact]
        public void AgreementAskedShowsItsTermsAndTheAcceptAccepts()
        {
            VillageTests.NewVillage();
            AgreementManager manager = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("AgreementUI")).GetComponent<AgreementManager>();
            ServerAgreementUI.AgreementData data = new ServerAgreementUI.AgreementData { code = 1, notices = new System.Collections.Generic.List<ServerAnnounceLog.NoticeData>() };
            data.notices.Add(new ServerAnnounceLog.NoticeData { site_id_i = -1, title_s = "Terms of use", text_s = "Play fair." });
            int answer = 0;
            manager.agreementUI.InitWithData(data, a => answer = a);

            manager.agreementUI.SendMessage("OnAcceptClick");

            Assert.Equal("Play fair.", manager.agreementUI.GetComponentInChildren<AnnounceCardUI>().txtMessage.text);
            Assert.True(manager.agreementUI.uiRef.btnAccept.gameObject.activeSelf);
            Assert.True(manager.agreementUI.uiRef.btnDecline.gameObject.activeSelf);
            Assert.Equal(1, answer);
        }

        // The map editor's panel: the map's name and gold typed and applied are the player's; an empty name is refused with its note.
        [Fact]
        public void EditorPanelAppliesTheMapsNameAndGold()
        {
            // a map with its town center, as the editor opens one
            BuildSceneManager map = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            map.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.Player.InitGoldMax(map.townCenter.maxStoredGold);
            EditMode editor = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DebugPanel")).GetComponent<EditMode>();
            PanelEdit panel = editor.panelEdit;
            panel.iptMapName.text = string.Empty;

            panel.OnClickApply();
            Assert.Equal("Please input map name!", panel.info.text);

            panel.iptMapName.text = "Rome";
            panel.iptMapGood.text = "5000";
            panel.OnClickApply();

            Assert.Equal("Rome", PlayerManager.instance.Player.GetNickName());
            Assert.Equal(5000, PlayerManager.instance.Player.GetGold());
        }
    }
}
