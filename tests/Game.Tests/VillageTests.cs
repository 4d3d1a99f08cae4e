using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using COCLocalization;
using CSV;
using SgJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VillageTests : IDisposable
    {
        internal static bool sRecordEventsOn;

        public void Dispose()
        {
            if (sRecordEventsOn)
            {
                Parse(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
                sRecordEventsOn = false;
            }
            if (DalteRen.instance != null) UnityEngine.Object.DestroyImmediate(DalteRen.instance.gameObject);
            // the requests the test queued, which no server here answers: not sent in a later test, whose state their answers would change
            if (NSSnsProxy.IsCreated) NSSnsProxy.Instance.clearQueue();
            Input.SetMouse(Vector3.zero, false);
            Engine.UnloadScene();
            ForgetSingletons();
            typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // The tables as the server sends them (Assets/Config, zlib-compressed), read by their
        // managers as a download does: Init, then ParseServerConf.
        static void LoadConf()
        {
            Parse(Conf.BaseConf<Conf.ProductiveConfManager>.Instance, "cnf_client_productive");
            Parse(Conf.BaseConf<Conf.BuildingConfManager>.Instance, "cnf_client_attacks-cnf_client_noattacks");
            Parse(Conf.BaseConf<Conf.AvatarConfManager>.Instance, "cnf_client_avatars-cnf_client_avatar_training_times");
            Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            Parse(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            Parse(Conf.BaseConf<Conf.TownLimitedConfManager>.Instance, "cnf_client_townlevel");
        }

        internal static void Parse(Conf.AConf conf, string key)
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Assets", "Config"))) dir = Path.GetDirectoryName(dir);
            ParseText(conf, File.ReadAllText(Path.Combine(dir, "Assets", "Config", key + ".json")));
        }

        internal static void ParseText(Conf.AConf conf, string json)
        {
            MemoryStream zipped = new MemoryStream();
            using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(zipped, System.IO.Compression.CompressionMode.Compress))
                z.Write(System.Text.Encoding.UTF8.GetBytes(json));
            typeof(Conf.AConf).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(conf, null);
            conf.GetType().GetMethod("ParseServerConf", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(conf, new object[] { zipped.ToArray() });
            DalteRen.hasGetCachedConfigs = false; // the item tables' cache holds those read before, or none
        }

        // The village scene as 2dtest holds it: the scene managers, the camera that picks the
        // active one, the map, the path finder, the message router and the persistent hub.
        internal static BuildSceneManager NewVillage(params WOEObjectID[] prefabIDs)
        {
            return NewScene(GameMode.MODE_Build, prefabIDs) as BuildSceneManager;
        }

        // singletons another test class left behind would make this scene's stand down or play on
        static void ForgetSingletons()
        {
            foreach (Type t in new[] { typeof(DalteRen), typeof(PlayerManager), typeof(CocMusicManager), typeof(SnsGameManager), typeof(ReplayManager), typeof(CocGameManager) })
                t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            foreach (Type t in new[] { typeof(WOECamera), typeof(ObjectUIPoolManager), typeof(MapManager), typeof(AStarPath), typeof(MessageRouter), typeof(RandomManager), typeof(WOEFileLog) })
                t.GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(BlessingItemManager).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        internal static SceneManager NewScene(GameMode mode, params WOEObjectID[] prefabIDs)
        {
            LoadConf();
            ForgetSingletons();
            new GameObject("DalteRen").AddComponent<DalteRen>();
            new GameObject("MapManager").AddComponent<MapManager>();
            GameObject astar = new GameObject("AStarPath");
            astar.AddComponent<AStarPathMacro>();
            astar.AddComponent<AStarPath>().Clear();
            new GameObject("MessageRouter").AddComponent<MessageRouter>();
            new GameObject("RandomManager").AddComponent<RandomManager>();
            new GameObject("WOEFileLog").AddComponent<WOEFileLog>();
            // a battle on a map of the single-player campaign
            new GameObject("SnsGameManager").AddComponent<SnsGameManager>().battleType = SnsGameManager.BattleType.LocalBattle;
            GameObject managers = new GameObject("SceneManager");
            managers.AddComponent<Prefabs>().prefabs = Array.ConvertAll(prefabIDs, NewPrefab);
            managers.AddComponent<BuildSceneManager>().root = managers.transform;
            managers.AddComponent<BattleSceneManager>().root = managers.transform;
            managers.AddComponent<ReplaySceneManager>().root = managers.transform;
            new GameObject("ReplayManager").AddComponent<ReplayManager>();
            GameObject music = new GameObject("CocMusicManager");
            music.SetActive(false);
            CocMusicManager musicManager = music.AddComponent<CocMusicManager>();
            musicManager.BGMClip = new AudioClip[8];
            musicManager.SEClip = new AudioClip[0];
            musicManager.seLimit = new SELimit[0];
            music.SetActive(true);
            // the pool of the numbers that rise over a building: a label for each
            GameObject label = new GameObject("ResourceCountUI");
            new GameObject("Label").AddComponent<UILabel>().transform.parent = label.transform;
            GameObject pool = new GameObject("ObjectUIPoolManager");
            pool.SetActive(false);
            pool.AddComponent<ObjectUIPoolManager>().prefabs = new[] { new ObjectUIPrefab { type = ObjectUIType.ResourceCount, prefab = label, num = 1 } };
            pool.SetActive(true);
            WOECamera camera = new GameObject("Camera").AddComponent<WOECamera>();
            camera.mCam = new GameObject("Cam").AddComponent<Camera>();
            camera.mCam3D = new GameObject("Cam3D").AddComponent<Camera>();
            Engine.Tick(0.02f);
            camera.SetGameMode(mode);
            // what OnCreate(List) takes from PlayerManager before it builds the scene
            typeof(SceneManager).GetField("mPlayerData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(camera.activeSceneManager, PlayerManager.instance.Player);
            return camera.activeSceneManager;
        }

        static WOEObject NewPrefab(WOEObjectID id)
        {
            GameObject go = new GameObject(id.ToString());
            go.AddComponent<AttackComponent>();
            Type type;
            if (id == WOEObjectID.AID_Footman)
            {
                // a soldier's prefab: its model with the animation under Root, and its shadow
                type = typeof(Footman);
                new GameObject("Root").AddComponent<AnimControl>().transform.parent = go.transform;
                new GameObject("Shadow").transform.parent = go.transform;
            }
            else
            {
                // a building's prefab: its animator, and the model under BuildingRoot/BuildingBase
                type = id == WOEObjectID.BID_Farm ? typeof(Farm) : id == WOEObjectID.BID_TownCenter ? typeof(TownCenter) : typeof(ArcherTower);
                go.AddComponent<Animator>();
                GameObject root = new GameObject("BuildingRoot", typeof(BoxCollider));
                root.transform.parent = go.transform;
                new GameObject("BuildingBase").AddComponent<MeshRenderer>().transform.parent = root.transform;
            }
            WOEObject obj = go.AddComponent(type) as WOEObject;
            obj.objectID = id;
            return obj;
        }

        // A village with its town center and a farm (the table's level-1 rows) last cleared the
        // given hours ago; the player holds food up to what the town center stores.
        internal static Farm NewFarm(int hoursAgo)
        {
            BuildSceneManager village = NewVillage(WOEObjectID.BID_TownCenter, WOEObjectID.BID_Farm);
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.Player.InitFoodMax(village.townCenter.maxStoredFood);

            ResourceCollectorData data = new ResourceCollectorData();
            data.objectID = (int)WOEObjectID.BID_Farm;
            data.level = 1;
            data.leftTopPos = WOEUtility.TwoDimenToOneDimen(new MapPos(10, 10), ObjectType.OT_Building);
            data.buildingState = (int)WOEStateID.STATE_Produce;
            data.lastClearTime = (int)DalteRen.instance.GetServerTime() - hoursAgo * 3600;
            return village.OnCreate(data) as Farm;
        }

        // The farm's village as 2dtest shows it: the camera looking down the map's diagonal, and the
        // ground's collider on the Ground layer under the ground object.
        static Farm NewFarmOnGround()
        {
            Farm farm = NewFarm(0);
            WOECamera.instance.transform.eulerAngles = new Vector3(45f, -45f, 0f);
            WOECamera.instance.camera.transform.SetParent(WOECamera.instance.transform, false);
            GameObject ground = new GameObject("Ground");
            GameObject plane = new GameObject("Collider", typeof(BoxCollider));
            plane.transform.parent = ground.transform;
            plane.GetComponent<BoxCollider>().size = new Vector3(44f, 0f, 44f);
            ground.layer = plane.layer = LayerMask.NameToLayer("Ground");
            Engine.Tick(0.02f);
            return farm;
        }

        // The person's mouse for a frame, over a world point where the village's camera shows it.
        static void Mouse(Vector3 at, bool held)
        {
            Input.SetMouse(WOECamera.instance.camera.WorldToScreenPoint(at), held);
            Engine.Tick(0.02f);
        }

        static Vector3 Shown(WOEBuilding building)
        {
            BoxCollider box = Array.Find(building.GetComponentsInChildren<BoxCollider>(), b => b.enabled);
            return box.transform.TransformPoint(box.center);
        }

        // A touch on the farm reaches the build scene manager through WOECamera's raycast, and it
        // selects the farm (the building's panels that follow are not in this scene).
        [Fact]
        public void TouchOnABuildingSelectsItThroughWOECamera()
        {
            Farm farm = NewFarmOnGround();

            Mouse(Shown(farm), true);
            Mouse(Shown(farm), false);

            Assert.Same(farm.gameObject, WOECamera.instance.activeSceneManager.Selected);
            Assert.Equal(WOEBuilding.OperateState.Selected, farm.operateState);
        }

        // A drag of the selected farm to free ground moves it there: it follows the mouse cell by
        // cell and, let go, takes its new place on the map.
        [Fact]
        public void DragMovesASelectedBuildingToAFreePlace()
        {
            Farm farm = NewFarmOnGround();
            Mouse(Shown(farm), true);
            Mouse(Shown(farm), false);
            Vector3 from = Shown(farm), to = from + new Vector3(-6f, 0f, -6f);

            for (int i = 0; i <= 5; i++) Mouse(Vector3.Lerp(from, to, i / 5f), true);
            Mouse(to, false);

            Assert.Equal((4, 16), (farm.BuildingRect.leftTop.x, farm.BuildingRect.leftTop.y));
            Assert.Equal((4, 16), (farm.OldBuildingRect.leftTop.x, farm.OldBuildingRect.leftTop.y));
            Assert.Equal(WOEBuilding.OperateState.SelectedAfterMoved, farm.operateState);
        }

        // An hour's food (400 an hour) is collected into the player's resources and empties the farm.
        [Fact]
        public void FarmsHourOfFoodIsCollectedIntoThePlayersResources()
        {
            Farm farm = NewFarm(1);
            PlayerData player = PlayerManager.instance.Player;
            player.InitFood(100);

            Assert.Equal(400, farm.curCapacity);
            farm.Collect();

            Assert.Equal(500, player.GetFood());
            Assert.Equal(0, farm.curCapacity);
        }

        // A farm stops at its capacity (1000), and what the player's stores can't take stays in it.
        [Fact]
        public void FarmStopsWhenFullAndKeepsWhatTheStoresCannotTake()
        {
            Farm farm = NewFarm(10);
            PlayerData player = PlayerManager.instance.Player;
            player.InitFood(player.GetFoodMax() - 300);

            Assert.Equal(1000, farm.curCapacity);
            farm.Collect();

            Assert.Equal(player.GetFoodMax(), player.GetFood());
            Assert.Equal(700, farm.curCapacity);
        }

        // A touched farm is selected: 2dtest's CommomUI (its .asset) has given each operate type its
        // bit from its grid's buttons, and shows the farm's own (Info, Upgrade) over its name; the pool hands
        // the farm its brief info.
        [Fact]
        public void SelectedBuildingShowsItsOperateButtons()
        {
            Farm farm = VillageJobsTests.SelectedFarm(1);
            CocGameManager game = CocGameManager.instance;

            Assert.Equal(WOEBuilding.OperateState.Selected, farm.operateState);
            Assert.NotEqual(0, BuildingOperate.Type.OPERATE_Info);
            Assert.NotEqual(BuildingOperate.Type.OPERATE_Info, BuildingOperate.Type.OPERATE_Upgrade);
            Transform grid = game.commomUI.m_OperateGrid.transform;
            Assert.True(grid.Find("BOInfo").gameObject.activeSelf);
            Assert.True(grid.Find("3-Upgrade").gameObject.activeSelf);
            Assert.True(game.commomUI.m_SelectionName.gameObject.activeSelf);
            Assert.True(farm.GetComponent<BriefInfo>().active);
        }

        // In battle an archer tower seeking a target leaves a soldier out of its range alone; a
        // soldier that comes within range is taken as its target and the tower's state machine
        // turns it to attacking.
        [Fact]
        public void DefenceAttacksASoldierInRangeThroughItsStateMachine()
        {
            SceneManager battle = NewScene(GameMode.MODE_Battle, WOEObjectID.BID_ArcherTower, WOEObjectID.AID_Footman);
            Defence tower = battle.OnCreate(new BuildingData(WOEObjectID.BID_ArcherTower, 0, new MapPos(20, 20), WOEStateID.STATE_Seek)) as Defence;
            Army far = battle.OnCreate(new AvatarData(WOEObjectID.AID_Footman, 1, new MapPos(3, 3), true)) as Army;
            Assert.True(WOEUtility.Distance(tower.transform.position, far.transform.position) > tower.attackComponent.range);

            Engine.Tick(0.1f);
            Assert.Equal(WOEStateID.STATE_Seek, tower.State);
            Assert.Null(tower.target);

            Army near = battle.OnCreate(new AvatarData(WOEObjectID.AID_Footman, 1, new MapPos(70, 70), true)) as Army;
            Assert.True(WOEUtility.Distance(tower.transform.position, near.transform.position) < tower.attackComponent.range);
            Engine.Tick(0.1f);

            Assert.Equal(WOEStateID.STATE_Attack, tower.State);
            Assert.Same(near, tower.target);
        }

        // A soldier sent at a tower behind a wall gets a path from AStarPath that goes round
        // through a gap a few cells off its way (cheaper than breaking through), touches no wall
        // tile, ends on the tower's edge, and makes the tower its target.
        [Fact]
        public void SoldiersPathGoesRoundAWallThroughItsGap()
        {
            SceneManager battle = NewScene(GameMode.MODE_Battle, WOEObjectID.BID_ArcherTower, WOEObjectID.AID_Footman);
            Defence tower = battle.OnCreate(new BuildingData(WOEObjectID.BID_ArcherTower, 0, new MapPos(30, 20), WOEStateID.STATE_Seek)) as Defence;
            Army soldier = battle.OnCreate(new AvatarData(WOEObjectID.AID_Footman, 1, new MapPos(20, 64), true)) as Army;
            AStarPath.instance.UpdateGraph(new MapRect(new MapPos(60, 0), 1, 55), WOEObjectID.BID_Wall);
            AStarPath.instance.UpdateGraph(new MapRect(new MapPos(60, 58), 1, 74), WOEObjectID.BID_Wall);

            AStarPath.instance.FindPath(soldier, new List<WOEObject> { tower }, true);

            List<Vector3> path = AStarPath.instance.GetPath(soldier.uID);
            Assert.NotEmpty(path);
            List<MapPos> cells = path.ConvertAll(p => WOEUtility.WorldPosToMapPos(p, ObjectType.OT_Avatar));
            // every cell but the last, the attack position on the tower's edge, is open ground
            Assert.All(cells.GetRange(0, cells.Count - 1), c => Assert.True(AStarPath.instance.IsWalkable(c)));
            Assert.Contains(cells, c => c.x == 60 && c.y >= 55 && c.y <= 57);
            Assert.True(tower.ColliderRect.Contain(cells[cells.Count - 1]));
            Assert.Same(tower, soldier.target);
        }

        // A replay scene with an archer tower at (20, 20) and the recorded events on; the battle's recording holds a footman
        // (100001) that comes in at frame 2 and the tower's change of target to it at frame 5, whose event it gives back.
        static SceneManager ReplayOfATargetChange(out Defence tower, out AvatarData soldier, out ChangeTargetEvent evt)
        {
            SceneManager replay = NewScene(GameMode.MODE_Replay, WOEObjectID.BID_ArcherTower, WOEObjectID.AID_Footman);
            // the server's settings turn recorded events on
            ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\":\"HasRecordEvent\",\"val\":\"1\"}]");
            sRecordEventsOn = true;
            tower = replay.OnCreate(new BuildingData(WOEObjectID.BID_ArcherTower, 0, new MapPos(20, 20), WOEStateID.STATE_Seek)) as Defence;

            BattleData battle = PlayerManager.instance.battleData;
            battle.BattleTime = 50;
            soldier = new AvatarData(WOEObjectID.AID_Footman, 1, new MapPos(70, 70), true);
            soldier.uniqueID = 100001;
            RecordData record = new RecordData();
            record.data = soldier;
            record.ReleaseTime = 2;
            battle.BattleReplayData.Add(record);
            evt = new ChangeTargetEvent();
            evt.releaseTime = 5;
            evt.recvier = tower.uID;
            evt.rover = soldier.uniqueID;
            battle.battleReplayEvents.Add(evt);
            return replay;
        }

        // A recorded battle replays each thing at its frame: the soldier recorded at frame 2 comes
        // in at frame 2, and the tower's change of target recorded at frame 5 takes effect a frame
        // later, as the recording's target events do.
        [Fact]
        public void RecordedTargetChangeIsReplayedAtItsFrame()
        {
            SceneManager replay = ReplayOfATargetChange(out Defence tower, out AvatarData soldier, out _);

            ReplayManager.instance.StartReplay();
            for (int frame = 0; frame < 3; frame++) Engine.Tick(Time.fixedDeltaTime);
            WOEObject army = replay.GetObjectFromID(soldier.uniqueID);
            Assert.NotNull(army);
            for (int frame = 3; frame < 6; frame++) Engine.Tick(Time.fixedDeltaTime);
            Assert.Null(tower.target);

            Engine.Tick(Time.fixedDeltaTime);
            Assert.Same(army, tower.target);
        }

        // A recorded change of target keeps its point as the recording writes it ("12.500"), and it replays on a device
        // whose culture writes decimals with a comma (as French does) as it does on any other.
        [Fact]
        public void RecordedTargetPointReplaysUnderACommaCulture()
        {
            SceneManager replay = ReplayOfATargetChange(out Defence tower, out AvatarData soldier, out ChangeTargetEvent evt);
            evt.x = "12.500";
            evt.z = "7.250";
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ","; // as French writes decimals; built from the invariant culture, which every host has
            comma.NumberFormat.NumberGroupSeparator = " ";
            System.Globalization.CultureInfo.CurrentCulture = comma;
            try
            {
                ReplayManager.instance.StartReplay();
                for (int frame = 0; frame < 7; frame++) Engine.Tick(Time.fixedDeltaTime);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }

            Assert.Same(replay.GetObjectFromID(soldier.uniqueID), tower.target);
        }

        public class CsvRow
        {
            [Crucial] public string id;
            public int count;
            public float rate;
            public bool on;
            public string note;
        }

        // A table's rows come out as objects by column name: quoted cells keep their commas and
        // doubled quotes, and a row whose crucial cell is empty is dropped.
        [Fact]
        public void CsvRowsReadIntoObjectsByColumnName()
        {
            string csv = "note,id,count,rate,on\r\n\"a, \"\"b\"\"\",g1,3,1.5,1\r\nplain,,4,2,0\r\n,g3,5,0.25,0";

            List<CsvRow> rows = CSVReader.Instance.ReadCsvDiagram<CsvRow>(csv);

            Assert.Equal(2, rows.Count);
            Assert.Equal("a, \"b\"", rows[0].note);
            Assert.Equal(new object[] { "g1", 3, 1.5f, true }, new object[] { rows[0].id, rows[0].count, rows[0].rate, rows[0].on });
            Assert.Equal(new object[] { "g3", 5, 0.25f, false, null }, new object[] { rows[1].id, rows[1].count, rows[1].rate, rows[1].on, rows[1].note });

            List<Hashtable> table = CSVReader.Instance.ReadCsvDiagram(csv);
            Assert.Equal(3, table.Count);
            Assert.Equal("4", table[1]["count"]);
        }

        // The tutorial's "No" builds the archer tower, shrine and builder's hut from their prefabs
        // into a new village and leaves tutorial mode, so the periodic save goes to the server.
        [Fact]
        public void TutorialsNoLeavesTutorialModeWithItsThreeBuildings()
        {
            BuildSceneManager village = TutorialsQuestion();
            WOEObjectID[] built = { WOEObjectID.BID_ArcherTower, WOEObjectID.BID_Shrine, WOEObjectID.BID_Hut };

            TutRoot.sInstance.LearnTutorialResult(false);

            Assert.False(TutRoot.sTutorialMode);
            Assert.Equal(-2, PlayerManager.instance.Player.GetTutorial());
            Assert.All(built, id => Assert.Equal(1, village.GetBuildingCount(id)));
        }

        // A new village as the tutorial's question finds it: its town center, the prefabs of the buildings the No builds, tutorial mode on.
        internal static BuildSceneManager TutorialsQuestion()
        {
            BuildSceneManager village = NewVillage(WOEObjectID.BID_TownCenter);
            // the shrine's mercenary from its prefab, which WOEUtility loads as a GameObject: not the prefab's component an earlier
            // test loaded (the engine stand-in's Resources.Load(path) would give that), nor one WOEUtility cached then
            Resources.UnloadAsset(Resources.Load<WOEObject>("Avatar/HID_Mercenary"));
            typeof(WOEUtility).GetField("avatarDict", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            WOEObjectID[] built = { WOEObjectID.BID_ArcherTower, WOEObjectID.BID_Shrine, WOEObjectID.BID_Hut };
            foreach (WOEObjectID id in built) prefabs[id] = Resources.Load<WOEObject>("Buildings/" + id);
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            Parse(Conf.BaseConf<Conf.TownLimitedConfManager>.Instance, "cnf_client_townlevel");
            Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            Parse(Conf.BaseConf<Conf.LangConfManager>.Instance, "cnf_client_localization");
            typeof(Conf.LangConfManager).GetMethod("CachedLocalizations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.Player.InitGoldMax(village.townCenter.maxStoredGold);
            PlayerManager.instance.Player.InitGold(750);
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            // no socket here to report the gold spent on (HasCheckGoldFood); the settings come back after the test
            ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[]");
            sRecordEventsOn = true;
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            GameObject tutorial = new GameObject("Tutorial");
            tutorial.SetActive(false);
            Engine.FillBlankParts(tutorial.AddComponent<TutRoot>());
            tutorial.SetActive(true);
            // the game's screens, not yet woken: the operate buttons and the worker count
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            Engine.FillBlankParts(game.AddComponent<CocGameManager>());
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            // the marks a building shows over it: its name and level, and the build confirmation
            ObjectUIPoolManager.instance.prefabs = new[] { ObjectUi(ObjectUIType.BriefInfo, "Name", "Level"), ObjectUi(ObjectUIType.BuildOrNot, "Confirm", "Cancel") };
            TutRoot.sTutorialMode = true;
            return village;
        }

        internal static ObjectUIPrefab ObjectUi(ObjectUIType type, params string[] children)
        {
            GameObject ui = new GameObject(type.ToString());
            foreach (string name in children)
            {
                GameObject child = new GameObject(name, typeof(UILabelEx), typeof(UIButtonEx), typeof(UIButtonMessage), typeof(UpdateObjectLevelLabel));
                child.transform.parent = ui.transform;
            }
            return new ObjectUIPrefab { type = type, prefab = ui };
        }

        // Switching to TR puts TR's texts into L's fields; switching back restores the English ones.
        [Fact]
        public void LanguageSwitchToTrAndBack()
        {
            string english = L.BN_FARM;
            try
            {
                L.SetLanguage("TR");
                Assert.Equal(TR.BN_FARM, L.BN_FARM);
                Assert.NotEqual(english, L.BN_FARM);

                // CN has no texts: each field keeps what it held
                L.SetLanguage("CN");
                Assert.Equal(TR.BN_FARM, L.BN_FARM);
            }
            finally
            {
                L.SetLanguage("EN");
            }
            Assert.Equal(english, L.BN_FARM);
        }
    }
}
