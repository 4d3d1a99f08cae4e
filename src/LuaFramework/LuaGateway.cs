/*
 * Runs startup as a per-frame state machine. It posts a gateway request through
 * FileDownloadManager and decodes the reply into server config and AppConst flags. It can then
 * start the Lua manager and wait for its update messages. After that it swaps each built-in atlas
 * and font for one loaded from an asset bundle, then loads the VersionCheck scene. Update advances
 * mState, while download, Controller and asset-bundle callbacks move it out of the wait states. A
 * feedback object appears once startup runs longer than MinTolerateTime seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using SgJson;
using IxleRia;
using CocUI;
using DalsaVan;
using COCLocalization;
using Conf;
namespace LuaFramework {
    public class LuaGateway: UnityEngine.MonoBehaviour, IView, IFileDownload {
        
        /// <summary>
        /// Steps in the order Update walks them; the Wait states do nothing per frame and are left
        /// only when a callback sets a new state.
        /// </summary>
        enum LuaSk : int {
            None = 0,
            LoadGateway = 1,
            WaitGateway = 2,
            StartLua = 3,
            WaitLuaUpdating = 4,
            SetPreloadAssets = 5,
            UpdateAssets = 6,
            Done = 7,
        } // LuaSk
        
        /// <summary>
        /// Prefix put before the bundle name to get the prefab name inside it, except in review
        /// mode; e.g. name "Main" gives prefab "HFMain".
        /// </summary>
        public const string PrefixHotfixAssetName = "HF";
        /// <summary>
        /// Put before the asset name in review mode, so atlas "Main" is requested as bundle
        /// "SkinMain".
        /// </summary>
        private const string cPrefixSkinAssetName = "Skin";
        /// <summary>
        /// Raw gateway response, set only after a non-empty download; empty until then.
        /// </summary>
        public static string sGatewayText = string.Empty;
        public UIButton btnGo;
        public UILabel txtVersion;
        public UITexture barBg;
        public UITexture barVernier;
        public GameObject goFeedBack;
        private LuaSk mState;
        private WoeLuaProxy.GatewayData mData;
        /// <summary>
        /// Whole seconds since app start when Start ran; baseline for the feedback timeout and the
        /// elapsed time in feedback logs.
        /// </summary>
        private int mStartTime;
        /// <summary>
        /// Index into mPreloadAssets of the asset being replaced; reset to 0 when the list is built
        /// and after the last entry.
        /// </summary>
        private int mPreloadIdx;
        /// <summary>
        /// Seconds before the feedback object shows; the check is strictly greater, so it appears
        /// once 16 whole seconds have passed.
        /// </summary>
        private const int MinTolerateTime = 15;
        /// <summary>
        /// Asset whose bundle load is in flight; while non-null, LoadBuiltAtlases starts nothing,
        /// so loads run one at a time.
        /// </summary>
        private MonoBehaviour mCurAssets;
        /// <summary>
        /// Built-in atlases followed by built-in fonts, rebuilt on each entry to SetPreloadAssets.
        /// </summary>
        private List<MonoBehaviour> mPreloadAssets;
        
        void Awake() {
            // Done in Awake so it precedes Start and the first Update.
            LuaForMonoProxy.Init();
        }

        string[] cMsgLst = new string[] {"UpdateExtract", "UpdateMessage", "UpdateProgress", "UpdateDataFinished"};

        // Use this for initialization
        void Start () {
            // The first Update then queues the gateway request.
            mState = LuaSk.LoadGateway;
            txtVersion.text = PrefabAssets.Instance.version;
            // The Go button stays hidden; the Done state changes scene on its own.
            btnGo.gameObject.SetActive(false);
            mStartTime = (int)Time.realtimeSinceStartup;
            SetLanguage();
        }
        
        // Update is called once per frame
        void Update () {
            // Each state either acts once and moves on, or waits for a callback; the feedback
            // check after the switch runs every frame in every state.
            switch (mState) {
            case LuaSk.None:
                break;
            case LuaSk.LoadGateway:
                bool isUpdate = false;
                if (isUpdate) {
                } else {
                    // Moving to WaitGateway at once keeps the request from being queued each
                    // frame; with an empty gateway address nothing is queued, yet the state still
                    // moves to WaitGateway.
                    LoadGamewayFile(this);
                    mState = LuaSk.WaitGateway;
                }
                break;
            case LuaSk.WaitGateway:
                break;
            case LuaSk.StartLua:
                // ReadyForLua switches to WaitLuaUpdating, so the Lua manager object is created
                // once.
                ReadyForLua();
                // Registers for the update messages in the same frame the Lua manager object is
                // created.
                CheckLuaFinished();
                break;
            case LuaSk.WaitLuaUpdating:
                break;
            case LuaSk.SetPreloadAssets:
                mPreloadIdx = 0;
                mCurAssets = null;

                // A new list each time, so every entry to this state, from the gateway or from the
                // Lua update, starts a fresh pass.
                mPreloadAssets = new List<MonoBehaviour>();
                foreach (UIAtlas atlas in PrefabAssets.Instance.builtinAtlases) {
                    mPreloadAssets.Add(atlas);
                }
                foreach (UIFont font in PrefabAssets.Instance.builtinFonts) {
                    mPreloadAssets.Add(font);
                }
                mState = LuaSk.UpdateAssets;
                break;
            case LuaSk.UpdateAssets:
                // Called every frame; it starts the next load only when none is in flight.
                LoadBuiltAtlases();
                break;
            case LuaSk.Done:
                UnityEngine.SceneManagement.SceneManager.LoadScene("VersionCheck");
                // Back to None so the scene load is requested once.
                mState = LuaSk.None;
                break;
            }
            
            CheckFeedBackState();
        }
        
        private void SetLanguage() {
            // The stored index picks both the name passed to L and the LangConfManager enum value,
            // so it must be a valid index into ConfigData.LanguageName.
            int langIdx = LangConfManager.CurrentLanguage;

            L.SetLanguage(ConfigData.LanguageName[langIdx], false);
            LangConfManager.SetLanguage((ConfigData.Language)langIdx, false);

            LangConfManager.Instance.LoadBuiltInAssets(this, null);
        }
        
        private void ReadyForLua() {
            // Main's Start calls AppFacade.Instance.StartUp on a later frame.
            GameObject go = new GameObject("LuaGameManager");
            go.AddComponent< Main >();
            mState = LuaSk.WaitLuaUpdating;
        }
        
        private void OnGatewayFinished(string text) {
            SetGatewayData(text);
        }
        
        private void OnGatewayFailed(string err) {
            // The next Update queues the request again.
            mState = LuaSk.LoadGateway;
        }
        
        private void SetGatewayData(string text) {
            // The text is decoded here for the server config, and InitGateway is given the same
            // text to fill GateData.
            var hash = RuntimeJSON.jsonDecode(text) as System.Collections.Hashtable;
            VersionCheckEx.ReplaceServerConfig(hash);
            WoeLuaProxy.Instance.InitGateway(text);

            mData = WoeLuaProxy.Instance.GateData;
            // With no gateway data or LuaEnable of 0 or less, Lua startup is skipped and asset
            // replacement starts at once.
            if (null == mData || mData.LuaEnable <= 0) {
                mState = LuaSk.SetPreloadAssets;
                return;
            }
            
            // Each flag is true only when positive; e.g. 1 gives true, 0 or -1 give false.
            AppConst.UpdateMode = mData.LuaUpdateMode > 0 ? true : false;
            AppConst.LuaByteMode = mData.LuaByteMode > 0 ? true : false;
            AppConst.LuaBundleMode = mData.LuaBundleMode > 0 ? true : false;
            AppConst.LuaIosByteMode = mData.LuaIosByteMode > 0 ? true : false;
            AppConst.WebUrl = mData.LuaWebUrl;
            
            // Debug mode forces all four Lua flags off after the gateway set them; WebUrl keeps
            // the gateway value.
            if (AppConst.DebugMode) {
                AppConst.UpdateMode = false;
                AppConst.LuaByteMode = false;
                AppConst.LuaBundleMode = false;
                AppConst.LuaIosByteMode = false;
            }

            // The decode delegate is installed only if iOS byte mode survives the debug override.
            if (AppConst.LuaIosByteMode) {
                LuaLoader.sDlgLuaDecode = WoeLuaProxy.Instance.LuaDecodeBytes;
            }
            mState = LuaSk.StartLua;
        }

        private void LoadBuiltAtlases() {
            if (null != mCurAssets) {
                // we are waiting the last resource
                return;
            }
            
            // Takes the entry at mPreloadIdx; the list must be non-empty here.
            mCurAssets = mPreloadAssets[mPreloadIdx];
            string assetName = mCurAssets.name;

            if (WoeLuaProxy.Instance.InReview) {
                assetName = cPrefixSkinAssetName + assetName;
            }
            // The loader's callback gets a name, from which OnAssetbundleLoaded builds the prefab
            // name.
            WoeLuaProxy.Instance.LoadAssetBundleAsync(assetName, OnAssetbundleLoaded);
        }
        
        private void OnAssetbundleLoaded(string name, AssetBundle ab) {
            // HF plus the name normally, the bare name in review mode.
            string prefabName = PrefixHotfixAssetName + name;
            if (WoeLuaProxy.Instance.InReview) {
                prefabName = name;
            }
            
            // A null bundle or missing prefab still advances to the next asset, so one failed load
            // leaves that asset unreplaced without stalling startup.
            if (null != ab) {
                GameObject go = ab.LoadAsset<GameObject>(prefabName);
                if (null != go) {
                    if (mCurAssets is UIAtlas) {
                        UIAtlas atlas = mCurAssets as UIAtlas;
                        UIAtlas replacement = go.GetComponent<UIAtlas>();
                        // Setting replacement redirects users of the built-in atlas to the loaded
                        // one; Unload(false) keeps the loaded objects alive.
                        atlas.replacement = replacement;
                        ab.Unload(false);
                    } else if (mCurAssets is UIFont) {
                        UIFont font = mCurAssets as UIFont; 
                        UIFont replacement = go.GetComponent<UIFont>();
                        font.replacement = replacement;
                        ab.Unload(false);
                    }
                } else {
                    ab.Unload(false);
                }
            }
            
            // Clearing mCurAssets lets the next Update start the following load.
            mCurAssets = null;
            mPreloadIdx++;
            // After the last entry, e.g. once the index reaches 5 with 3 atlases and 2 fonts,
            // fonts are refreshed and the state moves to Done.
            if (mPreloadIdx >= mPreloadAssets.Count) {
                MarkFontsAsDirty();
                mPreloadIdx = 0;

                mState = LuaSk.Done;
            }
        }
        
        private void MarkFontsAsDirty() {
            // Reassigns each atlas font's sprite name and marks it dirty so text redraws against
            // the replaced atlases.
            List<PrefabAssets.AtlasFont> fonts = PrefabAssets.Instance.atlasFonts;
            foreach (PrefabAssets.AtlasFont f in fonts) {
                f.font.spriteName = f.spriteName;
                f.font.MarkAsDirty();
            }
        }
        
        /// <summary>
        /// Coroutine form of the gateway request: posts the same fields minus device_id and reports
        /// through the two delegates; an empty gateway address fails at once with a message.
        /// </summary>
        public static IEnumerator AysncLoadGameway(Action<string> dlgFinished, Action<string> dlgFailed) {
            var svCfg = AssetsHelper.Instance.SvConfig;
            
            if (string.IsNullOrEmpty(svCfg.gateway)) {
                dlgFailed("Gateway is empty!");
                yield break;
            }
            
            WWWForm form = new WWWForm();
            form.AddField("plat", "android");
            form.AddField("site_id", ServerConfig.IntSiteID);
            form.AddField("ver", svCfg.platformCf.bundleVersion);
            
            WWW www = new WWW(svCfg.gateway, form);
            yield return www;
            // A non-empty error goes to dlgFailed; otherwise the response body goes to
            // dlgFinished.
            if (string.IsNullOrEmpty(www.error) == false) {
                dlgFailed(www.error);
                yield break;
            }
            dlgFinished(www.text);
        }
        
        /// <summary>
        /// Queues the gateway POST with the tag "gateway"; results come back through
        /// dlg.OnFileDownloadFinished. With no gateway address nothing is queued.
        /// </summary>
        public void LoadGamewayFile(DalsaVan.IFileDownload dlg) {
            var svCfg = AssetsHelper.Instance.SvConfig;
            
            if (string.IsNullOrEmpty(svCfg.gateway)) {
                return;
            }
            
            WWWForm form = new WWWForm();
            form.AddField("plat", "android");
            form.AddField("site_id", ServerConfig.IntSiteID);
            form.AddField("ver", svCfg.platformCf.bundleVersion);
            string devID = LocalStorageUtility.Instance.DeviceID;
            form.AddField("device_id", devID);
            
            FileDownloadManager.Instance.AddFile(svCfg.gateway, form, dlg, "gateway");

        }
        
        private void CheckLuaFinished() {
            // Removing before registering keeps the view from being registered twice for the same
            // names.
            Controller.Instance.RemoveViewCommand(this, cMsgLst);
            Controller.Instance.RegisterViewCommand(this, cMsgLst);
        }
        
        #region IView
        public void OnMessage(IMessage message) {
            if ("UpdateExtract" == message.Name || "UpdateMessage" == message.Name) {
                // Shows the progress bar container on a progress message if it is hidden.
                if (!barVernier.transform.parent.gameObject.activeSelf) {
                    barBg.transform.parent.gameObject.SetActive(true);
                }

                // The background's x scale is the full bar length; the vernier's x scale is that
                // times progress.
                float width = barBg.transform.localScale.x;
                MsgLoadRes data = message.Body as MsgLoadRes;
                if (null == data)
                    return;

                Vector3 scale = barVernier.transform.localScale;
                // Clamped to 0.01..1 and written back into the message; e.g. width 400 with
                // progress 0.25 gives 100, and progress 0 gives 4.
                data.progress = Mathf.Clamp(data.progress, 0.01f, 1.0f);
                scale.x = data.progress * width;
                barVernier.transform.localScale = scale;
            } else if ("UpdateDataFinished" == message.Name) {
                // Unregisters first so later update messages are ignored, then hides the bar and
                // initialises the proxies before assets are replaced.
                Controller.Instance.RemoveViewCommand(this, cMsgLst);
                
                barBg.transform.parent.gameObject.SetActive(false);

                WoeLuaProxy.Instance.InitClientLuaVersion();
                WoeLuaProxy.Instance.Init();
                Player2PlayerProxy.Instance.Init();
                mState = LuaSk.SetPreloadAssets;
            }
        }
        #endregion
        
        private void CheckFeedBackState() {
            // Once shown, the feedback object is not timed again.
            if (goFeedBack.activeSelf) {
                return;
            }
            int now = (int)Time.realtimeSinceStartup;
            // Whole-second difference; e.g. start 2 and now 18 give 16, which exceeds 15.
            int elapseTime = now - mStartTime;
            if (elapseTime > MinTolerateTime) {
                goFeedBack.SetActive(true);
            }
        }
        
        public void OnFeedbackClick() {
            int elapseTime = (int)Time.realtimeSinceStartup - mStartTime;
            // Hand-built JSON such as {"elapseTime":20, "state":"WaitGateway"}, recording where
            // startup stopped.
            string str = "{\"elapseTime\":" + elapseTime + ", \"state\":\"" + mState.ToString() + "\"}";
            StatisticsLog.instance.netError("InLuaLoad", 6666, 6666, str);
        }
        
        public void OnGoClick() {
            UnityEngine.SceneManagement.SceneManager.LoadScene("VersionCheck");
        }
        
        /// <summary>
        /// Puts the version into the FairyGUI panel's "txt" child and sets the "img" icon to
        /// "title"; without a UIPanel or its ui it does nothing.
        /// </summary>
        private void InitFairyGUI() {
            GComponent gcom = null;
            FairyGUI.UIPanel panel = GetComponent<FairyGUI.UIPanel>();
            if (null != panel) {
                gcom = panel.ui;
            }
            if (gcom == null)
                return;
            GTextField gtxt = gcom.GetChild("txt").asTextField;
            if (gtxt != null) {
                gtxt.text = PrefabAssets.Instance.version;
            }
            
            GImage gimg = gcom.GetChild("img").asImage;
            if (gimg != null) {
                gimg.icon = "title";
            }
        }
        
        public class PbPerson
        {
            public string name = string.Empty;
            public int age;
        }
        
        private void InitProtobuf() {
        }


        /// <summary>
        /// The delegate keeps its ClsDlg instance reachable after the local is cleared, and
        /// DelayCall invokes it 0.1 seconds later.
        /// </summary>
        private void TestDelegate() {
            ClsDlg clsDlg = new ClsDlg();
	        mTtDlg = clsDlg.SayHello;
	        clsDlg = null;
	        StartCoroutine(DelayCall());
        }
        
        private Action mTtDlg;
        private IEnumerator DelayCall() {
	        yield return new UnityEngine.WaitForSeconds(0.1f);
	        mTtDlg();
        }

        /// <summary>
        /// Gateway download callback: empty text queues a new request, and non-empty text is stored
        /// and applied before the splash screen opens.
        /// </summary>
        public void OnFileDownloadFinished(string fName, string text, byte[] bts, System.Object args) {
	        if (string.IsNullOrEmpty(text)) {
		        // null: the request failed and FileDownloadManager sends it again itself
		        if (null != text) {
			        mState = LuaSk.LoadGateway;
		        }
		        return;
	        }
	        sGatewayText = text;
	        SetGatewayData(text);

	        UISplashAndTitle.Open();
        }
        
        /// <summary>
        /// Reads the first list element back through System.Array and edits it; since TestJson is a
        /// class, the list sees the change.
        /// </summary>
        private void TestReflectionListItem() {
            List<TestJson> ls = new List<TestJson>();
            TestJson obj = new TestJson();
            obj.name = "sample_user";
            obj.age = 20;
            ls.Add(obj);

            Array arr = ls.ToArray();
            TestJson tyy = arr.GetValue(0) as TestJson;
            tyy.name = "demo";
            tyy.age = 23;

            System.Reflection.PropertyInfo info = null;
            Type type = typeof(TestJson);
            type.GetProperty("abc", System.Reflection.BindingFlags.Instance);


        }



        private void TestDictionaryReflection() {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            dict.Add(20, "sample_user");

            // Lists the Dictionary type's properties by reflection, then walks its key/value
            // pairs.
            Type t = dict.GetType();
            System.Reflection.PropertyInfo[] info = t.GetProperties();
            foreach (var nxt in info) {
                if ("Values" == nxt.Name) {

                }
            }
            foreach (KeyValuePair<int, string> nxt in dict) {

            }


        }
    }

    /// <summary>
    /// Serializable so JsonUtility reads and writes its public fields.
    /// </summary>
    [System.Serializable]
    public class TestJson
    {
        public string name = string.Empty;
        public int age;
    }

    [System.Serializable]
    public class TestJsonEx {
        /// <summary>
        /// JsonUtility needs an object, not a bare array, at the top level, so the list is wrapped.
        /// </summary>
        public List<TestJson> jsons;
    }

    [System.Serializable]
    public class ClsNum {
        public List<int> nums;
    }

    public class ClsDlg {
        public void SayHello() {
            UnityEngine.Debug.Log("hello!");
        }
        public void SayHello(int num) {
            UnityEngine.Debug.Log("hello! num = " + num);
        }
        private void SayHello(string msg) {
            UnityEngine.Debug.Log("hello! msg = " + msg);
        }

        /// <summary>
        /// Round-trips 5000 entries with ages 1 to 1999 through JsonUtility, then decodes the same
        /// text with RuntimeJSON and maps it back with JsonDataReflector, sampling the time between
        /// steps.
        /// </summary>
        public static void TestJson() {
            TestJsonEx obj = new TestJsonEx();
            obj.jsons = new List<TestJson>();
            for (int i=0; i<5000; ++i) {
                TestJson sub = new TestJson();
                sub.age = UnityEngine.Random.Range(1, 2000);
                sub.name = "demo" + sub.age;
                obj.jsons.Add(sub);
            }
            
            string str = UnityEngine.JsonUtility.ToJson(obj);
            float t1 = Time.realtimeSinceStartup;
            obj = UnityEngine.JsonUtility.FromJson<TestJsonEx>(str);
            float t2 = Time.realtimeSinceStartup;
            System.Collections.Hashtable data = RuntimeJSON.jsonDecode(str) as Hashtable;
            float t3 = Time.realtimeSinceStartup;
            obj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<TestJsonEx>(data);
            
            str = "[1, 2, 3, 4, 5]";
            // Wraps the array in an object with a nums field so JsonUtility can parse it into
            // ClsNum.
            str = "{\"nums\":" + str + "}";
            ClsNum numObj = UnityEngine.JsonUtility.FromJson<ClsNum>(str);
        }
    }
    
    /// <summary>
    /// Added by ReadyForLua; starts AppFacade on its first frame.
    /// </summary>
    public class Main : UnityEngine.MonoBehaviour {
        void Start () {
            AppFacade.Instance.StartUp();
        }
    }
}
