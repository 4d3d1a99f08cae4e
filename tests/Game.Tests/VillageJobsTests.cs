using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's own jobs through the buttons 2dtest shows for a selected building; the scene as VillageTests sets it up.
    public class VillageJobsTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // A touched farm, selected, with 2dtest's CommomUI and object-UI pool.
        internal static Farm SelectedFarm(int hoursAgo)
        {
            Farm farm = VillageTests.NewFarm(hoursAgo);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ObjectUIPoolManager"));
            CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            game.enabled = false;
            game.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            Engine.Tick(0.02f);
            WOECamera.instance.buildSceneManager.OnPress(farm.gameObject, Vector3.zero);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            return farm;
        }

        // The farm's collect button puts its hour of food into the player's stores.
        [Fact]
        public void CollectButtonOnASelectedFarmTakesItsFood()
        {
            Farm farm = SelectedFarm(1);
            PlayerData player = PlayerManager.instance.Player;
            player.InitFood(100);

            GameObject collect = CocGameManager.instance.commomUI.m_OperateGrid.transform.Find("BOCollect").gameObject;
            Assert.True(collect.activeSelf);
            collect.SendMessage("OnClick");

            Assert.Equal(500, player.GetFood());
            Assert.Equal(0, farm.curCapacity);
        }
    }
}
