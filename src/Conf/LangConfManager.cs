/*
 * Resolves localized strings by key from two tables: one parsed from a tab-separated resource
 * bundled with the client, and one deserialized from server JSON. LoadBuiltInAssets fills the
 * bundled table synchronously. LoadAssets starts the base class's keyed download, and
 * ParseServerConf and then OnLoadAssetsComplete build the server table. GetString checks the
 * server table first and falls back to the bundled one. Static members choose the language: a
 * saved preference, otherwise a default derived from the site ID and device language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Conf {
    public class LangConfManager : BaseConf<LangConfManager> {
        static readonly string[] LineSeparators = new string[] { "\n" };
        static readonly string[] Separators = new string[] { "\t" };
        const string CFG_KEY = "cnf_client_localization";
        const string BuiltInKey = "BuiltInStrings";

        // language
        static ConfigData.Language sSelectedLanguage = ConfigData.Language.LANGUAGE_CHINA;

        /// <summary>
        /// Built-in strings keyed by id; the first row wins for a duplicate id.
        /// </summary>
        Dictionary<string, LangConf> mBuiltInLangs;

        MonoBehaviour mRunner;
        List<LangConf> mLangCfgs;
        /// <summary>
        /// Server strings keyed by id, built from mLangCfgs once loading completes; null until
        /// then, so lookups use only the built-in table.
        /// </summary>
        Dictionary<string, LangConf> mCachedLangs;

        /// <summary>
        /// Parsing runs synchronously before dlg is invoked, so the callback can already resolve
        /// built-in strings.
        /// </summary>
        public void LoadBuiltInAssets(MonoBehaviour mono, Action dlg) {
            mRunner = mono;
            mDlg = dlg;
            LoadBuiltInStringsFromStream();
            if (dlg != null) {
                dlg();
            }
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg) {
            mDlg = dlg;
            LoadAssetsWithKey(mono, 
                new DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata), 
                new DlgUrl(ConfKeysManager.Instance.GetUrl), 
                CFG_KEY);
        }

        /// <summary>
        /// An empty key gives string.Empty, while a key found in neither table gives null from the
        /// overload below.
        /// </summary>
        public string GetString(string key) {
            if (string.IsNullOrEmpty(key)) {
                return string.Empty;
            }
            return GetString(key, sSelectedLanguage);
        }

        public string GetString(string key, ConfigData.Language lang) {
            LangConf lc = null;
            // Server entries shadow built-in entries with the same id.
            if (mCachedLangs != null && mCachedLangs.ContainsKey(key)) {
                lc = mCachedLangs[key];
            }
            if (lc == null && mBuiltInLangs != null && mBuiltInLangs.ContainsKey(key)) {
                lc = mBuiltInLangs[key];
            }
            if (lc != null) {
                return lc.Current(lang);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated id here, unlike the built-in parse, which logs and
        /// skips it.
        /// </summary>
        void CachedLocalizations() {
            mCachedLangs = new Dictionary<string, LangConf>();
            foreach (LangConf lc in mLangCfgs) {
                mCachedLangs.Add(lc.id, lc);
            }
        }

        /// <summary>
        /// Each header title is matched to a public LangConf field of the same name, and that
        /// column's cell is assigned to it. Example: titles [id, cn, en] and row "k1\t\tHello" give
        /// cells [k1, "", Hello], so en receives "Hello". Rows are split without removing empty
        /// entries so blank cells keep later columns aligned. Headers without a matching field are
        /// ignored. Cells past the row's end leave the field at its default. Values are set as
        /// strings.
        /// </summary>
        void CopyStringToLangConf(string[] titles, FieldInfo[] fields, LangConf lCfg, string str) {
            string[] sss = str.Split(Separators, StringSplitOptions.None);
            foreach (FieldInfo info in fields) {
                int index = Array.IndexOf(titles, info.Name);
                if (index == -1) {
                    continue;
                }
                if (index < sss.Length) {
                    info.SetValue(lCfg, sss[index]);
                }
            }
        }

        protected override void ParseServerConf(byte[] bts) {
            string txt = NSSnsProxy.Instance.DecompressBytes(bts);
            // The text is wrapped as the value of "cnfs" because JsonUtility cannot deserialize a
            // top-level array directly.
            string json = "{"+ "\"cnfs\":" + txt +"}";

            UJsonLang ret = JsonUtility.FromJson<UJsonLang>(json);
            mLangCfgs = ret.cnfs;
        }

        protected override void OnLoadAssetsComplete() {
            // The cache is built before the base completion step, so anything it triggers already
            // sees the server strings.
            CachedLocalizations();


            base.OnLoadAssetsComplete();
        }

        void LoadBuiltInStringsFromStream() {
            TextAsset txt = Resources.Load<TextAsset>(BuiltInKey);
            ParseBuiltInStrings(txt.text);
        }

        IEnumerator LoadBuiltInStringsFromFile() {
            string url = "file:///" + Application.streamingAssetsPath + "/BuiltInStrings.txt";
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error)) {
                ParseBuiltInStrings(www.text);
            }
        }

        void ParseBuiltInStrings(string srcTxt) {
            // remove '\r'
            srcTxt = srcTxt.Replace("\r", string.Empty);
            // Blank lines are dropped. The first remaining line is the column header, and each
            // later line is one entry.
            string[] PerLineTxt = srcTxt.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
            
            string[] titles = PerLineTxt[0].Split(Separators, StringSplitOptions.RemoveEmptyEntries);
            FieldInfo[] fields = typeof(LangConf).GetFields();

            mBuiltInLangs = new Dictionary<string, LangConf>();
            for (int i = 1; i < PerLineTxt.Length; i++) {
                LangConf cfg = new LangConf();
                CopyStringToLangConf(titles, fields, cfg, PerLineTxt[i]);
                if (mBuiltInLangs.ContainsKey(cfg.id)) {
                   Debug.Log("The key is exist, key = " + cfg.id); 
                } else {
                    mBuiltInLangs.Add(cfg.id, cfg);
                }
            }
        }

        /// <summary>
        /// This sets the static language that every single-argument GetString call uses.
        /// </summary>
        public static void SetLanguage(ConfigData.Language lang, bool bForce = false) {
            sSelectedLanguage = lang;
		}

        public static ConfigData.Language DefaultLanguage {
            get {
                PlatformConfig.SITE_ID channel = ServerConfig.SiteID;
                ConfigData.Language defaultLanguage = ConfigData.Language.LANGUAGE_CHINA;
                // These three sites default to Russian. The iOS sites follow the device language,
                // and every other site keeps Chinese.
                if (channel == PlatformConfig.SITE_ID.OK_GAME
                    || channel == PlatformConfig.SITE_ID.VK_GAME
                    || channel == PlatformConfig.SITE_ID.MA_GAME) {
                    defaultLanguage = ConfigData.Language.LANGUAGE_RUSSIA;
                }
                else if (channel == PlatformConfig.SITE_ID.IOS_Pay 
                || ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Mivavik 
                || ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Market
                || ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_EN) {
                    string lang = string.Empty;

                    defaultLanguage = ConfigData.Language.LANGUAGE_ENGLISH;
                    SystemLanguage systemLanguage = SystemLanguage.Chinese;

                    systemLanguage = Application.systemLanguage;
                    Debug.Log("systemLanguage=" + systemLanguage);
                    if (systemLanguage == SystemLanguage.Chinese || systemLanguage == SystemLanguage.ChineseSimplified || systemLanguage == SystemLanguage.ChineseTraditional) {
                        defaultLanguage = ConfigData.Language.LANGUAGE_CHINA;
                    }

                    // A Traditional Chinese device overrides the Chinese choice made just above.
                    if (lang.ToLower().Equals("zh-hant") || systemLanguage == SystemLanguage.ChineseTraditional) {
                        defaultLanguage = ConfigData.Language.LANGUAGE_TR;
                    }
                } else if (channel == PlatformConfig.SITE_ID.YI_JIE
                    || channel == PlatformConfig.SITE_ID.UC) {
                    defaultLanguage = ConfigData.Language.LANGUAGE_CHINA;
                }
                return defaultLanguage;		
            }
        }

        /// <summary>
        /// A saved "language" preference overrides DefaultLanguage. A negative stored value is
        /// clamped to 0, so -1 becomes 0.
        /// </summary>
        public static int CurrentLanguage {
            get {
                int language = (int)DefaultLanguage;
                if (PlayerPrefs.HasKey("language")) {
                    language = PlayerPrefs.GetInt("language");
                }

                language = language < 0 ? 0 : language;
                return language;
            }
        }
    }
}
