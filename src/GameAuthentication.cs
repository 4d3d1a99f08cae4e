/*
 * Static bridge to an Android Java object used for game authentication. Init creates that object
 * once through the current activity and reports whether the Java side answered "SUCCESS".
 * GetValidateValue makes one call to the object and then releases it, so each value needs a fresh
 * Init.
 */
using UnityEngine;

public class GameAuthentication
{
    static AndroidJavaObject sGAObject = null;
    static AndroidJavaClass sJavaClass = null;
    static bool sValidated = false;

    /// <summary>
    /// Returns false without doing anything when an object already exists.
    /// </summary>
    public static bool Init()
    {
        if (sGAObject != null)
        {
            return false;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        sGAObject = JavaClass.CallStatic<AndroidJavaObject>(
            "getInstance", jo);
        // The activity references are needed only to create the instance, so they are released at
        // once.
        jo.Dispose();
        jc.Dispose();
        
        string retv = sGAObject.Call<string>(
            "A", 
            "YOUR_APP_KEY", 
            -35270, 
            "YOUR_APP_SECRET",
            10086);
        if (retv == "SUCCESS")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Without an initialized object, returns 64 'A' characters. An empty answer returns 64 'B'
    /// characters, so callers can tell the two fallbacks apart.
    /// </summary>
    public static string GetValidateValue(string u, int t)
    {
        if (sGAObject == null)
        {
            return new string('A', 64);
        }
        string ret = sGAObject.Call<string>(
            "Z",
            u,
            t,
            "YOUR_VALIDATION_KEY",
            -5);
        sGAObject.Dispose();
        sGAObject = null;
        if (ret == string.Empty)
        {
            return new string('B', 64);
        }
        return ret;
    }

    /// <summary>
    /// Loaded on first use and kept for the rest of the session.
    /// </summary>
    internal static AndroidJavaClass JavaClass
    {
        get {
            if (sJavaClass == null)
            {
                sJavaClass = new AndroidJavaClass(
                "org.ralvefen.SocialBox.GameAuthentication");
            }
            return sJavaClass;
        }
    }
}
