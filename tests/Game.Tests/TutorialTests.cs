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

        // The counterattack's fourth and fifth cards: the Flamen comes in from its Avatar prefab and the Centurion with its
        // whirlwind skill's row; in the battle the Centurion goes for the enemy's tower and the Flamen, a healer with no one
        // hurt yet, follows its nearest fellow, and heals it once hurt.
        [Fact]
        public void FlamenAndCenturionComeInAndSeekTheirTargets()
        {
            SceneManager battle = VillageTests.NewScene(GameMode.MODE_Battle, WOEObjectID.BID_ArcherTower);
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            WOEObject tower = battle.OnCreate(new BuildingData(WOEObjectID.BID_ArcherTower, 0, new MapPos(20, 20), WOEStateID.STATE_Seek));
            Army flamen = (Army)battle.OnCreate(new AvatarData(WOEObjectID.AID_Flamen, 1, new MapPos(3, 3), true));
            HeroData heroData = new HeroData(); // as TutRoot gives it
            heroData.hp = 10000;
            heroData.level = 5;
            heroData.friend = true;
            heroData.defencePos = -1;
            heroData.objectID = 601;
            heroData.leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(5, 3), ObjectType.OT_Avatar);
            Centurion centurion = Assert.IsType<Centurion>(battle.OnCreate(heroData));

            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);
            Assert.Same(centurion, flamen.target);
            Assert.Same(tower, centurion.target);

            // its strikes on a hurt fellow heal (the Flamen's attack is negative damage); the hurt show their health bars
            ObjectUIPoolManager pool = ObjectUIPoolManager.instance;
            pool.prefabs = new[] { pool.prefabs[0], new ObjectUIPrefab { type = ObjectUIType.HealthBar, prefab = Resources.Load<GameObject>("ObjectUI/HealthBar"), num = 1 } };
            MessageRouter.instance.SendAttackMessage(500, centurion.uID, tower.uID);
            Engine.Tick(0.1f);
            int hurt = centurion.curHP;
            for (int frame = 0; frame < 50 && centurion.curHP <= hurt; frame++) Engine.Tick(0.1f);
            Assert.True(centurion.curHP > hurt);
        }
    }
}
