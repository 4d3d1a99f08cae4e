using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The smithy's forge window (2dtest's UIBlacksmithshop); the village as VillageTests sets it up.
    public class ForgeTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The forge window (its pages ticked in) over a bag of two iron swords, three potions, a sword plan and two amulets.
        static UIBlacksmithshopCreator NewForge()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable
            {
                ["capacity"] = 40,
                ["items"] = new ArrayList
                {
                    new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 0 },
                    new Hashtable { ["item_guid"] = "sword-2", ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 1 },
                    new Hashtable { ["item_guid"] = "potion-1", ["item_code"] = "exp_potion", ["stack"] = 3, ["place"] = 0, ["position"] = 2 },
                    new Hashtable { ["item_guid"] = "plan-1", ["item_code"] = "sword_plan", ["stack"] = 1, ["place"] = 0, ["position"] = 3 },
                    new Hashtable { ["item_guid"] = "amulet-1", ["item_code"] = "merc_amulet", ["stack"] = 1, ["place"] = 0, ["position"] = 4 },
                    new Hashtable { ["item_guid"] = "amulet-2", ["item_code"] = "worn_amulet", ["stack"] = 1, ["place"] = 0, ["position"] = 5 },
                },
            });
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>();
            UnityEngine.Object.Instantiate(Resources.Load<UIItemDialogBox>("2dtest/UIItemDialogBox"));
            UIBlacksmithshopCreator.sInstance = null;
            UIBlacksmithshopCreator shop = UnityEngine.Object.Instantiate(Resources.Load<UIBlacksmithshopCreator>("2dtest/UIBlacksmithshop"));
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            return shop;
        }

        // Two iron swords in the bag, the forge window open on its enhancement page: the first sword's card (its dialog's
        // category Weapon), confirmed, is chosen; the enhance button; item.enhanceItem170901's answer (the other sword used up) raises its level.
        [Fact]
        public void SwordIsEnhancedWithTheOtherSword()
        {
            UIBlacksmithshopCreator shop = NewForge();
            Transform cards = shop.transform.Find("Enhancement/BagItems");
            cards.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Equal("Weapon", UIItemDialogBox.sInstance.willItRef.txtCategory.text);
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");
            shop.transform.Find("Enhancement/Root/Enhance").gameObject.SendMessage("OnClick");
            UIEnhancement.sInstance.snsReceived(SocialTests.Answered(new InvEnhanceItemEvent(), new Hashtable
            {
                ["code"] = 0, ["result"] = 1,
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-2", ["item_code"] = "iron_sword", ["stack"] = 0 } },
            }));
            Engine.Tick(0.1f);

            Assert.Equal(1, (int)ItemDataManager.Instance.SelfData.getItemByGuid("sword-1").level);
            Assert.Equal(1, cards.childCount);
            Assert.Contains("Enhance Successful", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }

        // The enhance button, then the decompose tab and back to the enhancement page before the answer comes (the page
        // reloads, its choice cleared): item.enhanceItem170901's answer still raises the sent sword's level.
        [Fact]
        public void EnhanceAnsweredAfterThePageReloadsRaisesTheSentSword()
        {
            UIBlacksmithshopCreator shop = NewForge();
            shop.transform.Find("Enhancement/BagItems").GetChild(0).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");
            shop.transform.Find("Enhancement/Root/Enhance").gameObject.SendMessage("OnClick");
            shop.transform.Find("Tabs/Decompose").gameObject.SendMessage("OnClick");
            shop.transform.Find("Tabs/Enhance").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            UIEnhancement.sInstance.snsReceived(SocialTests.Answered(new InvEnhanceItemEvent(), new Hashtable
            {
                ["code"] = 0, ["result"] = 1,
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-2", ["item_code"] = "iron_sword", ["stack"] = 0 } },
            }));

            Assert.Equal(1, (int)ItemDataManager.Instance.SelfData.getItemByGuid("sword-1").level);
            Assert.Null(ItemDataManager.Instance.SelfData.getItemByGuid("sword-2"));
        }
        // The decompose page: a sword's card goes onto the anvil; the decompose button; item.decomposeItems140909's
        // answer (the sword used up, a potion gained) leaves one sword in the bag and the potion beside it.
        [Fact]
        public void SwordIsDecomposedIntoAPotion()
        {
            UIBlacksmithshopCreator shop = NewForge();
            shop.transform.Find("Tabs/Decompose").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            shop.transform.Find("Decompose/Items").GetChild(0).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Decompose").gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose").GetComponent<UIDecompose>().snsReceived(SocialTests.Answered(new InvDecomposedItemsEvent(), new Hashtable
            {
                ["code"] = 0, ["item_codes"] = new ArrayList(),
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 0 } },
                ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "potion-1", ["item_code"] = "exp_potion", ["stack"] = 1 } },
            }));

            Assert.Null(ItemDataManager.Instance.SelfData.getItemByGuid("sword-1"));
            Assert.Equal(1, (int)ItemDataManager.Instance.SelfData.getItemByGuid("potion-1").stack);
        }

        // Both swords onto the anvil, the decompose button: item.decomposeItems140909's answer (a potion from each, as the
        // server lists them) shows the two potions gained on the anvil's broken-down slot.
        [Fact]
        public void DecomposedSwordsShowThePotionsGained()
        {
            UIBlacksmithshopCreator shop = NewForge();
            shop.transform.Find("Tabs/Decompose").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            shop.transform.Find("Decompose/Items").GetChild(0).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Items").GetChild(1).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Decompose").gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose").GetComponent<UIDecompose>().snsReceived(SocialTests.Answered(new InvDecomposedItemsEvent(), new Hashtable
            {
                ["code"] = 0, ["item_codes"] = new ArrayList { new Hashtable { ["item_code"] = "exp_potion", ["num"] = 1 }, new Hashtable { ["item_code"] = "exp_potion", ["num"] = 1 } },
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 0 }, new Hashtable { ["item_guid"] = "sword-2", ["item_code"] = "iron_sword", ["stack"] = 0 } },
                ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "potion-1", ["item_code"] = "exp_potion", ["stack"] = 5 } },
            }));

            Transform broken = shop.transform.Find("Decompose/Broken0");
            Assert.True(broken.gameObject.activeSelf);
            Assert.Equal("2", broken.GetComponent<UIBrokenRef>().txtNum.text);
        }

        // The compound page: the sword plan's card, confirmed, is chosen; the forge button; item.compoundItemV2's
        // answer (the plan and two potions used up, a new sword) puts the sword into the bag and takes the plan out.
        [Fact]
        public void PlanIsCompoundedIntoASword()
        {
            UIBlacksmithshopCreator shop = NewForge();
            shop.transform.Find("Tabs/Integrate").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            shop.transform.Find("Integrate/Plans").GetChild(0).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");
            shop.transform.Find("Integrate/Forge").gameObject.SendMessage("OnClick");
            UIIntegrate.sInstance.snsReceived(SocialTests.Answered(new InvCompoundItemEvent(), new Hashtable
            {
                ["code"] = 0, ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-3", ["item_code"] = "iron_sword", ["stack"] = 1 } },
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "plan-1", ["item_code"] = "sword_plan", ["stack"] = 0 } },
            }));

            Assert.NotNull(ItemDataManager.Instance.SelfData.getItemByGuid("sword-3"));
            Assert.Null(ItemDataManager.Instance.SelfData.getItemByGuid("plan-1"));
        }

        // A plan that also asks 10 food: its card, confirmed, shows the player's food against the 10 on the compound page.
        [Fact]
        public void PlanAskingFoodShowsThePlayersFood()
        {
            UIBlacksmithshopCreator shop = NewForge();
            ((Conf.CompoundsConf)Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig("sword_plan")).require_rescoure = "[{\"res\":1,\"number\":10}]";
            PlayerManager.instance.Player.InitFood(750);
            PlayerManager.instance.Player.InitIron(0);
            shop.transform.Find("Tabs/Integrate").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            shop.transform.Find("Integrate/Plans").GetChild(0).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");

            Assert.Equal("750/10", shop.transform.Find("Integrate/Root/Req1").GetComponent<UIRequiredRef>().txtRequireds.text);
        }

        // The harmless mistake: a sword decomposed (the answer starts the anvil's countdown), the other sword onto the anvil,
        // the decompose button again: the countdown's tip, and the sword stays on the anvil.
        [Fact]
        public void SecondDecomposeWithinTheCountdownShowsItsTip()
        {
            UIBlacksmithshopCreator shop = NewForge();
            shop.transform.Find("Tabs/Decompose").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            Transform cards = shop.transform.Find("Decompose/Items");
            cards.GetChild(0).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Decompose").gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose").GetComponent<UIDecompose>().snsReceived(SocialTests.Answered(new InvDecomposedItemsEvent(), new Hashtable
            {
                ["code"] = 0, ["item_codes"] = new ArrayList(), ["items"] = new ArrayList(),
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 0 } },
            }));
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            cards.GetChild(cards.childCount - 1).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Decompose").gameObject.SendMessage("OnClick");
            Engine.Tick(0.1f);

            Assert.Contains("Cooldown...", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
            Assert.NotNull(ItemDataManager.Instance.SelfData.getItemByGuid("sword-2"));
        }

        // The amulet's item dialog (as the bag opens it), its sacrifice button: the sacrifice window lists the worn amulet
        // (the one code the amulet takes, not the amulet itself); its card chosen, the sacrifice button; item.enhanceArtifact's
        // answer (the worn amulet used up, the amulet a level up) is kept in the bag.
        [Fact]
        public void AmuletIsFedWithTheWornAmulet()
        {
            NewForge();
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            CocGameManager.instance.heroUI.transform.parent = new GameObject("UI").transform; // the sacrifice window opens beside the hero window
            Inv.Item amulet = ItemDataManager.Instance.SelfData.getItemByGuid("amulet-1");
            GameObject bag = new GameObject("Bag");
            UIItemDialogBox.sInstance.OpenDialogArmed(ItemDataManager.Instance.createUIItemRef(bag, bag, amulet), null, null, null);
            Assert.Equal("Artifact I", UIItemDialogBox.sInstance.willItRef.txtCategory.text);
            CocUI.UISacrifice.sInstance = null;
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Sacrifice").SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            Transform cards = CocUI.UISacrifice.sInstance.rootUIBag.transform;
            Assert.Equal("amulet-2", Assert.Single(cards.GetComponentsInChildren<UIItemRef>()).itRef.item_guid);
            cards.GetChild(0).gameObject.SendMessage("OnClick");
            CocUI.UISacrifice.sInstance.btnSacrifice.gameObject.SendMessage("OnClick");
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new InvSacrificeItemsEvent(), new Hashtable
            {
                ["code"] = 0, ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "amulet-1", ["item_code"] = "merc_amulet", ["stack"] = 1, ["level"] = 1, ["exp"] = 0 } },
                ["use_items"] = new ArrayList { new Hashtable { ["item_guid"] = "amulet-2", ["item_code"] = "worn_amulet", ["stack"] = 0 } },
            }));

            Assert.Equal(1, (int)amulet.level);
            Assert.Null(ItemDataManager.Instance.SelfData.getItemByGuid("amulet-2"));
        }
    }
}
