using System;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guilds the server stand-in keeps (union.*), as the guild window's create, join, duty and leave ask for them.
    public class GuildTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The empire castle's view-empire window: its create tab with no name typed tips for a name and founds nothing.
        [Fact]
        public void CreatingAGuildWithNoNameTipsForOne()
        {
            VillageTests.NewVillage();
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            EmpireAndRankUI ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI")).GetComponent<EmpireAndRankUI>();

            ui.Init(EmpireAndRankUI.TabGroup.NoEmpire);
            ui.transform.Find("NoEmpire/Tabs/CreateEmpire3").gameObject.SendMessage("OnClick");
            Assert.Equal(EmpireAndRankUI.Page.CreateEmpire, ui.CurrentPage);
            ui.SendMessage("OnCreateEmpireClick");

            Assert.Contains("Enter a name.", tips.GetComponent<UILabel>().text);
            Assert.False(PlayerManager.instance.Player.GuildInfo.HasGuild);
        }

        static JsonObject Ask(Server.Api api, JsonObject p, string name, JsonObject args = null)
        {
            JsonObject req = args ?? new JsonObject();
            req["api_name"] = name;
            req["u"] = (string)p["uid"];
            req["t"] = (int)p["token"];
            return api.Handle(req, out int _);
        }

        static JsonObject Login(Server.Api api, string device)
        {
            JsonObject ans = api.Handle(new JsonObject { ["api_name"] = "api.loginDevice", ["device_id"] = device, ["version"] = "9" }, out int _);
            return new JsonObject { ["uid"] = (string)ans["uid"], ["token"] = (int)ans["t"] };
        }

        // A founds "Knights" (a second "knights" is refused), B finds and joins it, A makes B an elder, B leaves.
        [Fact]
        public void AGuildIsFoundedJoinedGivenDutiesAndLeft()
        {
            string dir = Path.Combine(Path.GetTempPath(), "guild-" + Guid.NewGuid());
            Server.Api api = new Server.Api(new Server.Players(dir), "1.0.0");
            JsonObject a = Login(api, "a"), b = Login(api, "b");

            JsonObject made = Ask(api, a, "union.createUnion", new JsonObject { ["name"] = "Knights", ["flag"] = 2, ["restriction"] = -1 });
            Assert.True((bool)made["ret"]);
            Assert.Equal(4, (int)made["role_grade"]);
            Assert.False((bool)Ask(api, b, "union.createUnion", new JsonObject { ["name"] = "knights" })["ret"]);

            JsonArray found = (JsonArray)Ask(api, b, "union.getUnionsWithName", new JsonObject { ["name"] = "Kni", ["number"] = 10 })["unions"];
            string id = (string)found[0]["union_id"];
            Assert.True((bool)Ask(api, b, "union.unionOp", new JsonObject { ["cmd"] = "add", ["union_id"] = id })["ret"]);
            Assert.Equal("Knights", (string)Ask(api, b, "api.getRoleVar")["union"]["name"]);

            Assert.True((bool)Ask(api, a, "union.updateMemberResponsibility", new JsonObject { ["member_uid"] = (string)b["uid"], ["rsp_val"] = 2 })["ret"]);
            JsonArray members = (JsonArray)Ask(api, a, "union.unionOp", new JsonObject { ["cmd"] = "getMembers", ["union_id"] = id })["members"];
            Assert.Equal(2, (int)members[0]["role_grade"]);
            Assert.Equal(2, members.Count);

            Assert.True((bool)Ask(api, b, "union.unionOp", new JsonObject { ["cmd"] = "quit" })["ret"]);
            Assert.Null(Ask(api, b, "api.getRoleVar")["union"]);
            Assert.Single((JsonArray)Ask(api, a, "union.unionOp", new JsonObject { ["cmd"] = "getMembers", ["union_id"] = id })["members"]);
            Directory.Delete(dir, true);
        }
    }
}
