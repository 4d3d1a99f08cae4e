using System;
using System.Collections;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Settings, start, accounts and developer tools: the village scene as VillageTests sets it up.
    public class StartAndAccountsTests : IDisposable
    {
        public void Dispose()
        {
            Gdb.IsDebug = true;
            PlayerPrefs.SetFloat("seVolume", SaveDataManager.SOUND_VALUME_MAX);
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
            PlayerPrefs.SetFloat("seVolume", SaveDataManager.SOUND_VALUME_MAX); // the sound on, as a new player has it
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(SaveDataManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); // not another test's, with its own volume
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

        // A device that played the second server: the list's current server is the second (the gateway's last_play), and the first
        // server gives the device a player of its own there.
        [Fact]
        public void ListsCurrentServerIsTheOneTheDeviceLastPlayed()
        {
            VillageTests.NewVillage();
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "start6-tests-" + Guid.NewGuid().ToString("N"));
            Server.Api api = new Server.Api(new Server.Players(data), Server.GameServer.DefaultVersion);
            Func<int, JsonObject> login = server => api.Handle(new JsonObject { ["api_name"] = "api.loginDevice", ["device_id"] = "d", ["server_id"] = server, ["version"] = Server.GameServer.DefaultVersion }, out int err);
            string second = (string)login(2)["uid"];
            Server.Api.Servers = 2;
            GetVirtualServersEvent evt;
            try
            {
                evt = SocialTests.Answered(new GetVirtualServersEvent(), (Hashtable)SgJson.RuntimeJSON.jsonDecode(api.Handle(new JsonObject { ["api_name"] = "api.getVirtualServers", ["device_id"] = "d" }, out int err).ToJsonString()));
            }
            finally
            {
                Server.Api.Servers = 1;
            }
            evt.getData();
            SelectServerUI select = new GameObject("SelectServerUI").AddComponent<SelectServerUI>();
            Engine.FillBlankParts(select);
            select.Init(() => { }, evt);
            select.curServerCard.SendMessage("OnClick");

            Assert.Equal(2, PlayerManager.instance.Player.SERVER_ID);
            Assert.NotEqual(second, (string)login(1)["uid"]);
            System.IO.Directory.Delete(data, true);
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

        // A player's popup's fight button (where the server has fights) hands the fight's data to the server's Lua
        // (Player2PlayerProxy.OpenFightPanel), the opponent the popup's player, and closes the guild and rank window.
        [Fact]
        public void FightButtonReachesTheLuaFightPanel()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            game.empireAndRankUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
            AppFacade.Instance.StartUp();
            LuaFramework.LuaManager lua = AppFacade.Instance.GetManager<LuaFramework.LuaManager>(LuaFramework.ManagerName.Lua);
            lua.DoString(
                "Player2PlayerProxy = { opened = 0 } function Player2PlayerProxy.OpenFightPanel(d) Player2PlayerProxy.opened = Player2PlayerProxy.opened + 1 end");
            EmpirePopupUI popup = game.empireAndRankUI.GetComponentsInChildren<EmpirePopupUI>(true)[0];
            popup.Init(new PlayerRankData { UID = "10002", NickName = "Bob" });

            popup.OnFightClick();

            Assert.Equal(new object[] { 1.0 }, lua.DoString("return Player2PlayerProxy.opened"));
            Assert.False(popup.gameObject.activeSelf);
        }

        /// <summary>The save manager and the player avatar's prefab that the new chat's popup shows.</summary>
        internal static void PopupAvatars()
        {
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            GameObject avatarPrefab = new GameObject(LoadPrefabManager.PlayerAvatarName);
            avatarPrefab.SetActive(false);
            avatarPrefab.AddComponent<BoxCollider>();
            Engine.FillBlankParts(avatarPrefab.AddComponent<PlayerAvatar>());
            avatarPrefab.SetActive(true);
            typeof(LoadPrefabManager).GetField("dicPrefabs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(LoadPrefabManager.instance,
                new System.Collections.Generic.Dictionary<string, GameObject> { { LoadPrefabManager.PlayerAvatarName, avatarPrefab } });
        }

        // The new chat: a fellow's guild notice (he joined: Scmd11151, op 10) shows in the list; the message clicked opens its
        // popup with the visit and the block, and the block keeps him among the player's blocked players. The chat opened (its
        // scroll view on its object, as in the scene), the message's visit closes it and keeps the chat's read time.
        [Fact]
        public void GuildNoticeClickedOffersVisitAndBlock()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            PlayerData player = PlayerManager.instance.Player;
            player.GUID = player.DT_ID = "me-" + Guid.NewGuid(); // a player of its own, none blocked yet, no read time kept
            player.GuildInfo.HasGuild = true;
            player.GuildInfo.GuildID = "g-1";
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\": \"NewChat\", \"val\": \"1\"}]");
            PopupAvatars();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            NewChatManagerV2 chat = new GameObject("NewChatManagerV2").AddComponent<NewChatManagerV2>();
            chat.msgGrid = new GameObject("msgGrid");
            chat.pfbChat = Resources.Load<GameObject>("2dtest/NewChatMessage");
            chat.VisitSelect = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/PopNewChatSelect")).GetComponent<PopNewChatSelect>();
            ScrollView scroll = chat.scrollControl = chat.gameObject.AddComponent<ScrollView>();
            scroll.clipMoveShow = new AnimationClip { name = "MoveShow" };
            scroll.clipMoveHide = new AnimationClip { name = "MoveHide" };
            Engine.FillBlankParts(scroll);
            Engine.FillBlankParts(chat);

            chat.AddMessage(new protocol.s2c.Scmd11151 { e_op_type = 10, c0_player_id = "p-2", c1_player_name = "Bob", d_message_id = "m-1", f_target_id = "p-2", g_target_name = "Bob", h_op_id = "p-2", i_op_name = "Bob" });
            chat.SendMessage("OnClickMove");
            chat.messageList[0].OnClick();
            NewChatSelect[] choices = chat.VisitSelect.PrefabRoot.GetComponentsInChildren<NewChatSelect>();
            choices[1].OnClick();
            chat.messageList[0].OnClick();
            chat.VisitSelect.PrefabRoot.GetComponentsInChildren<NewChatSelect>()[0].OnClick();

            Assert.Equal("[00FF00]joined the empire", chat.messageList[0].lblMessage.text);
            Assert.Equal(new[] { PopNewChatSelect.SelectType.VisitPlayer, PopNewChatSelect.SelectType.Shield }, Array.ConvertAll(choices, c => c.CurrType));
            Assert.Equal(new[] { "p-2+60" }, PlayerPrefsX.GetStringArray("ShieldUID" + player.GUID));
            Assert.False(scroll.isDisplay);
            Assert.True(PlayerPrefs.HasKey("TotalChatTimeStamp" + player.DT_ID));
        }

        // A guild red packet: its state (code 0, the player may grab it) opens the packet's window on its owner and text; the grab's
        // answer (the player's gems with the share) shows the share and gives the player the gems.
        [Fact]
        public void GuildRedPacketOpenedGivesItsShare()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            game.ShopUI = new GameObject("ShopUIRoot");
            game.ShopUI.transform.SetParent(new GameObject("UI").transform);
            PlayerManager.instance.Player.InitGem(500);
            Hashtable pack = new Hashtable { ["redpack_id"] = "union-1", ["owner_nickname"] = "Alice", ["desc"] = "A gift for the guild", ["max_gem"] = 50, ["max_num"] = 5, ["current_num"] = 0 };

            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new GetUnionRedPacketStateEvent(), new Hashtable { ["code"] = 0, ["gem"] = 500, ["redpack"] = pack, ["history"] = new ArrayList() }));
            UIPopOpenRedPacket opened = game.ShopUI.transform.parent.GetComponentInChildren<UIPopOpenRedPacket>();
            Engine.Tick(0.02f);
            Assert.Equal("Alice", opened.txtNickName.text);
            Assert.True(opened.btnOpen.gameObject.activeSelf);

            pack["current_num"] = 1;
            opened.snsReceived(SocialTests.Answered(new GetUnionRedPacketEvent(), new Hashtable { ["code"] = 0, ["gem"] = 510, ["redpack"] = pack,
                ["history"] = new ArrayList { new Hashtable { ["uid"] = "10002", ["nickname"] = "Bob", ["num"] = 10 } } }));

            Assert.Equal("10", opened.txtDiamond.text);
            Assert.Equal(510, PlayerManager.instance.Player.GetGem());
        }

        // On the 91 site the option window shows the 91 account bar (its sign-out button), and no Gfan bar.
        [Fact]
        public void NinetyOneSiteShowsItsAccountBar()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            PlatformConfig platform = AssetsHelper.Instance.SvConfig.platformCf;
            PlatformConfig.SITE_ID site = platform.site_id;
            try
            {
                platform.site_id = PlatformConfig.SITE_ID.ND91;
                OptionUI options = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/OptionUI")).GetComponent<OptionUI>();
                Engine.Tick(0.02f);

                Assert.True(options.m_BarNd91.activeSelf);
                Assert.False(options.m_BarJF.activeSelf);
            }
            finally
            {
                platform.site_id = site;
            }
        }

        // On the YYB site a payment the player cancels (the SDK reports -1, the pre-payment failed) ends the order: no new order
        // is asked for (the order server's answer, the balance still short, would have the SDK offer the payment again).
        [Fact]
        public void YYBPaymentCancelledAsksForNoNewOrder()
        {
            VillageTests.NewVillage();
            PlatformConfig platform = AssetsHelper.Instance.SvConfig.platformCf;
            string orderUrl = platform.order_url, reply = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(reply, "{\"code\": -1, \"balance\": 60}");
            try
            {
                platform.order_url = new Uri(reply).AbsoluteUri;
                NordaNor.YYBProxy yyb = new GameObject("_YYBProxy").AddComponent<NordaNor.YYBProxy>();
                yyb.PayMode = new NordaNor.PayData { mode = (int)NordaNor.PayMode.PayType.Wx }; // the payment the player picked
                System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                typeof(NordaNor.YYBProxy).GetField("mUserRecord", own).SetValue(yyb, new NordaNor.YYBProxy.UserRecord { openid = "o-1" });
                NordaNor.YYBProxy.OrderData order = new NordaNor.YYBProxy.OrderData { code = -1, balance = 60 };
                typeof(NordaNor.YYBProxy).GetField("mUserOrderData", own).SetValue(yyb, order);
                typeof(NordaNor.YYBProxy).GetField("packageID", own).SetValue(yyb, "p-1");

                yyb.PayCallBack("-1");
                for (int i = 0; i < 20; i++, System.Threading.Thread.Sleep(10)) Engine.Tick(0.02f);

                Assert.Same(order, typeof(NordaNor.YYBProxy).GetField("mUserOrderData", own).GetValue(yyb));
            }
            finally
            {
                platform.order_url = orderUrl;
                System.IO.File.Delete(reply);
            }
        }
    }
}
