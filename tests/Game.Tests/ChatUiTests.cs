using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The chat's popups and world message list as the game's own UIPopManager, UIAssistedText and
    /// UIGlobalMsgGrid run them.
    /// </summary>
    public class ChatUiTests
    {
        static UIAssistedText Ticker(GameObject pops, string name)
        {
            UIAssistedText ticker = pops.AddComponent<UIAssistedText>();
            ticker.rootDialog = new GameObject(name);
            ticker.rootDialog.transform.parent = pops.transform;
            ticker.txtMsg = new GameObject(name + "Text").AddComponent<UILabel>();
            ticker.startPos = new GameObject(name + "Start").transform;
            return ticker;
        }

        [Fact]
        public void HornInTheTickerClosesTheOtherPopups()
        {
            GameObject pops = new GameObject("PopUI");
            pops.AddComponent<UIPopManager>();
            UIAssistedText other = Ticker(pops, "Other");
            UIAssistedText ticker = Ticker(pops, "Ticker");
            other.setVisible(true);
            ticker.setVisible(false);
            Engine.Tick(0.02f);

            ticker.addPlayerText("hello all");

            Assert.True(ticker.IsVisible);
            Assert.False(other.IsVisible);
            Assert.Equal("hello all", ticker.txtMsg.text);
        }

        static MsgGlobal Message(UIGlobalMsgGrid grid, string text, float time)
        {
            MsgGlobal msg = new GameObject(text).AddComponent<MsgGlobal>();
            msg.transform.parent = grid.transform;
            msg.txtMessage = new GameObject(text + "Text").AddComponent<UILabel>();
            msg.txtMessage.transform.localScale = new Vector3(20f, 20f, 1f);
            msg.txtMessage.text = text;
            msg.initTime = time;
            return msg;
        }

        [Fact]
        public void WorldMessagesStackNewestFirstByTheirTextHeight()
        {
            UIGlobalMsgGrid grid = new GameObject("Grid").AddComponent<UIGlobalMsgGrid>();
            grid.sorted = true;
            MsgGlobal oldest = Message(grid, "one line", 1f);
            MsgGlobal newest = Message(grid, "two\nlines", 3f);
            MsgGlobal middle = Message(grid, "another line", 2f);

            grid.reposition();

            Assert.Equal(0f, newest.transform.localPosition.y);
            Assert.Equal(-(2 * 20f + middle.padding), middle.transform.localPosition.y);
            Assert.Equal(-(2 * 20f + 20f + 2 * middle.padding), oldest.transform.localPosition.y);
        }
    }
}
