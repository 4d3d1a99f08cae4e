using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Revenge and replay from a battle log of the mail window; the village and game manager as VisitTests sets them up.
    public class BattleLogTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>The mail button's battle log with one battle against the village (Bob's, b-1), as the login fetched it.</summary>
        internal static BattleLogCardUI LogCard(CocGameManager game)
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            typeof(GuildManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            game.empireAndRankUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
            Hashtable log = new Hashtable { { "battle_id", "b-1" }, { "battle_time", 100 }, { "achieve_point", -10 }, { "is_revenged", false }, { "attack_uid", "10002" },
                { "nickname", "Bob" }, { "exp", 0 }, { "union_id", "-1" }, { "attack_spend", new ArrayList() }, { "is_replay_available", 1 }, { "collect_star", 1 } };
            SocialTests.Answered(new GetBattleResultEvent(), new Hashtable { { "code", 0 }, { "ret", true }, { "data", new Hashtable { { "b-1", log } } } }).getData();
            game.empireAndRankUI.Init(EmpireAndRankUI.TabGroup.Mail);
            return Assert.Single(game.empireAndRankUI.m_BattleLogGrid.GetComponentsInChildren<BattleLogCardUI>());
        }

        // The log's revenge button, with an army in the camp, and the server's battle.revenge: a battle against the attacker.
        [Fact]
        public void RevengeButtonAttacksTheAttacker()
        {
            CocGameManager game = VisitTests.Game();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_MilitaryCamp] = Resources.Load<WOEObject>("Buildings/BID_MilitaryCamp");
            MilitaryCampData camp = new MilitaryCampData { objectID = (int)WOEObjectID.BID_MilitaryCamp, level = 1, leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(30, 30), ObjectType.OT_Building) };
            ((MilitaryCamp)WOECamera.instance.buildSceneManager.OnCreate(camp)).militaryList.Add(new ArmyData { avatar_id = 202, level = 1, num = 1 });

            LogCard(game).transform.Find("Revenge").SendMessage("OnClick");
            AttackAppointPlayerEvent revenge = new AttackAppointPlayerEvent();
            revenge.setData("10002", "b-1", false);
            Hashtable stars = new Hashtable { { "star_0", 0 }, { "star_1", 1 }, { "star_2", 2 }, { "star_3", 3 } };
            Hashtable data = new Hashtable { { "battle_id", "10001-10002-1" }, { "attack", stars }, { "beattack", stars }, { "attack_honor", stars } };
            SnsGameManager.instance.snsReceived(SocialTests.Answered(revenge, new Hashtable { { "code", 0 }, { "ret", true }, { "data", data } }));
            CloudFadeUI.instance.animEndDelegate();

            Assert.Equal(GameMode.MODE_Battle, game.currentMode);
            Assert.Equal(SnsGameManager.BattleType.AppointBattle, SnsGameManager.instance.battleType);
            Assert.Equal("10002", PlayerManager.instance.Opponent.GUID);
            Assert.True(PlayerManager.instance.battleLog[0].IsRevenged);
        }

        // The harmless mistake: the attacker is under a shield (battle.revenge's status onshield): a tip says so, no battle.
        [Fact]
        public void RevengeOnAShieldedAttackerIsRefusedWithATip()
        {
            CocGameManager game = VisitTests.Game();
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            AttackAppointPlayerEvent revenge = new AttackAppointPlayerEvent();
            revenge.setData("10002", "b-1", false);
            SnsGameManager.instance.snsReceived(SocialTests.Answered(revenge, new Hashtable { { "code", 0 }, { "ret", false }, { "data", new Hashtable { { "status", "onshield" } } } }));

            Assert.Contains("City has active shield", tips.GetComponent<UILabel>().text);
            Assert.Equal(GameMode.MODE_Build, game.currentMode);
        }

        // The log's replay button and the server's battle.getBattleLog: the village as it was, the attacker's footman released
        // at its recorded frame, to the record's end (the replay window's play-again button).
        [Fact]
        public void ReplayButtonReplaysTheRecordedBattleToItsEnd()
        {
            CocGameManager game = VisitTests.Game();
            game.ReplayUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ReplayUI")).GetComponent<ReplayUI>();
            GameObject.Find("SceneManager").GetComponent<ReplaySceneManager>().root = new GameObject("ReplayRoot").transform;
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.AID_Footman] = Resources.Load<WOEObject>("Avatar/SOLDIER_WORKER");
            LogCard(game).transform.Find("Replay").SendMessage("OnClick");
            CloudFadeUI.instance.animEndDelegate();
            Engine.Tick(0.02f);

            Hashtable town = new Hashtable { { "build_id", 1 }, { "build_type", 0 }, { "position", 20 * 44 + 20 }, { "level", 1 }, { "status", 0 }, { "update_end_time", 0 } };
            ArrayList play = new ArrayList { new Hashtable { { "uid", 100001 }, { "oid", 202 }, { "position", 14280 }, { "level", 1 }, { "friend", true }, { "time", 10 } } };
            Hashtable log = new Hashtable { { "battle_end_time", 50 }, { "battle_rand_seed", 7 }, { "used_search_pos", 0 }, { "playdata", play } };
            GetBattleLogEvent replay = new GetBattleLogEvent();
            replay.setData("b-1");
            SnsGameManager.instance.snsReceived(SocialTests.Answered(replay, new Hashtable { { "code", 0 }, { "map", new Hashtable { { "map", new ArrayList { town } } } },
                { "gold", 100 }, { "food", 100 }, { "hero_list", new ArrayList() }, { "banner_id", -1 }, { "log", log }, { "hero_list_attack", new ArrayList() } }));
            ReplaySceneManager scene = Assert.IsType<ReplaySceneManager>(WOECamera.instance.activeSceneManager);
            Assert.NotNull(scene.townCenter);
            for (int frame = 0; frame < 12 && !game.ReplayUI.btnAgain.activeSelf; frame++) Engine.Tick(0.1f);

            Assert.Equal(GameMode.MODE_Replay, game.currentMode);
            Assert.Single(scene.root.GetComponentsInChildren<Army>());
            Assert.True(game.ReplayUI.btnAgain.activeSelf);
        }
    }
}
