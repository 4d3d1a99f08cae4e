using System;
using System.Collections;
using System.Reflection;
using LuaFramework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The player's state as the login answer fills it, the village changes it and the cmds call
    /// sends it up, through PlayerManager, PlayerData and the game's events and scene managers.
    /// Each test starts from a fresh PlayerManager and puts back the singletons it set.
    /// </summary>
    public class PlayerDataTests : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, Private).SetValue(null, value);
        }

        // the singletons these tests set, put back as they were after each test
        static readonly FieldInfo[] sSingletons =
        {
            typeof(PlayerManager).GetField("_instance", Private),
            typeof(DalteRen).GetField("_instance", Private),
            typeof(DalteRen).GetField("isInResetMode"),
            typeof(WOECamera).GetField("mInstance", Private),
            typeof(WOEDataManager).GetField("_instance", Private),
            typeof(SceneManager).GetField("mDictPrefabs", Private),
            typeof(ProcessingMask).GetField("sGameObject", Private),
            typeof(ProcessingMask).GetField("sInstance", Private),
            typeof(Conf.BaseConf<Conf.GameSettingsConfManager>).GetField("sInstance", Private),
            typeof(Conf.BaseConf<Conf.GameplayConfManager>).GetField("sInstance", Private),
            typeof(BlessingItemManager).GetField("_Instance", Private),
        };
        readonly object[] mKept = Array.ConvertAll(sSingletons, f => f.GetValue(null));
        readonly System.Collections.Generic.List<GameObject> mMade = new System.Collections.Generic.List<GameObject>();

        GameObject Made(string name)
        {
            GameObject go = new GameObject(name);
            mMade.Add(go);
            return go;
        }

        public PlayerDataTests()
        {
            SetStatic(typeof(PlayerManager), "_instance", null);
        }

        public void Dispose()
        {
            mMade.ForEach(UnityEngine.Object.DestroyImmediate);
            object blessing = sSingletons[sSingletons.Length - 1].GetValue(null);
            if (blessing != null && blessing != mKept[mKept.Length - 1])
            {
                NSSnsProxy.Instance.removeListener(blessing);
            }
            for (int i = 0; i < sSingletons.Length; i++)
            {
                sSingletons[i].SetValue(null, mKept[i]);
            }
        }

        /// <summary>A config table as the server serves it: compressed JSON rows.</summary>
        static void Table<T>(string rows) where T : class
        {
            typeof(T).GetMethod("Init", Private, Type.EmptyTypes).Invoke(Conf.BaseConf<T>.Instance, null);
            typeof(T).GetMethod("ParseServerConf", Private).Invoke(Conf.BaseConf<T>.Instance, new object[] { NSSnsProxy.Instance.CompressString(rows) });
        }

        /// <summary>The server's answer, as the network library decodes it, reaches the event's decode.</summary>
        static T Answered<T>(T evt, string json) where T : NSSnsEvent
        {
            object snsData = typeof(NSSnsEvent).GetField("snsData", Private).GetValue(evt);
            Hashtable recv = (Hashtable)snsData.GetType().GetField("recvData").GetValue(snsData);
            foreach (DictionaryEntry e in (Hashtable)NSSnsProxy.Instance.jsonDecode(json))
            {
                recv[e.Key] = e.Value;
            }
            evt.decode();
            return evt;
        }

        /// <summary>The hub as the start scene holds it, with its tips line; its Awake (device checks, SDKs) does not run.</summary>
        DalteRen Hub()
        {
            GameObject go = Made("DalteRen");
            go.SetActive(false);
            DalteRen hub = go.AddComponent<DalteRen>();
            hub.popupTips = Made("Tips").AddComponent<PopupTips>();
            hub.popupTips.m_MaxTipCount = 3;
            SetStatic(typeof(DalteRen), "_instance", hub);
            return hub;
        }

        /// <summary>
        /// The village scene: its managers on "SceneManager" (with no building prefabs) and the
        /// camera that finds them. The village's OnCreate hands the manager the player and sets
        /// the caps from the town center and storages; with no buildings the player is handed on
        /// here and the caps are the callers'.
        /// </summary>
        BuildSceneManager Village()
        {
            GameObject scene = Made("SceneManager");
            scene.AddComponent<Prefabs>().prefabs = new WOEObject[0];
            BuildSceneManager village = scene.AddComponent<BuildSceneManager>();
            scene.AddComponent<WOEDataManager>();
            typeof(SceneManager).GetField("mPlayerData", Private).SetValue(village, PlayerManager.instance.Player);
            WOECamera cam = Made("Camera").AddComponent<WOECamera>();
            cam.mCam = cam.gameObject.AddComponent<Camera>();
            cam.mCam3D = Made("Camera3D").AddComponent<Camera>();
            cam.worldBottomLeft = Made("WorldBottomLeft").transform;
            cam.worldTopRight = Made("WorldTopRight").transform;
            cam.worldTopRight.position = new Vector3(44f, 0f, 44f);
            cam.seaStart = Made("SeaStart").transform;
            cam.seaEnd = Made("SeaEnd").transform;
            Engine.Call(cam, "Start");
            return village;
        }

        // Login: the loginCmdCalls answer's getRoleVar becomes the player's account, resources,
        // levels, town center and tutorial, and the login goes on to the next task.
        [Fact]
        public void LoginAnswerFillsThePlayer()
        {
            Table<Conf.GameSettingsConfManager>("[]");
            Table<Conf.GameplayConfManager>("[]");
            TaskNewLoginCmdCalls task = new TaskNewLoginCmdCalls();
            LoginTask finished = null;
            task.StartTask(t => finished = t);
            NSSnsProxy.Instance.clearQueue();
            try
            {
                task.snsReceived(Answered(new NewLoginCmdCallsEvent(), @"{""code"":0,""getRoleVar"":{
                    ""uid"":""u42"",""nickname"":""Ann"",""server_id"":""3"",""gem"":480,""gold"":1200,""oil"":900,""iron"":50,
                    ""exp"":7,""achieve_point"":30,""vault_capacity"":100,""solider_levels"":""2;3;0"",""town"":4,""tutorial"":-1}}"));
            }
            finally
            {
                task.Destroy();
            }

            PlayerData p = PlayerManager.instance.Player;
            Assert.Same(task, finished);
            Assert.Equal(new object[] { "u42", "Ann", 3, 480, 1200, 900, 50, 7, 30, 100, 4, -1 },
                new object[] { p.GUID, p.GetNickName(), p.SERVER_ID, p.GetGem(), p.GetGold(), p.GetFood(), p.GetIron(), p.GetExp(), p.GetAcheivePoint(), p.GetVaultCapacity(), p.GetTownCenterLevel(), p.GetTutorial() });
            Assert.Equal(new[] { 2, 3, 1, 1 }, new[] { p.GetSoldierLevel((WOEObjectID)202), p.GetSoldierLevel((WOEObjectID)203), p.GetSoldierLevel((WOEObjectID)204), p.GetSoldierLevel((WOEObjectID)212) });
            Assert.True(p.NeedUpdateGemUI && p.NeedUpdateGoldUI);
            Assert.False(p.NeedUpdateGem || p.NeedUpdateGold);
        }

        // An answer may leave parts out: a missing server id, soldier levels, town or tutorial
        // keeps what the player had, and an answer without the role at all leaves the player as
        // it was while the login goes on.
        [Fact]
        public void LoginAnswerWithoutAPartKeepsWhatThePlayerHad()
        {
            Table<Conf.GameSettingsConfManager>("[]");
            Table<Conf.GameplayConfManager>("[]");
            PlayerData p = PlayerManager.instance.Player;
            p.SERVER_ID = 7;
            p.InitSoldierLevel((WOEObjectID)203, 4);
            p.InitTownCenterLevel(2);
            p.InitTutorial(3);
            TaskNewLoginCmdCalls task = new TaskNewLoginCmdCalls();
            int finished = 0;
            task.StartTask(t => finished++);
            NSSnsProxy.Instance.clearQueue();
            try
            {
                task.snsReceived(Answered(new NewLoginCmdCallsEvent(), @"{""code"":0,""getRoleVar"":{""uid"":""u42"",""gold"":10}}"));
                Assert.Equal(new object[] { "u42", 7, 4, 2, 3, 10 },
                    new object[] { p.GUID, p.SERVER_ID, p.GetSoldierLevel((WOEObjectID)203), p.GetTownCenterLevel(), p.GetTutorial(), p.GetGold() });

                task.snsReceived(Answered(new NewLoginCmdCallsEvent(), @"{""code"":0}"));
            }
            finally
            {
                task.Destroy();
            }
            Assert.Equal(10, p.GetGold());
            Assert.Equal(2, finished);
        }

        // Scouting: the battle role answer fills the opponent, never the player; a computer
        // opponent (group above 100) shows under a guild banner.
        [Fact]
        public void BattleRoleAnswerFillsTheOpponentNotThePlayer()
        {
            PlayerData me = PlayerManager.instance.Player;
            me.GUID = "me";
            me.InitGold(5);

            Answered(new GetOpponentOrNpcRoleVarEvent(), @"{""code"":0,""uid"":""npc7"",""nickname"":""Bandit"",""gold"":3000,""oil"":2000,
                ""group_id"":101,""product_gold"":40,""reduce"":{""gold"":50,""oil"":20},""solider_levels"":""1;5""}").getData();

            PlayerData o = PlayerManager.instance.Opponent;
            Assert.Equal(new object[] { "npc7", "Bandit", 3000, 2000, 40, 50, 5, true },
                new object[] { o.GUID, o.GetNickName(), o.GetGold(), o.GetFood(), o.productGold, o.robRatio.gold, o.GetSoldierLevel((WOEObjectID)203), o.GuildInfo.HasGuild });
            Assert.Equal(new object[] { "me", 5 }, new object[] { me.GUID, me.GetGold() });
        }

        // After a battle the opponent's changed values go up once each, and nothing goes for a
        // role the server never named.
        [Fact]
        public void OpponentChangesAreSavedOnceAndNotBeforeTheRoleIsKnown()
        {
            PlayerData o = PlayerManager.instance.Opponent;
            o.SetGold(100);
            Assert.Empty(SetRoleVatEvent.NewSetRoleVat(false));

            o.GUID = "npc7";
            o.AddSoldierLevel((WOEObjectID)204, 2);
            Hashtable sent = SetRoleVatEvent.NewSetRoleVat(false);
            Assert.Equal(new object[] { "npc7", 100, "1;1;3;1;1;1;1;1;1;1;1", false },
                new object[] { sent["uid"], sent["gold"], sent["solider_levels"], sent.ContainsKey("oil") });
            Hashtable next = SetRoleVatEvent.NewSetRoleVat(false);
            Assert.False(next.ContainsKey("gold") || next.ContainsKey("solider_levels"));
        }

        // Collecting: what the storages hold comes into the player up to the cap, the rest is
        // left out of the count the collector takes back, and the change is marked for the server.
        [Fact]
        public void CollectedGoldComesInUpToTheCap()
        {
            BuildSceneManager village = Village();
            PlayerData p = PlayerManager.instance.Player;
            p.InitGoldMax(1000);
            p.InitGold(900);

            Assert.Equal(100, (int)village.ChangeResource(Resource.RESOURCE_Gold, 250));
            Assert.Equal(1000, p.GetGold());
            Assert.True(p.NeedUpdateGold);
            Assert.Equal(0, (int)village.ChangeResource(Resource.RESOURCE_Gold, 50));
            Assert.Equal(1000, p.GetGold());
        }

        // A gem spent in the village travels up as the sum of changes in the next cmdsCall, once;
        // the count it leaves is what the server's answer must not fall below: an answer below it
        // is refused and the game resets (here a reset is already under way); one without a
        // count leaves the gems as they are.
        [Fact]
        public void GemChangeIsSentOnceAndAnAnswerBelowItIsRefused()
        {
            Hub();
            Table<Conf.GameplayConfManager>("[]");
            BuildSceneManager village = Village();
            PlayerData p = PlayerManager.instance.Player;
            p.GUID = "u42";
            p.InitGem(500);
            village.ChangeResource(Resource.RESOURCE_Diamond, -30);

            CmdCallEvent up = new CmdCallEvent();
            Assert.True(up.setData());
            Assert.Equal(-30, up.LuaSendData["gem"]);
            Assert.False(p.NeedUpdateGem);
            Assert.Equal(470, p.GetCheckGem());
            CmdCallEvent again = new CmdCallEvent();
            again.setData();
            Assert.False(again.LuaSendData.ContainsKey("gem"));

            // the answer's count is taken only while the game waits on it behind the mask
            GameObject mask = Made("Mask");
            mask.SetActive(false);
            mask.AddComponent<ProcessingMask>().m_Graphics = new GameObject[0];
            mask.SetActive(true);
            Assert.False(Answered(new CmdCallEvent(), @"{""code"":0,""gem"":999}").getData());
            Assert.Equal(470, p.GetGem());
            ProcessingMask.Show();
            DalteRen.isInResetMode = true;
            Assert.False(Answered(new CmdCallEvent(), @"{""code"":0,""gem"":460}").getData());
            Assert.False(Answered(new CmdCallEvent(), @"{""code"":0}").getData());
            Assert.Equal(470, p.GetGem());
            Assert.True(Answered(new CmdCallEvent(), @"{""code"":0,""gem"":475}").getData());
            Assert.Equal(475, p.GetGem());
        }

        // Spending more than the player holds is refused before anything is taken; where not
        // even full storages would do, a tip says to build more. War points the same.
        [Fact]
        public void SpendingMoreThanHeldIsRefused()
        {
            DalteRen hub = Hub();
            BuildSceneManager village = Village();
            PlayerData p = PlayerManager.instance.Player;
            p.InitGoldMax(1000);
            p.InitGold(400);
            p.InitWarPoints(5);

            Assert.False(village.HasEnoughResource(Resource.RESOURCE_Gold, -1500));
            Assert.False(village.HasEnoughResource(Resource.RESOURCE_WarPoints, -6));
            Assert.True(village.HasEnoughResource(Resource.RESOURCE_Gold, -400));
            Assert.True(village.HasEnoughResource(Resource.RESOURCE_WarPoints, -5));
            // two tips, a line each
            Assert.Equal(3, hub.popupTips.GetComponent<UILabel>().text.Split('\n').Length);
        }

        // Lua scripts read the player's guild through the game's GuildInfoDataWrap: an elder of a
        // guild that takes members may invite, a plain member or a closed guild may not, and only
        // a player outside any guild may join one.
        [Fact]
        public void LuaReadsGuildPermissionsThroughTheBinder()
        {
            AppFacade.Instance.StartUp();
            LuaManager lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);

            object[] rets = lua.DoString(@"
local function perms(has, job, req)
    local g = GuildInfoData.New()
    g.HasGuild = has
    g.Job = job
    g.RequirementId = req
    return g.HasPermissionOfInvited, g.HasPermissionOfJoin
end
local a, b = perms(true, 2, 3)
local c, d = perms(true, 1, 3)
local e, f = perms(true, 4, 0)
local g, h = perms(false, 0, 0)
return a, b, c, d, e, f, g, h");

            Assert.Equal(new object[] { true, false, false, false, false, false, false, true }, rets);
        }
    }
}
