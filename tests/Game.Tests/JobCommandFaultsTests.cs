using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Faults seen when the README's job commands were run from a clean clone, each through the game's own code.
    public class JobCommandFaultsTests : IDisposable
    {
        public void Dispose()
        {
            // the village's scene and singletons, and the settings and language a test chose (the switches' both)
            new SettingsTests().Dispose();
            PlayerPrefs.SetFloat("seVolume", SaveDataManager.SOUND_VALUME_MAX);
        }

        // The update dialog's button quits before any manager of the game exists (the version check's scene): no exception.
        [Fact]
        public void GameQuitBeforeTheManagersExistQuits()
        {
            typeof(UISingletonManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(AbstractManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            DalteRen.GameQuit(true);

            Assert.True(Engine.QuitRequested);
        }

        // The tutorial's No hires the shrine's mercenary once: no tip that the hero is already in the shrine.
        [Fact]
        public void TutorialsNoHiresTheMercenaryOnce()
        {
            VillageTests.TutorialsQuestion();
            PopupTips tips = Tips();

            TutRoot.sInstance.LearnTutorialResult(false);

            Assert.DoesNotContain("On duty", tips.GetComponent<UILabel>().text);
        }

        // The tutorial's No in the map editor, whose map holds no hut yet: the hut it builds is priced as the first, no exception.
        [Fact]
        public void TutorialsNoInTheEditorBuildsItsHut()
        {
            BuildSceneManager village = VillageTests.TutorialsQuestion();
            DalteRen.instance.isEditMode = true;
            ObjectUIPoolManager.instance.prefabs = Resources.Load<ObjectUIPoolManager>("2dtest/ObjectUIPoolManager").prefabs; // the build confirmation
            PlayerManager.instance.Player.hut_price = -1;
            string exceptions = string.Empty;
            Application.LogCallback logged = (text, stack, type) => { if (type == LogType.Exception) exceptions += text; };
            Application.logMessageReceived += logged;
            try
            {
                TutRoot.sInstance.LearnTutorialResult(false);
            }
            finally
            {
                Application.logMessageReceived -= logged;
            }

            Assert.Equal(string.Empty, exceptions);
            Assert.Equal(1, village.GetBuildingCount(WOEObjectID.BID_Hut));
        }

        // Bag room bought (item.buyBag) with the sword on the hero and a full bag: the open bag takes the room the server counts,
        // so the sword comes off into it.
        [Fact]
        public void BagRoomBoughtReachesTheOpenBag()
        {
            UIHerosAndBags bag = BagTests.NewBag(1);
            Inv.Item sword = ItemDataManager.Instance.SelfData.getItemByGuid("sword-1");
            bag.rootBagItems.transform.GetChild(1).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");

            ItemDataManager.Instance.snsReceived(SocialTests.Answered(new InvBuyBagEvent(), new Hashtable { ["code"] = 0, ["gem"] = 490, ["capacity"] = 6 }));
            bag.rootHeroEquipments.transform.GetChild(0).gameObject.SendMessage("OnClick");
            GameObject.Find("UIItemDialogBox(Clone)/Root/Buttons/Confirm").SendMessage("OnClick");

            Assert.Equal(6, (int)ItemDataManager.Instance.SelfData.capacity);
            Assert.Equal(Inv.Item.InTheBag, (int)sword.place);
        }

        // An answer reaches the listeners (the managers, as the bag's) before the event's own callback (the window that reads them):
        // a game event through a manager of the runtime-loaded library, answered by the server stand-in.
        [Fact]
        public void AnswerReachesTheListenersBeforeTheEventsCallback()
        {
            WoePet.GetUserPetsEvent evt = new WoePet.GetUserPetsEvent();
            evt.SetData("10001");
            Assembly sns = typeof(NSSnsEvent).GetField("snsData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(evt).GetType().Assembly;
            Type cfg = sns.GetType(NSSnsDefs.Cls_NSSnsConfig);
            string[] settings = { NSSnsDefs.F_serverUrl, NSSnsDefs.F_timeouts, NSSnsDefs.F_retryTimes };
            object[] kept = Array.ConvertAll(settings, f => cfg.GetField(f).GetValue(null));
            Engine.Tick(0f);
            using (Server.GameServer server = new Server.GameServer(NetTests.FreePort(), NetTests.FreePort(), System.IO.Path.Combine(System.IO.Path.GetTempPath(), "faults6-" + Guid.NewGuid().ToString("N")), Server.GameServer.DefaultVersion))
            {
                server.Start();
                try
                {
                    cfg.GetField(NSSnsDefs.F_serverUrl).SetValue(null, server.BaseUrl + "sns");
                    cfg.GetField(NSSnsDefs.F_timeouts).SetValue(null, new List<float> { 5f });
                    cfg.GetField(NSSnsDefs.F_retryTimes).SetValue(null, 0);
                    object manager = Activator.CreateInstance(sns.GetType(NSSnsDefs.Cls_NSSnsManager), true);
                    List<string> heard = new List<string>();
                    manager.GetType().GetMethod(NSSnsDefs.M_addListener).Invoke(manager, new object[] { new Func<object, bool>(e => { heard.Add("listener"); return true; }), false });
                    NSSnsEvent.sDlgIsTargetNull = WOEUtility.IsDelegateTargetIsNull;
                    evt.SetSnsDlg(e => heard.Add("callback"));
                    manager.GetType().GetMethod(NSSnsDefs.M_addMessage).Invoke(manager, new object[] { evt });

                    Assert.True(NetTests.Wait(() => manager.GetType().GetMethod(NSSnsDefs.M_update).Invoke(manager, new object[] { 0.02f }), () => heard.Contains("callback")));
                    Assert.Equal("listener callback", string.Join(" ", heard));
                }
                finally
                {
                    for (int i = 0; i < settings.Length; i++) cfg.GetField(settings[i]).SetValue(null, kept[i]);
                }
            }
        }

        // A language chosen and confirmed: back on the switches, their names and On/Off read in it, and so do the buttons of
        // the next confirm dialog.
        [Fact]
        public void ChosenLanguageRetextsTheSwitchesAndTheDialogsButtons()
        {
            OptionUI options = SettingsTests.Options();
            options.chkMusic.SendMessage("OnClick");
            options.SendMessage("OnClickLanguage");
            options.SendMessage("OnClickChinaTR");
            DalteRen.instance.dialogUI.SendMessage("OnOKClick");
            options.SendMessage("OnClickBack");

            Assert.Equal("關", options.lblMusicChecked.text);
            Assert.Equal("音樂", options.normalPanel.transform.Find("lblMusic").GetComponent<UILabelEx>().text);

            options.SendMessage("OnClickLanguage");
            options.SendMessage("OnClickEnglish");
            Assert.Equal("確定", DalteRen.instance.dialogUI.m_OK.text);
            Assert.Equal("取消", DalteRen.instance.dialogUI.m_Cancel.text);
        }

        // The feedback window's type list shows its strings (the keys' texts), as the window's other labels do.
        [Fact]
        public void FeedbackTypeListShowsItsStrings()
        {
            SettingsTests.Options();
            FeedBackUI feedback = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/FeedBackUI")).GetComponent<FeedBackUI>();
            Engine.Tick(0.02f);

            Assert.Equal("Bug", feedback.popupList.textLabel.text);
        }

        // The Start scene's tips, with the built-in strings they show.
        static PopupTips Tips()
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            tips.GetComponent<UILabel>().font = tips.AddComponent<UIFont>();
            tips.GetComponent<UIFont>().dynamicFont = new Font();
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            return DalteRen.instance.popupTips;
        }
    }
}
