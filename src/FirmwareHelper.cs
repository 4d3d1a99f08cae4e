using UnityEngine;

/// <summary>
/// The phone's maker, model, system version and mobile network, read once from Android.
/// </summary>
public class FirmwareHelper
{
    private static FirmwareHelper sInstance = null;
    public static FirmwareHelper Instance
    {
        get
        {
            if (null == sInstance)
            {
                sInstance = new FirmwareHelper();
            }
            return sInstance;
        }
    }

    public string Brand { get; private set; }
    public string Model { get; private set; }
    public string Release { get; private set; }
    public string ProvidersName { get; private set; }

    private FirmwareHelper()
    {
        AndroidJavaClass build = new AndroidJavaClass("android.os.Build");
        Brand = build.GetStatic<string>("BRAND") ?? string.Empty;
        Model = build.GetStatic<string>("MODEL") ?? string.Empty;
        AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION");
        Release = version.GetStatic<string>("RELEASE") ?? string.Empty;

        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject telephony = null != activity ? activity.Call<AndroidJavaObject>("getSystemService", "phone") : null;
        ProvidersName = (null != telephony ? telephony.Call<string>("getNetworkOperatorName") : null) ?? string.Empty;
    }
}
