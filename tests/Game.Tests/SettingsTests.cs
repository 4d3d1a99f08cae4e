using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Settings, name and start: the village scene as VillageTests sets it up, with the Start scene's dialog and tips.
    public class SettingsTests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
            // the settings a test saved go, with the language they chose
            PlayerPrefs.SetInt("language", (int)ConfigData.Language.LANGUAGE_CHINA);
            PlayerPrefs.SetFloat("musicVolume", SaveDataManager.SOUND_VALUME_MAX);
            COCLocalization.L.SetLanguage("EN");
            Conf.LangConfManager.SetLanguage(ConfigData.Language.LANGUAGE_CHINA);
        }

        // The name dialog as SnsGameManager opens it for a default name, the person's text typed in its box.
        static DialogUI NameDialog(string typed)
        {
            VillageTests.NewVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.BanConfManager>.Instance, "cnf_ban_strings");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            tips.GetComponent<UILabel>().font = tips.AddComponent<UIFont>();
            tips.GetComponent<UIFont>().dynamicFont = new Font();
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            MethodInfo ok = typeof(SnsGameManager).GetMethod("OnClickInputNameOK", BindingFlags.NonPublic | BindingFlags.Instance);
            DalteRen.instance.dialogUI.InitInput((DialogUI.deSubmit)Delegate.CreateDelegate(typeof(DialogUI.deSubmit), SnsGameManager.instance, ok));
            DalteRen.instance.dialogUI.m_InputBox.GetComponent<UIInput>().text = typed;
            PlayerManager.instance.Player.roleName = "g_00010001";
            return DalteRen.instance.dialogUI;
        }

        // A name typed in the dialog is the player's name.
        [Fact]
        public void NameTypedInTheDialogIsThePlayersName()
        {
            NameDialog("Alice").SendMessage("OnOKClick");

            Assert.Equal("Alice", PlayerManager.instance.Player.roleName);
            Assert.Equal("Alice", PlayerManager.instance.Player.GetNickName());
        }

        // A banned name is refused with its tip; the dialog stays for another.
        [Fact]
        public void BannedNameIsRefusedWithItsTip()
        {
            NameDialog("fuckface").SendMessage("OnOKClick");

            Assert.Equal("g_00010001", PlayerManager.instance.Player.roleName);
            Assert.Contains("Invalid name!", DalteRen.instance.popupTips.GetComponent<UILabel>().text);
            Assert.True(DalteRen.instance.dialogUI.gameObject.activeSelf);
        }
   
        // 2dtest's option window, opened as BuildUI's option button opens it.
        internal static OptionUI Options()
        {
            VillageTests.NewVillage();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
            DalteRen.instance.dialogUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/DialogUI")).GetComponent<DialogUI>();
            BuildUI build = new GameObject("BuildUI").AddComponent<BuildUI>();
            build.OptionUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/OptionUI"));
            build.OptionUI.SetActive(false);
            Engine.Tick(0.02f);
            build.SendMessage("OnClickOption");
            Engine.Tick(0.02f);
            return build.OptionUI.GetComponent<OptionUI>();
        }

        // The music switch turned off is kept in the player's prefs.
        [Fact]
        public void MusicSwitchedOffIsKept()
        {
            OptionUI options = Options();
            options.chkMusic.SendMessage("OnClick");

            Assert.Equal(0f, PlayerPrefs.GetFloat("musicVolume"));
            Assert.Equal("Off", options.lblMusicChecked.text);
        }

        // A language chosen and confirmed re-texts the window's labels.
        [Fact]
        public void ChosenLanguageRetextsTheLabels()
        {
            OptionUI options = Options();
            options.SendMessage("OnClickLanguage");
            options.SendMessage("OnClickChinaTR");
            DalteRen.instance.dialogUI.SendMessage("OnOKClick");

            Assert.Equal("語言切換", options.languagePanel.GetComponentInChildren<UILabelEx>().text);
            Assert.Equal((int)ConfigData.Language.LANGUAGE_TR, PlayerPrefs.GetInt("language"));
        }

        // The feedback window lists the player's reports when their answer comes: each a title, the first one shown.
        [Fact]
        public void FeedbackWindowListsTheReports()
        {
            Options();
            FeedBackUI feedback = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/FeedBackUI")).GetComponent<FeedBackUI>();
            Engine.Tick(0.02f);
            PlayerManager.instance.feedbackDataList.Add(new FeedbackData { id = "1", reason = "10001@The farm is slow", dealResult = string.Empty });

            feedback.snsReceived(new GetReportsEvent());

            Assert.Single(feedback.HistoryParent.GetComponentsInChildren<FeedBackInfo>(true));
            Assert.Equal("The farm is slow", feedback.displayContext.text);
            Assert.Equal("Processing...", feedback.displayDealResult.text);
        }

        // The version check: a server version newer than the client's opens the update dialog; the same version goes on.
        [Fact]
        public void NewerServerVersionShowsTheUpdateDialog()
        {
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VersionCheckEx check = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("VersionCheck/VersionCheckEx")).GetComponent<VersionCheckEx>();
            MethodInfo decode = typeof(VersionCheckEx).GetMethod("AndroidXmlDecode", BindingFlags.NonPublic | BindingFlags.Instance);
            string client = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion, xml = Path.GetTempFileName();
            File.WriteAllText(xml, "<version_data><version>" + client + "</version><apkurl></apkurl><history></history></version_data>");
            Func<object> answer = () => { WWW www = new WWW("file://" + xml); while (!www.isDone) Engine.Tick(0.01f); return decode.Invoke(check, new object[] { www }); };
            Assert.Equal("LatestVersion", answer().ToString());
            Assert.False(check.m_DialogRoot.activeSelf);
            // the history's line for the client's version, not one for a longer version that begins with it
            File.WriteAllText(xml, "<version_data><version>99.0.0</version><apkurl></apkurl><history>" + client + ".1-99.0.0</history><history>" + client + "-" + client + "</history></version_data>");
            Assert.Equal("LatestVersion", answer().ToString());

            File.WriteAllText(xml, "<version_data><version>99.0.0</version><apkurl></apkurl><history></history></version_data>");
            Assert.Equal("NewVersion", answer().ToString());
            Assert.True(check.m_DialogRoot.activeSelf);
            Assert.Equal("New version is available, please update.", check.m_DialogLblMessage.text);
            if (typeof(VersionCheckEx).GetField("mStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(check).ToString() == "WaitGateway")
                DalsaVan.FileDownloadManager.Instance.DeleteFile(AssetsHelper.Instance.SvConfig.gateway); // the check's own gateway request, which no server answers here: the downloads after it would wait behind it
        }
    }
}
