using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Settings, start, accounts and developer tools (step 6): the village scene as VillageTests sets it up.
    public class Start6Tests : IDisposable
    {
        public void Dispose()
        {
            Gdb.IsDebug = true;
            new SettingsTests().Dispose();
        }

        // A feedback text that begins with '#' is a support command: "#gdb off" switches the debug log off and answers in the box (FeedBackUI.OnClickSubmit returns before the report).
        [Fact]
        public void SupportCommandInTheFeedbackBoxRunsInPlaceOfAReport()
        {
            VillageTests.NewVillage();
            FeedBackUI feedback = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/FeedBackUI")).GetComponent<FeedBackUI>();
            Engine.Tick(0.02f);
            feedback.inputContext.text = "#gdb off";

            feedback.SendMessage("OnClickSubmit");

            Assert.False(Gdb.IsDebug);
            Assert.Equal("gdb off", feedback.inputContext.text);
            Assert.True(feedback.goGdbRoot.activeSelf);
        }
    }
}
