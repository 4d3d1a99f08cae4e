using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The battle window's other jobs: the hero dungeon, the world war, the PvP stage, energy, the search that finds nobody,
    // the replay's buttons and the VIP's challenge and sweeps; the village and game manager as VisitTests sets them up.
    public class Battle6Tests : IDisposable
    {
        public void Dispose()
        {
            Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", 0);
            new VillageTests().Dispose();
        }

        /// <summary>VisitTests' village and game manager with 2dtest's battle window and fight-or-sweep dialog, the shrine's mercenary, energy and strings.</summary>
        static CocGameManager BattleWindow()
        {
            CocGameManager game = VisitTests.Game();
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (WOEObjectID id in new[] { WOEObjectID.BID_Shrine, WOEObjectID.BID_MilitaryCamp, WOEObjectID.BID_Dungeon_Castle, WOEObjectID.BID_Dungeon_HeroRally })
                prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            prefabs[WOEObjectID.HID_Mercenary] = Resources.Load<WOEObject>("Avatar/HID_Mercenary");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            List<ObjectUIPrefab> ui = new List<ObjectUIPrefab>(Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs);
            ui.Add(VillageTests.ObjectUi(ObjectUIType.OperateHint, "Name")); // the shrine's hint
            ObjectUIPoolManager.instance.prefabs = ui.ToArray();
            Engine.FillBlankParts(game.buildUI); // its bag button, which the shrine shows
            // the mercenary in the shrine's first slot (the town center's level opens it), as the tutorial leaves it
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary] = new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1, hp = 100, slotIndex = 1, defencePos = -1 };
            ArmyTests.Place<Shrine>(WOECamera.instance.buildSceneManager, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CustomDialogUI"));
            game.battleChooseUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/BattleChooseUI")).GetComponent<BattleChooseUI>();
            game.battleChooseUI.transform.parent = new GameObject("UI").AddComponent<UIRoot>().transform;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            PlayerManager.instance.singleData.mCurrentEnergy = PlayerManager.instance.singleData.mMaxEnergy = 10;
            PlayerManager.instance.singleData.challenge_data = new List<SingleChallengeData>();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.DungeonConfManager>.Instance, "cnf_client_dungeons-cnf_client_dungeons_armies");
            // the village's own root, which the battle hides (VisitTests' village lies under the scene managers' object)
            WOECamera.instance.buildSceneManager.root = new GameObject("BuildRoot").transform;
            return game;
        }

        // Where the server list has the artifacts, the battle window's hero dungeon button opens the heroes' dungeons; the
        // mercenary's card shows its challenge, whose fight (its map from the server) puts the mercenary down at the
        // dungeon's rally point, and the castle sends its wave against it.
        [Fact]
        public void MercenarysDungeonFightsTheCastlesWaveWithTheHero()
        {
            CocGameManager game = BattleWindow();
            Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", 1);
            game.battleChooseUI.Init();
            Assert.True(game.battleChooseUI.btnHeroDungeon.activeSelf);

            game.battleChooseUI.btnHeroDungeon.SendMessage("OnClick");
            CocUI.HeroDungeonCard[] heroes = game.battleChooseUI.transform.parent.GetComponentsInChildren<CocUI.HeroDungeonCard>();
            Assert.Equal(5, heroes.Length);
            heroes[0].SendMessage("OnClick");
            SinglePlayChallengeCard card = Assert.Single(game.battleChooseUI.m_GridChallengeCard.GetComponentsInChildren<SinglePlayChallengeCard>());
            card.SendMessage("OnClick");
            CustomDialogUI.sInstance.rootButtons.GetComponentsInChildren<DialogButton>()[0].SendMessage("OnClick");
            Hashtable map = new Hashtable
            {
                { "1", new Hashtable { { "build_id", 1 }, { "build_type", 53 }, { "position", 20 * 44 + 12 }, { "level", 1 }, { "status", 0 }, { "update_end_time", 0 } } },
                { "2", new Hashtable { { "build_id", 2 }, { "build_type", 51 }, { "position", 20 * 44 + 20 }, { "level", 1 }, { "status", 1 }, { "update_end_time", 0 }, { "order", 0 } } },
            };
            SinglePlayEvents.GetSingleMapEvents mapData = SocialTests.Answered(new SinglePlayEvents.GetSingleMapEvents(),
                new Hashtable { { "code", 0 }, { "challenge_name", "HD1_1" }, { "gold", 100 }, { "oil", 0 }, { "iron", 0 }, { "gem", 0 }, { "map", map }, { "hero_list", new ArrayList() } });
            card.SendMessage("OnSingleMapDataReceived", mapData);
            card.SendMessage("CloudFadeInEnd");
            game.battleChooseUI.RequestEnergyDataReturn();

            BattleSceneManager battle = Assert.IsType<BattleSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.True(battle.InHeroDungeon);
            Assert.Equal("HD1_1", SnsGameManager.instance.nChallengeCfg.challenge_id);
            for (int frame = 0; frame < 100; frame++) Engine.Tick(0.05f);
            Army[] armies = UnityEngine.Object.FindObjectsOfType<Army>();
            Assert.Contains(armies, a => a.objectID == WOEObjectID.HID_Mercenary && a.friend);
            Assert.Contains(armies, a => a.objectID == WOEObjectID.AID_Footman && !a.friend);
        }
    }
}
