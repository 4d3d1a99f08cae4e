using CocUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Prompt toggles as the game's own PromptToggle and PromptManager run them.</summary>
    public class PromptTests
    {
        [Fact]
        public void ClickOnAPromptRunsTheOneInFrontOfIt()
        {
            PromptToggle back = new GameObject("BackPrompt").AddComponent<PromptToggle>();
            PromptToggle front = new GameObject("FrontPrompt").AddComponent<PromptToggle>();
            back.data.type = front.data.type = 77;
            back.data.depth = 1;
            front.data.depth = 2;
            Engine.Tick(0.02f);
            bool backRan = false, frontRan = false;
            back.data.evtRun = () => backRan = true;
            front.data.evtRun = () => frontRan = true;

            back.SendMessage("OnClick");
            Engine.Tick(0.02f);

            Assert.True(frontRan);
            Assert.False(backRan);
        }
    }
}
