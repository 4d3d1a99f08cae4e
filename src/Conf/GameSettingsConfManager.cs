/*
 * Keeps client feature switches loaded from a key/value settings array, plus runtime-only switches
 * that code sets directly. ParseServerConf reflects the array into DataCfg entries, clears the
 * typed-config cache and rebuilds mCachedToggles, where any numeric value above zero becomes true.
 * Most boolean properties read that toggle map. HasEWar, HasArtifact, HasFight and HasWonder
 * instead read the separate runtime list filled by AddRuntimeConfig. GetConfig builds a typed
 * object by filling its public fields from the entries named after them. When loading completes,
 * the socket center and login mode are notified.
 */
using System.Collections.Generic;
using SgJson;
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Conf
{
    public class GameSettingsConfManager : BaseConf<GameSettingsConfManager>
    {
        public class DataCfg
        {
            public string key = string.Empty;
            public string val = string.Empty;

            public int IntVal
            {
                get
                {
                    int tmp = 0;
                    // Empty or non-numeric val gives 0, because TryParse writes 0 to its out value
                    // when it fails.
                    int.TryParse(val, out tmp);
                    return tmp;
                }
            }
        }
        const string CFG_KEY = "cnf_client_game_settings";
        /// <summary>
        /// Keys for the runtime list; HasEWar, HasArtifact, HasWonder and HasFight check them
        /// through HasRuntimeConf, not through the toggle map.
        /// </summary>
        public const string cKeyHasEWar = "hasEWar";
        public const string cKeyHasArtifact = "hasArtifact";
        public const string cKeyHasWonder = "hasWonder";
        public const string cKeyHasFight = "hasFight";
        List<DataCfg> mCfgs;
        /// <summary>
        /// Objects built by GetConfig, keyed by type name; set to null on each parse so they are
        /// rebuilt from the new values.
        /// </summary>
        Hashtable mCachedCfgs;
        /// <summary>
        /// Only entries whose val parses as an int appear here, so any other key makes HasToggle
        /// return false.
        /// </summary>
        Dictionary<string, bool> mCachedToggles;
        /// <summary>
        /// Created on the first AddRuntimeConfig call; ParseServerConf never touches it, so runtime
        /// switches survive a reload.
        /// </summary>
        List<DataCfg> mRuntimeSettings;

        public bool HideHorn
        {
            get { return HasToggle("HideHorn"); }
        }

        /// <summary>
        /// 新版聊天选项, 控制是否使用旧版聊天
        /// </summary>
        /// <value><c>true</c> if new chat; otherwise, <c>false</c>.</value>
        public bool NewChat
        {
            get { return HasToggle("NewChat"); }
        }
        /// <summary>
        /// 是否开启多语言
        /// </summary>
        public bool HasMultiLanguage
        {
            get { return HasToggle("HasMultiLanguage"); }
        }

        public bool WorldChat
        {
            get { return HasToggle("WorldChat"); }
        }

        /// <summary>
        /// 竞技场开关
        /// </summary>
        public bool Ladder
        {
            get { return HasToggle("Ladder"); }
        }

        public bool HasRecordEvent
        {
            get { return HasToggle("HasRecordEvent"); }
        }

        public bool HasCheckGoldFood
        {
            get { return HasToggle("HasCheckGoldFood"); }
        }

        public bool HasInvitation
        {
            get { return HasToggle("HasInvitation"); }
        }

        public bool HasVersion
        {
            get { return HasToggle("HasVersion"); }
        }

        public bool HasShared
        {
            get { return HasToggle("HasShared"); }
        }

        public bool HasEWar
        {
            get { return HasRuntimeConf(cKeyHasEWar); }
        }

        /// <summary>
        /// 新箭头特效,noob
        /// </summary>
        /// <value><c>true</c> if new arrow effect; otherwise, <c>false</c>.</value>
        public bool NewArrowEffect
        {
            get
            {
                return HasToggle("NewArrowEffect");
            }
        }

        public bool NewSoldierEffect
        {
            get
            {
                return HasToggle("NewSoldierEffect");
            }
        }
		
		/// <summary>
		/// 新版账号绑定
		/// </summary>
        public bool NewBinding
        {
            get
            {
                return HasToggle("NewBinding");
            }
        }

        /// <summary>
        /// 新版邮件绑定
        /// </summary>
        public bool bindingEMail
        {
            get
            {
                return HasToggle("bindingEMail");
            }
        }

        /// <summary>
        /// 是否开启装备系统
        /// </summary>
        public bool hasItemSystem
        {
            get
            {
                return HasToggle("hasItemSystem");
            }
        }

        /// <summary>
        /// 是否开启铁匠铺系统
        /// </summary>
        public bool hasBlacksmithshop
        {
            get
            {
                return HasToggle("hasBlacksmithshop");
            }
        }
        /// <summary>
        /// 是否包含签到系统
        /// </summary>
        public bool hasDailyGift
        {
            get
            {
                return HasToggle("hasDailyGift");
            }
        }

        public bool HasArtifact
        {
            get { return HasRuntimeConf(cKeyHasArtifact); }
        }
        public bool HasFight
        {
            get { return HasRuntimeConf(cKeyHasFight); }
        }

        public bool HasWonder
        {
            get { return HasRuntimeConf(cKeyHasWonder); }
        }

        /// <summary>
        /// 是否包含广播系统
        /// </summary>
        public bool showMarquee
        {
            get
            {
                return HasToggle("showMarquee");
            }
        }

        public bool uploadFirmware
        {
            get
            {
                return HasToggle("uploadFirmware");
            }
        }

        public bool RewardCode
        {
            get
            {
                return HasToggle("RewardCode");
            }
        }

        public bool AntiCheatGuaji
        {
            get
            {
                return HasToggle("AntiCheatGuaji");
            }
        }

        public bool EmpireWar
        {
            get
            {
                return HasToggle("EmpireWar");
            }
        }
        /// <summary>
        /// 反馈开关
        /// </summary>
        public bool Feedback
        {
            get
            {
                return HasToggle("Feedback");
            }
        }

        /// <summary>
        /// 存储资源开关
        /// </summary>
        public bool LocalStorage
        {
            get
            {
                return HasToggle("LocalStorage");
            }
        }

        /// <summary>
        /// 游戏中心开关
        /// </summary>
        public bool HasGameCenter
        {
            get
            {
                // The key read here is GameCenter, which differs from the property name.
                return HasToggle("GameCenter");
            }
        }

        public class SwitchBranch
        {
            /// <summary>
            /// If read through GetConfig, branch keeps its default of 1 when no setting named
            /// branch has a value.
            /// </summary>
            public int branch = 1;
        }

        public bool HasRuntimeConf(string ckey)
        {
            DataCfg cfg = GetRuntimeConfig(ckey);
            // True only when a runtime entry exists and its text parses to a positive int; for
            // example, AddRuntimeConfig(key, 0) makes it false.
            if (cfg != null && cfg.IntVal > 0)
            {
                return true;
            }
            return false;
        }

        public bool HasToggle(string key)
        {
            string val = string.Empty;
            // mCachedToggles is created only by ParseServerConf, so this must run after a parse;
            // unknown keys return false.
            if (mCachedToggles.ContainsKey(key))
            {
                return mCachedToggles[key];
            }
            return false;
        }

        public void InitSocketEvents()
        {
            if (null != SocketMessageCenter.instance)
                SocketMessageCenter.instance.GameDataLoaded();
        }

        public void InitVersion()
        {
            if (null != LoginModeEx.sInstance)
                LoginModeEx.sInstance.SetVersion(true);
        }

        /// <summary>
        /// A cached instance for T's type name is returned at once. Otherwise T is created through
        /// its parameterless constructor and each public field is looked up as a setting key by
        /// name. A missing or empty value keeps the field's default. int fields are parsed, string
        /// fields are copied, and fields of any other type are left unchanged.
        /// </summary>
        public T GetConfig<T>() where T : class
        {
            T conf = null;
            if (mCachedCfgs == null)
            {
                mCachedCfgs = new Hashtable();
            }
            conf = GetCachedCfg<T>();
            if (conf != null)
            {
                return conf;
            }
            Type type = typeof(T);
            conf = Activator.CreateInstance<T>();

            FieldInfo[] fs = type.GetFields();

            foreach (FieldInfo f in fs)
            {
                string val = string.Empty;
                var tmp = GetDataCfg(f.Name);
                if (tmp != null)
                {
                    val = tmp.val;
                }
                if (string.IsNullOrEmpty(val))
                {
                    continue;
                }
                if (f.FieldType == typeof(int))
                {
                    // int.Parse throws on non-numeric text here, unlike the TryParse used for
                    // toggles and IntVal.
                    f.SetValue(conf, int.Parse(val));
                }
                else if (f.FieldType == typeof(string))
                {
                    f.SetValue(conf, val);
                }
            }
            // Cached only after all fields are filled, so these values stay fixed until the next
            // ParseServerConf clears mCachedCfgs.
            mCachedCfgs.Add(type.Name, conf);
            return conf;
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            mIsComplete = false;
            LoadAssetsWithKey(mono, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }

        T GetCachedCfg<T>() where T : class
        {
            T conf = null;
            string name = typeof(T).Name;
            if (mCachedCfgs.ContainsKey(name))
            {
                conf = mCachedCfgs[name] as T;
            }
            return conf;
        }

        /// <summary>
        /// Returns the first entry with the key, so for a duplicated key GetConfig sees the first
        /// value while CachedToggles, which overwrites, keeps the last.
        /// </summary>
        DataCfg GetDataCfg(string key)
        {
            if (mCfgs == null)
                return null;
            foreach (var cfg in mCfgs)
            {
                if (key.Equals(cfg.key))
                    return cfg;
            }
            return null;
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string str = NSSnsProxy.Instance.DecompressBytes(bts);

            ArrayList arr = NSSnsProxy.Instance.jsonDecode(str) as ArrayList;

            mCfgs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<DataCfg>>(arr);
            // Dropping the typed cache makes GetConfig rebuild its objects from the new entries;
            // runtime settings stay as they are.
            mCachedCfgs = null;
            CachedToggles();
        }

        /// <summary>
        /// The base completion runs first. The socket center is then told game data has loaded and
        /// the login version is set, each only if its instance exists.
        /// </summary>
        protected override void OnLoadAssetsComplete()
        {
            base.OnLoadAssetsComplete();
            InitSocketEvents();
            InitVersion();
        }

        void CachedToggles()
        {
            mCachedToggles = new Dictionary<string, bool>();

            foreach (var cfg in mCfgs)
            {
                int val = 0;
                // Text "1" or "3" becomes true and "0" or "-1" false; non-numeric values are left
                // out of the map entirely.
                if (int.TryParse(cfg.val, out val))
                    mCachedToggles[cfg.key] = val > 0 ? true : false;
            }
        }

        /// <summary>
        /// Updates an existing entry in place or appends a new one, storing the number as text that
        /// HasRuntimeConf reads back through IntVal.
        /// </summary>
        public void AddRuntimeConfig(string key, int val)
        {
            if (mRuntimeSettings == null)
            {
                mRuntimeSettings = new List<DataCfg>();
            }
            DataCfg cfg = GetRuntimeConfig(key);
            if (cfg == null)
            {
                cfg = new DataCfg();
                cfg.key = key;
                mRuntimeSettings.Add(cfg);
            }
            cfg.val = val.ToString();
        }

        /// <summary>
        /// Returns null before the first AddRuntimeConfig call, and for any key never added.
        /// </summary>
        public DataCfg GetRuntimeConfig(string key)
        {
            if (mRuntimeSettings == null)
                return null;
            foreach (var cfg in mRuntimeSettings)
            {
                if (key == cfg.key)
                    return cfg;
            }
            return null;
        }
    }
}
