using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's busy barracks, repair and speed-ups, in the army's village (ArmyTests).
    public class Village3Tests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // the army's village with a hut and 2dtest's CommomUI; the given building selected by a touch
        static T Selected<T>(WOEObjectID id, BuildingData data) where T : WOEBuilding
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_Hut] = Resources.Load<WOEObject>("Buildings/BID_Hut");
            prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            ArmyTests.Place<Hut>(village, new HutData(), WOEObjectID.BID_Hut, 30, 30);
            T b = ArmyTests.Place<T>(village, data, id, 10, 10);
            CocGameManager.instance.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            Engine.Tick(0.02f);
            village.OnPress(b.gameObject, Vector3.zero);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            return b;
        }

        static GameObject Operate(string name)
        {
            return CocGameManager.instance.commomUI.m_OperateGrid.transform.Find(name).gameObject;
        }

        // The selected barracks offers its upgrade; the free hut takes it for 1000 food, and the barracks is busy.
        [Fact]
        public void BarracksUpgradeButtonUpgradesIt()
        {
            Barracks barracks = Selected<Barracks>(WOEObjectID.BID_Barracks, new BarracksData());
            PlayerManager.instance.Player.InitFood(1500);

            GameObject upgrade = Operate("BOUpgrade");
            Assert.True(upgrade.activeSelf);
            upgrade.SendMessage("OnUpgrade");

            Assert.Equal(WOEStateID.STATE_Upgrade, barracks.State);
            Assert.Equal(500, PlayerManager.instance.Player.GetFood());
        }
    }
}
