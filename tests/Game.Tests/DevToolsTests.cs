using System;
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
    }
}
