using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's building jobs of step 6 (info, cancel, sell, towers, walls, decorations, help, share), in the army's village (ArmyTests).
    public class Village6Tests : IDisposable
    {
        public void Dispose()
        {
            typeof(WOEDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new VillageTests().Dispose();
        }

        // the army's village with a hut, 2dtest's CommomUI and BuildingInfoUI, the built-in strings; the given building selected by a touch
        static T Selected<T>(WOEObjectID id, BuildingData data) where T : WOEBuilding
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            DalteRen.instance.SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_Hut] = Resources.Load<WOEObject>("Buildings/BID_Hut");
            prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            ArmyTests.Place<Hut>(village, new HutData(), WOEObjectID.BID_Hut, 30, 30);
            T b = ArmyTests.Place<T>(village, data, id, 10, 10);
            CocGameManager.instance.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            CocGameManager.instance.buildingInfoUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingInfoUI")).GetComponent<BuildingInfoUI>();
            Engine.Tick(0.02f);
            village.OnPress(b.gameObject, Vector3.zero);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            return b;
        }

        static GameObject Operate(string name)
        {
            return CocGameManager.instance.commomUI.m_OperateGrid.transform.Find(name).gameObject;
        }

        // The selected gold mine's info button opens the building panel on its level and stats.
        [Fact]
        public void InfoButtonShowsTheGoldMinesStats()
        {
            Selected<ResourceCollector>(WOEObjectID.BID_GoldMine, new ResourceCollectorData());

            Assert.True(Operate("BOInfo").activeSelf);
            Operate("BOInfo").SendMessage("OnClick");

            BuildingInfoUI ui = CocGameManager.instance.buildingInfoUI;
            Assert.Equal("Gold Mine (Level 1)", ui.m_Title.text);
            Assert.Contains(ui.m_AttrDataParent.GetComponentsInChildren<UILabel>(), l => l.text.StartsWith("Production rate:"));
        }

        // The castle's info lists the footman a guild fellow sent; its remove, confirmed, sends it away: the castle and the
        // player's reinforcements (what the save sends the server) are empty.
        [Fact]
        public void CastleInfoRemovesASentSoldier()
        {
            EmpireCastle castle = Selected<EmpireCastle>(WOEObjectID.BID_EmpireCastle, new GuildCastleData { isComplete = true });
            PlayerManager.instance.Player.reinforcements.militaryList.Clear();
            PlayerManager.instance.Player.reinforcements.militaryList.Add(new ReinforceArmy { avatar_id = (int)WOEObjectID.AID_Footman, level = 1, num = 1 });
            SnsGameManager.instance.battleType = SnsGameManager.BattleType.NormalBattle; // at home, not a battle's local map
            castle.RefillCastleArmy();
            Assert.Equal(1, castle.curHoursed);

            Operate("BOInfo").SendMessage("OnClick");
            SoldierCard_Camp card = CocGameManager.instance.buildingInfoUI.m_TroopCardsGrid.GetComponentInChildren<SoldierCard_Camp>();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>(); // the save the remove sends
            card.OnConfirmRemovedArmy(true); // the remove's prompt confirmed

            Assert.Empty(PlayerManager.instance.Player.reinforcements.militaryList);
            Assert.Equal(0, castle.curHoursed);
        }

        // The barracks' upgrade under way, not paid in gems, offers its cancel; the prompt's confirm gives back half of its
        // 1000 food, and the hut's builder is free again.
        [Fact]
        public void CanceledUpgradeGivesHalfBackAndFreesTheBuilder()
        {
            Barracks barracks = Selected<Barracks>(WOEObjectID.BID_Barracks, new BarracksData());
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item tables just read, not those another test cached
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 }; // an empty bag: no speed-up item to offer
            PlayerManager.instance.Player.InitFood(1500);
            Operate("3-Upgrade").SendMessage("OnUpgrade");
            Hut hut = UnityEngine.Object.FindObjectOfType<Hut>();
            Assert.Equal(barracks.uID, hut.upgradeBuildingID);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            Assert.True(Operate("BOCancel").activeSelf);
            Operate("BOCancel").SendMessage("OnClick");
            typeof(GemPromptBox).GetMethod("Canceled", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.gemPrompUI, null);
            Engine.Tick(0.1f);

            Assert.NotEqual(WOEStateID.STATE_Upgrade, barracks.State);
            Assert.Equal(1000, PlayerManager.instance.Player.GetFood());
            Assert.NotEqual(barracks.uID, hut.upgradeBuildingID);
        }
    }
}
