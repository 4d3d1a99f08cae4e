using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's building jobs (info, cancel, sell, towers, walls, decorations, help, share), in the army's village (ArmyTests).
    public class VillageBuildingTests : IDisposable
    {
        public void Dispose()
        {
            typeof(WOEDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new VillageTests().Dispose();
        }

        // the army's village with a hut, 2dtest's CommomUI and BuildingInfoUI, the built-in strings; the given building selected by a touch
        internal static T Selected<T>(WOEObjectID id, BuildingData data) where T : WOEBuilding
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            PlayerManager.instance.Player.vip = new VipData { privileges = new List<PrivilegeData>() }; // unpaid, as the login gives it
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

        internal static GameObject Operate(string name)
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
            Assert.Contains(ui.m_AttrDataParent.GetComponentsInChildren<UILabel>(), l => l.text.StartsWith("Producation Rate:"));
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

        // The military camp's info with a footman in the camp: its card, with the footman's rank star.
        [Fact]
        public void CampInfoShowsItsTroopsCard()
        {
            MilitaryCampData data = new MilitaryCampData();
            data.militaryList = new List<ArmyData> { new ArmyData { avatar_id = (int)WOEObjectID.AID_Footman, num = 1, level = 1 } };
            Selected<MilitaryCamp>(WOEObjectID.BID_MilitaryCamp, data);

            Operate("BOInfo").SendMessage("OnClick");
            SoldierCard_Camp card = CocGameManager.instance.buildingInfoUI.m_TroopCardsGrid.GetComponentInChildren<SoldierCard_Camp>();
            Assert.Equal(2, card.transform.Find("Stars").childCount); // the star prefab and the footman's one rank star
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

        // Run out, the selected bomb offers to repair all traps for gems: it is armed again and the gems are spent.
        [Fact]
        public void RepairAllArmsTheRunOutBombForGems()
        {
            TrapTime bomb = Selected<TrapTime>(WOEObjectID.TID_Bomb_Time, new TrapTimeData { effectEndTime = 1 });
            PlayerManager.instance.Player.InitGem(500);
            int cost = WOECamera.instance.buildSceneManager.RepairAllCost();
            Assert.True(cost > 0);

            Assert.True(Operate("BORepairAll").activeSelf);
            Operate("BORepairAll").SendMessage("OnClick");

            Assert.True(bomb.effective);
            Assert.Equal(500 - cost, PlayerManager.instance.Player.GetGem());
        }

        // The selected bomb's sell, confirmed, takes it off the map; the next save asks the server to drop it.
        [Fact]
        public void SoldBombLeavesTheVillage()
        {
            TrapTime bomb = Selected<TrapTime>(WOEObjectID.TID_Bomb_Time, new TrapTimeData { effectEndTime = int.MaxValue });
            PlayerManager.instance.Player.deleteBuildingList.Clear();

            BOSell sell = Operate("BOSell").GetComponent<BOSell>();
            Assert.True(sell.gameObject.activeSelf);
            typeof(BOSell).GetMethod("SellCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sell, new object[] { true }); // the prompt's OK
            Engine.Tick(0.1f);

            Assert.Contains(bomb.uID, PlayerManager.instance.Player.deleteBuildingList);
            Assert.Null(WOECamera.instance.buildSceneManager.Selected);
        }

        // The shop's decorations tab lists the statue (cnf_client_decorations, 100 food); placed, its sell, confirmed, gives
        // back a tenth of its cost and takes it off the map, for the next save to drop.
        [Fact]
        public void DecorationsTabListsTheStatueAndItsSellGivesATenthBack()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance, "cnf_client_decorations-cnf_client_naturals");
            WOEDecoration statue = Selected<WOEDecoration>(WOEObjectID.DID_DiaoSu, new BuildingData());
            VillageTests.Parse(Conf.BaseConf<Conf.NewShopConfManager>.Instance, "cnf_item_new_consumables");
            ShopItemDatabase.InitShopItemDatabase(); // as the login does, from the shop's rows
            Assert.Contains(ShopItemDatabase.GetItemIdsByCatalog(ShopUI.CategroySk.Decorations.ToString()), item => item is ShopItemDatabase.ItemBuilding b && b.m_IsDecoration);
            PlayerManager.instance.Player.deleteBuildingList.Clear();
            int food = PlayerManager.instance.Player.GetFood();

            BOSell sell = Operate("BOSell").GetComponent<BOSell>();
            Assert.True(sell.gameObject.activeSelf);
            typeof(BOSell).GetMethod("SellCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sell, new object[] { true }); // the prompt's OK
            Engine.Tick(0.1f);

            Assert.Equal(food + 10, PlayerManager.instance.Player.GetFood());
            Assert.Contains(statue.uID, PlayerManager.instance.Player.deleteBuildingList);
        }

        // Three walls in a row: the selected wall's row selection takes all three; their upgrade, confirmed in the gem prompt,
        // has the free hut upgrade them together to level 2 for 100 food each.
        [Fact]
        public void WallRowIsSelectedAndUpgradedTogether()
        {
            Wall wall = Selected<Wall>(WOEObjectID.BID_Wall, new BuildingData());
            BuildSceneManager village = WOECamera.instance.buildSceneManager;
            Wall second = ArmyTests.Place<Wall>(village, new BuildingData(), WOEObjectID.BID_Wall, 11, 10);
            Wall third = ArmyTests.Place<Wall>(village, new BuildingData(), WOEObjectID.BID_Wall, 12, 10);
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 }; // an empty bag: no speed-up item to offer
            PlayerManager.instance.Player.InitFood(750);

            Operate("BOSelectVol").SendMessage("OnClick");
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            Assert.True(Operate("BOMulUpgrade").activeSelf);
            Operate("BOMulUpgrade").SendMessage("OnClick");
            typeof(GemPromptBox).GetMethod("MultiUpgrade", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CocGameManager.instance.gemPrompUI, null);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            Assert.All(new[] { wall, second, third }, w => Assert.Equal(2, w.level));
            Assert.Equal(450, PlayerManager.instance.Player.GetFood());
        }

        // The selected hell tower, out of charges, reloads them for 20 food; its attack-mode button turns it from one target to
        // three, which its data (what the save sends) keeps.
        [Fact]
        public void HellTowerReloadsAndShiftsItsAttackMode()
        {
            HellTower tower = Selected<HellTower>(WOEObjectID.BID_HellTower, new HellTowerData());
            PlayerManager.instance.Player.InitFood(750);
            Assert.Equal(0, tower.ActiveTimesLeft());

            Operate("BOReload").SendMessage("OnClick");
            Assert.Equal(10, tower.ActiveTimesLeft());
            Assert.Equal(730, PlayerManager.instance.Player.GetFood());

            Operate("BOShifter").SendMessage("OnClick");
            Assert.Equal(HellTowerMode.MultiAttack, tower.attackMode);
            Assert.Equal((int)HellTowerMode.MultiAttack, ((HellTowerData)tower.BuildingData).attackMode);
        }

        // The hell tower's info ends its intro with its attack mode's text, one target's and (shifted) three's.
        [Fact]
        public void HellTowersInfoNamesItsAttackMode()
        {
            Selected<HellTower>(WOEObjectID.BID_HellTower, new HellTowerData());
            BuildingInfoUI ui = CocGameManager.instance.buildingInfoUI;

            Operate("BOInfo").SendMessage("OnClick");
            Assert.EndsWith("Greatly improve damage but attack slower.", ui.m_Intro.text);
            Operate("BOShifter").SendMessage("OnClick");
            Operate("BOInfo").SendMessage("OnClick");
            Assert.EndsWith("Attack 3 units the same time", ui.m_Intro.text);
        }

        // The guardian eagle's info: its intro with the rounds between its reloads.
        [Fact]
        public void GuardianEaglesInfoGivesItsRounds()
        {
            Selected<GuardianEagle>(WOEObjectID.BID_GuardianEagle, new GuardianEagleData());

            Operate("BOInfo").SendMessage("OnClick");
            Assert.EndsWith("Need recharge every 10 rounds shooted.", CocGameManager.instance.buildingInfoUI.m_Intro.text);
        }

        // The smithy offers the daily VIP iron only to a paid VIP level: unpaid, no button. With VIP level 1 (paid: set here
        // by the test alone), its button asks the server (vip.getIron), whose answer puts the day's 100 iron in the stores and
        // marks the day's iron taken.
        [Fact]
        public void DailyIronIsOnlyAPaidVipsAndFillsTheStores()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            Selected<Smithy>(WOEObjectID.BID_Smithy, new BuildingData());
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            Assert.False(Operate("BOGetDailyIron").activeSelf);

            PlayerManager.instance.Player.vip = new VipData { cost = 100,
                privileges = new List<PrivilegeData> { new PrivilegeData { type = VipAssets.PrivilegeType.GetIron, number = 1 } } };
            PlayerManager.instance.Player.InitIronMax(1000);
            PlayerManager.instance.Player.InitIron(0);
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f); // the buttons fly in
            BOGetDailyIron daily = Operate("BOGetDailyIron").GetComponent<BOGetDailyIron>();
            Assert.True(daily.gameObject.activeSelf);
            Hashtable answer = new Hashtable { { "code", 0 }, { "res", new Hashtable { { "iron", 100 } } },
                { "privilege", new Hashtable { { "type", 5 }, { "number", 0 } } } };
            new GameObject("EffectManager").AddComponent<EffectManager>(); // the iron's loot effect
            SocialTests.Answered(new GetDailyIronEvent(daily.callbackGetIronDelegate), answer).getData();

            Assert.Equal(100, PlayerManager.instance.Player.GetIron());
            Assert.Equal(0, PlayerManager.instance.Player.vip.GetNumber(VipAssets.PrivilegeType.GetIron));
        }

        // The option window's help opens the help on its nine pages; its strategy tab shows the seventeen strategy pages.
        [Fact]
        public void HelpShowsItsPagesAndTheStrategyTabItsOwn()
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject help = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HelpUI"));
            help.SetActive(false);
            OptionUI option = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/OptionUI")).GetComponent<OptionUI>();
            option.helpUI = help;

            typeof(OptionUI).GetMethod("OnClickHelp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(option, null);
            Engine.Tick(0.1f);
            Assert.True(help.activeSelf);
            HelpCardUI[] pages = help.GetComponentsInChildren<HelpCardUI>();
            Assert.Equal(9, pages.Length);
            Assert.Equal("How to ge resources quickly?", pages[0].txtTitle.text);

            help.GetComponent<HelpLog>().ckStrategy.IsChecked = true;
            Engine.Tick(0.1f);
            Assert.Equal(17, help.GetComponentsInChildren<HelpCardUI>().Length);
        }

        // The share button opens the share panel on a screenshot it writes; a share-text button fills the text to share.
        [Fact]
        public void SharePanelTakesTheScreenshotAndItsTextButtonFillsTheText()
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ShareSDKUIRoot share = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ShareUI")).GetComponent<ShareSDKUIRoot>();
            System.IO.File.Delete(ShareSDKUIRoot.kLastScreenshotPath);

            typeof(ShareSDKUIRoot).GetMethod("OnOpenShareClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(share, null);
            Assert.True(share.m_ShareMainRoot.activeSelf);
            Assert.False(share.m_OpenShareBtn.activeSelf);
            Assert.True(System.IO.File.Exists(ShareSDKUIRoot.kLastScreenshotPath));

            share.transform.Find("Main/SHARE_Text01").SendMessage("OnClick");
            Assert.StartsWith("Come and play", share.m_Input.label.text);
        }
    }
}
