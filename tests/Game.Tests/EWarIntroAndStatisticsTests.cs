using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The war map's intro, and the war statistics' team tabs with their cards.
    public class EWarIntroAndStatisticsTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>The war map of a war between Knights and Legion (the player's guild first) in the state given.</summary>
        static EWar.EWarBattleMap WarMap(string state, out MethodInfo received)
        {
            VillageTests.NewVillage();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            VillageTests.Parse(Conf.BaseConf<Conf.EWarConfManager>.Instance, "cnf_union_permission-cnf_union_war");
            received = typeof(EWar.EWarDataManager).GetMethod("OnSnsReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            ArrayList calendar = new ArrayList { new Hashtable { ["time"] = -60, ["state"] = state }, new Hashtable { ["time"] = 600, ["state"] = "settlement" } };
            Hashtable data = new Hashtable { ["code"] = 0, ["calendar"] = calendar, ["is_sign_up"] = 1, ["my_union"] = new Hashtable { ["union_id"] = "1", ["name"] = "Knights" }, ["opp_union"] = new Hashtable { ["union_id"] = "2", ["name"] = "Legion" } };
            received.Invoke(Gof.Singleton<EWar.EWarDataManager>.Instance, new object[] { SocialTests.Answered(new GetUnionWarDataEvent(), data) });
            EWar.EWarBattleMap.DoOpen(new GameObject("UI").transform);
            Engine.Tick(0.02f);
            return UnityEngine.Object.FindObjectOfType<EWar.EWarBattleMap>();
        }

        // The war map's intro button: the intro opens on the tab of the war's state (the battle, the third), its context alone shown;
        // the free days' tab shows the free days' context in its place, the arrow over the tab.
        [Fact]
        public void WarMapsIntroOpensOnTheWarsStateAndSwitchesTabs()
        {
            EWar.EWarBattleMap map = WarMap("battle", out _);
            map.transform.Find("btnInfo").gameObject.SendMessage("OnClick");
            Engine.Tick(0.02f);
            Engine.Tick(0.02f);
            EWar.EWarIntro intro = UnityEngine.Object.FindObjectOfType<EWar.EWarIntro>();
            Assert.True(intro.checkboxes[2].ckbox.isChecked);
            Assert.True(intro.checkboxes[2].goContexts.activeSelf);

            intro.checkboxes[4].ckbox.transform.localPosition = new Vector3(40f, 0f, 0f);
            intro.checkboxes[4].ckbox.SendMessage("OnClick");

            Assert.True(intro.checkboxes[4].goContexts.activeSelf);
            Assert.False(intro.checkboxes[2].goContexts.activeSelf);
            Assert.Equal(40f, intro.sprArrow.transform.localPosition.x);
        }

        // The war statistics' own team tab: each member's card with the attacks it made (the opponent, the stars), its defences tab
        // each member's card with the best attack on it; the cards' replay buttons do nothing (their handlers are empty).
        [Fact]
        public void StatisticsTeamTabShowsEachMembersAttacksAndDefences()
        {
            EWar.EWarBattleMap map = WarMap("battle", out MethodInfo received);
            map.OnShowStatistics();
            Engine.Tick(0.02f);
            Hashtable ann = new Hashtable { ["index"] = 1, ["nickname"] = "Ann", ["level"] = 3 }, bob = new Hashtable { ["index"] = 1, ["nickname"] = "Bob" };
            Hashtable record = new Hashtable
            {
                ["code"] = 0, ["result_summary"] = new Hashtable { ["my_union"] = new Hashtable { ["name"] = "Knights" }, ["opp_union"] = new Hashtable { ["name"] = "Legion" } },
                ["count"] = new Hashtable { ["my_union"] = new Hashtable(), ["opp_union"] = new Hashtable() }, ["war_events"] = new ArrayList(),
                ["my_union"] = new ArrayList { new Hashtable { ["buddy"] = ann, ["opps"] = new ArrayList { new Hashtable { ["opp"] = bob, ["star"] = 1, ["rate"] = 40 } }, ["get_star"] = 1 } },
                ["my_union_def"] = new ArrayList { new Hashtable { ["buddy"] = ann, ["opp"] = bob, ["star"] = 2, ["rate"] = 60, ["succeed_def"] = 0, ["all_def"] = 1 } },
            };
            received.Invoke(Gof.Singleton<EWar.EWarDataManager>.Instance, new object[] { SocialTests.Answered(new EWar.EWarGetWarRecordEvent(), record) });
            EWar.EWarStatistics statistics = UnityEngine.Object.FindObjectOfType<EWar.EWarStatistics>();
            statistics.ckTabs[2].SendMessage("OnClick");
            Engine.Tick(0.02f);

            EWar.EWarTeamAtkCard attacks = statistics.tabTeamView.GetComponentInChildren<EWar.EWarTeamAtkCard>();
            Assert.Equal("1. Ann", attacks.uiPlayer.txtName.text);
            Assert.Equal("1. Bob", attacks.uiPlayer.atkOpps[0].txtName.text);
            Assert.Equal("1", attacks.txtStar.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            attacks.OnReplayClick();
            Assert.Equal(queued, NSSnsProxy.Instance.QueueCount);

            statistics.tabTeamView.ckTabs[1].SendMessage("OnClick");
            EWar.EWarTeamDefCard defences = statistics.tabTeamView.GetComponentInChildren<EWar.EWarTeamDefCard>();
            Assert.Equal("1. Bob", defences.uiPlayer.defOpp.txtName.text);
            Assert.Equal("0/1", defences.uiPlayer.defOpp.txtCnt.text);
        }
    }
}
