using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The bag window (2dtest's UIHerosAndBags in the hero window) and its item dialog; the village as VillageTests sets it up.
    public class BagTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The player's bag from a getItems answer (a potion and a sword, room for capacity) shown in the bag window on the mercenary.
        internal static UIHerosAndBags NewBag(int capacity)
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable
            {
                ["capacity"] = capacity,
                ["items"] = new ArrayList
                {
                    new Hashtable { ["item_guid"] = "potion-1", ["item_code"] = "exp_potion", ["stack"] = 3, ["place"] = 0, ["position"] = 0 },
                    new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 1 },
                    new Hashtable { ["item_guid"] = "coin-1", ["item_code"] = "2040001", ["stack"] = 1, ["place"] = 0, ["position"] = 2 },
                },
            });
            ItemDataManager.Instance.AddHero(new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1 });
            UnityEngine.Object.Instantiate(Resources.Load<UIItemDialogBox>("2dtest/UIItemDialogBox"));
            UIHerosAndBags bag = UnityEngine.Object.Instantiate(Resources.Load<UIHerosAndBags>("2dtest/UIHerosAndBags"));
            bag.rootHeroUI = new GameObject("HeroUI").AddComponent<HeroUI>();
            bag.setHeroById(WOEObjectID.HID_Mercenary);
            Engine.Tick(0.1f);
            Engine.Tick(0.1f);
            return bag;
        }

        static void Click(string path) { GameObject.Find(path).SendMessage("OnClick"); }

        // The sword's card in the bag, its dialog's equip: the sword goes onto the mercenary and the move goes to the server.
        [Fact]
        public void SwordFromTheBagIsEquippedAndSent()
        {
            UIHerosAndBags bag = NewBag(40);
            int queued = NSSnsProxy.Instance.QueueCount;
            Inv.Item sword = ItemDataManager.Instance.SelfData.getItemByGuid("sword-1");
            bag.rootBagItems.transform.GetChild(1).gameObject.SendMessage("OnClick");
            Click("UIItemDialogBox(Clone)/Root/Buttons/Confirm");

            Assert.Equal(Inv.Item.InTheHero, (int)sword.place);
            Assert.Equal(1, bag.rootHeroEquipments.transform.childCount);
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
        }

        // The harmless mistake: the equipped sword taken off when the bag's one cell holds the potion stays on, with the tip.
        [Fact]
        public void SwordTakenOffIntoAFullBagStaysOn()
        {
            UIHerosAndBags bag = NewBag(1);
            Inv.Item sword = ItemDataManager.Instance.SelfData.getItemByGuid("sword-1");
            bag.rootBagItems.transform.GetChild(1).gameObject.SendMessage("OnClick");
            Click("UIItemDialogBox(Clone)/Root/Buttons/Confirm");
            bag.rootHeroEquipments.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Click("UIItemDialogBox(Clone)/Root/Buttons/Confirm");
            Engine.Tick(0.1f);

            Assert.Equal(Inv.Item.InTheHero, (int)sword.place);
            Assert.Contains("Bag is full!", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }

        // The harmless mistake: the equipped sword dropped onto the potion's card stays on, with the tip.
        [Fact]
        public void EquippedSwordDroppedOnThePotionStaysOn()
        {
            UIHerosAndBags bag = NewBag(40);
            Inv.Item sword = ItemDataManager.Instance.SelfData.getItemByGuid("sword-1");
            bag.rootBagItems.transform.GetChild(1).gameObject.SendMessage("OnClick");
            Click("UIItemDialogBox(Clone)/Root/Buttons/Confirm");
            bag.rootBagItems.transform.GetChild(0).gameObject.SendMessage("OnDrop", bag.rootHeroEquipments.transform.GetChild(0).gameObject);

            Assert.Equal(Inv.Item.InTheHero, (int)sword.place);
            Assert.Contains("Equipment position not fit.", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }
    

        // The item info panel on the sword's card in the bag offers its arm button, which puts it on the mercenary; on the worn
        // sword's card, its unarm button.
        [Fact]
        public void InfoPanelOffersArmInTheBagAndUnarmOnTheHero()
        {
            UIHerosAndBags bag = NewBag(40);
            GameObject panel = new GameObject("UIInfoManager");
            panel.SetActive(false);
            UIInfoManager info = panel.AddComponent<UIInfoManager>();
            Engine.FillBlankParts(info);
            panel.SetActive(true);
            Engine.Tick(0.1f);
            info.open(bag.rootBagItems.transform.GetChild(1).GetComponent<UIItemRef>());
            Assert.True(info.btnArm.gameObject.activeSelf);
            Assert.False(info.btnUnarm.gameObject.activeSelf);
            info.btnArm.gameObject.SendMessage("OnClick");
            info.open(bag.rootHeroEquipments.transform.GetChild(0).GetComponent<UIItemRef>());

            Assert.True(info.btnUnarm.gameObject.activeSelf);
            Assert.False(info.btnArm.gameObject.activeSelf);
        }

        // The bronze coin's card, used: the lottery machine opens on the server's gifts; its spin takes the coin
        // (lottery.useLotteryItem) and stops on the gift the server drew, with the tip; with no coin left it offers the shop.
        [Fact]
        public void CoinSpinsTheLotteryToTheDrawnGift()
        {
            UIHerosAndBags bag = NewBag(40);
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            CocGameManager.instance.ShopUI.transform.parent = new GameObject("UI").transform; // the machine opens beside the shop
            bag.rootBagItems.transform.GetChild(2).gameObject.SendMessage("OnClick");
            Click("UIItemDialogBox(Clone)/Root/Buttons/Confirm");
            UILotteryMachine machine = UILotteryMachine.sInstance;
            Hashtable gold = new Hashtable { ["uid"] = 1, ["res"] = 1, ["item_code"] = "", ["stack"] = 500 }, gem = new Hashtable { ["uid"] = 2, ["res"] = 4, ["item_code"] = "", ["stack"] = 5 };
            machine.snsReceived(SocialTests.Answered(new RequestLotteryItems(), new Hashtable { ["code"] = 0, ["time"] = 1, ["next_time"] = 0, ["bronze_gifts"] = new ArrayList { gold, gem } }));
            Engine.Tick(0.1f);
            machine.SendMessage("OnSlotClick");
            NSSnsProxy.Instance.clearQueue(); // the spin's lottery.useLotteryItem, which the test answers: not sent, where a server on ServerConfig's port would answer it too
            machine.snsReceived(SocialTests.Answered(new UseLotteryItem(), new Hashtable { ["code"] = 1 })); // a refused spin stops the wheel
            Assert.Equal("Ready", typeof(UILotteryMachine).GetField("mStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine).ToString());
            machine.SendMessage("OnSlotClick");
            NSSnsProxy.Instance.clearQueue();
            machine.snsReceived(SocialTests.Answered(new UseLotteryItem(), new Hashtable { ["code"] = 0, ["drop_item"] = 2, ["next_time"] = 0,
                ["use_item"] = new Hashtable { ["item_guid"] = "coin-1", ["item_code"] = "2040001", ["stack"] = 0 } }));
            for (int i = 0; i < 40; i++) Engine.Tick(0.1f);

            Assert.Contains("Congratulation", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
            Assert.Null(ItemDataManager.Instance.SelfData.getItemByGuid("coin-1"));
            machine.SendMessage("OnSlotClick");
            Assert.True(machine.rootPrompt.activeSelf);
        }
    }
}
