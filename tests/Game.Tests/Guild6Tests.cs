using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild window's challenges, invitations and management, the ranking's rewards and rules, the recommended
    // achievement and the missions' detail, as the village's buttons open them.
    public class Guild6Tests : IDisposable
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
            Assert.Contains("No challenges left today.", tips.text);
            Assert.Equal("Challenges today: 0/0", ui.m_EmpireChallengeCount.text);

            SocialTests.Answered(new EmpireChallengeEvents.PurchaseChallenge(20), new Hashtable { ["code"] = 0, ["gem"] = 480 });
            EmpireChallengeCard card = ChallengeTab(ui);
            Assert.Equal("Challenges today: 0/1", ui.m_EmpireChallengeCount.text);
            Assert.Equal("The robbers' camp", card.m_Title.text);
            Assert.Equal(480, PlayerManager.instance.Player.GetGem());
        }

        // The sweep stays behind the VIP check: refused with its tip for a player without the privilege; with a paid level's
        // sweeps (set here, as no start or setting can), it opens the sweep window.
        [Fact]
        public void ChallengeSweepNeedsTheVipsSweeps()
        {
            EmpireAndRankUI ui = GuildWindow(out UILabel tips);
            SweepUI sweep = new GameObject("SweepUI").AddComponent<SweepUI>();
            sweep.rootResultUI = new GameObject("Result");
            sweep.txtTitle = sweep.rootResultUI.AddComponent<UILabel>();
            sweep.SendMessage("Start");
            PlayerManager.instance.Player.EmpireChallengeCount = 0;
            PlayerManager.instance.Player.GuildInfo.EmpireChallengeDonateCount = 1;
            EmpireChallengeCard card = ChallengeTab(ui);

            card.transform.Find("Sweep").gameObject.SendMessage("OnClick");
            Assert.Contains("No sweeps left today.", tips.text);
            Assert.False(sweep.rootResultUI.activeSelf);

            PlayerManager.instance.Player.vip.privileges.Add(new PrivilegeData { type = VipAssets.PrivilegeType.EmpireOfRaids, number = 1 });
            card.transform.Find("Sweep").gameObject.SendMessage("OnClick");
            Assert.True(sweep.rootResultUI.activeSelf);
            Assert.Equal("Sweeping...", sweep.txtTitle.text);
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
    }
}
