using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A friend's visit, single player and the ladder, from 2dtest's parts; the village as VillageTests sets it up.
    public class VisitTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        /// <summary>The village with 2dtest's game manager: its friend window from the prefab, its other windows blank.</summary>
        internal static CocGameManager Game()
        {
            VillageTests.NewFarm(0);
            GameObject managers = GameObject.Find("SceneManager");
            managers.AddComponent<FriendSceneManager>().root = new GameObject("FriendRoot").transform;
            managers.GetComponent<BattleSceneManager>().root = new GameObject("BattleRoot").transform;
            typeof(WOECamera).GetField("mFriendSceneManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(WOECamera.instance, managers.GetComponent<FriendSceneManager>());
            new GameObject("Terrains").AddComponent<DynamicTextureHelper>();
            new GameObject("ProcessingMask").AddComponent<ProcessingMask>();
            new GameObject("NaturalManager").AddComponent<NaturalManager>();
            new GameObject("CloudFadeUI", typeof(UIPanel), typeof(Animation)).AddComponent<CloudFadeUI>();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BuildingAreaManager"));
            CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            game.enabled = false;
            foreach (FieldInfo f in typeof(CocGameManager).GetFields())
                if (f.FieldType == typeof(GameObject)) f.SetValue(game, new GameObject(f.Name));
                else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(game, new GameObject(f.Name).AddComponent(f.FieldType));
            game.FriendUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/FriendUI"));
            game.commomUI.GoldBar = new GameObject("Bar").AddComponent<UISlider>();
            game.commomUI.GoldBar.transform.parent = new GameObject("Gold").transform;
            game.commomUI.GoldBar.transform.parent.parent = game.commomUI.transform;
            SnsGameManager.instance.changeModeCompleteDelegate = (SnsGameManager.ChangeModeCompleteDelegate)Delegate.CreateDelegate(typeof(SnsGameManager.ChangeModeCompleteDelegate), game, "ChangeModeCompleteDelegate");
            return game;
        }

        // A visit asks for the friend's role and village, shows them under the friend's name, and the way back goes home.
        [Fact]
        public void VisitShowsTheFriendsVillageUnderItsNameAndGoesHomeAgain()
        {
            CocGameManager game = Game();
            game.BuildToFriend("10001");
            Assert.Equal(GameMode.MODE_Friend, game.currentMode);

            GetRoleVatEvent role = new GetRoleVatEvent();
            role.setData(false);
            Assert.Equal("10001", role.LuaSendData["uid"]);
            SnsGameManager.instance.snsReceived(SocialTests.Answered(role, new Hashtable { { "code", 0 }, { "uid", "10001" }, { "nickname", "Ann" }, { "exp", 0 }, { "gold", 100 } }));
            GetAllBuildDataEvent map = new GetAllBuildDataEvent();
            map.setData(false);
            Hashtable town = new Hashtable { { "build_id", 1 }, { "build_type", 0 }, { "position", 20 * 44 + 20 }, { "level", 2 }, { "status", 0 }, { "update_end_time", 0 } };
            SnsGameManager.instance.snsReceived(SocialTests.Answered(map, new Hashtable { { "code", 0 }, { "1", town } }));
            Engine.Tick(0.1f);

            FriendSceneManager friend = Assert.IsType<FriendSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.Equal(2, friend.townCenter.level);
            Assert.Equal("Ann", game.FriendUI.GetComponent<FriendUI>().NameTxt.text);

            game.FriendUI.SendMessage("OnClickFriendReturn");
            for (int frame = 0; frame < 30; frame++) Engine.Tick(0.1f);
            Assert.Equal(GameMode.MODE_Build, game.currentMode);
            Assert.Same(WOECamera.instance.buildSceneManager, WOECamera.instance.activeSceneManager);
        }

        // The battle window's single player: the stage's challenge card, with an army in the camp, offers to fight or sweep;
        // the fight, with energy left, loads the challenge's map from LevelSaveData in battle mode.
        [Fact]
        public void StagesChallengeCardFightsOnTheLevelsMap()
        {
            CocGameManager game = Game();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_MilitaryCamp] = Resources.Load<WOEObject>("Buildings/BID_MilitaryCamp");
            prefabs[WOEObjectID.BID_GoldStorage] = prefabs[WOEObjectID.BID_Farm];
            MilitaryCampData campData = new MilitaryCampData { objectID = (int)WOEObjectID.BID_MilitaryCamp, level = 1, leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(30, 30), ObjectType.OT_Building) };
            ((MilitaryCamp)WOECamera.instance.buildSceneManager.OnCreate(campData)).militaryList.Add(new ArmyData { avatar_id = 202, level = 1, num = 1 });
            CustomDialogUI dialog = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CustomDialogUI")).GetComponent<CustomDialogUI>();
            game.battleChooseUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BattleChooseUI")).GetComponent<BattleChooseUI>();
            game.battleChooseUI.transform.parent = new GameObject("UI").AddComponent<UIRoot>().transform;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            PlayerManager.instance.singleData.mCurrentEnergy = PlayerManager.instance.singleData.mMaxEnergy = 10;
            PlayerManager.instance.singleData.challenge_data = new System.Collections.Generic.List<SingleChallengeData>();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);

            VillageTests.Parse(Conf.BaseConf<Conf.DungeonConfManager>.Instance, "cnf_client_dungeons-cnf_client_dungeons_armies");
            game.battleChooseUI.Init();
            game.battleChooseUI.SendMessage("OnClickSingle");
            game.battleChooseUI.transform.Find("PanelSingleMap/Map/StageRoot/Stage1").SendMessage("OnClick");
            SinglePlayChallengeCard card = Assert.Single(game.battleChooseUI.m_GridChallengeCard.GetComponentsInChildren<SinglePlayChallengeCard>());
            card.SendMessage("OnClick");
            DialogButton[] buttons = dialog.rootButtons.GetComponentsInChildren<DialogButton>();
            Assert.Equal(new[] { Conf.LangMappingKeys.VIP_BtnEnter, Conf.LangMappingKeys.VIP_BtnSweep }, Array.ConvertAll(buttons, b => b.Result));
            buttons[0].SendMessage("OnClick");
            card.SendMessage("CloudFadeInEnd");
            game.battleChooseUI.RequestEnergyDataReturn();

            Assert.Equal(GameMode.MODE_Battle, game.currentMode);
            BattleSceneManager battle = Assert.IsType<BattleSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.NotNull(battle.townCenter);
            Assert.Equal("Stage1_S1M1_0", SnsGameManager.instance.challenge.UniqueId);
        }

        // The stars the server keeps for a challenge (level_data, by its unique id) come back to LevelSaveData's challenge at login.
        [Fact]
        public void KeptStarsComeBackToTheirChallengeAtLogin()
        {
            LevelSaveData.Challenge challenge = LevelSaveData.Instance.mDictChallenges["Stage1_S1M1"][0];
            ArrayList kept = new ArrayList { new Hashtable { { "id", "Stage1_S1M1_0" }, { "star", 2 } }, new Hashtable { { "id", "Stage1_S1M1_1" }, { "star", 3 } } };
            SinglePlayEvents.RequestAllData.SetSinglePlayResponsed(new Hashtable { { "code", 0 }, { "energy_num", 9 }, { "max_energy", 10 }, { "level_data", kept } });
            try
            {
                Assert.Equal(2, challenge.mStar);
                Assert.Equal(9, PlayerManager.instance.singleData.mCurrentEnergy);
            }
            finally
            {
                challenge.mStar = 0;
            }
        }
    }
}
