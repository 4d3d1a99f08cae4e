using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The server's Lua push, blessing, red packets and CD keys, from where the game offers them.
    public class Rewards2Tests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The server's push (Scmd30666 "LuaCmd") runs its chunk in the game's Lua, which opens the window it names.
        [Fact]
        public void PushedLuaCmdOpensTheWindowItNames()
        {
            AppFacade.Instance.StartUp();
            VillageTests.NewVillage();
            GameObject feedback = new GameObject("FeedBackUI");
            feedback.SetActive(false);
            DalteRen.instance.feedBack = feedback;
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.AddComponent<CocGameManager>());
            protocol.s2c.Scmd30666 push = new protocol.s2c.Scmd30666 { a_api_name = "LuaCmd", b_json_args = "{\"action\":\"CocGameManager.instance:OnClickFeedback()\"}" };

            typeof(IxleRia.WoeLuaProxy).GetMethod("OnSocketMessageReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(IxleRia.WoeLuaProxy.Instance, new object[] { push, null });

            Assert.True(feedback.activeSelf);
        }
    }
}
