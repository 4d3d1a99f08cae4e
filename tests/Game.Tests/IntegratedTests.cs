using System;
using System.Reflection;
using CocUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IntegratedTests : IDisposable
    {
        public void Dispose()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            typeof(IntegratedTrainingManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            UIIntegratedCreator.sInstance = null;
            new VillageTests().Dispose();
        }

        // The army's village with the gameplay's IntegratedTraining on, a barracks at (10, 10) and a military camp at (30, 30),
        // which it gives back.
        static MilitaryCamp IntegratedTrainingVillage()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            // the gameplay table with the setting on, as the server's --gameplay IntegratedTraining=1 gives it
            string dir = AppContext.BaseDirectory;
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir, "Assets", "Config"))) dir = System.IO.Path.GetDirectoryName(dir);
            string rows = System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "Assets", "Config", "cnf_gameplay.json")).TrimEnd().TrimEnd(']');
            VillageTests.ParseText(Conf.BaseConf<Conf.GameplayConfManager>.Instance, rows + ",{\"key\":\"IntegratedTraining\",\"data\":\"1\"}]");
            ArmyTests.Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            return ArmyTests.Place<MilitaryCamp>(village, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 30);
        }

        // The integrated window opened by the training button, with the bag's items and the built-in strings; its footman's card.
        static BarrackTrainSoldierCard OpenIntegratedWindowsFootmanCard()
        {
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            CocGameManager.instance.ShopUI.transform.SetParent(new GameObject("UI").transform); // the windows' root
            typeof(BuildUI).GetMethod("OnTrainingClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new GameObject("BuildUI").AddComponent<BuildUI>(), null);
            Engine.Tick(0.02f);
            return UIIntegratedCreator.sInstance.transform.Find("TabTrain/PanelDisabled/CardView/12-GO-SoldierCardGrid/SoldierCard(Train)(Clone)").GetComponent<BarrackTrainSoldierCard>();
        }

        // With the gameplay's IntegratedTraining on, the training button opens the integrated window
        // (its prefab); the footman's card queues a footman for 10 food, and when its 20 seconds
        // are up the queue puts it in the military camp; the queue the save sends is empty again.
        [Fact]
        public void IntegratedWindowTrainsAFootmanIntoTheCamp()
        {
            MilitaryCamp camp = IntegratedTrainingVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            IntegratedTrainingManager.Instance.LoadTrainingData(new CocData.IntegratedTrainingData());
            CocData.IntegratedTrainingData data = IntegratedTrainingManager.Instance.Data;
            data.InitRuntimeDatas();

            BarrackTrainSoldierCard card = OpenIntegratedWindowsFootmanCard();
            card.OnClick();
            Engine.Tick(0.02f);
            Engine.Tick(0.02f);

            Assert.Equal(740, PlayerManager.instance.Player.GetFood());
            ArmyData queued = Assert.Single(data.trainList);
            Assert.Equal((int)WOEObjectID.AID_Footman, queued.avatar_id);

            data.trainStartTime -= 20;
            IntegratedTrainingManager.Instance.UpdateTraining(); // the village's frame does so

            Assert.Empty(data.trainList);
            Assert.Equal(1, camp.curHoused);
            Assert.Empty((System.Collections.ICollection)data.UploadServerHastable["train_list"]);
        }

        // A footman researched to its last level (3): the integrated window's card shows that level's cost (60 food), which
        // its click takes.
        [Fact]
        public void CardOfASoldierAtItsLastLevelShowsThatLevelsCost()
        {
            IntegratedTrainingVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            PlayerManager.instance.Player.InitSoldierLevel(WOEObjectID.AID_Footman, 3);
            IntegratedTrainingManager.Instance.LoadTrainingData(new CocData.IntegratedTrainingData());
            IntegratedTrainingManager.Instance.Data.InitRuntimeDatas();

            BarrackTrainSoldierCard card = OpenIntegratedWindowsFootmanCard();

            Assert.Equal("60", card.txtTrainRes.text);
            card.OnClick();
            Engine.Tick(0.02f);
            Engine.Tick(0.02f);
            Assert.Equal(690, PlayerManager.instance.Player.GetFood());
        }

        // Two entries queued, a footman (the head, in training) and an archer behind it: the archer's cancel, 15 of the
        // footman's 20 seconds on, keeps the footman's start, so 5 seconds later it stands in the military camp.
        [Fact]
        public void CancelOfTheEntryBehindKeepsTheHeadsTraining()
        {
            MilitaryCamp camp = IntegratedTrainingVillage();
            IntegratedTrainingManager.Instance.LoadTrainingData(new CocData.IntegratedTrainingData());
            CocData.IntegratedTrainingData data = IntegratedTrainingManager.Instance.Data;
            data.InitRuntimeDatas();

            IntegratedTrainingManager.Instance.AddArmyToTrainList(WOEObjectID.AID_Footman);
            IntegratedTrainingManager.Instance.AddArmyToTrainList(WOEObjectID.AID_Archer);
            Assert.Equal(2, data.trainList.Count);
            data.trainStartTime -= 15;
            IntegratedTrainingManager.Instance.RemoveTrainArmy(data.trainList[1]);
            data.trainStartTime -= 5;
            IntegratedTrainingManager.Instance.UpdateTraining();

            Assert.Empty(data.trainList);
            Assert.Equal(1, camp.curHoused);
        }
    }
}
