using System;
using System.Collections;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild window's challenges, invitations and management, the ranking's rewards and rules, the recommended
    // achievement and the missions' detail, as the village's buttons open them.
    public class GuildWindowTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>A guild's member in the village, the Start scene's tips, the strings, and 2dtest's guild window.</summary>
        static EmpireAndRankUI GuildWindow(out UILabel tips)
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            GameObject tip = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tip.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            tips = tip.GetComponent<UILabel>();
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            typeof(ProcessingMask).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>().gameObject.SetActive(false);
            VillageTests.Parse(Conf.BaseConf<Conf.DungeonConfManager>.Instance, "cnf_client_dungeons-cnf_client_dungeons_armies");
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            PlayerData player = PlayerManager.instance.Player;
            player.GuildInfo.HasGuild = true;
            player.GuildInfo.GuildID = "1";
            player.GuildInfo.GuildName = "Knights";
            player.GuildInfo.Job = 4;
            player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
        }

        /// <summary>The challenge tab's card, the tab opened anew.</summary>
        static EmpireChallengeCard ChallengeTab(EmpireAndRankUI ui)
        {
            ui.Init(EmpireAndRankUI.TabGroup.Joined);
            ui.transform.Find("Joined/Tabs/EmpireChallenge3").gameObject.SendMessage("OnClick");
            return ui.m_EmpireChallengeGrid.GetComponentInChildren<EmpireChallengeCard>();
        }

        // No challenge a day but those the guild's donations buy: the card tips that none is left; a donation answered, the
        // tab counts one and the card is the challenge's.
        [Fact]
        public void DonationOpensTheGuildsChallenge()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            new GameObject("SweepUI").AddComponent<SweepUI>();
            PlayerManager.instance.Player.EmpireChallengeCount = 0;
            PlayerManager.instance.Player.GuildInfo.EmpireChallengeDonateCount = 0;

            ChallengeTab(ui).transform.Find("Challenge").gameObject.SendMessage("OnClick");
            Assert.Contains("Can't challenge today.", tips.text);
            Assert.Equal("Empire Campaign: 0/0", ui.m_EmpireChallengeCount.text);

            SocialTests.Answered(new EmpireChallengeEvents.PurchaseChallenge(20), new Hashtable { ["code"] = 0, ["gem"] = 480 });
            EmpireChallengeCard card = ChallengeTab(ui);
            Assert.Equal("Empire Campaign: 0/1", ui.m_EmpireChallengeCount.text);
            Assert.Equal("The robbers' camp", card.m_Title.text);
            Assert.Equal(480, PlayerManager.instance.Player.GetGem());
        }

        // A challenge bought is the guild's for the day: the next login's answer (api.loginCmdCalls) counts it, and the tab opens on 0/1.
        [Fact]
        public void ChallengeBoughtCountsAtTheNextLogin()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "guild6-tests-" + Guid.NewGuid().ToString("N"));
            Server.Players players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            JsonObject founder = players.ByDevice("founder", 1);
            LadderTests.Call(api, players, founder, new JsonObject { ["api_name"] = "union.createUnion", ["name"] = "Knights" });
            LadderTests.Call(api, players, founder, new JsonObject { ["api_name"] = "union.buyChallenge" });
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            Assert.NotNull(UISingletonManager.Instance); // the holder of the game's managers (the login hands ProductiveManager its part), which the game's start makes
            TaskNewLoginCmdCalls task = new TaskNewLoginCmdCalls();
            task.StartTask(t => { });
            NSSnsProxy.Instance.clearQueue();
            try
            {
                task.snsReceived(LadderTests.Ask(api, players, founder, new NewLoginCmdCallsEvent(), new JsonObject { ["api_name"] = "api.loginCmdCalls" }));
            }
            finally
            {
                task.Destroy();
                System.IO.Directory.Delete(data, true);
            }

            ChallengeTab(ui);
            Assert.Equal("Empire Campaign: 0/1", ui.m_EmpireChallengeCount.text);
        }

        // A fellow's donation (union.buyChallenge) is told to the members online (Scmd11151, op 20): the member's socket, in the
        // guild's chat, counts it, tips who donated, and the tab opens on 0/1.
        [Fact]
        public void FellowsDonationCountsForAMemberOnline()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "guild6-tests-" + Guid.NewGuid().ToString("N"));
            Server.Players players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            JsonObject founder = players.ByDevice("founder", 1), member = players.ByDevice("member", 1);
            LadderTests.Call(api, players, founder, new JsonObject { ["api_name"] = "union.createUnion", ["name"] = "Knights" });
            LadderTests.Call(api, players, member, new JsonObject { ["api_name"] = "union.unionOp", ["cmd"] = "add", ["union_id"] = "1" });
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            GameObject game = new GameObject("CocGameManager"); // the game's screens, the guild window among them
            game.SetActive(false);
            game.AddComponent<CocGameManager>().empireAndRankUI = ui;
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            PlayerManager.instance.Player.GuildInfo.EmpireChallengeDonateCount = 0;
            try
            {
                using (Server.ChatServer socket = GuildChatTests.Socket(players, (string)member["uid"], (string)member["nickname"]))
                {
                    api.GuildNotify = socket.GuildNotify; // as the server's start joins them
                    bool joined = false;
                    SocketMessageCenter.instance.RegisterScmd(11000, m => joined = true);
                    SocketMessageCenter.instance.SendJoinGuild();
                    Assert.True(GuildChatTests.Frames(() => joined));
                    LadderTests.Call(api, players, founder, new JsonObject { ["api_name"] = "union.buyChallenge" });
                    Assert.True(GuildChatTests.Frames(() => PlayerManager.instance.Player.GuildInfo.EmpireChallengeDonateCount == 1));
                }
            }
            finally
            {
                SocketMessageCenter.instance.clearSocket();
                System.IO.Directory.Delete(data, true);
            }

            Assert.Contains((string)founder["nickname"], tips.text);
            ChallengeTab(ui);
            Assert.Equal("Empire Campaign: 0/1", ui.m_EmpireChallengeCount.text);
        }

        // The socket's guild notice of the member's promotion (Scmd11001, code 12) tips it, and the member stays in the guild.
        [Fact]
        public void PromotionNoticeKeepsTheMemberInTheGuild()
        {
            GuildWindow(out UILabel tips);
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_EmpireCastle] = Resources.Load<WOEObject>("Buildings/BID_EmpireCastle");
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the castle's guild badge
            ArmyTests.Place<EmpireCastle>(WOECamera.instance.buildSceneManager, new GuildCastleData { isComplete = true }, WOEObjectID.BID_EmpireCastle, 30, 30);
            GameObject center = new GameObject("SocketMessageCenter");
            center.SetActive(false);
            center.AddComponent<SocketMessageCenter>().Scmd11001Handler(new protocol.s2c.Scmd11001 { a_code = 12 });

            Assert.True(PlayerManager.instance.Player.GuildInfo.HasGuild);
            Assert.Contains("was promoted to Caesar", tips.text);
        }

        // The sweep stays behind the VIP check: refused with its tip for a player without the privilege; with a paid level's
        // sweeps (set here, as no start or setting can), it opens the sweep window, which tells no success where the server refuses it.
        [Fact]
        public void ChallengeSweepNeedsTheVipsSweeps()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            SweepUI sweep = new GameObject("SweepUI").AddComponent<SweepUI>();
            sweep.rootResultUI = new GameObject("Result");
            sweep.txtTitle = sweep.rootResultUI.AddComponent<UILabel>();
            sweep.txtContext = new GameObject("Context").AddComponent<UILabel>();
            sweep.SendMessage("Start");
            PlayerManager.instance.Player.EmpireChallengeCount = 0;
            PlayerManager.instance.Player.GuildInfo.EmpireChallengeDonateCount = 1;
            EmpireChallengeCard card = ChallengeTab(ui);

            card.transform.Find("Sweep").gameObject.SendMessage("OnClick");
            Assert.Contains("No sweep left", tips.text);
            Assert.False(sweep.rootResultUI.activeSelf);

            PlayerManager.instance.Player.vip.privileges.Add(new PrivilegeData { type = VipAssets.PrivilegeType.EmpireOfRaids, number = 1 });
            card.transform.Find("Sweep").gameObject.SendMessage("OnClick");
            Assert.True(sweep.rootResultUI.activeSelf);
            Assert.Equal("Sweeping", sweep.txtTitle.text);

            // the server finds the sweeps used up (vip.raidUnion -7): its tip, and no success
            VipManager.Instance.snsReceived(SocialTests.Answered(new RaidSweepEvent("A-2147483646"), new Hashtable { ["code"] = -7 }));
            Assert.Equal(Conf.LangMappingKeys.VIP_RunOut, sweep.txtContext.text);
            Assert.Equal("Sweeping", sweep.txtTitle.text);
        }

        // The founder's invitations tab lists the server's players in no guild; a card's popup offers the invite, which goes out.
        [Fact]
        public void InvitationsTabsPlayerIsInvitedFromItsPopup()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            PlayerManager.instance.Player.GuildInfo.RequirementId = -1;
            ui.Init(EmpireAndRankUI.TabGroup.Joined);
            ui.transform.Find("Joined/Tabs/InvitePlayer3").gameObject.SendMessage("OnClick");
            FieldInfo sent = typeof(GuildManager).GetField("isLocked", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)sent.GetValue(GuildManager.instance));

            GetRandomPlayers players = new GetRandomPlayers();
            players.setData(10);
            GuildManager.instance.snsReceived(SocialTests.Answered(players, new Hashtable { ["ret"] = true, ["user_infos"] = new ArrayList { new Hashtable { ["uid"] = "10002", ["nickname"] = "Bob", ["exp"] = 0, ["achieve_point"] = 120 } } }));
            InvitePlayerCardUI card = ui.transform.Find("JoinEmpire/Clip/Grid").GetComponentInChildren<InvitePlayerCardUI>();
            Assert.Equal("Bob", card.m_MainName.text);
            card.SendMessage("OnClick");
            GameObject invite = ui.transform.Find("Popup/Root/Grid/Invite").gameObject;
            Assert.True(invite.activeSelf);
            Assert.False((bool)sent.GetValue(GuildManager.instance));

            invite.SendMessage("OnClick");
            Assert.True((bool)sent.GetValue(GuildManager.instance));
            Assert.False(ui.m_PopupUI.gameObject.activeSelf);
        }

        // After a restart of the server (its players read from the data folder), the invitations tab lists the players in no guild in
        // the uid's order, as on a fresh server.
        [Fact]
        public void InvitationsTabListsThePlayersInTheUidsOrderAfterARestart()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "guild6-tests-" + Guid.NewGuid().ToString("N"));
            for (int i = 0; i < 6; i++) new Server.Players(data).ByDevice("device-" + i, 1);
            Server.Players players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            PlayerManager.instance.Player.GuildInfo.RequirementId = -1;
            ui.Init(EmpireAndRankUI.TabGroup.Joined);
            ui.transform.Find("Joined/Tabs/InvitePlayer3").gameObject.SendMessage("OnClick");
            GetRandomPlayers invitable = new GetRandomPlayers();
            invitable.setData(10);
            GuildManager.instance.snsReceived(LadderTests.Ask(api, players, players.ByUid("10006"), invitable, new JsonObject { ["api_name"] = "union.getRandomPlayers", ["number"] = 10 }));
            System.IO.Directory.Delete(data, true);

            string[] names = Array.ConvertAll(ui.transform.Find("JoinEmpire/Clip/Grid").GetComponentsInChildren<InvitePlayerCardUI>(), c => c.m_MainName.text);
            Assert.Equal(new[] { "g_00010000", "g_00010001", "g_00010002", "g_00010003", "g_00010004", "g_00010005" }, names);
        }

        // The founder's edit: the banner chosen, the requirement stepped on and the description typed are saved
        // (union.updateUnionData), and its answer keeps them in the player's guild.
        [Fact]
        public void FoundersEditSavesBannerRequirementAndDescription()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            BuildSceneManager village = WOECamera.instance.buildSceneManager;
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_EmpireCastle] = Resources.Load<WOEObject>("Buildings/BID_EmpireCastle");
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the castle's guild badge
            ArmyTests.Place<EmpireCastle>(village, new GuildCastleData { isComplete = true }, WOEObjectID.BID_EmpireCastle, 30, 30);
            PlayerManager.instance.guildDetail.upgradeType = "star";
            PlayerManager.instance.Player.GuildInfo.RequirementId = -1;
            ui.Init(EmpireAndRankUI.TabGroup.Joined);
            ui.SendMessage("OnEditClick");
            ui.SendMessage("OnBannerBrowseClick");
            ui.transform.Find("BannerSelection/ES2").gameObject.SendMessage("OnClick");
            ui.SendMessage("OnNextReqClick");
            Assert.Equal("Invite", ui.m_EditRequirement.text);
            ui.m_EditEmpireDescription.text = "Brave knights";
            ui.SendMessage("OnSaveEmpireClick");

            UpdateUnionDataEvent save = new UpdateUnionDataEvent();
            save.setData("Brave knights", -2, 2);
            GuildManager.instance.snsReceived(SocialTests.Answered(save, new Hashtable { ["code"] = 0, ["ret"] = true }));
            GuildInfoData guild = PlayerManager.instance.Player.GuildInfo;
            Assert.Equal(new object[] { "Brave knights", -2, 2 }, new object[] { guild.Description, guild.RequirementId, guild.BannerId });
        }

        // With the new chat (NewChat 1), another guild's page offers the provoke on its join button; it opens the provoke
        // popup on that guild, whose confirm sends a horn from the bag (chat.sendHorn).
        [Fact]
        public void AnotherGuildsPageProvokesItWithAHorn()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\": \"NewChat\", \"val\": \"1\"}]");
            VillageTests.sRecordEventsOn = true; // the settings come back after the test
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable { ["capacity"] = 40, ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "horn-1", ["item_code"] = "2030003", ["stack"] = 1, ["place"] = 0, ["position"] = 0 } } });
            UnityEngine.Object.Instantiate(Resources.Load<GlobalTimerManager>("2dtest/GlobalTimerManager"));
            NewChatManagerV2 chat = new GameObject("NewChatManagerV2").AddComponent<NewChatManagerV2>();
            Engine.FillBlankParts(chat);
            ui.Init(EmpireAndRankUI.TabGroup.Rank);
            ui.SendMessage("OnViewEmpireDetail", new GuildRankData { GuildID = "2", GuildName = "Legion" });
            UnionOpEvent members = new UnionOpEvent();
            members.setDataGetNumbers("2");
            GuildManager.instance.snsReceived(SocialTests.Answered(members, new Hashtable { ["ret"] = true, ["members"] = new ArrayList(), ["union_id"] = "2", ["slogan"] = "", ["restriction"] = -1,
                ["repute"] = 0, ["level"] = 1, ["levelup"] = 10, ["star"] = 0, ["max_num"] = 50, ["levelupV2"] = new Hashtable { ["type"] = "star", ["res_type"] = 0, ["number"] = 10 } }));

            Assert.Equal("OnProvokeClick", ui.m_JoinButtonRoot.functionName);
            ui.m_JoinButtonRoot.SendMessage("OnClick");
            Assert.Equal("Horn left: 1", chat.ProvokePopup.Label_HornNumber.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            chat.ProvokePopup.SendMessage("OnConfirmClick");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
        }

        // The guild ranking's awards button opens the rows the server gives (five duties' gems a rank); the players' ranking's
        // rules button shows its rules.
        [Fact]
        public void RankingAwardsAndRulesShowTheirPages()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            GetTopUnionsAwardsDetailEvent.OnGameReset();
            ui.Init(EmpireAndRankUI.TabGroup.Rank);
            SocialTests.Answered(new GetTopUnionsAwardsDetailEvent(), new Hashtable { ["code"] = 0, ["total"] = 1, ["awards"] = new ArrayList { 500, 300, 200, 100, 50 } });
            ui.transform.Find("TopList/TopEmpires/Awards").gameObject.SendMessage("OnClick");
            EmpireAwardDetailCardUI first = ui.m_TopListGrid.transform.Find("C01").GetComponent<EmpireAwardDetailCardUI>();
            Assert.Equal("500 Days", first.m_CaeserAward.text);
            Assert.Equal("50 Days", first.m_KnightAward.text);
            GetTopUnionsAwardsDetailEvent.OnGameReset();

            ui.SendMessage("OnReturnClick");
            ui.transform.Find("Rank/Tabs/TopPlayer2").gameObject.SendMessage("OnClick");
            ui.transform.Find("TopList/TopPlayer/Rule").gameObject.SendMessage("OnClick");
            Assert.Equal(EmpireAndRankUI.Page.PlayerAwardsDetail, ui.CurrentPage);
            Assert.Contains("1. Top 20 players can challenge each other", ui.m_PlayerDetailTip.text);
        }

        // The achievements page's first card, the recommended achievement (the town center to level 2): its go button closes the
        // window and the guide selects the building it names (cnf_client_tutorial_templates' SelectBuilding on its factor_1).
        [Fact]
        public void RecommendedAchievementsGoSelectsTheBuildingItNames()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            VillageTests.Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            PlayerManager.instance.curRecAchieveIndex = 0;
            new GameObject("RecAchArrowRoot").AddComponent<RecAchArrowRoot>();
            ui.Init(EmpireAndRankUI.TabGroup.Achievement);
            GameObject go = ui.transform.Find("BattleLog/Clip/Grid/0_RecAchievementCard/Go").gameObject;
            Assert.True(go.activeSelf);

            go.SendMessage("OnClick");
            for (int frame = 0; frame < 3; frame++) Engine.Tick(0.02f);
            BuildSceneManager village = WOECamera.instance.buildSceneManager;
            Assert.Same(village.townCenter.gameObject, village.Selected);
        }

        // The missions panel's detail opens the missions window on its tutorial tab, a card a mission; a mission with a guide
        // offers its intro, a done one its claim, which asks the server for its reward (mission.pickNewMission).
        [Fact]
        public void MissionsDetailShowsTheMissionsWithTheirIntroAndClaim()
        {
            VillageTests.NewVillage();
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            VillageTests.Parse(Conf.BaseConf<WoeTut.WoeTutorialConfManager>.Instance, "cnf_client_tutorials-cnf_client_tutorial_intros");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            typeof(ProcessingMask).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>().gameObject.SetActive(false);
            GameObject ui = new GameObject("UI");
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/myChat")).transform.parent = ui.transform;
            GameObject.Find("UI/myChat(Clone)").name = "myChat";
            WoeTut.WoeTutorialData missions = new WoeTut.WoeTutorialData();
            Gof.Singleton<WoeTut.WoeTutorialManager>.Instance.LoadTutorialData(missions, null);
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            CocGameManager manager = game.AddComponent<CocGameManager>();
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
            manager.ShopUI = new GameObject("ShopUIRoot");
            manager.ShopUI.transform.parent = ui.transform;
            new GameObject("BuildUI").AddComponent<BuildUI>().OnTutorialClick();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>(); // the save the claim sends
            missions.SetMission("T_ArcherTower", 1, 0);

            GameObject.Find("UI/myChat/Camera/AnchorLeft").GetComponentInChildren<WoeTut.WoeTutorialSkeletonUI>().OnShowDetailClick();
            Engine.Tick(0.02f);
            WoeTut.WoeTutorialCard[] cards = ui.GetComponentsInChildren<WoeTut.WoeTutorialCard>();
            WoeTut.WoeTutorialCard archer = Array.Find(cards, c => c.txtName.text == "Archer Tower");
            WoeTut.WoeTutorialCard barracks = Array.Find(cards, c => c.txtName.text == "Barracks");
            Assert.Equal("1/1", archer.txtProgress.text);
            Assert.True(archer.btnClaim.gameObject.activeSelf);
            Assert.True(barracks.btnIntro.gameObject.activeSelf);
            Assert.False(barracks.btnClaim.gameObject.activeSelf);

            int queued = NSSnsProxy.Instance.QueueCount;
            archer.OnClaimClick();
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
        }

        // An ordinary member's popup on a fellow's row (its visit), then his own row clicked: no button for himself, so the popup
        // closes rather than stay on the fellow's name while it stands for himself.
        [Fact]
        public void MembersOwnRowClosesTheFellowsPopup()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            PlayerData player = PlayerManager.instance.Player;
            player.GUID = "10001";
            player.GuildInfo.Job = 1;
            GuildInfoData guild = new GuildInfoData { GuildID = "1" };

            ui.m_PopupUI.Init(new GuildMemberDetailData { UID = "10002", NickName = "Bob", Job = 1 }, guild);
            Assert.True(ui.m_PopupUI.gameObject.activeSelf);
            Assert.Equal("Bob", ui.m_PopupUI.m_MainName.text);

            ui.m_PopupUI.Init(new GuildMemberDetailData { UID = "10001", NickName = "Ann", Job = 1 }, guild);
            Assert.False(ui.m_PopupUI.gameObject.activeSelf);
        }
    }
}
