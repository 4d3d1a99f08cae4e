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

        /// <summary>Puts the server's answer into the event, as the network library does.</summary>
        static T Answered<T>(T evt, Hashtable recv) where T : NSSnsEvent
        {
            object data = typeof(NSSnsEvent).GetField("snsData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(evt);
            data.GetType().GetField(NSSnsDefs.F_recvData).SetValue(data, recv);
            evt.decode();
            return evt;
        }

        /// <summary>The village with 2dtest's game manager: its friend window from the prefab, its other windows blank.</summary>
        static CocGameManager Game()
        {
            VillageTests.NewFarm(0);
            GameObject managers = GameObject.Find("SceneManager");
            managers.AddComponent<FriendSceneManager>().root = new GameObject("FriendRoot").transform;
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
            SnsGameManager.instance.snsReceived(Answered(role, new Hashtable { { "code", 0 }, { "uid", "10001" }, { "nickname", "Ann" }, { "exp", 0 }, { "gold", 100 } }));
            GetAllBuildDataEvent map = new GetAllBuildDataEvent();
            map.setData(false);
            Hashtable town = new Hashtable { { "build_id", 1 }, { "build_type", 0 }, { "position", 20 * 44 + 20 }, { "level", 2 }, { "status", 0 }, { "update_end_time", 0 } };
            SnsGameManager.instance.snsReceived(Answered(map, new Hashtable { { "code", 0 }, { "1", town } }));
            Engine.Tick(0.1f);

            FriendSceneManager friend = Assert.IsType<FriendSceneManager>(WOECamera.instance.activeSceneManager);
            Assert.Equal(2, friend.townCenter.level);
            Assert.Equal("Ann", game.FriendUI.GetComponent<FriendUI>().NameTxt.text);

            game.FriendUI.SendMessage("OnClickFriendReturn");
            for (int frame = 0; frame < 30; frame++) Engine.Tick(0.1f);
            Assert.Equal(GameMode.MODE_Build, game.currentMode);
            Assert.Same(WOECamera.instance.buildSceneManager, WOECamera.instance.activeSceneManager);
        }
    }
}
