using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The village's busy barracks, repair and speed-ups, in the army's village (ArmyTests).
    public class VillageUpgradeAndSpeedUpTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // the army's village with a hut and 2dtest's CommomUI; the given building selected by a touch
        static T Selected<T>(WOEObjectID id, BuildingData data) where T : WOEBuilding
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            DalteRen.instance.SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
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

            GameObject upgrade = Operate("3-Upgrade");
            Assert.True(upgrade.activeSelf);
            upgrade.SendMessage("OnUpgrade");

            Assert.Equal(WOEStateID.STATE_Upgrade, barracks.State);
            Assert.Equal(500, PlayerManager.instance.Player.GetFood());
        }

        // The selected military camp's level 2 needs a level 2 town center: the upgrade panel's confirm is refused with its tip.
        [Fact]
        public void CampUpgradeBeyondTheTownCenterIsRefused()
        {
            MilitaryCamp camp = Selected<MilitaryCamp>(WOEObjectID.BID_MilitaryCamp, new MilitaryCampData());
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            VillageTests.Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            CocGameManager.instance.buildingInfoUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingInfoUI")).GetComponent<BuildingInfoUI>();

            Operate("3-Upgrade").SendMessage("OnClick");
            CocGameManager.instance.buildingInfoUI.SendMessage("OnUpgradeClick");

            Assert.Contains("Upgrade your city center to level 2", tips.GetComponent<UILabel>().text);
            Assert.NotEqual(WOEStateID.STATE_Upgrade, camp.State);
        }

        // A bomb from the shop holds for its minute; run out, the selected bomb offers its repair, which arms it again for
        // half its cost (50 food).
        [Fact]
        public void RunOutBombIsRepaired()
        {
            TrapTime bomb = Selected<TrapTime>(WOEObjectID.TID_Bomb_Time, new TrapTimeData { effectEndTime = 1 });
            Assert.False(bomb.effective);

            GameObject repair = Operate("BORepair");
            Assert.True(repair.activeSelf);
            repair.SendMessage("OnClick");

            Assert.True(bomb.effective);
            Assert.Equal(700, PlayerManager.instance.Player.GetFood());
        }
    
        // With the speed-up item in the bag, the upgrading barracks offers more upgrades; the item's card uses it
        // (build.accConstruction), and the server's answer (the building's new end time, the item used up) is taken.
        [Fact]
        public void SpeedUpItemShortensTheUpgrade()
        {
            Barracks barracks = Selected<Barracks>(WOEObjectID.BID_Barracks, new BarracksData());
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false; // the item tables just read, not those another test cached
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            ItemDataManager.Instance.setRecvItem(new Inv.Item { item_guid = "g1", item_code = "build_acc_1h", stack = 1 });
            PlayerManager.instance.Player.InitFood(1500);
            Operate("3-Upgrade").SendMessage("OnUpgrade");
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            Assert.True(Operate("BOMoreUpgrades").activeSelf);
            Operate("BOMoreUpgrades").SendMessage("OnClick");
            BOAccItem card = CocGameManager.instance.commomUI.transform.Find("AccGrid/AccItem(Clone)").GetComponent<BOAccItem>();
            card.SendMessage("OnClick");
            int now = (int)DalteRen.instance.GetServerTime();
            new GameObject("EffectManager").AddComponent<EffectManager>(); // the sped-up building's effect
            Hashtable used = new Hashtable { { "code", 0 }, { "item", new Hashtable { { "item_guid", "g1" }, { "item_code", "build_acc_1h" }, { "stack", 0 } } },
                { "build_list", new ArrayList { new Hashtable { { "build_id", barracks.BuildingData.uniqueID }, { "update_end_time", now } } } } };
            typeof(BOAccItem).GetMethod("OnUseAccItemReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(card, new object[] { SocialTests.Answered(new BOAccItem.UseAccItemEvent(), used) });

            Assert.Equal(now, (int)barracks.BuildingData.updateEndTime);
            Assert.Equal(0, ItemDataManager.Instance.getLeftNumber("build_acc_1h"));
        }
    
        // 2dtest's training window as the game manager's, not yet opened on a barracks, with its texts, the items' table and a
        // training card ("g2") in the bag.
        static TrainingUI TrainingWindowWithATrainingCardInTheBag()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            ItemDataManager.Instance.setRecvItem(new Inv.Item { item_guid = "g2", item_code = "training_card", stack = 1 });
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            TrainingUI ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/TrainingUI")).GetComponent<TrainingUI>();
            CocGameManager.instance.realTrainUI = ui;
            return ui;
        }

        // With a training card in the bag, the training window's card button uses it (build.accTraining); the server's
        // answer (the card used up) finishes the queued footman at once: it stands in the military camp.
        [Fact]
        public void TrainingCardFinishesTheTraining()
        {
            Barracks barracks = Selected<Barracks>(WOEObjectID.BID_Barracks, new BarracksData());
            MilitaryCamp camp = ArmyTests.Place<MilitaryCamp>(WOECamera.instance.buildSceneManager, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 10);
            TrainingUI ui = TrainingWindowWithATrainingCardInTheBag();
            ui.Init(barracks); // as the training button opens it
            ui.m_SoldierCardsRoot.transform.GetChild(0).SendMessage("OnClick");
            Engine.Tick(0.1f);

            ui.SendMessage("OnTrainingCardClick");
            Hashtable used = new Hashtable { { "code", 0 }, { "item", new Hashtable { { "item_guid", "g2" }, { "item_code", "training_card" }, { "stack", 0 } } } };
            ui.OnTrainingCardReceived(SocialTests.Answered(new TrainingUI.UseAccTrainingEvent(), used));
            Engine.Tick(0.1f);

            Assert.Equal(1, camp.curHoused);
            Assert.Equal(0, ItemDataManager.Instance.getLeftNumber("training_card"));
        }

        // The training card used on the first barracks, then the window opened on a second barracks before the answer: the
        // answer finishes the first barracks' footman, the one the server used the card on (it stands in the military camp).
        [Fact]
        public void TrainingCardAnsweredAfterAnotherBarracksOpensFinishesTheFirst()
        {
            Barracks barracks = Selected<Barracks>(WOEObjectID.BID_Barracks, new BarracksData());
            Barracks other = ArmyTests.Place<Barracks>(WOECamera.instance.buildSceneManager, new BarracksData(), WOEObjectID.BID_Barracks, 20, 20);
            MilitaryCamp camp = ArmyTests.Place<MilitaryCamp>(WOECamera.instance.buildSceneManager, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 10);
            TrainingUI ui = TrainingWindowWithATrainingCardInTheBag();
            WOECamera.instance.buildSceneManager.Selected = barracks.gameObject;
            ui.Init(barracks);
            ui.m_SoldierCardsRoot.transform.GetChild(0).SendMessage("OnClick");
            Engine.Tick(0.1f);

            ui.SendMessage("OnTrainingCardClick");
            ui.Init(other);
            Engine.Tick(0.1f);
            Hashtable used = new Hashtable { { "code", 0 }, { "item", new Hashtable { { "item_guid", "g2" }, { "item_code", "training_card" }, { "stack", 0 } } } };
            ui.OnTrainingCardReceived(SocialTests.Answered(new TrainingUI.UseAccTrainingEvent(), used));
            Engine.Tick(0.1f);

            Assert.Equal(1, camp.curHoused);
            Assert.Equal(0, barracks.curUnitNum);
        }

        // The training card (build.accTraining) puts the barracks' queue, as the save before it kept it, into the kept military camp:
        // the next login's village (api.getAllBuildData, as WOEDataManager reads it) has the three footmen in its camp, none queued.
        [Fact]
        public void TrainingCardPutsTheKeptQueueInTheKeptCamp()
        {
            string data = Path.Combine(Path.GetTempPath(), "village3-tests-" + Guid.NewGuid().ToString("N"));
            Server.Players players = new Server.Players(data);
            Server.Api api = new Server.Api(players, Server.GameServer.DefaultVersion);
            JsonObject p = players.ByDevice("alice", 1);
            ((JsonArray)p["items"]).Add(new JsonObject { ["item_guid"] = "card-1", ["item_code"] = "training_card", ["stack"] = 1 });
            JsonObject barracks = (JsonObject)p["buildings"]["6"].DeepClone();
            barracks["train_list"] = new JsonArray(new JsonObject { ["avatar_id"] = (int)WOEObjectID.AID_Footman, ["level"] = 1, ["num"] = 3 });
            LadderTests.Call(api, players, p, new JsonObject { ["api_name"] = "api.cmdsCall", ["build_list"] = new JsonArray(barracks) });
            LadderTests.Call(api, players, p, new JsonObject { ["api_name"] = "build.accTraining", ["item_guid"] = "card-1", ["build_id"] = 6 });

            GetAllBuildDataEvent village = LadderTests.Ask(api, players, p, new GetAllBuildDataEvent(), new JsonObject { ["api_name"] = "api.getAllBuildData" });
            village.getData();
            MethodInfo read = typeof(WOEDataManager).GetMethod("JsonToData", BindingFlags.NonPublic | BindingFlags.Instance);
            WOEDataManager reader = new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            MilitaryCampData camp = (MilitaryCampData)read.Invoke(reader, new object[] { village.build_data["7"] });
            BarracksData queued = (BarracksData)read.Invoke(reader, new object[] { village.build_data["6"] });
            Directory.Delete(data, true);

            Assert.Equal(3, Assert.Single(camp.militaryList).num);
            Assert.Empty(queued.trainList);
        }

        // A hero bought in the shop (shop.buyHero): the server's answer makes the centurion the player's (in no shrine slot
        // yet) and takes its 100 gems.
        [Fact]
        public void BoughtCenturionIsThePlayers()
        {
            ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            GameObject mask = new GameObject("ProcessingMask"); // the mask the purchase shows till the answer
            mask.SetActive(false);
            mask.AddComponent<ProcessingMask>().m_Graphics = new GameObject[0];
            mask.SetActive(true);
            Hashtable hero = new Hashtable { { "hero_id", 601 }, { "level", 1 }, { "slot_index", 0 }, { "hp", 400 }, { "exp", 0 }, { "position", -1 } };
            Hashtable bought = new Hashtable { { "code", 0 }, { "res", new Hashtable { { "gem", 400 }, { "gold", 0 }, { "oil", 750 }, { "iron", 0 } } }, { "hero", hero } };
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new InvBuyHeroEvent(), bought));

            HeroData centurion = PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Centurion];
            Assert.Equal(400, (int)centurion.hp);
            Assert.Equal(0, (int)centurion.slotIndex);
            Assert.Equal(400, PlayerManager.instance.Player.GetGem());
        }

        // An experience potion used on the mercenary from the hero window's page (item.useItem): the server's answer raises
        // it to level 2, and the page shows its 0 of 200 experience.
        [Fact]
        public void PotionRaisesTheMercenarysLevel()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            PlayerManager.instance.Player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10); // hires its mercenary
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            HeroUI ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.HID_Mercenary] = WOEUtility.GetArmyPrefab(WOEObjectID.HID_Mercenary, 1).GetComponent<WOEObject>(); // the page's 3D hero
            ui.Init(shrine);
            ui.GoToSub(WOEObjectID.HID_Mercenary); // its mercenary's page

            InvUseItemEvent used = new InvUseItemEvent();
            used.setTargetAndGuid(InvUseItemEvent.ToWhat.Hero, (int)WOEObjectID.HID_Mercenary, "potion-1");
            Hashtable effect = new Hashtable { { "hero_id", 604 }, { "level", 2 }, { "need_exp", 0 }, { "left_exp", 0 } };
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(used, new Hashtable { { "code", 0 }, { "effect", effect }, { "item", new Hashtable { { "item_guid", "potion-1" }, { "item_code", "exp_potion" }, { "stack", 0 } } } }));

            Assert.Equal(2, (int)PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary].level);
            Assert.Equal("200", ui.expNeedLbl.text);
        }
    }
}
