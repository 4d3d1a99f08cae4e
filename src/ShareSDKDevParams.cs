/*
 * Holds the share-platform credentials as a ScriptableObject and drives ShareSDK on Android. Init
 * loads the asset through GameDataLoader and opens ShareSDK with the app key. It then walks the
 * asset's public fields by reflection, maps each nested type's name to a PlatformType, and
 * registers that object's public fields as a string table. Share sends a content table and routes
 * the outcome to ShareResultHandler, which shows a localized tip. Init must have succeeded before
 * Share does anything, and Close resets that state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Reflection;
using cn.sharesdk.unity3d;
using Conf;

public class ShareSDKDevParams : ScriptableObject 
{
    [Serializable]
    public class ShareSDKId
    {
        public string AppKey;
    }
    
    /// <summary>
    /// Base fields for every platform entry. Type.GetFields also returns inherited public fields,
    /// so Id, IOSId, SortId and Enable go into each platform's config table next to its keys,
    /// converted to text (Enable true becomes "True").
    /// </summary>
    [Serializable]
    public class DevCommon
    {
        public int Id;
        public int IOSId;
        public int SortId;
        public bool Enable;
    }
    
    [Serializable]
    public class SinaWeibo : DevCommon
    {
        public string app_key;
        public string app_secret;
        public string redirect_uri;
    }
    
    [Serializable]
    public class TencentWeibo : DevCommon
    {
        public string app_key;
        public string app_secret;
        public string redirect_uri;
    }

    [Serializable]
    public class QZone : DevCommon
    {
        public string app_id;
        public string app_key;
    }
    
    [Serializable]
    public class Wechat : DevCommon
    {
        public string app_id;
    }
    
    /// <summary>
    /// Adds no fields and reuses the inherited app_id. It is told apart from Wechat only by its own
    /// type name, which Init maps to WeChatTimeline.
    /// </summary>
    [Serializable]
    public class WechatMoments : Wechat
    {
    }

    public ShareSDKId m_ShareSDKId;
    public SinaWeibo m_SinaWeibo;
    public TencentWeibo m_TencentWeibo;
    public QZone m_QZone;
    public Wechat m_Wechat;
    public WechatMoments m_WechatMoments;

    /// <summary>
    /// Makes repeated Init calls skip opening the SDK again, and makes Share ignore calls made
    /// before Init or after Close.
    /// </summary>
    private static bool sInit = false;

    private static AndroidJavaClass sUnityPlayer;
    private static AndroidJavaClass sShareSDKUtils;
    private static ShareSDKDevParams sShareSDKDevParams;

    /// <summary>
    /// Posts the Java "prepare" call onto the Android UI thread through the current activity's
    /// runOnUiThread.
    /// </summary>
    public static void PrepareShareSDKUtils()
    {
        AndroidJavaObject unityActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        unityActivity.Call("runOnUiThread",
        new AndroidJavaRunnable(() =>
        {
            ShareSDKUtils.CallStatic("prepare");
        })
        );
    }

    /// <summary>
    /// Creates the Java class handle on first use and caches it in a static field for later calls.
    /// </summary>
    internal static AndroidJavaClass UnityPlayer
    {
        get
        {
            if (sUnityPlayer == null)
            {
                sUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            return sUnityPlayer;
        }
    }

    internal static AndroidJavaClass ShareSDKUtils
    {
        get
        {
            if (sShareSDKUtils == null)
            {
                sShareSDKUtils = new AndroidJavaClass("cn.sharesdk.unity3d.ShareSDKUtils");
            }
            return sShareSDKUtils;
        }
    }

    public static void Init()
    {
        if (Application.platform != RuntimePlatform.Android)
        {          
            return;
        }

        // The asset is reloaded on every Android call, including calls after a successful Init.
        // The sInit check below only skips setting up the SDK again.
        sShareSDKDevParams = GameDataLoader.Load<ShareSDKDevParams>("ShareSDKDevParams");
        if (sInit)
        {
            return;
        }

        ShareSDK.setCallbackObjectName("ShareRootUI");

        ShareSDK.open(sShareSDKDevParams.m_ShareSDKId.AppKey);

        Type type = typeof(ShareSDKDevParams);
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        
        foreach (FieldInfo field in fields)
        {
            object fieldObj = field.GetValue(sShareSDKDevParams);
            
            Type subType = field.FieldType;
            // For a nested type, ToString gives names like "ShareSDKDevParams+SinaWeibo". Removing
            // the prefix leaves "SinaWeibo" for the comparisons below.
            string subTypeName = subType.ToString().Replace("ShareSDKDevParams+", string.Empty);
            
            if("ShareSDKId" == subTypeName)
            {
                continue;
            }
            
            // Any field type not matched below keeps this default and is configured as SinaWeibo.
            PlatformType platType = PlatformType.SinaWeibo;
            if("SinaWeibo" == subTypeName) { platType = PlatformType.SinaWeibo; }
            else if("TencentWeibo" == subTypeName) { platType = PlatformType.TencentWeibo; }
            else if("QZone" == subTypeName) { platType = PlatformType.QZone; }
            else if("Wechat" == subTypeName) { platType = PlatformType.WeChatSession; }
            else if("WechatMoments" == subTypeName) { platType = PlatformType.WeChatTimeline; }
            
            FieldInfo[] subFields = subType.GetFields(BindingFlags.Public | BindingFlags.Instance);
            Hashtable dev = new Hashtable();

            for (int i = 0; i != subFields.Length; ++i)
            {
                object propObj = subFields[i].GetValue(fieldObj);
                // Every value is stringified, so a null string field throws here. Each credential
                // must therefore be filled in the asset.
                dev.Add(subFields[i].Name, propObj.ToString());
            }

            ShareSDK.setPlatformConfig(platType, dev);
        }

        // Set only after every platform is configured. An exception above leaves sInit false, so
        // Share stays disabled.
        sInit = true;
    }

    public static void Close()
    {
        if (sInit)
        {
            ShareSDK.close();
            sInit = false;
        }
    }

    /// <summary>
    /// image is a file path, or string.Empty when no picture is wanted. Title, description and site
    /// all come from the product name.
    /// </summary>
    public static void Share(PlatformType plat, string text, string image)
    {
        if (!sInit)
        {
            return;
        }

        Hashtable content = new Hashtable();
        
        
        content["content"] = text;
        content["image"] = image;
        content["title"] = PrefabAssets.Instance.productName;
        content["description"] = PrefabAssets.Instance.productName;
        content["url"] = "http://www.gamestudio.example";
        content["type"] = System.Convert.ToString(2);
        content["siteUrl"] = "http://www.gamestudio.example";
        content["site"] = PrefabAssets.Instance.productName;
        ShareResultEvent evt = new ShareResultEvent(ShareResultHandler);

        ShareSDK.shareContent(plat, content, evt);
    }

    /// <summary>
    /// The platform label key is "SHARE_" plus the enum name, for example "SHARE_WeChatSession".
    /// Success shows green for 5 seconds, failure shows the default colour for 5 seconds, and
    /// cancel shows grey for 2 seconds. Any other state shows nothing.
    /// </summary>
    static void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        //global message "Sharing complete!"
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            DalteRen.instance.popupTips.PushTip(string.Format(LangMappingKeys.SHARE_SHARE_COMPLETE, LangMappingKeys.GetString("SHARE_" + type)), Color.green, 5f);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            //global message "Sharing error, please try again later"
            DalteRen.instance.popupTips.PushTip(string.Format(LangMappingKeys.SHARE_SHARE_ERROR, LangMappingKeys.GetString("SHARE_" + type)), 5f);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            // global message "Sharing canceled."
            DalteRen.instance.popupTips.PushTip(string.Format(LangMappingKeys.SHARE_SHARE_CANCEL, LangMappingKeys.GetString("SHARE_" + type)), Color.gray, 2f);
        }
    }
}
