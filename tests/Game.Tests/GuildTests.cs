using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild window's create, as the empire castle's view-empire button opens it.
    public class GuildTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The empire castle's view-empire window on its create tab, with the Start scene's tips.
        static EmpireAndRankUI CreateTab(out UILabel tips)
        {
            VillageTests.NewVillage();
            GameObject tip = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tip.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            tips = tip.GetComponent<UILabel>();
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            EmpireAndRankUI ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();
            ui.Init(EmpireAndRankUI.TabGroup.NoEmpire);
            ui.transform.Find("NoEmpire/Tabs/CreateEmpire3").gameObject.SendMessage("OnClick");
            return ui;
        }

        // The create tab with no name typed tips for a name and founds nothing.
        [Fact]
        public void CreatingAGuildWithNoNameTipsForOne()
        {
            EmpireAndRankUI ui = CreateTab(out UILabel tips);
            Assert.Equal(EmpireAndRankUI.Page.CreateEmpire, ui.CurrentPage);
            ui.SendMessage("OnCreateEmpireClick");

            Assert.Contains("Please input the name.", tips.text);
            Assert.False(PlayerManager.instance.Player.GuildInfo.HasGuild);
        }

        // A create the server refuses (the name is taken) is tipped, and the guild manager takes the person's next try.
        [Fact]
        public void RefusedGuildNameIsTippedAndTheNextTryGoesOut()
        {
            CreateTab(out UILabel tips);
            FieldInfo sent = typeof(GuildManager).GetField("isLocked", BindingFlags.NonPublic | BindingFlags.Instance);
            sent.SetValue(GuildManager.instance, true);

            GuildManager.instance.snsReceived(SocialTests.Answered(new CreateUnionEvent(), new Hashtable { ["ret"] = false }));

            Assert.Contains("Create Empire failed", tips.text);
            Assert.False((bool)sent.GetValue(GuildManager.instance));
            Assert.False(PlayerManager.instance.Player.GuildInfo.HasGuild);
        }
    }
}
