using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The ladder (with the game setting Ladder on) from the server stand-in's answers to the game's ladder button and page,
    // and the ranking's challenge button.
    public class LadderTests : IDisposable
    {
        readonly string mData = Path.Combine(Path.GetTempPath(), "ladder-tests-" + Guid.NewGuid().ToString("N"));
        readonly Server.Players mPlayers;
        readonly Server.Api mApi;

        public LadderTests()
        {
            mPlayers = new Server.Players(mData);
            mApi = new Server.Api(mPlayers, Server.GameServer.DefaultVersion);
        }

        public void Dispose()
        {
            new VillageTests().Dispose();
            Directory.Delete(mData, true);
        }

        /// <summary>The server's answer to the player's request.</summary>
        JsonObject Call(JsonObject p, JsonObject req)
        {
            return Call(mApi, mPlayers, p, req);
        }

        internal static JsonObject Call(Server.Api api, Server.Players players, JsonObject p, JsonObject req)
        {
            req["u"] = (string)p["uid"];
            req["t"] = players.NewToken(p);
            return api.Handle(req, out int err);
        }

        /// <summary>The server's answer to the player's request, as the game's event reads it.</summary>
        T Ask<T>(JsonObject p, T evt, JsonObject req) where T : NSSnsEvent
        {
            return Ask(mApi, mPlayers, p, evt, req);
        }

        internal static T Ask<T>(Server.Api api, Server.Players players, JsonObject p, T evt, JsonObject req) where T : NSSnsEvent
        {
            return SocialTests.Answered(evt, (Hashtable)SgJson.RuntimeJSON.jsonDecode(Call(api, players, p, req).ToJsonString()));
        }

        /// <summary>The strings of the config table, as the login loads them.</summary>
        static void Strings()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
        }

        /// <summary>2dtest's rank window with the setting Ladder on, and the ladder levels of the player's login.</summary>
        EmpireAndRankUI RankWindow(JsonObject p)
        {
            EventsTests.LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            ((System.Collections.Generic.Dictionary<string, bool>)typeof(Conf.GameSettingsConfManager).GetField("mCachedToggles", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance))["Ladder"] = true;
            PlayerManager.instance.mLadderCfg = Ask(p, new NewLoginCmdCallsEvent(), new JsonObject { ["api_name"] = "api.loginCmdCalls" }).GetUpwardConfig;
            PlayerManager.instance.mLadderCfg.Sort();
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
        }

        // A battle whose attacker wins no star gives the defender the trophies of its battle log (kept), which join the
        // league; at the defender's next login the ladder button's state has the promotion, the ladder page shows it
        // (the level's bonus) once, and the server tells it once.
        [Fact]
        public void DefendersTrophiesJoinTheLeagueAndTheLadderPageShowsThePromotionOnce()
        {
            JsonObject alice = mPlayers.ByDevice("alice", 1), bob = mPlayers.ByDevice("bob", 1);
            EmpireAndRankUI rank = RankWindow(alice);
            UILadderController ladder = new GameObject("LadderUI").AddComponent<UILadderController>();
            ladder.SnsReceived(Ask(alice, new GetUpwardStateEvent(), new JsonObject { ["api_name"] = "upward.getUpwardState" }));
            Assert.Equal(0, PlayerManager.instance.mLadderUpdate.upward_level);

            Call(bob, new JsonObject { ["api_name"] = "battle.saveBattleResult", ["defense_uid"] = (string)alice["uid"], ["achieve_point"] = -30 });
            Call(bob, new JsonObject { ["api_name"] = "battle.endBattle" });
            Assert.Equal(30, (int)mPlayers.ByUid((string)alice["uid"])["role"]["achieve_point"]);

            ladder.SnsReceived(Ask(alice, new GetUpwardStateEvent(), new JsonObject { ["api_name"] = "upward.getUpwardState" }));
            Assert.Equal(1, PlayerManager.instance.mLadderUpdate.upward_level);
            Assert.Equal(0, PlayerManager.instance.mLadderUpdate.last_upward_level);
            rank.m_SubUpwardsUI.Open();
            Assert.Equal("100", rank.m_SubUpwardsUI.topRefs.rootCongratulation.txtBonusFood.text);
            Assert.Equal(1, PlayerManager.instance.mLadderUpdate.last_upward_level);

            GetUpwardStateEvent again = Ask(alice, new GetUpwardStateEvent(), new JsonObject { ["api_name"] = "upward.getUpwardState" });
            Assert.Equal(again.Data.upward_level, again.Data.last_upward_level);
        }

        // A player below the league's trophies opens the ladder page on the not-in-league view, which says what joins it.
        [Fact]
        public void LadderPageOfAPlayerBelowTheLeagueSaysWhatJoinsIt()
        {
            JsonObject alice = mPlayers.ByDevice("alice", 1);
            EmpireAndRankUI rank = RankWindow(alice);
            Strings();
            rank.m_SubUpwardsUI.Open();
            rank.m_SubUpwardsUI.SnsReceived(Ask(alice, new GetUpwardDataEvent(), new JsonObject { ["api_name"] = "upward.getUpwardData" }));
            rank.m_SubUpwardsUI.SendMessage("Update");
            Assert.Equal("Accumulate10honor points to join league.", rank.m_SubUpwardsUI.topRefs.rootNoUpwards.txtPropmption.text);
        }

        // The players' ranking offers the challenge to a player within the challenge table's ranks; with an army but no paid
        // VIP level (no ChallengeCount), its button tips that no challenge is left.
        [Fact]
        public void ChallengeWithoutAPaidVipLevelTipsThatNoneIsLeft()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_MilitaryCamp);
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_MilitaryCamp] = Resources.Load<WOEObject>("Buildings/BID_MilitaryCamp");
            MilitaryCampData camp = new MilitaryCampData { objectID = (int)WOEObjectID.BID_MilitaryCamp, level = 1, leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(30, 30), ObjectType.OT_Building) };
            ((MilitaryCamp)village.OnCreate(camp)).militaryList.Add(new ArmyData { avatar_id = 202, level = 1, num = 1 });
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            Strings();
            VillageTests.Parse(Conf.BaseConf<Conf.ChallengeConfManager>.Instance, "cnf_challenge_tax-cnf_challenge_gems");
            typeof(Conf.ChallengeConfManager).GetField("mMaxRank", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Conf.BaseConf<Conf.ChallengeConfManager>.Instance, -1); // read from the table, as at the login
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            PlayerManager.instance.Player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            PlayerManager.instance.curPlayerRank = 2;
            Pvp.UIOperation.HasPvp = true;
            Pvp.UIOperation challenge = UnityEngine.Object.Instantiate(Resources.Load<PlayerTopCardUI>("2dtest/PlayerTopCard")).pvpUI;

            challenge.Init(null, new PlayerRankData { Rank = 1, UID = "10000" });
            Assert.True(challenge.btnChallenge.transform.parent.gameObject.activeSelf);
            challenge.SendMessage("Start");
            challenge.btnChallenge.SendMessage("OnClick");
            Assert.Contains("No chance left.", tips.GetComponent<UILabel>().text);
        }
    }
}
