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
    }
}
