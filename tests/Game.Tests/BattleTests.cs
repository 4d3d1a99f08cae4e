using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        static SceneManager NewBattle(params WOEObjectID[] prefabIDs)
        {
            return (SceneManager)typeof(VillageTests).GetMethod("NewScene", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { GameMode.MODE_Battle, prefabIDs });
        }

        // The achievements' table and the player's achievements, a game manager (its parts filled in blank), and the battle
        // taken for one against a found player (not a local one).
        internal static void AchievementsAndGameManagerOfANormalBattle()
        {
            VillageTests.Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            SnsGameManager.instance.battleType = SnsGameManager.BattleType.NormalBattle;
        }

        // A footman deployed in battle takes the battle's army state machine (the soldiers' range starts at the footman,
        // not the archer after it): it walks to the farm and fights it down.
        [Fact]
        public void DeployedFootmanWalksToAFarmAndDestroysIt()
        {
            SceneManager battle = NewBattle(WOEObjectID.BID_Farm, WOEObjectID.AID_Footman);
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.AID_Footman] = Resources.Load<WOEObject>("Avatar/SOLDIER_WORKER");
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the farm's health bar
            WOEObject farm = battle.OnCreate(new BuildingData(WOEObjectID.BID_Farm, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            Army footman = battle.OnCreate(new AvatarData(WOEObjectID.AID_Footman, 1, new MapPos(30, 60), true)) as Army;
            Assert.IsType<ArmyStateMachine_BattleMode>(footman.GetComponent<WOEStateMachine>());
            Vector3 start = footman.transform.position;

            for (int i = 0; i < 1200 && farm.State != WOEStateID.STATE_Destroy; i++)
                Engine.Tick(0.1f);

            Assert.NotEqual(start, footman.transform.position);
            Assert.Equal(WOEStateID.STATE_Destroy, farm.State);
        }

        // The town center's fall in a battle against a found player (not a local one) counts the attack achievement (its row
        // 20), before the battle's star.
        [Fact]
        public void TownCentersFallCountsTheAttackAchievement()
        {
            HighLimitSceneManger battle = (HighLimitSceneManger)NewBattle(WOEObjectID.BID_TownCenter);
            AchievementsAndGameManagerOfANormalBattle();
            WOEObject townCenter = battle.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));

            battle.ObjectDestroyed(townCenter);

            Assert.Equal(1, PlayerManager.instance.achievements[20].CurrentValue);
            Assert.True(PlayerManager.instance.achievements[20].isDirty);
        }

        // With no soldier in the camp and no hero, the battle button opens nothing: a tip says there is no army.
        [Fact]
        public void BattleButtonWithNoArmyTipsThatThereIsNone()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            BuildUI buildUI = new GameObject("BuildUI").AddComponent<BuildUI>();
            buildUI.battleChooseUI = UnityEngine.Object.Instantiate(Resources.Load<BattleChooseUI>("2dtest/BattleChooseUI"));
            buildUI.battleChooseUI.gameObject.SetActive(false);

            typeof(BuildUI).GetMethod("OnClickBattle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(buildUI, null);

            Assert.Contains("You should train some soldiers first.", tips.GetComponent<UILabel>().text);
            Assert.False(buildUI.battleChooseUI.gameObject.activeSelf);
        }
    }
}
