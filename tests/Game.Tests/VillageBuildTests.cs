using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's build, remove, repair, research and hero jobs, in the army's village (ArmyTests).
    public class VillageBuildTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // the army's village with the given prefabs too
        static BuildSceneManager NewVillage(params WOEObjectID[] ids)
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (WOEObjectID id in ids) prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            return village;
        }

        // The build button opens 2dtest's shop; the Army tab's laboratory card places a laboratory, and its build
        // confirm has the free hut build it for its 200 food.
        [Fact]
        public void ShopsLaboratoryCardBuildsALaboratory()
        {
            BuildSceneManager village = NewVillage(WOEObjectID.BID_Hut);
            ArmyTests.Place<Hut>(village, new HutData(), WOEObjectID.BID_Hut, 30, 30);
            GameObject ui = new GameObject("BuildUI");
            ui.SetActive(false);
            BuildUI buildUI = ui.AddComponent<BuildUI>();
            buildUI.shopUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ShopUI")).GetComponent<ShopUI>();
            Engine.FillBlankParts(buildUI);
            CocGameManager.instance.buildUI = buildUI;
            VillageTests.Parse(Conf.BaseConf<Conf.NewShopConfManager>.Instance, "cnf_item_new_consumables");
            ShopItemDatabase.InitShopItemDatabase();
            new GameObject("RecAchArrowRoot").AddComponent<RecAchArrowRoot>();

            typeof(BuildUI).GetMethod("OnClickBuild", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(buildUI, null);
            buildUI.shopUI.OnArmyClick();
            buildUI.shopUI.m_2ndMenuItemsGrid.transform.Find("BID_Laboratory").SendMessage("OnClick");
            Engine.Tick(0.1f);
            GameObject.Find("Confirm").SendMessage("OnClick");

            Laboratory lab = village.Selected.GetComponent<Laboratory>();
            Assert.Equal(WOEStateID.STATE_Upgrade, lab.State);
            Assert.Equal(550, PlayerManager.instance.Player.GetFood());
        }

        // A touched archer tower and gold storage (a Defence, a ResourceGarage) show their upgrade button, as the camp does; with the
        // town center at level 2 its upgrade has the free hut take each to level 2.
        [Fact]
        public void ArcherTowerAndGoldStorageUpgradeToLevel2()
        {
            BuildSceneManager village = NewVillage(WOEObjectID.BID_Hut, WOEObjectID.BID_ArcherTower, WOEObjectID.BID_GoldStorage);
            ArmyTests.Place<Hut>(village, new HutData(), WOEObjectID.BID_Hut, 30, 30);
            CocGameManager.instance.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            village.townCenter.level = 2;
            PlayerManager.instance.Player.InitGoldMax(5000);
            PlayerManager.instance.Player.InitGold(5000);

            foreach (WOEObjectID id in new[] { WOEObjectID.BID_ArcherTower, WOEObjectID.BID_GoldStorage })
            {
                WOEBuilding b = ArmyTests.Place<WOEBuilding>(village, new BuildingData(), id, 10, id == WOEObjectID.BID_ArcherTower ? 10 : 20);
                village.OnPress(b.gameObject, Vector3.zero);
                for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
                GameObject upgrade = CocGameManager.instance.commomUI.m_OperateGrid.transform.Find("3-Upgrade").gameObject;
                Assert.True(upgrade.activeSelf);
                upgrade.SendMessage("OnUpgrade");
                Assert.Equal(WOEStateID.STATE_Upgrade, b.State);
                b.SendMessage("CompleteUpgrade");
                Assert.Equal(2, b.level);
            }
        }

        // The remove button on a selected apple tree has the free hut clear it for its 100 gold; done, the tree is gone
        // and counts for the obstacles' achievement (12).
        [Fact]
        public void RemovedAppleTreeIsClearedByTheHut()
        {
            BuildSceneManager village = NewVillage(WOEObjectID.BID_Hut, WOEObjectID.NID_AppleTree);
            VillageTests.Parse(Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance, "cnf_client_decorations-cnf_client_naturals");
            PlayerManager.instance.Player.InitGoldMax(village.townCenter.maxStoredGold);
            PlayerManager.instance.Player.InitGold(750);
            new GameObject("NaturalManager").AddComponent<NaturalManager>();
            Hut hut = ArmyTests.Place<Hut>(village, new HutData(), WOEObjectID.BID_Hut, 30, 30);
            WOENatural tree = ArmyTests.Place<WOENatural>(village, new BuildingData(), WOEObjectID.NID_AppleTree, 10, 10);
            village.Selected = tree.gameObject;

            new GameObject("BORemove").AddComponent<BORemove>().SendMessage("OnClick");
            Assert.Equal(650, PlayerManager.instance.Player.GetGold());
            Assert.Same(tree, hut.upgradeBuilding);
            tree.SendMessage("CompleteUpgrade");
            Engine.Tick(0.1f);

            Assert.Equal(0, village.GetBuildingCount(WOEObjectID.NID_AppleTree));
            Assert.Equal(1, PlayerManager.instance.achievements[12].CurrentValue);
        }

        // The selected laboratory's research button opens 2dtest's research window on its soldiers' cards; the footman's
        // card and the window's research button start the footman's research (its hour, 500 food).
        [Fact]
        public void ResearchButtonResearchesTheFootman()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            Laboratory lab = ArmyTests.Place<Laboratory>(village, new LaboratoryData(), WOEObjectID.BID_Laboratory, 10, 10);
            ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 30, 30);
            GameObject research = ResearchWindow(village, lab);
            Assert.True(research.activeSelf);
            research.GetComponent<ResearchUI>().itemGrid.transform.GetChild(0).SendMessage("OnClick");
            research.SendMessage("OnClickResearch");
            Engine.Tick(0.1f);

            Assert.True(lab.isResearch);
            Assert.Equal(250, PlayerManager.instance.Player.GetFood());
        }

        // The research window makes the spells' cards too: with no alchemy factory the lightning spell's is locked, its tip the
        // factory's level it needs.
        [Fact]
        public void ResearchWindowLocksTheLightningSpellWithoutAnAlchemyFactory()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.MagicConfManager>.Instance, "cnf_client_magics");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            Laboratory lab = ArmyTests.Place<Laboratory>(village, new LaboratoryData(), WOEObjectID.BID_Laboratory, 10, 10);

            ResearchItemCard[] cards = ResearchWindow(village, lab).GetComponent<ResearchUI>().itemGrid.GetComponentsInChildren<ResearchItemCard>(true);
            Assert.Single(cards, c => c.disableTip.text == "Need Lv.1\\n Spell Altar to train"); // the lightning spell, the one enabled
        }

        // the selected laboratory's research button, as CommomUI shows it, pressed: 2dtest's research window
        static GameObject ResearchWindow(BuildSceneManager village, Laboratory lab)
        {
            village.Selected = lab.gameObject;
            Transform ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).transform;
            BOResearch button = ui.Find("AnchorButtom/BuildingOperate/BOResearch").GetComponent<BOResearch>();
            button.Init(lab);
            button.gameObject.SetActive(true);
            button.SendMessage("OnClick");
            return ui.Find("ResearchUI").gameObject;
        }
    }
}
