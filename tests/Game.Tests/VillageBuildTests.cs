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
    }
}
