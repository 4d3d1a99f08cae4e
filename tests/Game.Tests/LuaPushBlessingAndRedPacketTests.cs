using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The server's Lua push, blessing, red packets and CD keys, from where the game offers them.
    public class LuaPushBlessingAndRedPacketTests : IDisposable
    {
        public void Dispose()
        {
            foreach (string mask in new[] { "sGameObject", "sInstance" })
                typeof(ProcessingMask).GetField(mask, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(WOEDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new VillageTests().Dispose();
        }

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

        // The village's blessing button (where the gameplay settings open it) opens the blessing window on the server's
        // gods; a god's button blesses for its gold, and the blessing the server gives shows on the altar.
        [Fact]
        public void GodsButtonBlessesAndTheBlessingShows()
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            VillageTests.Parse(Conf.BaseConf<Conf.BleesingConfigManager>.Instance, "cnf_blessing-cnf_blessing_category-cnf_blessing_price-cnf_blessing_vip-cnf_blessing_exp");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            PlayerManager.instance.Player.vip = new VipData();
            GameObject mask = new GameObject("ProcessingMask"); // the mask that stands while the game waits on the server
            mask.SetActive(false);
            mask.AddComponent<ProcessingMask>().m_Graphics = new GameObject[0];
            mask.SetActive(true);
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>(); // the save the window sends first
            new GameObject("NewUIManager").AddComponent<NewUIManager>().UIRoot = new GameObject("UI").transform;
            new GameObject("BuildUI").AddComponent<BuildUI>().OnClickLieMing();
            BlessingUI window = NewUIManager.Instance.UIRoot.GetComponentInChildren<BlessingUI>();
            window.snsReceived(SocialTests.Answered(new GetBlessingDataEvent(), new Hashtable { { "code", 0 }, { "open_blessing", new ArrayList { "1" } },
                { "lottery_bag", new ArrayList() }, { "lottery_bag_size", 12 }, { "gem", 500 }, { "gold", 2 }, { "bag_free_place", 12 }, { "vip_times", 3 } }));

            window.GodGird.GetComponentInChildren<GodOfBlessing>().Button.SendMessage("OnClick");
            Hashtable blessing = new Hashtable { { "item_guid", "g-1" }, { "item_code", "B01" }, { "level", 1 }, { "quality", 1 } };
            window.snsReceived(SocialTests.Answered(new SendBlessOnceEvent(), new Hashtable { { "code", 0 }, { "gold", 1 }, { "open_blessing", new ArrayList { "1" } }, { "items", new ArrayList { blessing } } }));
            NSSnsProxy.Instance.clearQueue(); // the window's asks, which the test answered: not sent, where a server on ServerConfig's port would answer them too
            for (int frame = 0; frame < 5; frame++) Engine.Tick(0.1f);

            Assert.Equal("Wall ward", window.PrefabGird.GetComponentInChildren<HoroscopeItem>().TxtName.text);
            Assert.Equal("1", window.PlayerGold.text);
        }

        // A guild mate's red packet button opens the red packet settings on the bag's red packets; none chosen, the send is
        // refused with its tip; one chosen and sent, the server's answer takes it from the bag.
        [Fact]
        public void RedPacketSentToAGuildMateLeavesTheBag()
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.NewShopConfManager>.Instance, "cnf_item_new_consumables");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            ItemDataManager.Instance.SelfData = new BagItemData();
            ItemDataManager.Instance.SelfData.deserializeBagItems(new Hashtable { { "items", new ArrayList { new Hashtable { { "item_guid", "p-1" }, { "item_code", "red_packet" }, { "stack", 1 } } } } });
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            CocGameManager manager = game.AddComponent<CocGameManager>();
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
            manager.ShopUI = new GameObject("ShopUI");
            manager.ShopUI.transform.parent = new GameObject("UI").transform;

            IxleRia.Player2PlayerProxy.Instance.SendPersonalRedPacket("10002");
            UIPopRedPacketSettings settings = manager.ShopUI.transform.parent.GetComponentInChildren<UIPopRedPacketSettings>();
            settings.OnSendClick();
            Assert.Contains("Choose a red packet to send.", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
            settings.uiRedPackets[0].btnRight.SendMessage("OnClick");
            settings.OnSendClick();
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new SendPersonalRedPacketEvent(), new Hashtable { { "code", 0 }, { "items", new ArrayList { new Hashtable { { "item_guid", "p-1" }, { "item_code", "red_packet" }, { "stack", 0 } } } } }));

            Assert.Empty(ItemDataManager.Instance.getCategories<Conf.RedPacket>(0));
        }
    }
}
