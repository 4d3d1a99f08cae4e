using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ArmyAndBagWindowsTests : IDisposable
    {
        public void Dispose()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            typeof(IntegratedTrainingManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            CocUI.UIIntegratedCreator.sInstance = null;
            new VillageTests().Dispose();
        }

        // The bag window on the mercenary over a bag of one item (stack 2), the item dialog, the game's managers and tips.
        static UIHerosAndBags NewBag(string guid, string code)
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable
            {
                ["capacity"] = 40,
                ["items"] = new ArrayList { new Hashtable { ["item_guid"] = guid, ["item_code"] = code, ["stack"] = 2, ["place"] = 0, ["position"] = 0 } },
            });
            ItemDataManager.Instance.AddHero(new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1 });
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            UnityEngine.Object.Instantiate(Resources.Load<UIItemDialogBox>("2dtest/UIItemDialogBox"));
            UIHerosAndBags bag = UnityEngine.Object.Instantiate(Resources.Load<UIHerosAndBags>("2dtest/UIHerosAndBags"));
            bag.rootHeroUI = new GameObject("HeroUI").AddComponent<HeroUI>();
            bag.setHeroById(WOEObjectID.HID_Mercenary);
            Engine.Tick(0.1f);
            Engine.Tick(0.1f);
            return bag;
        }

        // The training window (its 2dtest prefab) on a barracks with a footman queued: the queued
        // troop's card cancels it (its 10 food back, the queue empty); the footman's card's info
        // button shows its page in place of the cards.
        [Fact]
        public void QueuedFootmansCardCancelsItAndItsInfoShowsItsPage()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            Barracks barracks = ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            village.Selected = barracks.gameObject;
            village.Train(WOEObjectID.AID_Footman);
            Assert.Equal(740, PlayerManager.instance.Player.GetFood());
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item rows just read, not those of an earlier test
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            TrainingUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/TrainingUI")).GetComponent<TrainingUI>();
            window.Init(barracks);

            window.GetComponentInChildren<TrainingSoldierCard>().OnClick();

            Assert.Equal(750, PlayerManager.instance.Player.GetFood());
            Assert.Equal(0, barracks.curUnitNum);
            window.GetComponentInChildren<SoldierCard_Train>().OnInfoClick();
            Assert.True(window.m_InfoUI.gameObject.activeSelf);
            Assert.False(window.m_TrainingRoot.activeSelf);
        }

        // The training window open on a barracks whose footman finishes on its own (its 20 seconds): the camp takes it and
        // the window drops its card (no "Stopped" card whose click gives the footman's food back).
        [Fact]
        public void FootmanFinishedOnItsOwnLeavesNoCardInTheWindow()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            Barracks barracks = ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            MilitaryCamp camp = ArmyTests.Place<MilitaryCamp>(village, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 30);
            village.Selected = barracks.gameObject;
            village.Train(WOEObjectID.AID_Footman);
            TrainingUI window = OpenTrainingWindow(barracks);

            barracks.trainingBuildingData.trainStartTime -= 20;
            barracks.trainingBar.ReinitEndTime(0);
            Engine.Tick(1f);
            Engine.Tick(1f);
            Engine.Tick(1f); // the tip, read once a second, may still show the finishing frame's cards
            foreach (TrainingSoldierCard card in window.GetComponentsInChildren<TrainingSoldierCard>()) card.OnClick();

            Assert.Equal(1, camp.curHoused);
            Assert.Empty(window.GetComponentsInChildren<TrainingSoldierCard>());
            Assert.NotEqual(Conf.LangMappingKeys.ITT_TIP_STOPPED, window.m_Tip.text);
            Assert.Equal(740, PlayerManager.instance.Player.GetFood());
        }

        // The same window on a footman that waits for room (the camp full, 30 of 30, and upgrading: "Stopped"): the camp's
        // upgrade done, the footman goes into it and the window drops its card (no click giving its food back).
        [Fact]
        public void FootmanWaitingForRoomLeavesNoCardInTheWindowWhenTheCampsUpgradeEnds()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            Barracks barracks = ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            MilitaryCampData campData = new MilitaryCampData { objectID = (int)WOEObjectID.BID_MilitaryCamp, level = 1, leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(30, 30), ObjectType.OT_Building) };
            campData.buildingState = (int)WOEStateID.STATE_Upgrade;
            campData.updateEndTime = (int)DalteRen.instance.GetServerTime() + 3600;
            campData.militaryList = new System.Collections.Generic.List<ArmyData> { new ArmyData { avatar_id = (int)WOEObjectID.AID_Footman, num = 30, level = 1 } };
            MilitaryCamp camp = (MilitaryCamp)village.OnCreate(campData);
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, camp.uID, camp.uID); // as the login's LateOnCreate
            village.Selected = barracks.gameObject;
            village.Train(WOEObjectID.AID_Footman);
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas"); // the finish-now's gems
            TrainingUI window = OpenTrainingWindow(barracks);
            barracks.trainingBuildingData.trainStartTime -= 20;
            barracks.trainingBar.ReinitEndTime(0);
            Engine.Tick(1f);
            Engine.Tick(1f);
            Assert.Equal(Conf.LangMappingKeys.ITT_TIP_STOPPED, window.m_Tip.text);

            // the camp's hour passes
            camp.GetComponent<UpgradeBar>().Init(0f, (int)DalteRen.instance.GetServerTime(), 3600);
            Engine.Tick(1f);
            Engine.Tick(1f);
            foreach (TrainingSoldierCard card in window.GetComponentsInChildren<TrainingSoldierCard>()) card.OnClick();

            Assert.Equal(31, camp.curHoused);
            Assert.Empty(window.GetComponentsInChildren<TrainingSoldierCard>());
            Assert.Equal(740, PlayerManager.instance.Player.GetFood());
        }

        // The training window of 2dtest opened on the barracks, with its texts and the bag's items.
        static TrainingUI OpenTrainingWindow(Barracks barracks)
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            TrainingUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/TrainingUI")).GetComponent<TrainingUI>();
            CocGameManager.instance.realTrainUI = window; // as 2dtest wires it
            window.Init(barracks);
            Engine.Tick(0.1f);
            return window;
        }

        // Research takes its level-1 row's hour and 500 food; the research window, opened again on the
        // busy laboratory, finishes it now for the hour's gems (60) in the gem prompt: the footman's
        // level is 2.
        [Fact]
        public void ResearchFinishNowEndsItForGems()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
            Laboratory lab = ArmyTests.Place<Laboratory>(village, new LaboratoryData(), WOEObjectID.BID_Laboratory, 10, 10);
            ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 30, 30);
            village.Selected = lab.gameObject;
            PlayerManager.instance.Player.InitGem(500);
            village.Research(WOEObjectID.AID_Footman);
            Assert.Equal(250, PlayerManager.instance.Player.GetFood());
            Engine.Tick(0.1f);
            Assert.True(lab.isResearch);
            Transform ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).transform;
            BOResearch button = ui.Find("AnchorButtom/BuildingOperate/BOResearch").GetComponent<BOResearch>();
            button.Init(lab); // as CommomUI shows the selected laboratory's buttons
            button.gameObject.SetActive(true);
            button.SendMessage("OnClick");
            GameObject research = ui.Find("ResearchUI").gameObject;

            research.SendMessage("OnFinishNow");
            Assert.Equal("60", CocGameManager.instance.gemPrompUI.confirmUseDiamondNum.text);
            typeof(GemPromptBox).GetMethod("UseDiamond", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.gemPrompUI, null);

            Assert.False(lab.isResearch);
            Assert.Equal(2, PlayerManager.instance.Player.GetSoldierLevel(WOEObjectID.AID_Footman));
            Assert.Equal(440, PlayerManager.instance.Player.GetGem());
        }

        // The integrated window's Info tab (its prefab's SummaryTrainingUI) lists the camp's footman;
        // its card's remove, confirmed in the dialog, takes it out of the camp (what the save sends).
        [Fact]
        public void IntegratedInfoTabRemovesACampTroop()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item rows just read, not those of an earlier test
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            MilitaryCampData campData = new MilitaryCampData();
            campData.militaryList = new System.Collections.Generic.List<ArmyData> { new ArmyData { avatar_id = (int)WOEObjectID.AID_Footman, num = 1, level = 1 } };
            MilitaryCamp camp = ArmyTests.Place<MilitaryCamp>(village, campData, WOEObjectID.BID_MilitaryCamp, 30, 30);
            IntegratedTrainingManager.Instance.LoadTrainingData(new CocData.IntegratedTrainingData());
            IntegratedTrainingManager.Instance.Data.InitRuntimeDatas();
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            CocGameManager.instance.ShopUI.transform.SetParent(new GameObject("UI").transform); // the windows' root

            CocUI.UIIntegratedCreator window = CocUI.UIIntegratedCreator.Open(CocUI.UIIntegratedCreator.IntegratedTab.Info);
            Engine.Tick(0.02f);
            Transform card = window.transform.Find("TabInfo/Camp/CampCard(Clone)");
            card.GetComponent<SoldierCard_Camp>().OnRemovedCampArmy();
            DalteRen.instance.dialogUI.SendMessage("OnOKClick");

            Assert.Empty(camp.militaryList);
        }

        // With an alchemy factory (its prefab and rows), the integrated window's Magic tab trains the
        // lightning spell for 100 food; the queue's finish-now, confirmed in the gem prompt, puts it
        // among the factory's spells (its alchemy list, what the save sends).
        [Fact]
        public void MagicTabTrainsASpellAndFinishesItNow()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_AlchemyFactory] = Resources.Load<WOEObject>("Buildings/BID_AlchemyFactory");
            VillageTests.Parse(Conf.BaseConf<Conf.MagicConfManager>.Instance, "cnf_client_magics");
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
            string dir = AppContext.BaseDirectory;
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, "Assets", "Config"))) dir = System.IO.Path.GetDirectoryName(dir);
            string rows = System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "Assets", "Config", "cnf_gameplay.json")).TrimEnd().TrimEnd(']');
            VillageTests.ParseText(Conf.BaseConf<Conf.GameplayConfManager>.Instance, rows + ",{\"key\":\"IntegratedTraining\",\"data\":\"1\"}]");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item rows just read, not those of an earlier test
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            AlchemyFactory factory = ArmyTests.Place<AlchemyFactory>(village, new AlchemyData(), WOEObjectID.BID_AlchemyFactory, 10, 10);
            IntegratedTrainingManager.Instance.LoadTrainingData(new CocData.IntegratedTrainingData());
            IntegratedTrainingManager.Instance.Data.InitRuntimeDatas();
            PlayerManager.instance.Player.InitGem(500);
            CocGameManager.instance.ShopUI.transform.SetParent(new GameObject("UI").transform); // the windows' root

            CocUI.UIIntegratedCreator window = CocUI.UIIntegratedCreator.Open(CocUI.UIIntegratedCreator.IntegratedTab.Magic);
            Engine.Tick(0.02f);
            MagicCard_Train card = window.transform.Find("TabMagic/m_MagicCardsRoot/MagicCard(Train)(Clone)").GetComponent<MagicCard_Train>();
            card.OnPress(true);
            card.OnPress(false);
            Assert.Equal(650, PlayerManager.instance.Player.GetFood());
            Assert.Equal(1, factory.curUnitNum);
            window.transform.Find("TabMagic").SendMessage("OnFinishNow");
            typeof(GemPromptBox).GetMethod("UseDiamond", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.gemPrompUI, null);

            Assert.Equal(0, factory.curUnitNum);
            ArmyData spell = Assert.Single(factory.AlchemyList);
            Assert.Equal((int)WOEObjectID.TMID_MagicLighting, spell.avatar_id);
            Assert.Equal(499, PlayerManager.instance.Player.GetGem());
        }

        // The shrine's slot: the mercenary set to defend at a confirmed rally point, its defence
        // cancelled: the hero back with the shrine (the hero data the save sends), the rally point gone, from the kept village too.
        [Fact]
        public void ShrineSlotHeroCancelsItsDefence()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            HeroData hero = PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary];
            shrine.Defence(WOEObjectID.HID_Mercenary);
            village.Build();
            Engine.Tick(0.1f);
            Assert.NotEqual(-1, hero.defencePos);
            WOEObject rp = Assert.Single(village.GetObjectsFromType(WOEObjectID.BID_RallyPoint, true));

            shrine.CancelDefence(WOEObjectID.HID_Mercenary);
            Engine.Tick(0.02f);
            Assert.Equal(-1, hero.defencePos);
            Assert.Equal(0, village.GetBuildingCount(WOEObjectID.BID_RallyPoint));
            Assert.Contains(rp.uID, PlayerManager.instance.Player.deleteBuildingList); // the save deletes the kept one
            Assert.True(hero.IsDirty);
        }

        // The smithy's decompose page during the anvil's countdown: its clear button asks, the dialog's OK sends
        // item.clearDecomposeCD, whose answer (the gems left) ends the countdown: the gems are the server's, and the
        // decompose button takes the sword (no cooling tip).
        [Fact]
        public void AnvilsClearButtonEndsItsCountdownForGems()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item rows just read, not those of an earlier test
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable
            {
                ["capacity"] = 40,
                ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 0 } },
            });
            ItemDataManager.Instance.SelfData.next_decompose_ts = ItemDataManager.Instance.UnixStamp(DateTime.Now) + 60;
            PlayerManager.instance.Player.InitGem(500);
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>();
            UnityEngine.Object.Instantiate(Resources.Load<UIItemDialogBox>("2dtest/UIItemDialogBox"));
            UIBlacksmithshopCreator.sInstance = null;
            UIBlacksmithshopCreator shop = UnityEngine.Object.Instantiate(Resources.Load<UIBlacksmithshopCreator>("2dtest/UIBlacksmithshop"));
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);
            shop.transform.Find("Tabs/Decompose").gameObject.SendMessage("OnClick");
            for (int i = 0; i < 5; i++) Engine.Tick(0.1f);

            shop.transform.Find("Decompose/CD/Clear").gameObject.SendMessage("OnClick");
            Assert.Contains("Cost 1 Gems to clear CD?", string.Join("|", Array.ConvertAll(DalteRen.instance.dialogUI.GetComponentsInChildren<UILabel>(), l => l.text)));
            DalteRen.instance.dialogUI.SendMessage("OnOKClick");
            shop.transform.Find("Decompose").GetComponent<UIDecompose>().snsReceived(SocialTests.Answered(new InvClearDecomposedCDEvent(), new Hashtable { ["code"] = 0, ["gem"] = 499 }));

            Assert.Equal(499, PlayerManager.instance.Player.GetGem());
            Assert.True(ItemDataManager.Instance.CountDown <= 0);
            shop.transform.Find("Decompose/Items").GetChild(0).gameObject.SendMessage("OnClick");
            shop.transform.Find("Decompose/Decompose").gameObject.SendMessage("OnClick");
            Assert.DoesNotContain("The anvil is still cooling", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }

        // The lottery machine (as a coin opens it, on the bronze slot), its silver button: the silver slot counts the bag's
        // two silver coins and shows the server's silver gifts; its spin and its multi-spin each take a silver coin
        // (lottery.useLotteryItem's answers) and stop on the drawn gift.
        [Fact]
        public void SilverSlotSpinsTheSilverCoins()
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
                    new Hashtable { ["item_guid"] = "coin-1", ["item_code"] = "2040001", ["stack"] = 1, ["place"] = 0, ["position"] = 0 },
                    new Hashtable { ["item_guid"] = "coin-2", ["item_code"] = "2040002", ["stack"] = 2, ["place"] = 0, ["position"] = 1 },
                },
            });
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            CocGameManager.instance.ShopUI.transform.parent = new GameObject("UI").transform; // the machine opens beside the shop
            IxleRia.WoeLuaProxy.Instance.OpenLotteryGift(); // as the bag's coin opens it
            UILotteryMachine machine = UILotteryMachine.sInstance;

            machine.SendMessage("OpenSliverSlot");
            Assert.Equal("2", machine.txtCoins.text);
            Hashtable gold = new Hashtable { ["uid"] = 11, ["res"] = 1, ["item_code"] = "", ["stack"] = 2000 }, gem = new Hashtable { ["uid"] = 12, ["res"] = 4, ["item_code"] = "", ["stack"] = 20 };
            machine.snsReceived(SocialTests.Answered(new RequestLotteryItems(), new Hashtable { ["code"] = 0, ["time"] = 1, ["next_time"] = 0,
                ["bronze_gifts"] = new ArrayList(), ["sliver_gifts"] = new ArrayList { gold, gem }, ["gold_gifts"] = new ArrayList() }));
            Engine.Tick(0.1f);
            machine.SendMessage("OnSlotClick");
            NSSnsProxy.Instance.clearQueue(); // the spin's lottery.useLotteryItem, which the test answers: not sent, where a server on ServerConfig's port would answer it too
            machine.snsReceived(SocialTests.Answered(new UseLotteryItem(), new Hashtable { ["code"] = 0, ["drop_item"] = 12, ["next_time"] = 0,
                ["use_item"] = new Hashtable { ["item_guid"] = "coin-2", ["item_code"] = "2040002", ["stack"] = 1 } }));
            for (int i = 0; i < 40; i++) Engine.Tick(0.1f);
            Assert.Contains("Congratulation", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
            Assert.Equal("1", machine.txtCoins.text);
            machine.SendMessage("OnMultiSlotClick");
            NSSnsProxy.Instance.clearQueue();
            machine.snsReceived(SocialTests.Answered(new UseLotteryItem(), new Hashtable { ["code"] = 0, ["drop_item"] = 11, ["next_time"] = 0,
                ["use_item"] = new Hashtable { ["item_guid"] = "coin-2", ["item_code"] = "2040002", ["stack"] = 0 } }));
            for (int i = 0; i < 40; i++) Engine.Tick(0.1f);

            Assert.Equal("0", machine.txtCoins.text);
            Assert.Equal(1, ItemDataManager.Instance.getLeftNumber("2040001"));
        }

        // The bag's energy drink (its cnf_item_energies row), used from its card's dialog, sends item.useItem of the
        // energy type; the answer (one drink left, the energy now 15) sets the single player's energy and takes the drink.
        [Fact]
        public void EnergyDrinkFromTheBagSetsTheEnergy()
        {
            UIHerosAndBags bag = NewBag("drink-1", "energy_drink");

            bag.rootBagItems.transform.GetChild(0).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new InvUseItemEvent(), new Hashtable
            {
                ["code"] = 0, ["effect"] = new Hashtable { ["energy_num"] = 15 },
                ["item"] = new Hashtable { ["item_guid"] = "drink-1", ["item_code"] = "energy_drink", ["stack"] = 1, ["place"] = 0, ["position"] = 0 },
            }));

            Assert.Equal(15, (int)PlayerManager.instance.singleData.mCurrentEnergy);
            Assert.Equal(1, ItemDataManager.Instance.getLeftNumber("energy_drink"));
        }

        // The bag's hero recovery (its cnf_item_alchemies row): its card's dialog gives the minutes it takes off a recovery; its
        // destroy button and the prompt's OK throw it away (item.deleteItem).
        [Fact]
        public void HeroRecoverysCardGivesItsMinutesAndIsThrownAway()
        {
            UIHerosAndBags bag = NewBag("recovery-1", "hero_recovery");
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();

            bag.rootBagItems.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Contains("Takes 60 minutes off a wounded hero's recovery.", UIItemDialogBox.sInstance.willItRef.txtProperty.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Destroy").SendMessage("OnClick");
            DalteRen.instance.dialogUI.SendMessage("OnOKClick");

            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Assert.Equal(0, ItemDataManager.Instance.getLeftNumber("hero_recovery"));
        }

        // The bag's gift box (its cnf_item_gifts row), its card's dialog named and described (as its throw-away prompt names
        // it), used: the scene's gift slot (2dtest's UIFortune) opens on the box's gifts and asks item.useGift; the answer
        // (the box as left, the potion it gave) puts the potion in the bag, and the slot stops on it. With the other box
        // left, its next button opens that one.
        [Fact]
        public void GiftBoxOpensTheGiftSlotOnItsGift()
        {
            UIHerosAndBags bag = NewBag("gift-1", "gift_box");
            UIFortune slot = UnityEngine.Object.Instantiate(Resources.Load<UIFortune>("2dtest/UIFortune"));
            new GameObject("CocMusicManager").AddComponent<CocMusicManager>();

            bag.rootBagItems.transform.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.Equal("Gift box", UIItemDialogBox.sInstance.willItRef.itName.text);
            Assert.StartsWith("Opens on one of its gifts.", UIItemDialogBox.sInstance.willItRef.txtProperty.text);
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");
            Engine.Tick(0.02f);
            Engine.Tick(0.02f);
            Assert.True(slot.uiRoot.activeSelf);
            slot.snsReceived(SocialTests.Answered(new InvUseGiftEvent(), new Hashtable
            {
                ["code"] = 0, ["item"] = new Hashtable { ["item_guid"] = "gift-1", ["item_code"] = "gift_box", ["stack"] = 1, ["place"] = 0, ["position"] = 0 },
                ["items"] = new ArrayList { new Hashtable { ["item_guid"] = "potion-9", ["item_code"] = "exp_potion", ["stack"] = 1, ["place"] = 0, ["position"] = 1 } },
            }));
            for (int i = 0; i < 400 && !slot.btnNext.isEnabled; i++) Engine.Tick(0.05f);

            Assert.Equal(1, ItemDataManager.Instance.getLeftNumber("exp_potion"));
            Assert.Equal("1", slot.txtLeftNumber.text);
            Assert.True(slot.btnNext.isEnabled);
        }

        // Athena bought (her hero data, as shop.buyHero's answer gives it): the hero window on the shrine, its second hero
        // button shows her page (her name, 0 of her level's 150 experience) and her skill button her skill page.
        [Fact]
        public void SecondHeroButtonShowsAthenasPage()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.HID_Athena] = Resources.Load<WOEObject>("Avatar/HID_Athena");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            HeroData athena = new HeroData { objectID = (int)WOEObjectID.HID_Athena, level = 1 };
            PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Athena] = athena;
            ItemDataManager.Instance.AddHero(athena);
            PlayerManager.instance.Player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            HeroUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            window.Init(shrine);

            window.SendMessage("OnHero2Click");
            Assert.Equal("Athena", window.titleLbl.text);
            Assert.Equal("150", window.expNeedLbl.text);
            window.SendMessage("OnClickSkill");
            Assert.True(window.skillUI.gameObject.activeSelf);
        }
    }
}
