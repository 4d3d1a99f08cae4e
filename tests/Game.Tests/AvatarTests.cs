using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The avatar window as the village's avatar button opens it (NewUIManager, PlayerAvatar/MenuAvatarPanel, the avatar bundle).
    public class AvatarTests : IDisposable
    {
        public void Dispose() { new SettingsTests().Dispose(); }

        static MenuAvatarPanel AvatarWindow()
        {
            VillageTests.NewVillage();
            PlayerManager.instance.Player.vip = new VipData();
            VillageTests.Parse(Conf.BaseConf<Conf.VipConfManager>.Instance, "cnf_client_vips");
            VillageTests.Parse(Conf.BaseConf<Conf.CnfPlayerAvatarManager>.Instance, "cnf_avatar-cnf_avatar_frame-cnf_avatar_title");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            DalteRen.instance.popupTips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor)).AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            LuaFramework.LuaForMonoProxy.Init();
            typeof(LoadPrefabManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); // not another class's avatar prefab
            bool loaded = false;
            LoadPrefabManager.instance.LoadAssetBundle(LoadPrefabManager.PlayerAvatarName, () => loaded = true);
            new GameObject("NewUIManager").AddComponent<NewUIManager>().UIRoot = new GameObject("UI").transform;
            Assert.True(NetTests.Wait(() => Engine.Tick(0.02f), () => loaded)); // the bundle is read on another thread
            MenuAvatarPanel window = (MenuAvatarPanel)NewUIManager.Instance.CreateNewUI(NewUIManager.NewUIType.TypePlayerAvatar);
            Engine.Tick(0.02f);
            return window;
        }

        // The change-avatar button lists the avatars the server gives; the second one chosen and the list closed, the server's
        // answer makes it the player's, on the window's avatar.
        [Fact]
        public void ChosenAvatarIsThePlayers()
        {
            MenuAvatarPanel window = AvatarWindow();
            window.SendMessage("OnClickChangeAvatar");
            ArrayList unlocked = new ArrayList { new Hashtable { { "id", 1 } }, new Hashtable { { "id", 2 } } };
            window.snsReceived(SocialTests.Answered(new SendGetAvatarListEvent(), new Hashtable { { "code", 0 }, { "avatar_list", unlocked } }));
            Engine.Tick(0.02f);
            window.ChangeAvatarPanel.AvatarGird.transform.GetChild(1).SendMessage("OnClick");
            window.ChangeAvatarPanel.SendMessage("OnClickClose");
            Assert.Equal(2, window.ChangeAvatarPanel.ChoosedId);

            window.snsReceived(SocialTests.Answered(new SendSetAvatarEvent(), new Hashtable { { "code", 0 }, { "avatar", 2 } }));
            Assert.Equal(2, PlayerManager.instance.Player.avatar);
            Assert.Equal("Head_2", window.PlayerAvatarPanel.GetComponentInChildren<PlayerAvatar>().Icon.spriteName);
        }

        // A name the server refuses (empty, banned or taken) keeps the player's name and shows its tip.
        [Fact]
        public void RefusedNameShowsItsTip()
        {
            MenuAvatarPanel window = AvatarWindow();
            string name = PlayerManager.instance.Player.GetNickName();
            window.snsReceived(SocialTests.Answered(new SendChangeNameEvent(), new Hashtable { { "code", -39004 } }));

            Assert.Equal(name, PlayerManager.instance.Player.GetNickName());
            Assert.Contains("This name cannot be used.", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
        }

        // 2dtest's tutorial: a villager's words, once shown in full, go on at a tap on the screen (its people mask).
        [Fact]
        public void TutorialTextGoesOnAtATap()
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            TutRoot tutorial = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/Tutorial")).GetComponent<TutRoot>();
            tutorial.gameObject.SetActive(true);
            Engine.Tick(0.02f);
            bool tapped = false;
            tutorial.ShowAvatarMsg("TUT_MSG_V2_01", () => tapped = true);
            for (int frame = 0; frame < 100; frame++) Engine.Tick(0.02f);
            Assert.Equal("Sir, our village has been attacked!", tutorial.m_VillagerDialog.m_DialogLabel.text);

            tutorial.m_PeopleMask.SendMessage("OnClick");
            Assert.True(tapped);
        }

        // The village's tutorial button opens the tutorial's missions at the chat's left edge, each with its progress.
        [Fact]
        public void TutorialButtonListsTheMissions()
        {
            VillageTests.NewVillage();
            PlayerManager.instance.Player.InitTownCenterLevel(1);
            VillageTests.Parse(Conf.BaseConf<WoeTut.WoeTutorialConfManager>.Instance, "cnf_client_tutorials-cnf_client_tutorial_intros");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/myChat")).transform.parent = new GameObject("UI").transform;
            GameObject.Find("UI/myChat(Clone)").name = "myChat";
            Gof.Singleton<WoeTut.WoeTutorialManager>.Instance.LoadTutorialData(new WoeTut.WoeTutorialData(), null);

            new GameObject("BuildUI").AddComponent<BuildUI>().OnTutorialClick();

            WoeTut.WoeSkeletonTutorialCard card = GameObject.Find("UI/myChat/Camera/AnchorLeft").GetComponentInChildren<WoeTut.WoeSkeletonTutorialCard>();
            Assert.Equal("Main: Build an archer tower (0/1)", card.txtDesc.text);
        }
    }
}
