using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Faults seen when the README's job commands were run from a clean clone (issue 35), each through the game's own code.
    public class Faults6Tests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        // The update dialog's button quits before any manager of the game exists (the version check's scene): no exception.
        [Fact]
        public void GameQuitBeforeTheManagersExistQuits()
        {
            typeof(UISingletonManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(AbstractManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            DalteRen.GameQuit(true);

            Assert.True(Engine.QuitRequested);
        }
    }
}
