using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The new player's tutorial past the counterattack (its steps in TutRoot, the person's taps on the masked targets).
    public class TutorialTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The tutorial's training step: the barracks it selects offers its train button (CommonUI's 8-Train, where the
        // tutorial puts its mask); the tap opens the training window on that barracks, whose first card trains there.
        [Fact]
        public void SelectedBarracksTrainButtonOpensItsTraining()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_Barracks] = Resources.Load<WOEObject>("Buildings/BID_Barracks");
            Barracks barracks = ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            CommomUI commonUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            CocGameManager.instance.commomUI = commonUI;
            TrainingUI trainingUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/TrainingUI")).GetComponent<TrainingUI>();
            trainingUI.gameObject.SetActive(false);
            BOTrain train = commonUI.m_OperateGrid.transform.Find("8-Train").GetComponent<BOTrain>();
            train.trainingUI = trainingUI; // as the scene wires it
            Engine.Tick(0.02f);

            village.OnPress(barracks.gameObject, Vector3.zero);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            Assert.True(train.gameObject.activeSelf);
            train.SendMessage("OnClick");

            Assert.True(trainingUI.gameObject.activeSelf);
            trainingUI.m_SoldierCardsRoot.transform.GetChild(0).SendMessage("OnClick");
            Assert.Single(((BarracksData)barracks.BuildingData).trainList);
        }
    }
}
