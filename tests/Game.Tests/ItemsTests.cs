using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shop, the bag, VIP and the forge through 2dtest's windows; the village as VillageTests sets it up.
    public class ItemsTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // A village with 2dtest's shop window (under CocGameManager.ShopUI and BuildUI.shopUI), its gem prompt, the shop's
        // tables and 500 gems.
        static ShopUI NewShop()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ShopItemConfManager>.Instance, "cnf_client_shopitems");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemLimitedConfManager>.Instance, "cnf_client_itemlimiteds");
            Conf.BaseConf<Conf.ItemLimitedConfManager>.Instance.InitPlayerData();
            VillageTests.Parse(Conf.BaseConf<Conf.NewShopConfManager>.Instance, "cnf_item_new_consumables");
            ShopItemDatabase.InitShopItemDatabase();
            new GameObject("RecAchArrowRoot").AddComponent<RecAchArrowRoot>();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>();
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            CocGameManager manager = game.AddComponent<CocGameManager>();
            manager.ShopUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ShopUI"));
            Engine.FillBlankParts(manager);
            manager.buildUI.shopUI = manager.ShopUI.GetComponent<ShopUI>();
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
            PlayerManager.instance.Player.InitGem(500);
            DalteRen.instance.SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            return manager.buildUI.shopUI;
        }

        static void ClickShield(ShopUI shop, int nth)
        {
            typeof(BuildUI).GetMethod("OnShieldClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.buildUI, null);
            shop.m_2ndMenuItemsGrid.transform.GetChild(nth).gameObject.SendMessage("OnClick");
        }

        // The shield button's first card, a day's shield for 100 gems, confirmed in the gem prompt: the player is shielded,
        // and the shield's buy time (its cooldown) goes to the server with the save that pays for it.
        [Fact]
        public void ShieldBoughtWithGemsShieldsThePlayer()
        {
            ShopUI shop = NewShop();
            ClickShield(shop, 0);
            typeof(GemPromptBox).GetMethod("UseDiamond", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.gemPrompUI, null);

            Conf.WOEItemConf shield = PlayerManager.instance.GetItemData(WOEObjectID.IID_SHIELD_DAY);
            Assert.True(shield.lastBuyTime > 0);
            Assert.Equal(500, PlayerManager.instance.Player.GetGem()); // the save reports the shield, the server takes its gems
            Assert.True(PlayerManager.instance.Player.GetShieldTime() > 0);
        }

        // A week's shield costs 1000 gems: with 500 the gem prompt offers the gem shop instead.
        [Fact]
        public void ShieldWithTooFewGemsOffersTheGemShop()
        {
            ShopUI shop = NewShop();
            ClickShield(shop, 1);

            Assert.True(CocGameManager.instance.gemPrompUI.enterGemShopRoot.activeSelf);
            Assert.Equal(0, PlayerManager.instance.GetItemData(WOEObjectID.IID_SHIELD_WEEK).lastBuyTime);
        }

        // The login's getShops gives each limited item its last buy time: a shield bought before keeps its cooldown.
        [Fact]
        public void LoginShopsKeepTheShieldsBuyTime()
        {
            NewShop();
            var shop = new System.Collections.Hashtable { ["shop_code"] = 2001, ["last_buy_time"] = 123 };
            GetAllItemsEvent.SetShopsData(new System.Collections.Hashtable { ["ret"] = true, ["items"] = new System.Collections.ArrayList { shop } });

            Assert.Equal(123, PlayerManager.instance.GetItemData(WOEObjectID.IID_SHIELD_DAY).lastBuyTime);
            Assert.Equal(0, PlayerManager.instance.GetItemData(WOEObjectID.IID_SHIELD_WEEK).lastBuyTime);
        }

        // The VIP button opens the VIP preview: the player's level (0 of a cost of 0, the role's vip) and, a card a level,
        // what each level gives (cnf_client_vips).
        [Fact]
        public void VipButtonShowsTheLevelAndWhatEachGives()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            PlayerManager.instance.Player.vip = new VipData();
            GameObject chooser = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/AutoUIChooser"));
            Engine.Tick(0.02f);

            chooser.transform.Find("btnVip").SendMessage("OnClick");
            for (int frame = 0; frame < 3; frame++) Engine.Tick(0.1f);

            Assert.Equal("VIP 0", VipPreviewUI.sInstance.vipBar.txtVipVal.text);
            PrivilegeCard[] cards = VipPreviewUI.sInstance.RootPrevileges.GetComponentsInChildren<PrivilegeCard>();
            Assert.Equal(2, cards.Length);
            Assert.Equal("Challenge chance 2 (daily)\nHealth potion X1\n", cards[0].txtPrevilege.text);
        }
    }
}
