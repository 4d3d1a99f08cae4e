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
        static UIHerosAndBags NewBag(int capacity)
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
            Assert.Contains("The bag is full", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }
    }
}
