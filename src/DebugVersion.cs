/*
 * Debug screen that shows the current bundle version and lets a tester type another one. Either
 * version is written back into the platform config before the VersionCheck scene is reloaded. It
 * also shows the persistent data path. Start must run before the buttons are used, since it caches
 * the shared ServerConfig and the original version.
 */
using UnityEngine;

public class DebugVersion : MonoBehaviour
{
    private string fileName = "./debugVersion.txt";
    /// <summary>
    /// Keeps the version read in Start, so Go restores it even after GoDebug has changed the
    /// config.
    /// </summary>
    private string curVersion = string.Empty;
    private string dbgVersion = string.Empty;

    private ServerConfig mSvCfg;

    public const string CheatKey = "ToggleCheat";
    public const string RateKey = "ToggleRate";
    private int mToggleBattle;
    private int mToggleUpgrade;

    void Start()
    {
        mSvCfg = AssetsHelper.Instance.SvConfig;
        curVersion = mSvCfg.platformCf.bundleVersion;
    }

    private void OnGUI()
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label("CurVersion:" + curVersion);
        GUILayout.Label("DebugVersion:");
        // The typed text is kept in dbgVersion from one frame to the next.
        dbgVersion = GUILayout.TextField(dbgVersion, GUILayout.Width(200));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Go", GUILayout.Width(40)))
        {
            mSvCfg.platformCf.bundleVersion = curVersion;
            Application.LoadLevel("VersionCheck");
        }
        if (GUILayout.Button("GoDebug", GUILayout.Width(100)))
        {
            mSvCfg.platformCf.bundleVersion = dbgVersion;
            Application.LoadLevel("VersionCheck");
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(20);

        GUILayout.BeginHorizontal();
        GUILayout.Label("DataUrl");
        // The path is shown in a text field so it can be selected and copied; edits are discarded
        // because the return value is ignored.
        GUILayout.TextField(Application.persistentDataPath, GUILayout.Width(600));
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Shows an int flag as a toggle, where nonzero means on. It writes 0 or 1 to PlayerPrefs under
    /// key only when the user changes it; e.g. data 0 that gets ticked becomes 1, and 1 is stored.
    /// </summary>
    public static void DrawToggle(string title, string key, ref int data)
    {
        bool newBattle = false;
        bool isBattle = data == 0 ? false : true;
        newBattle = GUILayout.Toggle(isBattle, title);

        if (newBattle != isBattle)
        {
            isBattle = newBattle;
            data = newBattle ? 1 : 0;

            PlayerPrefs.SetInt(key, data);
        }
    }
}
