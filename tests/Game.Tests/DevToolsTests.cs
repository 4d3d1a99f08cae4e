using System;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Developer tools, sharing and Lua: the immediate-mode GUI tools as the engine runs them, OnGUI once a frame.
    public class DevToolsTests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        // The fixed-buildings tool: a level and a building's uid typed, its Fixed button gives the building that level, to be saved.
        [Fact]
        public void FixedButtonGivesTheBuildingTheTypedLevel()
        {
            VillageTests.NewFarm(0);
            WOEBuilding center = WOECamera.instance.buildSceneManager.townCenter;
            new GameObject("FixedBuildingHelper").AddComponent<DalsaVan.FixedBuildingHelper>();
            Engine.Tick(0.02f);

            Assert.True(Engine.PressGuiButton("Fixed", "3 " + center.uID));
            Engine.Tick(0.02f);

            Assert.Equal(3, (int)center.BuildingData.level);
            Assert.True(center.Dirty);
        }

        // DebugVersion's Go checks the client's own version again (it gave an empty one, which the version check refused).
        [Fact]
        public void GoChecksTheClientsOwnVersion()
        {
            string version = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
            new GameObject("DebugVersion").AddComponent<DebugVersion>();
            Engine.Tick(0.02f);

            Assert.True(Engine.PressGuiButton("Go", null));
            Engine.Tick(0.02f);

            Assert.Equal(version, AssetsHelper.Instance.SvConfig.platformCf.bundleVersion);
            Assert.Equal("1.0.0", version);
        }

        // Go (or UserIDEditor's EnterGame) starts at the version check again, whose Start scene brings a second hub: it gives way, and the
        // first stays the game's hub.
        [Fact]
        public void StartSceneAgainKeepsTheFirstHub()
        {
            VillageTests.NewVillage();
            DalteRen hub = DalteRen.instance;
            Engine.Tick(0.02f);

            new GameObject("GlobalObject").AddComponent<DalteRen>();
            Engine.Tick(0.02f);

            Assert.Same(hub, DalteRen.instance);
        }

        // A gem payment's statistics (the village's finish-now, as BuildSceneManager reports it) reach the statistics address,
        // with the player's site, server and town center level.
        [Fact]
        public void GemPaymentReachesTheStatisticsAddress()
        {
            VillageTests.NewFarm(0);
            string url = "http://127.0.0.1:" + NetTests.FreePort() + "/stats/";
            using var http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            var got = http.GetContextAsync();
            string was = StatisticsLogConfig.Instance.ServerUrl;
            StatisticsLogConfig.Instance.ServerUrl = url;
            PlayerManager.instance.Player.SITE_ID = 255;
            typeof(StatisticsLog).GetField("isCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(StatisticsLog.instance, false);

            StatisticsLog.instance.payDiamond(StatisticsLog.PAY_DIAMOND_WHERE_LIST.AccelerateBuilding, "BID_GoldMine", 1, "1", null);

            StatisticsLogConfig.Instance.ServerUrl = was;
            Assert.True(got.Wait(5000));
            Assert.Equal("255", got.Result.Request.QueryString["si"]);
            Assert.Equal("AccelerateBuilding", got.Result.Request.QueryString["whe"]);
            Assert.Equal("1", got.Result.Request.QueryString["cl"]);
            got.Result.Response.Close();
        }

        // The Lua start's update (the gateway's update address, the server stand-in's lua/): the scripts it lists are fetched into the data folder.
        [Fact]
        public void UpdaterFetchesTheListedScriptsIntoTheDataFolder()
        {
            using var server = new Server.GameServer(NetTests.FreePort(), NetTests.FreePort(), Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), "1.0.0");
            server.Start();
            string local = LuaFramework.Util.DataPath + "lua/Player2PlayerProxy.lua";
            if (File.Exists(local)) File.Delete(local);
            LuaFramework.AppConst.UpdateMode = true;
            LuaFramework.AppConst.WebUrl = server.BaseUrl + "lua/";

            new StartUpCommand().Execute(null);
            for (int i = 0; i < 200 && !File.Exists(local); i++) { Engine.Tick(0.02f); System.Threading.Thread.Sleep(10); }
            LuaFramework.AppConst.UpdateMode = false;

            Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "lua", "Player2PlayerProxy.lua")), File.ReadAllText(local));
        }
    }
}
