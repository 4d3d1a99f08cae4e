using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Faults seen when the README's job commands were run from a clean clone (issue 35), each through the game's own code.
    public class Faults6Tests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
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

            Assert.DoesNotContain("The hero is already in the shrine.", tips.GetComponent<UILabel>().text);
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
