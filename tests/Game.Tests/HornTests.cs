using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The provoke horn: the new chat's provoke popup (NewChatManagerV2, NewChat 1), the horn item in the bag, the ticker.
    public class HornTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // A horn in the bag: the provoke popup counts it and its confirm sends it (chat.sendHorn); the server's answer takes
        // it from the bag and starts the provoke buttons' wait, and the world message the socket passes on shows in the ticker.
        [Fact]
        public void ProvokeHornSentShowsInTheTicker()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            Hashtable horn = new Hashtable { ["item_guid"] = "horn-1", ["item_code"] = "2030003", ["stack"] = 1, ["place"] = 0, ["position"] = 0 };
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable { ["capacity"] = 40, ["items"] = new ArrayList { horn } });
            UnityEngine.Object.Instantiate(Resources.Load<GlobalTimerManager>("2dtest/GlobalTimerManager"));
            NewChatManagerV2 chat = new GameObject("NewChatManagerV2").AddComponent<NewChatManagerV2>();
            chat.globalGrid = new GameObject("globalGrid");
            chat.pfbWorldChat = Resources.Load<GameObject>("2dtest/NewWorldMsgChat");
            Engine.FillBlankParts(chat);

            chat.ProvokePerson("Bob");
            Assert.Equal("Horn left: 1", chat.ProvokePopup.Label_HornNumber.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            chat.ProvokePopup.SendMessage("OnConfirmClick");
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);

            horn["stack"] = 0;
            SendHornManager.instance.snsReceived(SocialTests.Answered(new SendHornEvent(), new Hashtable { ["code"] = 0, ["item"] = horn }));
            Assert.Empty(ItemDataManager.Instance.getSameItemsByCode(null, "2030003"));
            Assert.Equal(15, GlobalTimerManager.instance.ProvokePersonHornDelay);

            chat.AddGlobalMessage(new protocol.s2c.Scmd31001 { a_type = 6, d_uid = "10001", e_name = "Alice", g_guild_id = "", h_guild_name = "", j_message = "Bob, come and fight me if you dare!", k_message_id = "1" });
            Assert.Equal("Bob, come and fight me if you dare!", chat.globalList[0].GetComponent<NewWorldMsgChat>().lblMessage.text);
        }
    }
}
