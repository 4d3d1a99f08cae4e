using System;
using System.Collections;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The empire war's flags, history and statistics in the guild page, the war map's other buttons, the entrance's other states,
    // the layout editor's other buttons, and the blessing's summon, sales and horoscope bag.
    public class EWarAndBlessingTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>The player's own guild page (its founder's, guild 1), with the Start scene's tips and the strings.</summary>
        internal static EmpireAndRankUI OwnGuildPage(out UILabel tips)
        {
            VillageTests.NewVillage();
            GameObject tip = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tip.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            tips = tip.GetComponent<UILabel>();
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>();
            PlayerManager.instance.Player.GuildInfo.HasGuild = true;
            PlayerManager.instance.Player.GuildInfo.GuildID = "1";
            EmpireAndRankUI page = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
            ((GuildInfoData)typeof(EmpireAndRankUI).GetField("mEmpireData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).GuildID = "1";
            return page;
        }

        // The guild page's war flags (unionwar.getBadgeList): the flag of a guild it beat is taken (unionwar.sendBadgeReward), which the
        // tips say; taken, its accept sends nothing more.
        [Fact]
        public void BeatenGuildsFlagIsTakenOnce()
        {
            EmpireAndRankUI page = OwnGuildPage(out UILabel tips);
            page.OnActivityEWarFlags();
            Hashtable flag = new Hashtable { ["index"] = 1, ["flag"] = 2, ["can_reward"] = 1, ["gold"] = 100, ["rewards"] = new ArrayList(), ["union_id"] = "2", ["name"] = "Legion" };
            typeof(EmpireAndRankUI).GetMethod("OnSnsGetBadgeListReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] {
                SocialTests.Answered(new EWarGetBadgeListEvent(), new Hashtable { ["code"] = 0, ["bagde_list"] = new ArrayList { flag }, ["first_reward"] = new ArrayList() }) });
            EWar.EWarFlagRewardCard card = page.mFlagCards[0];
            Assert.Equal("Legion", card.uiFlag.txtName.text);

            int queued = NSSnsProxy.Instance.QueueCount;
            card.OnAcceptClick();
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            typeof(EmpireAndRankUI).GetMethod("OnSnsRewardsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] {
                SocialTests.Answered(new EWarSendBadgeRewardEvent(), new Hashtable { ["code"] = 0, ["index"] = 1, ["gold"] = 600 }) });
            card.OnAcceptClick();

            Assert.Contains("The flag's reward is taken", tips.text);
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
        }

        // The war map's statistics button: the war's statistics (unionwar.getWarRecord of the war going on, index -1) on the overview,
        // the two guilds and their score; the war events tab lists each attack, whose replay button asks for its replay.
        [Fact]
        public void WarMapsStatisticsShowTheWarsScoreAndReplayItsAttacks()
        {
            VillageTests.NewVillage();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            MethodInfo received = typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            Hashtable knights = new Hashtable { ["union_id"] = "1", ["name"] = "Knights" }, legion = new Hashtable { ["union_id"] = "2", ["name"] = "Legion" };
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = "battle" }, new Hashtable { ["time"] = 600, ["state"] = "settlement" } };
            received.Invoke(war, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 1, ["my_union"] = knights, ["opp_union"] = legion }) });
            EWar.EWarBattleMap.DoOpen(new GameObject("UI").transform);
            Engine.Tick(0.02f);
            UnityEngine.Object.FindObjectOfType<EWar.EWarBattleMap>().OnShowStatistics();
            Engine.Tick(0.02f); // the statistics ask for the war's record

            Hashtable team = new Hashtable { ["all_use_attacks"] = 1, ["win_attacks"] = 1, ["star1"] = 1, ["avg_rate"] = "40" };
            Hashtable attack = new Hashtable { ["buddy"] = new Hashtable { ["index"] = 1, ["nickname"] = "Ann" }, ["opp"] = new Hashtable { ["index"] = 1, ["nickname"] = "Bob" },
                ["battle_id"] = "b1", ["star"] = 1, ["rate"] = "40", ["is_atk"] = 1, ["is_replay_available"] = 1 };
            Hashtable record = new Hashtable
            {
                ["code"] = 0, ["result_summary"] = new Hashtable { ["all_win_star"] = 1, ["opp_win_star"] = 0, ["my_union"] = knights, ["opp_union"] = legion },
                ["count"] = new Hashtable { ["my_union"] = team, ["opp_union"] = new Hashtable() }, ["war_events"] = new ArrayList { attack },
            };
            received.Invoke(war, new object[] { SocialTests.Answered(new EWar.EWarGetWarRecordEvent(), record) });
            EWar.EWarStatistics statistics = UnityEngine.Object.FindObjectOfType<EWar.EWarStatistics>();
            Assert.Equal("1-0", statistics.tabOverview.title.txtScores.text);
            Assert.Equal("40%", statistics.tabOverview.myTeam.txtAvgRate.text);
            statistics.ckTabs[1].SendMessage("OnClick");

            EWar.EWarBattleLogCard card = statistics.tabBattleEvents.GetComponentInChildren<EWar.EWarBattleLogCard>();
            Assert.Equal("1. Ann", card.uiPlayer.txtName.text);
            Assert.Equal("1. Bob", card.uiOppo.txtName.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            card.OnReplayClick(); // the attack's replay asked for (setting.getBattleReplay)
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
        }

        // The entrance while another guild's war is on and the guild is not signed up (the calendar's battle, is_sign_up 0): the next
        // sign-up window, whose join signs the guild up for the next war (unionwar.signUp), which the tips say and the war's data keeps.
        [Fact]
        public void EntranceInAnotherGuildsWarSignsUpForTheNextOne()
        {
            OwnGuildPage(out UILabel tips);
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.AddComponent<CocGameManager>());
            CocGameManager.instance.ShopUI = new GameObject("ShopUIRoot");
            CocGameManager.instance.ShopUI.transform.SetParent(new GameObject("UI").transform);
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -600, ["state"] = "signup" }, new Hashtable { ["time"] = -60, ["state"] = "battle" }, new Hashtable { ["time"] = 600, ["state"] = "signup" } };
            typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(war, new object[] {
                SocialTests.Answered(new GetUnionWarDataEvent(), new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 0 }) });
            EWar.EWarUIController entrance = new GameObject("EWarUIController").AddComponent<EWar.EWarUIController>();
            typeof(EWar.EWarUIController).GetMethod("DoEntrance", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entrance, null);
            Engine.Tick(0.02f);

            EWar.EWarNextSignUp next = UnityEngine.Object.FindObjectOfType<EWar.EWarNextSignUp>();
            Assert.Equal("The war is on: sign up for the next one.", next.txtInfo.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            next.OnJoinClick();
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            typeof(EWar.EWarNextSignUp).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(next, new object[] { SocialTests.Answered(new UnionWarSignupEvent(), new Hashtable { ["code"] = 0 }) });

            Assert.Equal(1, war.Data.is_sign_up);
            Assert.Contains("Signed up.", tips.text);
        }

        // In the war's preparation the player's own block house shows the soldiers fellows sent it, each card with its remove: the
        // remove asks first (cancelled, nothing is sent); confirmed, it takes one back (unionwar.removeSoldier), and the castle's
        // answer empties the house's soldiers.
        [Fact]
        public void SoldierAFellowSentIsTakenBackFromTheOwnHouse()
        {
            VillageTests.NewVillage();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = "ready" }, new Hashtable { ["time"] = 600, ["state"] = "battle" } };
            Hashtable data = new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 1, ["my_union"] = new Hashtable { ["union_id"] = "1", ["name"] = "Knights" }, ["opp_union"] = new Hashtable { ["union_id"] = "2", ["name"] = "Legion" } };
            typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(war, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), data) });
            EWar.EWarBattleMap.DoOpen(new GameObject("UI").transform);
            NSSnsProxy.Instance.clearQueue(); // the map's ask for the members, which the test answers: not sent, where a server on ServerConfig's port would answer it too
            Engine.Tick(0.02f);
            EWar.EWarBattleMap map = UnityEngine.Object.FindObjectOfType<EWar.EWarBattleMap>();
            UnionGetJoinMembersEvent members = new UnionGetJoinMembersEvent();
            members.SetTargetUnionId("1", 0);
            ArrayList soldiers = new ArrayList { new Hashtable { ["avatar_id"] = (int)WOEObjectID.AID_Footman, ["level"] = 1, ["num"] = 1 } };
            ArrayList joined = new ArrayList { new Hashtable { ["uid"] = PlayerManager.instance.Player.GUID, ["nickname"] = "Ann", ["index"] = 1, ["total_vol"] = 20, ["castle_soldiers"] = soldiers } };
            Hashtable state = new Hashtable { ["all_total_star"] = 3, ["opp_total_star"] = 3, ["my_reward"] = new Hashtable { ["gold"] = 0 } };
            typeof(EWar.EWarBattleMap).GetMethod("OnSnsGetJoinMembersTrigger", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] {
                SocialTests.Answered(members, new Hashtable { ["code"] = 0, ["join_members"] = joined, ["state_data"] = state }) });
            Engine.Tick(0.02f);
            SoldierCard_Camp card = Array.Find(map.GetComponentsInChildren<SoldierCard_Camp>(), c => c != map.pfbSoldierCard);
            Assert.Equal("1/20", map.txtCapacity.text);

            int queued = NSSnsProxy.Instance.QueueCount;
            card.transform.Find("btnDel").gameObject.SendMessage("OnClick");
            card.OnConfirmRemovedArmy(false);
            Assert.Equal(queued, NSSnsProxy.Instance.QueueCount);
            card.OnConfirmRemovedArmy(true);
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            soldiers[0] = new Hashtable { ["avatar_id"] = (int)WOEObjectID.AID_Footman, ["level"] = 1, ["num"] = 0 };
            typeof(EWar.EWarBattleMap).GetMethod("OnRemovedSoldierTrigger", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] {
                SocialTests.Answered(new EWarRemoveSoldierEvent(), new Hashtable { ["code"] = 0, ["uid"] = PlayerManager.instance.Player.GUID, ["castle_soldiers"] = soldiers }) });

            Assert.Equal("0/20", map.txtCapacity.text);
        }

        // A soldier sent to a fellow member's castle for the war (unionwar.sendSoldier) leaves the sender's kept camp at once: the
        // castle's answer holds it, and the sender's next login (api.getAllBuildData, as WOEDataManager reads it) has none in its camp.
        [Fact]
        public void SoldierSentForTheWarLeavesTheKeptCamp()
        {
            string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ewar6-tests-" + Guid.NewGuid().ToString("N"));
            Server.Players players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            JsonObject alice = players.ByDevice("alice", 1), bob = players.ByDevice("bob", 1);
            LadderTests.Call(api, players, alice, new JsonObject { ["api_name"] = "union.createUnion", ["name"] = "Knights" });
            LadderTests.Call(api, players, bob, new JsonObject { ["api_name"] = "union.unionOp", ["cmd"] = "add", ["union_id"] = "1" });
            JsonObject camp = (JsonObject)alice["buildings"]["7"].DeepClone();
            camp["military_list"] = new JsonArray(new JsonObject { ["avatar_id"] = (int)WOEObjectID.AID_Footman, ["level"] = 1, ["num"] = 1 });
            LadderTests.Call(api, players, alice, new JsonObject { ["api_name"] = "api.cmdsCall", ["build_list"] = new JsonArray(camp) });
            JsonObject footman = new JsonObject { ["avatar_id"] = (int)WOEObjectID.AID_Footman, ["level"] = 1, ["num"] = 1 };
            EWarSendSoldierEvent sent = LadderTests.Ask(api, players, alice, new EWarSendSoldierEvent(), new JsonObject { ["api_name"] = "unionwar.sendSoldier", ["receive_id"] = (string)bob["uid"], ["soldier_data"] = footman });

            GetAllBuildDataEvent village = LadderTests.Ask(api, players, alice, new GetAllBuildDataEvent(), new JsonObject { ["api_name"] = "api.getAllBuildData" });
            village.getData();
            WOEDataManager reader = new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            MilitaryCampData kept = (MilitaryCampData)typeof(WOEDataManager).GetMethod("JsonToData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reader, new object[] { village.build_data["7"] });
            System.IO.Directory.Delete(data, true);

            Assert.Equal(1, Assert.Single(sent.Data.castle_soldiers).num);
            Assert.Empty(kept.militaryList);
        }

        /// <summary>The layout editor (its map, cards and simulator; its scene manager out) on the home slot given, the server's answer of an empty layout read.</summary>
        static CocUI.UIBuildCardManager HomeSlotEditor(int slot, out CustomMapSceneManager editor)
        {
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingAreaManager"));
            new GameObject("NaturalManager").AddComponent<NaturalManager>();
            editor = new GameObject("CustomMap").AddComponent<CustomMapSceneManager>();
            editor.root = editor.transform;
            typeof(WOECamera).GetField("mCustomMapSceneMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(WOECamera.instance, editor);
            WOECamera.instance.SetGameMode(GameMode.Mode_CustomMap);
            DalsaVan.SimulatorManager.Instance.Run();
            DalsaVan.VirtualSceneSimulator.Instance.SetMapMode(DalsaVan.VirtualSceneSimulator.MapMode.Home, slot);
            CocUI.UIBuildCardManager cards = UnityEngine.Object.Instantiate(Resources.Load<CocUI.UIBuildCardManager>("EWar/UIBuildCardManager"));
            cards.SendMessage("Init");
            Engine.Tick(0.02f);
            DalsaVan.VirtualSceneSimulator.Instance.SnsReceived(SocialTests.Answered(new GetHomeMapSettingEvent(), new Hashtable { ["code"] = 0, ["mapSetting"] = new ArrayList() }));
            Engine.Tick(0.02f);
            return cards;
        }

        // The layout editor's clone home (its dialog's yes): every card's building placed on the editor's map where it stands in the
        // village, the cards emptied; the apply then finds every building placed.
        [Fact]
        public void CloneHomePlacesEachBuildingWhereTheVillageHasIt()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_Farm);
            WOEObject farm = village.OnCreate(new BuildingData(WOEObjectID.BID_Farm, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            CocUI.UIBuildCardManager cards = HomeSlotEditor(1, out CustomMapSceneManager editor);
            Assert.True(cards.transform.Find("Cards/Grid/BuildCard(Clone)").gameObject.activeSelf);

            typeof(CocUI.UIBuildCardManager).GetMethod("JustCloneHomeMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cards, new object[] { true });
            Engine.Tick(0.02f);

            WOEBuilding placed = Assert.Single(editor.GetBuildingList());
            Assert.Equal(((WOEBuilding)farm).BuildingData.leftTopPos, placed.BuildingData.leftTopPos);
            Assert.False(cards.transform.Find("Cards/Grid/BuildCard(Clone)").gameObject.activeSelf);
        }

        /// <summary>The village's blessing window (gameplay's blessing open) on the server's data: 500 gems, the gold given, two gods.</summary>
        static BlessingUI BlessingWindow(int gold)
        {
            VillageTests.Parse(Conf.BaseConf<Conf.BleesingConfigManager>.Instance, "cnf_blessing-cnf_blessing_category-cnf_blessing_price-cnf_blessing_vip-cnf_blessing_exp");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject mask = new GameObject("ProcessingMask");
            mask.SetActive(false);
            mask.AddComponent<ProcessingMask>().m_Graphics = new GameObject[0];
            mask.SetActive(true);
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            new GameObject("NewUIManager").AddComponent<NewUIManager>().UIRoot = new GameObject("UI").transform;
            new GameObject("BuildUI").AddComponent<BuildUI>().OnClickLieMing();
            BlessingUI window = NewUIManager.Instance.UIRoot.GetComponentInChildren<BlessingUI>();
            window.snsReceived(SocialTests.Answered(new GetBlessingDataEvent(), new Hashtable { { "code", 0 }, { "open_blessing", new ArrayList { "1", "0" } },
                { "lottery_bag", new ArrayList() }, { "lottery_bag_size", 12 }, { "gem", 500 }, { "gold", gold }, { "bag_free_place", 12 }, { "vip_times", 3 } }));
            return window;
        }

        static void DisposeBlessing()
        {
            foreach (string mask in new[] { "sGameObject", "sInstance" })
                typeof(ProcessingMask).GetField(mask, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(WOEDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // The blessing window's second god, closed, offers its summon: its prompt's OK buys it for its 10 gems (Blessing.buyAdvancedBless),
        // and the server's answer opens it with the gems left.
        [Fact]
        public void SecondGodIsSummonedForGems()
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            PlayerManager.instance.Player.vip = new VipData();
            try
            {
                BlessingUI window = BlessingWindow(0);
                GodOfBlessing second = window.GodGird.GetComponentsInChildren<GodOfBlessing>()[1];
                Assert.False(second.IsOpen);
                second.BtnSummon.SendMessage("OnClick");
                PopBlessTip prompt = window.GetComponentInChildren<PopBlessTip>();
                Assert.Equal("Use 10 to summon hero?", prompt.LabMsg.text);
                int queued = NSSnsProxy.Instance.QueueCount;
                prompt.onClickOK();
                Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
                window.snsReceived(SocialTests.Answered(new SendBlessSummonEvent(), new Hashtable { { "code", 0 }, { "gem", 490 }, { "open_blessing", new ArrayList { "1", "1" } } }));

                Assert.True(second.IsOpen);
                Assert.Equal("490", window.PlayerGem.text);
            }
            finally
            {
                DisposeBlessing();
            }
        }

        // The VIP blessing is behind the player's paid VIP level (its cnf_blessing_vip row's enable_vip_bless): unpaid, its button is
        // not there; with a paid level that allows it (set here, as no purchase can), the button shows and blesses (Blessing.vipBless).
        [Fact]
        public void VipBlessingNeedsAPaidLevelThatAllowsIt()
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            PlayerManager.instance.Player.vip = new VipData();
            try
            {
                Assert.False(BlessingWindow(5).Btn_Bless.activeSelf);
                UnityEngine.Object.Destroy(NewUIManager.Instance.UIRoot.gameObject);

                VillageTests.ParseText(Conf.BaseConf<Conf.VipConfManager>.Instance, "[{\"category\": \"Vip\", \"level\": 13, \"cost\": 100, \"type\": \"ChallengeCount\", \"number\": 2}]");
                PlayerManager.instance.Player.vip.cost = 100;
                BlessingUI window = BlessingWindow(5);
                Assert.True(window.Btn_Bless.activeSelf);
                int queued = NSSnsProxy.Instance.QueueCount;
                window.Btn_Bless.SendMessage("OnClick");

                Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            }
            finally
            {
                DisposeBlessing();
            }
        }

        // The horoscope bag's setting (the best quality its compound makes, Blessing.getMaxQuality's white): closed unchanged it sends
        // nothing; blue chosen, its close keeps it (Blessing.setMaxQuality), and the answer closes the setting.
        [Fact]
        public void HoroscopeBagsSettingKeepsTheQualityChosen()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            HoroscopeUIRoot bag = UnityEngine.Object.Instantiate(Resources.Load<HoroscopeUIRoot>("BlessingUI/HoroscopeUIRoot"));
            bag.snsReceived(SocialTests.Answered(new GetBlessMaxQualityEvent(), new Hashtable { { "code", 0 }, { "max_quality", 1 } }));
            bag.OnClickSetting();
            HoroscopeComposeSetting setting = bag.GetComponentInChildren<HoroscopeComposeSetting>();
            Assert.Equal("Quick combine will consume all extra Blessing you don't need. \\n Choose\\nthe Blessing you want enhanceed.", setting.Title.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            setting.SendMessage("OnCloseClick");
            Assert.Equal(queued, NSSnsProxy.Instance.QueueCount);

            bag.OnClickSetting();
            Array.Find(setting.GetComponentsInChildren<HoroscopeComposeSelect>(), c => c.Label.text == "BLESS_COMPOSE_SETTING_BLUE").SendMessage("OnClick");
            setting.SendMessage("OnCloseClick");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            bag.snsReceived(SocialTests.Answered(new SendBlessMaxQualityEvent(), new Hashtable { { "code", 0 } }));

            Assert.Equal(3, setting.MaxQuality);
            Assert.False(setting.gameObject.activeSelf);
        }

        // The setting open at white when Blessing.getMaxQuality answers blue: the blue row is the one chosen.
        [Fact]
        public void HoroscopeBagsSettingChoosesTheQualityAnsweredWhileOpen()
        {
            VillageTests.NewVillage();
            HoroscopeUIRoot bag = UnityEngine.Object.Instantiate(Resources.Load<HoroscopeUIRoot>("BlessingUI/HoroscopeUIRoot"));
            bag.snsReceived(SocialTests.Answered(new GetBlessMaxQualityEvent(), new Hashtable { { "code", 0 }, { "max_quality", 1 } }));
            bag.OnClickSetting();
            bag.snsReceived(SocialTests.Answered(new GetBlessMaxQualityEvent(), new Hashtable { { "code", 0 }, { "max_quality", 3 } }));

            HoroscopeComposeSelect[] chosen = Array.FindAll(bag.GetComponentsInChildren<HoroscopeComposeSelect>(), c => c.Btn_Clicked.activeSelf);
            Assert.Equal("BLESS_COMPOSE_SETTING_BLUE", Assert.Single(chosen).Label.text);
        }

        // A blessing on the altar, touched, offers its sale (and, for a quality the bag takes, its pick-up): the sale sells it
        // (Blessing.sellItems), and the answer's gold shows.
        [Fact]
        public void AltarsBlessingIsSoldFromItsPopup()
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            VillageTests.Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            typeof(BlessingItemManager).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); // the bag's qualities read anew
            PlayerManager.instance.Player.vip = new VipData();
            try
            {
                BlessingUI window = BlessingWindow(1);
                Hashtable blessing = new Hashtable { { "item_guid", "g-1" }, { "item_code", "B01" }, { "level", 1 }, { "quality", 1 } };
                window.snsReceived(SocialTests.Answered(new SendBlessOnceEvent(), new Hashtable { { "code", 0 }, { "gold", 0 }, { "open_blessing", new ArrayList { "1", "0" } }, { "items", new ArrayList { blessing } } }));
                for (int frame = 0; frame < 5; frame++) Engine.Tick(0.1f);
                window.PrefabGird.GetComponentInChildren<HoroscopeItem>().SendMessage("onClick");
                PopClickHoroscope popup = window.GetComponentInChildren<PopClickHoroscope>();
                Assert.Equal("Walls take 5% less damage.", popup.txtInfo.text);
                Assert.False(popup.BtnPickUp.activeSelf); // quality 1: not one the bag takes
                int queued = NSSnsProxy.Instance.QueueCount;
                popup.SendMessage("onClickSell");
                Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
                window.snsReceived(SocialTests.Answered(new SendSellOnceEvent(), new Hashtable { { "code", 0 }, { "gold", 10 }, { "items", new ArrayList { blessing } } }));

                Assert.Equal("10", window.PlayerGold.text);
            }
            finally
            {
                DisposeBlessing();
                typeof(BlessingItemManager).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        // The horoscope bag's compound button asks first; its OK compounds the bag's blessings up to the quality set (Blessing.vipComposeItem).
        [Fact]
        public void HoroscopeBagsCompoundAsksThenCompounds()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            HoroscopeUIRoot bag = UnityEngine.Object.Instantiate(Resources.Load<HoroscopeUIRoot>("BlessingUI/HoroscopeUIRoot"));
            bag.OnClickCompound();
            PopBlessComposeTip prompt = bag.GetComponentInChildren<PopBlessComposeTip>();
            Assert.Equal("Auto consume all blessing in stock.\\n (will enchance one highest level blessing)", prompt.LabMsg.text);
            int queued = NSSnsProxy.Instance.QueueCount;

            prompt.onClickOK();

            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Assert.False(prompt.gameObject.activeSelf);
        }

        // The layout editor's walls' buttons: a wall of a row cloned from the village, selected, its row button selects the row,
        // whose rotate button turns it about the wall.
        [Fact]
        public void EditorsWallRowIsSelectedAndRotated()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_Wall);
            for (int x = 20; x < 23; x++)
            {
                village.OnCreate(new BuildingData(WOEObjectID.BID_Wall, 1, new MapPos(x, 20), WOEStateID.STATE_Idle));
            }
            CocUI.UIBuildCardManager cards = HomeSlotEditor(2, out CustomMapSceneManager editor);
            typeof(CocUI.UIBuildCardManager).GetMethod("JustCloneHomeMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cards, new object[] { true });
            Engine.Tick(0.02f);
            WOEBuilding middle = editor.GetBuildingList().Find(w => w.BuildingData.leftTopPos == WOEUtility.TwoDimenToOneDimen(new MapPos(21, 20), ObjectType.OT_Building));
            editor.Selected = middle.gameObject;

            cards.SendMessage("OnSelectVolClick");
            Assert.Equal(3, editor.SelectedBuildings.Count);
            cards.SendMessage("OnRotateWallsClick");

            Assert.All(editor.SelectedBuildings, w => Assert.Equal(21, w.BuildingRect.leftTop.x)); // a column through the selected wall
        }

        // The layout editor's touched building (the farm cloned from the village), held a moment before the finger moves
        // (no wall card chosen): the drag moves it, and the release puts it down there.
        [Fact]
        public void EditorsSelectedBuildingHeldThenDraggedMoves()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_Farm);
            village.OnCreate(new BuildingData(WOEObjectID.BID_Farm, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            CocUI.UIBuildCardManager cards = HomeSlotEditor(3, out CustomMapSceneManager editor);
            CocUI.UIBuildCardManager.sInstance = cards; // as its Open sets it
            typeof(CocUI.UIBuildCardManager).GetMethod("JustCloneHomeMap", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cards, new object[] { true });
            Engine.Tick(0.02f);
            WOEBuilding farm = Assert.Single(editor.GetBuildingList());
            Vector3 at = WOEUtility.MapPosToWorldPos(new MapPos(20, 20), ObjectType.OT_Building);
            editor.Selected = farm.gameObject;
            editor.UpdateButtonDownPos(at); // the finger down on it
            Engine.Tick(0.7f);

            editor.OnContinuePress(farm.gameObject, at); // the hold, as the camera sends it
            editor.OnDrag(farm.gameObject, WOEUtility.MapPosToWorldPos(new MapPos(26, 20), ObjectType.OT_Building));
            editor.OnRelease();

            Assert.Equal(26, farm.BuildingRect.leftTop.x);
        }
    }
}
