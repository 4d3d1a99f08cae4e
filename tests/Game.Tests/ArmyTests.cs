using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ArmyTests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        // A village with the army's buildings from their prefabs, the object-UI pool of 2dtest (its
        // training and research bars) and the achievements the army's jobs count.
        internal static BuildSceneManager NewArmyVillage()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (WOEObjectID id in new[] { WOEObjectID.BID_Barracks, WOEObjectID.BID_MilitaryCamp, WOEObjectID.BID_Laboratory, WOEObjectID.BID_Shrine, WOEObjectID.BID_RallyPoint })
                prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            VillageTests.Parse(Conf.BaseConf<Conf.ShopItemConfManager>.Instance, "cnf_client_shopitems");
            VillageTests.Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            VillageTests.Parse(Conf.BaseConf<Conf.TownLimitedConfManager>.Instance, "cnf_client_townlevel");
            // 2dtest's training and research bars, and an operate hint
            List<ObjectUIPrefab> ui = new List<ObjectUIPrefab>(Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs);
            ui.Add(VillageTests.ObjectUi(ObjectUIType.OperateHint, "Name"));
            ObjectUIPoolManager.instance.prefabs = ui.ToArray();
            // no socket here to report the food spent on (HasCheckGoldFood); the settings come back after the test
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[]");
            VillageTests.sRecordEventsOn = true;
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.Player.InitFoodMax(village.townCenter.maxStoredFood);
            PlayerManager.instance.Player.InitFood(750);
            return village;
        }

        internal static T Place<T>(BuildSceneManager village, BuildingData data, WOEObjectID id, int x, int y) where T : WOEBuilding
        {
            data.objectID = (int)id;
            data.level = 1;
            data.leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(x, y), ObjectType.OT_Building);
            data.buildingState = (int)WOEStateID.STATE_Idle;
            T b = village.OnCreate(data) as T;
            Engine.Tick(0.02f);
            return b;
        }

        // A footman trained in the selected barracks is paid for in food and queued; when its
        // training time is up the barracks sends it to the military camp, which keeps it in its
        // military list (what the save sends the server).
        [Fact]
        public void TrainedFootmanGoesToTheMilitaryCamp()
        {
            BuildSceneManager village = NewArmyVillage();
            Barracks barracks = Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            MilitaryCamp camp = Place<MilitaryCamp>(village, new MilitaryCampData(), WOEObjectID.BID_MilitaryCamp, 30, 30);
            village.Selected = barracks.gameObject;

            village.Train(WOEObjectID.AID_Footman);
            Assert.Equal(740, PlayerManager.instance.Player.GetFood());
            Assert.Equal(1, barracks.curUnitNum);
            Engine.Tick(0.1f);
            Assert.Equal(0, camp.curHoused);

            // the footman's 20 seconds pass
            barracks.trainingBuildingData.trainStartTime -= 20;
            barracks.trainingBar.ReinitEndTime(0);
            Engine.Tick(0.1f);

            Assert.Equal(0, barracks.curUnitNum);
            Assert.Equal(1, camp.curHoused);
            ArmyData kept = Assert.Single(((MilitaryCampData)camp.BuildingData).militaryList);
            Assert.Equal((int)WOEObjectID.AID_Footman, kept.avatar_id);
        }

        // With its only barracks upgrading, the training button trains nowhere: a tip says the
        // barracks are busy.
        [Fact]
        public void TrainingWithTheBarracksUpgradingTipsThatTheyAreBusy()
        {
            BuildSceneManager village = NewArmyVillage();
            Barracks barracks = Place<Barracks>(village, new BarracksData(), WOEObjectID.BID_Barracks, 10, 10);
            barracks.BuildingData.buildingState = (int)WOEStateID.STATE_Upgrade;
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);

            typeof(BuildUI).GetMethod("OnTrainingClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new GameObject("BuildUI").AddComponent<BuildUI>(), null);

            Assert.Contains(Conf.LangMappingKeys.WM_WM_BARRACKS_UPDATEING, tips.GetComponent<UILabel>().text);
            Assert.Equal("All your barrack is in trainning.", Conf.LangMappingKeys.WM_WM_BARRACKS_UPDATEING);
        }

        // Research in the selected laboratory: the footman's level rises once its research time
        // (its level-1 row's, an hour) is up.
        [Fact]
        public void ResearchRaisesTheSoldiersLevelWhenItsTimeIsUp()
        {
            BuildSceneManager village = NewArmyVillage();
            Laboratory lab = Place<Laboratory>(village, new LaboratoryData(), WOEObjectID.BID_Laboratory, 10, 10);
            village.Selected = lab.gameObject;
            Assert.Equal(1, PlayerManager.instance.Player.GetSoldierLevel(WOEObjectID.AID_Footman));

            village.Research(WOEObjectID.AID_Footman);
            Assert.True(lab.isResearch);
            // the hour passes
            lab.GetComponent<ResearchBar>().Init(0f, (int)DalteRen.instance.GetServerTime(), 3600, WOEObjectID.AID_Footman);
            Engine.Tick(0.1f);

            Assert.False(lab.isResearch);
            Assert.Equal(2, PlayerManager.instance.Player.GetSoldierLevel(WOEObjectID.AID_Footman));
        }

        // The hero window's defence: the shrine's mercenary is sent to defend, and once the rally
        // point it places is confirmed (BuildOrNot's Confirm), the hero defends there.
        [Fact]
        public void HeroDefendsAtTheConfirmedRallyPoint()
        {
            BuildSceneManager village = NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
            // the shrine hires its mercenary
            Shrine shrine = Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            HeroData hero = PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary];

            shrine.Defence(WOEObjectID.HID_Mercenary);
            RallyPoint rp = village.Selected.GetComponent<RallyPoint>();
            village.Build();

            Assert.Equal(rp.BuildingData.leftTopPos, hero.defencePos);
            Assert.True(hero.IsDirty);
        }

        // A rally point loaded under the uid its save kept (the rally points' base, 50000, and its number) keeps the buildings'
        // count below that base: the rally point a shrine adds next, on the same base, is found by its uid.
        [Fact]
        public void RallyPointAfterAKeptOneIsFoundByItsUid()
        {
            BuildSceneManager village = NewArmyVillage();
            Place<RallyPoint>(village, new RallyPointData { uniqueID = 50002 }, WOEObjectID.BID_RallyPoint, 30, 30);

            RallyPoint rp = village.OnCreate(new BuildingData((ushort)WOEObjectID.BID_RallyPoint, 1,
                WOEUtility.TwoDimenToOneDimen(new MapPos(34, 30), ObjectType.OT_Building), WOEStateID.STATE_Idle)) as RallyPoint;

            Assert.Same(rp, village.GetObjectFromID(rp.uID));
        }
    }
}
