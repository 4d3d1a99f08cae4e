using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Army6Tests : IDisposable
    {
        public void Dispose()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            typeof(IntegratedTrainingManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            CocUI.UIIntegratedCreator.sInstance = null;
            new VillageTests().Dispose();
        }

        // The training window (its 2dtest prefab) on a barracks with a footman queued: the queued
        // troop's card cancels it (its 25 food back, the queue empty); the footman's card's info
        // button shows its page in place of the cards.
        [Fact]
        public void QueuedFootmansCardCancelsItAndItsInfoShowsItsPage()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            Barracks barracks = ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            village.Selected = barracks.gameObject;
            village.Train(WOEObjectID.AID_Footman);
            Assert.Equal(725, PlayerManager.instance.Player.GetFood());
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
            Assert.False(card.gameObject.activeSelf);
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
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, "002_Conf", "Config"))) dir = System.IO.Path.GetDirectoryName(dir);
            string rows = System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "002_Conf", "Config", "cnf_gameplay.json")).TrimEnd().TrimEnd(']');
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
    }
}
