/*
 * Loads game data objects by name, from a downloaded asset bundle when one is active, otherwise
 * from objects listed on the GameDataLoader resource. RequestGameData with a coroutine holder
 * unloads any previous bundle and sends a version request. A zero reply code leads to requestGD,
 * which downloads the bundle by version and CRC. LoadAssetBundle then passes the result through a
 * reflected Get call and loads the returned bytes as the active bundle. Success runs the
 * registered callbacks, then the next step, then applies gateway addresses; each failure path
 * shows a download-failed dialog whose confirmation quits the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using static VersionCheckEx;
using System;

public class TorbevelBundle : ScriptableObject
{
    public byte[] a;
}

public class TorbevelPacker : ScriptableObject
{
	public byte[] a;
	public byte[] b;
} 

public class GameDataLoader: ScriptableObject {
	/// <summary>
	/// Sent as plat in the version request and appended to the download URL.
	/// </summary>
	public const string kPlatform = "android";
	public UnityEngine.Object[] m_LocalGameData;
	public List<UnityEngine.Object> m_LocalGameDataEx;

	private static Dictionary<string, UnityEngine.Object> sLocalGameData = null;

	private static GameDataLoader sInstance = null;

	private static AssetBundle sGameDataAssetBundle = null;

	private static List<InitCallback> sInitCallbacks = new List<InitCallback>();

	/// <summary>
	/// Each RequestGameData call replaces it, so only the latest next step runs.
	/// </summary>
	private static InitCallback sNextStep;

	public static VersionCheckEx.GatewayRef sGateway;

	public static void RequestGameData(MonoBehaviour coroutineHolder, InitCallback nextStep) {
		sNextStep = nextStep;

		if (null != sGameDataAssetBundle) {

			// Unload(true) also destroys objects loaded from the old bundle, so objects obtained
			// through Load before a new request become invalid.
			sGameDataAssetBundle.Unload(true);

			sGameDataAssetBundle = null;
		}
		new RequestGameDataVersionEvent(coroutineHolder);
	}

	/// <summary>
	/// Skips the download and runs the callbacks at once, so Load keeps using whatever bundle is
	/// already active, or the local objects.
	/// </summary>
	public static void RequestGameData(InitCallback nextStep) {
		sNextStep = nextStep;
		RunCallbacks();
	}

	/// <summary>
	/// The downloaded bundle goes to the static Get method of Torbevel.Torbevel, found by
	/// reflection, and only the bytes it returns are loaded as the game data bundle. If Get throws,
	/// FailLoad runs and no callbacks run.
	/// </summary>
	static IEnumerator LoadAssetBundle(WWW www) {
		var t = typeof(Torbevel.Torbevel);
		var m = t.GetMethod("Get");
		object[] p = new object[] { www.assetBundle };
		byte[] o;
		try {
            o = (byte[])m.Invoke(null, p);
		} catch {
			o = null;
			FailLoad("Failed to invoke torbevel");
		}
        
		if (o != null) {
			AssetBundleCreateRequest rq = AssetBundle.LoadFromMemoryAsync(o);
			yield return rq;
			AssetBundle ab = rq.assetBundle;
            if (ab == null)
            {
				FailLoad("Cannot create assetbundle");
			}
			else
            {
                sGameDataAssetBundle = ab;
				RunCallbacks();
			}
		}
	}

	/// <summary>
	/// Callbacks registered after RunCallbacks has run are not called until the next successful
	/// load.
	/// </summary>
	public static void RegisterCallback(InitCallback callback)
	{

		if(sInitCallbacks == null)
		{
            sInitCallbacks = new List<InitCallback>();
        }

		sInitCallbacks.Add(callback);
    }




	/// <summary>
	/// Runs the registered callbacks first, then the next step, then sets the SNS and chat server
	/// addresses from sGateway when its code is 0.
	/// </summary>
	private static void RunCallbacks() {
		foreach (var c in sInitCallbacks) {
			c();
		}

		if(sNextStep != null)
		{
			sNextStep();
		}

		if (sGateway != null && sGateway.code == 0)
        {
            NSSnsProxy.Instance.setSnsConfig("serverUrl", sGateway.snsUrl);

            NSChatProxy.Instance.setChatConfig("REQUEST_SERVER", sGateway.socketIp);
			NSChatProxy.Instance.setChatConfig("REQUEST_PORT", sGateway.socketPort);
		}
    }

	private static void FailLoad(string reason) {

		// Confirming the dialog quits the game; if DalteRen.instance is null no dialog appears and
		// loading just stops.
		DialogUI.deResult delegateFunction = (bool result) => {DalteRen.GameQuit(true);};

		string text = Conf.LangMappingKeys.WM_DOWNLOAD_FAILED;

		if(DalteRen.instance != null)
			DalteRen.instance.dialogUI.InitSimple(delegateFunction, text);
    }

	public delegate void InitCallback();

	public static GameDataLoader Instance {
		get {
			if (null == sInstance) {
				sInstance = Resources.Load("GameDataLoader") as GameDataLoader;
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Looks in the bundle first and the local objects second, so a name missing from the bundle
	/// but present in m_LocalGameDataEx returns the local object. Returns null when neither has the
	/// name or the object is not a T.
	/// </summary>
	public static T Load<T>(string name) where T : UnityEngine.Object {
		 UnityEngine.Object obj = null;

		if (sGameDataAssetBundle == null) {
            if (DictLocalGameData.TryGetValue(name, out obj))
            {
                return obj as T;
            }
            else
            {
                return null;
            }
        } else {
            obj = sGameDataAssetBundle.LoadAsset(name, typeof(T));
			if (obj == null) {
				//尝试加载自定义渠道资源
				if (DictLocalGameData.TryGetValue(name, out obj))
                {
					return obj as T;
                }
                else
                {
                    return null;
                }
			} else {
				return obj as T;
			}
        }
	}

	/// <summary>
	/// Built once from m_LocalGameDataEx, keyed by object name; two objects with the same name make
	/// Add throw.
	/// </summary>
	private static Dictionary<string, UnityEngine.Object> DictLocalGameData {
		get {
			if (null == sLocalGameData) {
				sLocalGameData = new Dictionary<string, UnityEngine.Object>();

				List<UnityEngine.Object> objs = Instance.m_LocalGameDataEx;

				foreach (UnityEngine.Object o in objs) {

					sLocalGameData.Add(o.name, o);
				}

			}

			return sLocalGameData;
		}
	}

	private class RequestGameDataVersionEvent : CommonSnsEvent
	{
		private MonoBehaviour mCoroutineHolder;

		/// <summary>
		/// Builds the version query from platform, site ID and bundle version, adding a channel id
		/// for certain site configurations.
		/// </summary>
		public RequestGameDataVersionEvent(MonoBehaviour coroutineHolder) : base("report.requestGameDataVersion") {
			int siteId = ServerConfig.IntSiteID;
			addJsonData("plat", GameDataLoader.kPlatform);
			addJsonData("site_id", siteId);
            addJsonData("ver", AssetsHelper.Instance.SvConfig.platformCf.bundleVersion);

			if (ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE || ServerConfig.SiteID == PlatformConfig.SITE_ID.Yijie_Fennetix_01) {
                    NordaNor.YijieAdapter ya = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
                    if (null != ya) {
						addJsonData("channel_id", ya.GetChannelid());
					}
			}

			if(ServerConfig.SiteID==PlatformConfig.SITE_ID.E_333_Offical && CocUIUtility.sUseYijieSdkForE333)
			{
				string channelID = E333Proxy.Instance.GetChannelid();
				addJsonData("channel_id", channelID);
			}

            mCoroutineHolder = coroutineHolder;
		}

		/// <summary>
		/// Coroutines need a MonoBehaviour, so the download runs on the holder passed to
		/// RequestGameData.
		/// </summary>
		protected override void response(int code)
		{
			if (code != 0) {
				GameDataLoader.FailLoad("Request version failed");
				return;
			}
			
			mCoroutineHolder.StartCoroutine(requestGD(code));
		}

		IEnumerator requestGD(int code)
		{
			// version arrives as "version:crc"; for example, "12:3456" gives bundle version 12 and
			// CRC 3456 for the cache lookup and check.
			var com_vars = System.Convert.ToString(RecvData["version"]);
			var split_vars = com_vars.Split(':');
			var ab_ver = System.Convert.ToInt32(split_vars[0]);
			var ab_crc = System.Convert.ToUInt32(split_vars[1]);

			int siteId = ServerConfig.IntSiteID;

			// The platform is appended directly after gameDataUrl, followed by the site_id and ver
			// parameters.
			string req = string.Format("{0}{1}&site_id={2}&ver={3}",
                AssetsHelper.Instance.SvConfig.platformCf.gameDataUrl, GameDataLoader.kPlatform, siteId, AssetsHelper.Instance.SvConfig.platformCf.bundleVersion);

			WWW www = WWW.LoadFromCacheOrDownload(req, ab_ver, ab_crc);

			yield return www;
			// An error fails the load; otherwise a completed download goes to LoadAssetBundle on
			// the same holder.
			if (www.error != null) {
				GameDataLoader.FailLoad(www.error);
			} else if (www.isDone) {
				mCoroutineHolder.StartCoroutine(GameDataLoader.LoadAssetBundle(www));
			}
		}
	}
}
