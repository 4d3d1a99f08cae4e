using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The battle window's other jobs: the hero dungeon, the world war, the PvP stage, energy, the search that finds nobody,
    // the replay's buttons and the VIP's challenge and sweeps; the village and game manager as VisitTests sets them up.
    public class BattleWindowTests : IDisposable
    {
        public void Dispose()
        {
            Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", 0);
            Pvp.UIOperation.HasPvp = false;
            typeof(AbstractManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            WOEUtility.FreeArmyMat(); // the soldiers' and heroes' prefabs the battle cached, which the engine's clean-up destroys
            foreach (string mask in new[] { "sGameObject", "sInstance" })
                typeof(ProcessingMask).GetField(mask, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new VillageTests().Dispose();
        }

        /// <summary>VisitTests' village and game manager with 2dtest's battle window and fight-or-sweep dialog, the shrine's mercenary, energy and strings.</summary>
        static CocGameManager BattleWindow()
        {
            CocGameManager game = VisitTests.Game();
            WOEUtility.FreeArmyMat(); // no prefab cached by a test before
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (WOEObjectID id in new[] { WOEObjectID.BID_Shrine, WOEObjectID.BID_MilitaryCamp, WOEObjectID.BID_Dungeon_Castle, WOEObjectID.BID_Dungeon_HeroRally, WOEObjectID.BID_EmpireCastle })
                prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            prefabs[WOEObjectID.HID_Mercenary] = WOEUtility.GetArmyPrefab(WOEObjectID.HID_Mercenary, 1).GetComponent<WOEObject>();
            prefabs[WOEObjectID.AID_Footman] = Resources.Load<WOEObject>("Avatar/SOLDIER_WORKER"); // the castle's wave
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            List<ObjectUIPrefab> ui = new List<ObjectUIPrefab>(Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs);
            ui.Add(VillageTests.ObjectUi(ObjectUIType.OperateHint, "Name")); // the shrine's hint
            ObjectUIPoolManager.instance.prefabs = ui.ToArray();
            Engine.FillBlankParts(game.buildUI); // its bag button, which the shrine shows
            // the mercenary in the shrine's first slot (the town center's level opens it), as the tutorial leaves it
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary] = new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1, hp = 100, slotIndex = 1, defencePos = -1 };
            ArmyTests.Place<Shrine>(WOECamera.instance.buildSceneManager, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            ArmyTests.Place<EmpireCastle>(WOECamera.instance.buildSceneManager, new GuildCastleData(), WOEObjectID.BID_EmpireCastle, 30, 10); // its guild soldiers, which a battle may send
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CustomDialogUI"));
            game.battleChooseUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BattleChooseUI")).GetComponent<BattleChooseUI>();
            game.battleChooseUI.transform.parent = new GameObject("UI").AddComponent<UIRoot>().transform;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            PlayerManager.instance.singleData.mCurrentEnergy = PlayerManager.instance.singleData.mMaxEnergy = 10;
            PlayerManager.instance.singleData.challenge_data = new List<SingleChallengeData>();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.DungeonConfManager>.Instance, "cnf_client_dungeons-cnf_client_dungeons_armies");
            // the village's own root, which the battle hides (VisitTests' village lies under the scene managers' object)
            WOECamera.instance.buildSceneManager.root = new GameObject("BuildRoot").transform;
            return game;
        }

        // Where the server list has the artifacts, the battle window's hero dungeon button opens the heroes' dungeons; the
        // mercenary's card shows its challenge, whose fight (its map from the server) puts the mercenary down at the
        // dungeon's rally point, and the castle sends its wave against it.
        [Fact]
        public void MercenarysDungeonFightsTheCastlesWaveWithTheHero()
        {
            CocGameManager game = BattleWindow();
            Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", 1);
            game.battleChooseUI.Init();
            Assert.True(game.battleChooseUI.btnHeroDungeon.activeSelf);

            game.battleChooseUI.btnHeroDungeon.SendMessage("OnClick");
            CocUI.HeroDungeonCard[] heroes = game.battleChooseUI.transform.parent.GetComponentsInChildren<CocUI.HeroDungeonCard>();
            Assert.Equal(5, heroes.Length);
            heroes[0].SendMessage("OnClick");
            SinglePlayChallengeCard card = Assert.Single(game.battleChooseUI.m_GridChallengeCard.GetComponentsInChildren<SinglePlayChallengeCard>());
            card.SendMessage("OnClick");
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[0].SendMessage("OnClick");
            Hashtable map = new Hashtable
            {
                { "1", new Hashtable { { "build_id", 1 }, { "build_type", 53 }, { "position", 20 * 44 + 12 }, { "level", 1 }, { "status", 0 }, { "update_end_time", 0 } } },
                { "2", new Hashtable { { "build_id", 2 }, { "build_type", 51 }, { "position", 20 * 44 + 20 }, { "level", 1 }, { "status", 1 }, { "update_end_time", 0 }, { "order", 0 } } },
            };
            SinglePlayEvents.GetSingleMapEvents mapData = SocialTests.Answered(new SinglePlayEvents.GetSingleMapEvents(),
                new Hashtable { { "code", 0 }, { "challenge_name", "HD1_1" }, { "gold", 100 }, { "oil", 0 }, { "iron", 0 }, { "gem", 0 }, { "map", map }, { "hero_list", new ArrayList() } });
            card.SendMessage("OnSingleMapDataReceived", mapData);
            card.SendMessage("CloudFadeInEnd");
            game.battleChooseUI.RequestEnergyDataReturn();

            BattleSceneManager battle = Assert.IsType<BattleSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.True(battle.InHeroDungeon);
            Assert.Equal("HD1_1", SnsGameManager.instance.nChallengeCfg.challenge_id);
            for (int frame = 0; frame < 100; frame++) Engine.Tick(0.05f);
            Army[] armies = UnityEngine.Object.FindObjectsOfType<Army>();
            Assert.Contains(armies, a => a.objectID == WOEObjectID.HID_Mercenary && a.friend);
            Assert.Contains(armies, a => a.objectID == WOEObjectID.AID_Footman && !a.friend);
        }

        // The world war (shown where the town center's level reaches the unlock level) pays the search's gold and searches a
        // world battle: the battle's search goes out with is_world_battle.
        [Fact]
        public void WorldWarSearchesAWorldBattle()
        {
            CocGameManager game = BattleWindow();
            PlayerManager.instance.Player.UnlockWorldWarLevel = 1;
            PlayerManager.instance.Player.InitGoldMax(1000);
            PlayerManager.instance.Player.InitGold(100);
            SnsGameManager.instance.isWorldBattle = false;
            List<Hashtable> sent = new List<Hashtable>();
            Action<Hashtable> before = NSSnsEvent.sOnEncodeTrigger;
            NSSnsEvent.sOnEncodeTrigger = data => sent.Add((Hashtable)data.Clone());
            try
            {
                game.battleChooseUI.Init();
                Assert.True(game.battleChooseUI.m_WorldWarRoot.activeSelf);

                game.battleChooseUI.SendMessage("OnClickWorldWar");
                Assert.Equal(90, PlayerManager.instance.Player.GetGold());
                game.battleChooseUI.CloudFadeInEnd(); // the cloud's fade-in ends (the engine's cloud has no animation)
                Assert.Equal(GameMode.MODE_Battle, game.currentMode);
                for (int frame = 0; frame < 600 && !sent.Exists(d => (string)d["api_name"] == "battle.searchOpponentV2"); frame++)
                {
                    Engine.Tick(0.1f);
                    NSSnsProxy.Instance.sendAllEventsImmediately(); // not behind another test's request, still waiting for its answer
                }
            }
            finally
            {
                NSSnsEvent.sOnEncodeTrigger = before;
            }

            Hashtable search = Assert.Single(sent, d => (string)d["api_name"] == "battle.searchOpponentV2");
            Assert.Equal(1, search["is_world_battle"]);
        }

        // A world battle gives the defender back a share of the food plundered from it, the robbing table's returnPercent for
        // its town center's level (0.1 at level 1): the town center's fall leaves the defender a tenth of what it lost.
        [Fact]
        public void WorldBattleGivesTheDefenderATenthOfThePlunderedFood()
        {
            BattleSceneManager battle = (BattleSceneManager)VillageTests.NewScene(GameMode.MODE_Battle, WOEObjectID.BID_TownCenter);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingAreaManager"));
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the town center's health bar
            new GameObject("EffectManager").AddComponent<EffectManager>(); // its hit and loot effects
            typeof(SceneManager).GetField("mPlayerData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(WOECamera.instance.buildSceneManager, PlayerManager.instance.Player); // the attacker's village, which takes the loot
            VillageTests.Parse(Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance, "cnf_client_robresourcelimit");
            BattleTests.AchievementsAndGameManagerOfANormalBattle();
            SnsGameManager.instance.isWorldBattle = true;
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            PlayerManager.instance.Opponent.InitTownCenterLevel(1);
            PlayerManager.instance.Opponent.InitFoodMax(5000);
            PlayerManager.instance.Opponent.InitFood(3000);
            battle.OnCreate(new List<ObjectData> { new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle) });
            TownCenter town = battle.townCenter;

            town.StateAttacked(new AttackMsg { damage = town.totalHP });

            Assert.True(battle.foodPlundered >= 10);
            Assert.Equal(battle.foodPlundered / 10, battle.returnFood);
            Assert.Equal(3000 - battle.foodPlundered + battle.returnFood, PlayerManager.instance.Opponent.GetFood());
        }

        // Its harmless mistake: under a shield the world war first asks whether to give the shield up; a cancel keeps the
        // shield and the search's gold, and searches nothing.
        [Fact]
        public void WorldWarUnderAShieldAsksFirstAndACancelKeepsIt()
        {
            CocGameManager game = BattleWindow();
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            PlayerManager.instance.Player.InitGoldMax(1000);
            PlayerManager.instance.Player.InitGold(100);
            int shield = (int)DalteRen.instance.GetServerTime() + 3600;
            PlayerManager.instance.Player.InitShieldTime(shield);
            SnsGameManager.instance.isWorldBattle = false;

            game.battleChooseUI.SendMessage("OnClickWorldWar");
            Assert.Equal(Conf.LangMappingKeys.WM_LOSTSHIELD, DalteRen.instance.dialogUI.m_Message.text);
            DalteRen.instance.dialogUI.SendMessage("OnCancelClick");

            Assert.False(SnsGameManager.instance.isWorldBattle);
            Assert.Equal(shield, PlayerManager.instance.Player.GetShieldTime());
            Assert.Equal(100, PlayerManager.instance.Player.GetGold());
        }

        // The PvP stage's button fights LevelSaveData's Stage1_PvpBattle challenge as a local battle on its map.
        [Fact]
        public void PvpStageFightsItsChallengeAsALocalBattle()
        {
            CocGameManager game = BattleWindow();
            game.battleChooseUI.Init();
            PlayerManager.instance.Opponent.InitIron(700); // a previous battle's opponent

            game.battleChooseUI.SendMessage("OnPvpBattleClick");

            BattleSceneManager battle = Assert.IsType<BattleSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.Equal(SnsGameManager.BattleType.LocalBattle, SnsGameManager.instance.battleType);
            Assert.Equal("Stage1_PvpBattle", SnsGameManager.instance.challenge.ChallengeId);
            Assert.NotNull(battle.townCenter);
            Assert.Equal(0, PlayerManager.instance.Opponent.GetIron()); // the challenge's rewards hold no iron
        }

        // With no energy left, a challenge's fight offers to fill the energy for gems (the gem prompt, LevelSaveData's
        // energy cost); its confirm buys it (api.buyEnergy's energy and gems), and the fight then goes on.
        [Fact]
        public void NoEnergyLeftBuysEnergyForGemsAndTheFightGoesOn()
        {
            CocGameManager game = BattleWindow();
            Engine.FillBlankParts(game.gemPrompUI);
            typeof(ProcessingMask).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ProcessingMask mask = new GameObject("ProcessingMask").AddComponent<ProcessingMask>(); // the purchase's mask
            mask.m_Graphics = new GameObject[0];
            mask.gameObject.SetActive(false);
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas"); // the gems' coefficient
            PlayerManager.instance.singleData.mCurrentEnergy = 0;
            PlayerManager.instance.Player.InitGem(500);
            game.battleChooseUI.Init();
            game.battleChooseUI.SendMessage("OnClickSingle");
            game.battleChooseUI.transform.Find("PanelSingleMap/Map/StageRoot/Stage1").SendMessage("OnClick");
            SinglePlayChallengeCard card = game.battleChooseUI.m_GridChallengeCard.GetComponentInChildren<SinglePlayChallengeCard>();
            card.SendMessage("OnClick");
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[0].SendMessage("OnClick");

            Assert.Equal(Conf.LangMappingKeys.IBT_PURCHASEENERGYTIP, game.gemPrompUI.confirmUseDiamondMsg.text);
            Assert.Equal("10", game.gemPrompUI.confirmUseDiamondNum.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            game.gemPrompUI.SendMessage("UseDiamond");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            SocialTests.Answered(new SinglePlayEvents.PurchaseEnergyData(), new Hashtable { { "code", 0 }, { "energy_num", 10 }, { "gem", 490 } });
            Assert.Equal(10, PlayerManager.instance.singleData.mCurrentEnergy);
            Assert.Equal(490, PlayerManager.instance.Player.GetGem());

            card.SendMessage("OnClick");
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[0].SendMessage("OnClick");
            Assert.Equal("Stage1_S1M1_0", SnsGameManager.instance.challenge.UniqueId);
            Assert.Equal(SnsGameManager.BattleType.LocalBattle, SnsGameManager.instance.battleType);
        }

        // A search that finds nobody (opponent -1) shows the searching view, which searches again after a while; its
        // cancel goes home.
        [Fact]
        public void SearchThatFindsNobodyWaitsAndSearchesAgainTillItsCancelGoesHome()
        {
            CocGameManager game = BattleWindow();
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.transform.parent = new GameObject("GlobalObject").transform;
            PlayerManager.instance.Player.InitGoldMax(1000);
            PlayerManager.instance.Player.InitGold(100);
            game.battleChooseUI.Init();
            game.battleChooseUI.SendMessage("OnClickNormalFind");
            game.battleChooseUI.CloudFadeInEnd(); // the cloud's fade-in ends (the engine's cloud has no animation)
            Assert.Equal(GameMode.MODE_Battle, game.currentMode);
            List<Hashtable> sent = new List<Hashtable>();
            Action<Hashtable> before = NSSnsEvent.sOnEncodeTrigger;
            try
            {
                SnsGameManager.instance.snsReceived(SocialTests.Answered(new SearchOpponentEvent(), new Hashtable { { "code", 0 }, { "opponent_id", "-1" } }));
                GameObject searching = GameObject.Find("ReconnectViewUI(Clone)");
                Assert.NotNull(searching);
                NSSnsEvent.sOnEncodeTrigger = data => sent.Add((Hashtable)data.Clone());
                for (int frame = 0; frame < 600 && !sent.Exists(d => (string)d["api_name"] == "battle.searchOpponentV2"); frame++)
                {
                    Engine.Tick(0.1f);
                    NSSnsProxy.Instance.sendAllEventsImmediately(); // not behind another test's request, still waiting for its answer
                }
                Assert.Contains(sent, d => (string)d["api_name"] == "battle.searchOpponentV2");
                SnsGameManager.instance.snsReceived(SocialTests.Answered(new SearchOpponentEvent(), new Hashtable { { "code", 0 }, { "opponent_id", "-1" } })); // nobody again

                searching.transform.Find("Cancel").SendMessage("OnClick");
                Assert.False(searching.activeSelf);
                Assert.Equal(GameMode.MODE_Build, game.currentMode);
            }
            finally
            {
                NSSnsEvent.sOnEncodeTrigger = before;
            }
        }

        // The replay window's speed button quickens the replay (1X, 2X, 4X, the game's time scale); at the record's end the
        // speed is back to 1X, and the play-again button replays the battle once more to its end.
        [Fact]
        public void ReplaySpeedQuickensItAndPlayAgainReplaysItOnceMore()
        {
            CocGameManager game = VisitTests.Game();
            game.ReplayUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ReplayUI")).GetComponent<ReplayUI>();
            GameObject.Find("SceneManager").GetComponent<ReplaySceneManager>().root = new GameObject("ReplayRoot").transform;
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.AID_Footman] = Resources.Load<WOEObject>("Avatar/SOLDIER_WORKER");
            BattleLogTests.LogCard(game).transform.Find("Replay").SendMessage("OnClick");
            CloudFadeUI.instance.animEndDelegate();
            Engine.Tick(0.02f);
            Hashtable town = new Hashtable { { "build_id", 1 }, { "build_type", 0 }, { "position", 20 * 44 + 20 }, { "level", 1 }, { "status", 0 }, { "update_end_time", 0 } };
            ArrayList play = new ArrayList { new Hashtable { { "uid", 100001 }, { "oid", 202 }, { "position", 14280 }, { "level", 1 }, { "friend", true }, { "time", 10 } } };
            Hashtable log = new Hashtable { { "battle_end_time", 50 }, { "battle_rand_seed", 7 }, { "used_search_pos", 0 }, { "playdata", play } };
            GetBattleLogEvent replay = new GetBattleLogEvent();
            replay.setData("b-1");
            try
            {
                SnsGameManager.instance.snsReceived(SocialTests.Answered(replay, new Hashtable { { "code", 0 }, { "map", new Hashtable { { "map", new ArrayList { town } } } },
                    { "gold", 100 }, { "food", 100 }, { "hero_list", new ArrayList() }, { "banner_id", -1 }, { "log", log }, { "hero_list_attack", new ArrayList() } }));
                ReplaySceneManager scene = Assert.IsType<ReplaySceneManager>(WOECamera.instance.activeSceneManager);

                game.ReplayUI.btnSpeed.SendMessage("OnClick");
                Assert.Equal("2X", game.ReplayUI.lblSpeed.text);
                Assert.Equal(2f, Time.timeScale);
                game.ReplayUI.btnSpeed.SendMessage("OnClick");
                Assert.Equal("4X", game.ReplayUI.lblSpeed.text);
                for (int frame = 0; frame < 12 && !game.ReplayUI.btnAgain.activeSelf; frame++) Engine.Tick(0.1f);
                Assert.True(game.ReplayUI.btnAgain.activeSelf);
                Assert.Equal("1X", game.ReplayUI.lblSpeed.text);
                Assert.Equal(1f, Time.timeScale);

                game.ReplayUI.btnAgain.SendMessage("OnClick");
                CloudFadeUI.instance.animEndDelegate();
                Assert.False(game.ReplayUI.btnAgain.activeSelf);
                Assert.True(game.ReplayUI.btnSpeed.activeSelf);
                for (int frame = 0; frame < 12 && !game.ReplayUI.btnAgain.activeSelf; frame++) Engine.Tick(0.1f);
                Assert.Equal(GameMode.MODE_Replay, game.currentMode);
                Assert.Single(scene.root.GetComponentsInChildren<Army>());
                Assert.True(game.ReplayUI.btnAgain.activeSelf);
            }
            finally
            {
                Time.timeScale = 1;
            }
        }

        // Behind the VIP check: a sweep needs the VIP's dungeon sweeps, which only a paid VIP level gives (set here, as the
        // server would send it for a paid level). The won hero challenge's sweep then asks vip.raidSingleChallenge, whose
        // answer leaves one sweep less and one energy less, and the sweep window tells it done.
        [Fact]
        public void PaidVipSweepsAWonHeroChallenge()
        {
            CocGameManager game = BattleWindow();
            SweepUI sweep = new GameObject("SweepUI").AddComponent<SweepUI>();
            Engine.FillBlankParts(sweep);
            PlayerManager.instance.Player.vip = new VipData { cost = 100, privileges = new List<PrivilegeData> { new PrivilegeData { type = VipAssets.PrivilegeType.Dungeons, number = 3 } } };
            PlayerManager.instance.singleData.challenge_data = new List<SingleChallengeData> { new SingleChallengeData { challenge_id = "HD1_1", star = 3 } };
            PlayerManager.instance.singleData.mServerRecoverInterval = 1800; // the login's recover_time
            Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", 1);
            game.battleChooseUI.Init();
            game.battleChooseUI.btnHeroDungeon.SendMessage("OnClick");
            game.battleChooseUI.transform.parent.GetComponentsInChildren<CocUI.HeroDungeonCard>()[0].SendMessage("OnClick");
            game.battleChooseUI.m_GridChallengeCard.GetComponentInChildren<SinglePlayChallengeCard>().SendMessage("OnClick");
            int queued = NSSnsProxy.Instance.QueueCount;
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[1].SendMessage("OnClick");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Assert.Equal(Conf.LangMappingKeys.VIP_Sweeping, sweep.txtTitle.text);

            VipManager.Instance.snsReceived(SocialTests.Answered(new DungeonSweepEventV2("HD1_1"), new Hashtable { { "code", 0 }, { "items", new ArrayList() }, { "energy", 9 },
                { "privilege", new Hashtable { { "type", 1 }, { "number", 2 } } } }));

            Assert.Equal(2, PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.Dungeons));
            Assert.Equal(9, PlayerManager.instance.singleData.mCurrentEnergy);
            Assert.Equal(Conf.LangMappingKeys.VIP_SweepSuccess, sweep.txtTitle.text);
        }

        // Behind the VIP check: a ranked player's challenge button needs the challenges a paid VIP level allows (set here, as
        // the server would send it for a paid level). It offers the challenge for its gems (cnf_challenge_gems: 10); the
        // confirm sends challenge.challenge, whose answer takes the challenge and the gems and starts the challenge's battle
        // against that player (its village asked, api.getBattleRoleVar).
        [Fact]
        public void PaidVipChallengesARankedPlayer()
        {
            CocGameManager game = BattleWindow();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            VillageTests.Parse(Conf.BaseConf<Conf.ChallengeConfManager>.Instance, "cnf_challenge_tax-cnf_challenge_gems");
            typeof(Conf.ChallengeConfManager).GetField("mMaxRank", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Conf.BaseConf<Conf.ChallengeConfManager>.Instance, -1); // read from the table, as at the login
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(AbstractManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.NotNull(UISingletonManager.Instance); // the holder of the game's managers, which the game's start makes
            PlayerManager.instance.Player.vip = new VipData { cost = 100, challenge_times = 0, privileges = new List<PrivilegeData> { new PrivilegeData { type = VipAssets.PrivilegeType.ChallengeCount, number = 2 } } };
            PlayerManager.instance.Player.InitGem(500);
            PlayerManager.instance.curPlayerRank = 2;
            Pvp.UIOperation.HasPvp = true;
            Pvp.UIOperation ranked = new GameObject("pvpUI").AddComponent<Pvp.UIOperation>();
            Engine.FillBlankParts(ranked);
            ranked.btnChallenge.transform.parent = new GameObject("btnRoot").transform;
            ranked.txtLeftTime.transform.parent = new GameObject("txtRoot").transform;
            ranked.Init(game.empireAndRankUI, new PlayerRankData { Rank = 1, UID = "10000", GuildID = "-1" });
            Engine.Tick(0.02f);

            ranked.btnChallenge.onClick(ranked.btnChallenge.gameObject); // the button's press, as its listener hands it on
            Assert.Equal(string.Format(Conf.LangMappingKeys.Pvp_BuyChallenge, 10), CustomDialogUI.sInstance.m_Message.text);
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[0].SendMessage("OnClick");
            var sentEvents = (List<NSSnsEvent>)typeof(AbstractManager).GetField("mSendEvts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Pvp.ChallengeManager.Instance);
            Pvp.ChallengeEvent challenge = Assert.IsType<Pvp.ChallengeEvent>(Assert.Single(sentEvents));
            Hashtable data = new Hashtable { { "opponent_id", "10000" }, { "battle_id", "10001-10000-1" }, { "attack", new ArrayList { 0, 10, 20, 30 } },
                { "beattack", new ArrayList { -30, -20, -10, 0 } }, { "attack_honor", new ArrayList { 0, 1, 2, 3 } }, { "extra_awards", new Hashtable() } };
            Pvp.ChallengeManager.Instance.snsReceived(SocialTests.Answered(challenge, new Hashtable { { "code", 0 }, { "data", data },
                { "res", new Hashtable { { "gem", 490 }, { "gold", 0 }, { "oil", 750 }, { "iron", 0 } } }, { "privilege", new Hashtable { { "type", 4 }, { "number", 1 } } }, { "challenge_times", 1 } }));
            Assert.Equal(SnsGameManager.BattleType.Challenge, SnsGameManager.instance.battleType);
            CloudFadeUI.instance.animEndDelegate();

            Assert.Equal(GameMode.Mode_Challenge, game.currentMode);
            Assert.Equal("10000", PlayerManager.instance.Opponent.GUID);
            Assert.Equal(1, PlayerManager.instance.Player.vip.challenge_times);
            Assert.Equal(490, PlayerManager.instance.Player.GetGem());
        }
    }
}
