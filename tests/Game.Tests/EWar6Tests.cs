using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The empire war's flags, history and statistics in the guild page, the war map's other buttons, the entrance's other states,
    // the layout editor's other buttons, and the blessing's summon, sales and horoscope bag.
    public class EWar6Tests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>The player's own guild page (its founder's, guild 1), with the Start scene's tips and the strings.</summary>
        static EmpireAndRankUI OwnGuildPage(out UILabel tips)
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
    }
}
