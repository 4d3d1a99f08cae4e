using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using CocUI;
using DalsaVan;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The defence-layout editor, the world wonder and the empire war, as the village's entrances open them.
    public class EWarTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // A home map slot opened in the editor: the village's buildings become cards, and the slot's layout the server
        // kept (map.getHomeMapSettingSlot) is built on the editor's map from them.
        [Fact]
        public void HomeMapSlotBuildsItsSavedLayoutFromTheVillagesCards()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_Farm);
            WOEObject farm = village.OnCreate(new BuildingData(WOEObjectID.BID_Farm, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingAreaManager"));
            new GameObject("NaturalManager").AddComponent<NaturalManager>();
            CustomMapSceneManager editor = new GameObject("CustomMap").AddComponent<CustomMapSceneManager>();
            editor.root = editor.transform;
            typeof(WOECamera).GetField("mCustomMapSceneMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(WOECamera.instance, editor);
            WOECamera.instance.SetGameMode(GameMode.Mode_CustomMap);
            SimulatorManager.Instance.Run();
            VirtualSceneSimulator.Instance.SetMapMode(VirtualSceneSimulator.MapMode.Home, 0);
            UIBuildCardManager cards = UnityEngine.Object.Instantiate(Resources.Load<UIBuildCardManager>("EWar/UIBuildCardManager"));
            cards.SendMessage("Init");
            Engine.Tick(0.02f);

            int pos = WOEUtility.TwoDimenToOneDimen(new MapPos(10, 30), ObjectType.OT_Building);
            ArrayList layout = new ArrayList { new Hashtable { ["build_type"] = (int)WOEObjectID.BID_Farm, ["build_id"] = farm.uID, ["position"] = pos, ["hero_id"] = 0 } };
            VirtualSceneSimulator.Instance.SnsReceived(SocialTests.Answered(new GetHomeMapSettingEvent(), new Hashtable { ["code"] = 0, ["mapSetting"] = layout }));
            Engine.Tick(0.02f);

            WOEBuilding placed = Assert.Single(editor.GetBuildingList());
            Assert.Equal(WOEObjectID.BID_Farm, placed.objectID);
            Assert.Equal(pos, placed.BuildingData.leftTopPos);
            Assert.False(cards.transform.Find("Cards/Grid/BuildCard(Clone)").gameObject.activeSelf);
        }

        // The player's own wonder (the avatar panel's wonder button): its building from the wonder bundle, selected, offers
        // the enhance, whose answer (wonder.enhanceItem) raises the building's experience.
        [Fact]
        public void OwnWondersBuildingIsEnhanced()
        {
            VillageTests.NewVillage();
            WonderSceneManager wonder = new GameObject("Wonder").AddComponent<WonderSceneManager>();
            wonder.root = wonder.transform;
            typeof(WOECamera).GetField("mWonderSceneMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(WOECamera.instance, wonder);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingAreaManager"));
            new GameObject("NaturalManager").AddComponent<NaturalManager>();
            WOECamera.instance.SetGameMode(GameMode.Mode_Wonder);
            VillageTests.Parse(Conf.BaseConf<Conf.WonderConfManager>.Instance, "cnf_client_wonders");
            WonderUI.Open(new GameObject("UI").transform);
            wonder.SetWonderUid(PlayerManager.instance.Player.GUID);
            Hashtable building = new Hashtable { ["build_type"] = 5555, ["build_id"] = 5555, ["level"] = 0, ["position"] = 900, ["wonder_id"] = 1, ["exp"] = 0 };
            PlayerManager.instance.WonderData = SocialTests.Answered(new SnsWonder.GetWonderDataEvent(), new Hashtable { ["code"] = 0, ["currency"] = new Hashtable { ["wonder_sliver"] = 100 }, ["map"] = new ArrayList { building } }).Data;
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the building's experience bar and brief info
            LuaFramework.LuaForMonoProxy.Init();
            IxleRia.WonderFactory.Instance.LoadAssetbundle(wonder.SetupWonders);
            Assert.True(NetTests.Wait(() => Engine.Tick(0.02f), () => wonder.GetComponentInChildren<IxleRia.WonderBuilding>() != null)); // the bundle is read on another thread
            WonderUI.sInstance.SetShopView();

            IxleRia.WonderBuilding built = wonder.GetComponentInChildren<IxleRia.WonderBuilding>();
            built.Select();
            WonderUI.sInstance.OnReloadClick();
            building["exp"] = 10;
            typeof(WonderUI).GetMethod("OnReloadDataReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(WonderUI.sInstance, new object[] {
                SocialTests.Answered(new SnsWonder.EnhanceWonderDataEvent(), new Hashtable { ["code"] = 0, ["build_data"] = building, ["currency"] = new Hashtable { ["wonder_sliver"] = 90 } }) });

            Assert.Equal(10, built.Data.exp);
            Assert.Equal("90", WonderUI.sInstance.txtSilver.text); // the enhance's silver left
        }

        // The empire war's entrance in its sign-up days (unionwar.getUnionWarData): the guild's leader signs the guild up
        // (unionwar.signUp), which the tips say and the war's data keeps.
        [Fact]
        public void GuildLeaderSignsTheGuildUpForTheWar()
        {
            VillageTests.NewVillage();
            UILabel tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).GetComponent<UILabel>();
            DalteRen.instance.popupTips = tips.gameObject.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            PlayerManager.instance.Player.GuildInfo.HasGuild = true;
            PlayerManager.instance.Player.GuildInfo.Job = 4;
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            MethodInfo received = typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = "signup" }, new Hashtable { ["time"] = 60, ["state"] = "ready" } };
            received.Invoke(war, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 0 }) });
            EWar.EWarSignUp.Open(new GameObject("UI").transform);
            Engine.Tick(0.02f);

            EWar.EWarSignUp signUp = UnityEngine.Object.FindObjectOfType<EWar.EWarSignUp>();
            Assert.True(signUp.btnSignUp.gameObject.activeSelf);
            signUp.btnSignUp.SendMessage("OnClick");
            typeof(EWar.EWarSignUp).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(signUp, new object[] { SocialTests.Answered(new UnionWarSignupEvent(), new Hashtable { ["code"] = 0 }) });

            Assert.Equal(1, war.Data.is_sign_up);
            Assert.Contains("Signed up.", tips.text);
        }

        // The signed-up guild's entrance in the war's preparation: the war map of the two guilds (the calendar's my_union and
        // opp_union), each of its members a block house (unionwar.getMembers).
        [Fact]
        public void WarMapShowsTheGuildsMembersAsBlockHouses()
        {
            VillageTests.NewVillage();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = "ready" }, new Hashtable { ["time"] = 600, ["state"] = "battle" } };
            Hashtable data = new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 1, ["my_union"] = new Hashtable { ["union_id"] = "1", ["name"] = "Knights" }, ["opp_union"] = new Hashtable { ["union_id"] = "2", ["name"] = "Legion" } };
            typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(war, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), data) });
            EWar.EWarBattleMap.DoOpen(new GameObject("UI").transform);
            Engine.Tick(0.02f);

            EWar.EWarBattleMap map = UnityEngine.Object.FindObjectOfType<EWar.EWarBattleMap>();
            UnionGetJoinMembersEvent members = new UnionGetJoinMembersEvent();
            members.SetTargetUnionId("1", 0);
            ArrayList joined = new ArrayList { new Hashtable { ["uid"] = "10001", ["nickname"] = "Ann", ["index"] = 1, ["left_attacks"] = 2 } };
            Hashtable state = new Hashtable { ["all_total_star"] = 3, ["opp_total_star"] = 3, ["my_reward"] = new Hashtable { ["gold"] = 0 } };
            typeof(EWar.EWarBattleMap).GetMethod("OnSnsGetJoinMembersTrigger", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] {
                SocialTests.Answered(members, new Hashtable { ["code"] = 0, ["join_members"] = joined, ["state_data"] = state }) });
            Engine.Tick(0.02f);

            Assert.Equal("Legion", map.title.oppoTeam.txtName.text);
            EWar.EWarBlockHouse house = Assert.Single(map.GetComponentsInChildren<EWar.EWarBlockHouse>(), h => h != map.pfbHouse);
            Assert.Equal("1. Ann", house.txtNickname.text);
        }
    

        // A new village and a server stand-in of the tests' own (its folder data) where three players found the guilds named, in order.
        static Server.Api Guilds(out Server.Players players, out string data, out JsonObject[] founders, params string[] names)
        {
            VillageTests.NewVillage();
            data = Path.Combine(Path.GetTempPath(), "ewar-tests-" + Guid.NewGuid().ToString("N"));
            players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            founders = new[] { players.ByDevice("alice", 1), players.ByDevice("bob", 1), players.ByDevice("carl", 1) };
            for (int i = 0; i < names.Length; i++)
                LadderTests.Call(api, players, founders[i], new JsonObject { ["api_name"] = "union.createUnion", ["name"] = names[i] });
            return api;
        }

        // A war's opponent is one of the guilds signed up for it: a third guild signed up late (for the next war, while this one is on),
        // before the guild's first request of the war, leaves the war's calendar (unionwar.getUnionWarData) naming the other one.
        [Fact]
        public void GuildSignedUpLateLeavesTheWarsOpponent()
        {
            Server.Api api = Guilds(out Server.Players players, out string data, out JsonObject[] founders, "Knights", "Crows", "Legion");
            JsonObject knights = founders[0], crows = founders[1], legion = founders[2];
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionwar.signUp" });
            LadderTests.Call(api, players, legion, new JsonObject { ["api_name"] = "unionwar.signUp" });
            JsonObject unions = (JsonObject)typeof(Server.Api).GetField("mUnions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(api);
            foreach (string id in new[] { "1", "3" })
                unions[id]["war_signup"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 70; // the war's preparation began ten seconds ago
            LadderTests.Call(api, players, crows, new JsonObject { ["api_name"] = "unionwar.signUp" });

            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(war, new object[] {
                LadderTests.Ask(api, players, knights, new GetUnionWarDataEvent(), new JsonObject { ["api_name"] = "unionwar.getUnionWarData" }) });
            Directory.Delete(data, true);

            Assert.Equal("Legion", war.Data.opp_union.name);
        }

        // A war's attacks stay with it: Knights' attack on Legion counts in no later war (Crows', signed up after it, whose members,
        // unionwar.getMembers, give its opponent Knights no attack used), and Legion's settlement (unionwar.getWarSettlement) keeps
        // it once Knights signed up again.
        [Fact]
        public void WarsAttacksStayWithTheWar()
        {
            Server.Api api = Guilds(out Server.Players players, out string data, out JsonObject[] founders, "Knights", "Legion", "Crows");
            JsonObject knights = founders[0], legion = founders[1], crows = founders[2];
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionwar.signUp" });
            LadderTests.Call(api, players, legion, new JsonObject { ["api_name"] = "unionwar.signUp" });
            JsonObject unions = (JsonObject)typeof(Server.Api).GetField("mUnions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(api);
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (string id in new[] { "1", "2" })
                unions[id]["war_signup"] = now - 300; // the war's battle began a minute ago
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionbattle.challenge", ["challenge_uid"] = (string)legion["uid"] });
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionbattle.cmdCalls", ["beAttackedShield"] = new JsonObject { ["star"] = 2, ["score"] = 1075 } });
            foreach (string id in new[] { "1", "2" })
                unions[id]["war_signup"] = now - 1000; // the war is over, the attack made in its battle
            unions["1"]["war_attacks"][0]["time"] = now - 700;
            LadderTests.Call(api, players, crows, new JsonObject { ["api_name"] = "unionwar.signUp" });

            UnionGetJoinMembersEvent members = LadderTests.Ask(api, players, crows, new UnionGetJoinMembersEvent(), new JsonObject { ["api_name"] = "unionwar.getMembers", ["union_id"] = "3" });
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionwar.signUp" });
            EWar.EWarGetFreeDataEvent settlement = LadderTests.Ask(api, players, legion, new EWar.EWarGetFreeDataEvent(), new JsonObject { ["api_name"] = "unionwar.getWarSettlement" });
            Directory.Delete(data, true);

            Assert.Equal(0, members.Data.state_data.opp_use_attacks);
            Assert.Equal(2, settlement.Data.result_summary.opp_win_star);
        }

        // The odd guild of three signed up in one minute (Crows, its opponent Knights, who fight Legion) counts only the attacks on
        // its own members: Knights' attack on Legion uses none of Knights' attacks in Crows' war, and one in Legion's (unionwar.getMembers).
        [Fact]
        public void OddGuildsWarCountsOnlyTheAttacksOnItsMembers()
        {
            Server.Api api = Guilds(out Server.Players players, out string data, out JsonObject[] founders, "Knights", "Legion", "Crows");
            JsonObject knights = founders[0], legion = founders[1], crows = founders[2];
            foreach (JsonObject founder in founders)
                LadderTests.Call(api, players, founder, new JsonObject { ["api_name"] = "unionwar.signUp" });
            JsonObject unions = (JsonObject)typeof(Server.Api).GetField("mUnions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(api);
            foreach (string id in new[] { "1", "2", "3" })
                unions[id]["war_signup"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 300; // the war's battle began a minute ago
            LadderTests.Call(api, players, knights, new JsonObject { ["api_name"] = "unionbattle.challenge", ["challenge_uid"] = (string)legion["uid"] });

            UnionGetJoinMembersEvent odd = LadderTests.Ask(api, players, crows, new UnionGetJoinMembersEvent(), new JsonObject { ["api_name"] = "unionwar.getMembers", ["union_id"] = "3" });
            UnionGetJoinMembersEvent attacked = LadderTests.Ask(api, players, legion, new UnionGetJoinMembersEvent(), new JsonObject { ["api_name"] = "unionwar.getMembers", ["union_id"] = "2" });
            Directory.Delete(data, true);

            Assert.Equal(0, odd.Data.state_data.opp_use_attacks);
            Assert.Equal(1, attacked.Data.state_data.opp_use_attacks);
        }

        // In the war's battle the view of the opponent's map: a block house the player has attacked (can_attack 0) opens the attack
        // info with its battle button off, which sends nothing; the next house's button asks to attack it (unionbattle.challenge).
        [Fact]
        public void OpponentsBlockHouseIsAttackedOnceFromTheAttackInfo()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            MilitaryCampData camp = new MilitaryCampData();
            camp.militaryList.Add(new ArmyData { avatar_id = (int)WOEObjectID.AID_Footman, level = 1, num = 1 });
            ArmyTests.Place<MilitaryCamp>(village, camp, WOEObjectID.BID_MilitaryCamp, 30, 30);
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            EWar.EWarDataManager war = Gof.Singleton<EWar.EWarDataManager>.Instance;
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = "battle" }, new Hashtable { ["time"] = 600, ["state"] = "settlement" } };
            Hashtable data = new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 1, ["my_union"] = new Hashtable { ["union_id"] = "1", ["name"] = "Knights" }, ["opp_union"] = new Hashtable { ["union_id"] = "2", ["name"] = "Legion" } };
            typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(war, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), data) });
            EWar.EWarBattleMap.DoOpen(new GameObject("UI").transform);
            NSSnsProxy.Instance.clearQueue(); // the map's ask for the members, which the test answers: not sent, where a server on ServerConfig's port would answer it too
            Engine.Tick(0.02f);
            EWar.EWarBattleMap map = UnityEngine.Object.FindObjectOfType<EWar.EWarBattleMap>();
            MethodInfo members = typeof(EWar.EWarBattleMap).GetMethod("OnSnsGetJoinMembersTrigger", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, ArrayList, UnionGetJoinMembersEvent> answer = (union, joined) =>
            {
                UnionGetJoinMembersEvent evt = new UnionGetJoinMembersEvent();
                evt.SetTargetUnionId(union, 0);
                Hashtable state = new Hashtable { ["all_total_star"] = 6, ["opp_total_star"] = 3, ["my_left_attacks"] = 1, ["my_reward"] = new Hashtable { ["gold"] = 100 } };
                return SocialTests.Answered(evt, new Hashtable { ["code"] = 0, ["join_members"] = joined, ["state_data"] = state });
            };
            members.Invoke(map, new object[] { answer("1", new ArrayList { new Hashtable { ["uid"] = "10001", ["nickname"] = "Ann", ["index"] = 1, ["left_attacks"] = 1 } }) });
            map.OnViewOpponetMap();
            members.Invoke(map, new object[] { answer("2", new ArrayList {
                new Hashtable { ["uid"] = "10002", ["nickname"] = "Bob", ["index"] = 1, ["can_attack"] = 0, ["lost_star"] = 1, ["win_reward"] = new Hashtable { ["gold"] = 100 } },
                new Hashtable { ["uid"] = "10003", ["nickname"] = "Cid", ["index"] = 2, ["can_attack"] = 1, ["win_reward"] = new Hashtable { ["gold"] = 300 } } }) });
            Engine.Tick(0.02f);

            Array.Find(map.GetComponentsInChildren<EWar.EWarBlockHouse>(), h => h != map.pfbHouse).SendMessage("OnClick");
            EWar.EWarAttackInfo info = UnityEngine.Object.FindObjectOfType<EWar.EWarAttackInfo>();
            int queued = NSSnsProxy.Instance.QueueCount;
            info.btnBattle.SendMessage("OnClick");
            Assert.Equal("1. Bob", info.txtName.text);
            Assert.False(info.btnBattle.IsEnable);
            Assert.Equal(queued, NSSnsProxy.Instance.QueueCount);

            info.OnNextBlockHouse();
            info.btnBattle.SendMessage("OnClick");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Assert.Equal(300, war.LastBattleRewards.gold); // the attacked house's win reward, for the battle's result
        }
    }
}
