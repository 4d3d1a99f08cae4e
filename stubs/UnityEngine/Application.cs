// Stand-in for the Unity engine: Application, the running player's facts and its scene and quit requests.
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised with every message the game logs through Debug.</summary>
        public static event LogCallback logMessageReceived;

        public static string loadedLevelName { get; set; } = string.Empty;

        public static int loadedLevel { get; set; }

        public static bool isPlaying { get { return true; } }

        /// <summary>This player runs on Linux.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static string bundleIdentifier { get; set; } = string.Empty;

        /// <summary>The language of the machine's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh")
                {
                    if (c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")) return SystemLanguage.ChineseTraditional;
                    return c.Name.Length > 2 ? SystemLanguage.ChineseSimplified : SystemLanguage.Chinese;
                }
                return c.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static string persistentDataPath { get { return Folder("persistent"); } }

        /// <summary>The player's shipped files: Assets/StreamingAssets, found from the working folder or the engine's folder upwards (the asset bundles the build makes there); else a folder of the player's own.</summary>
        public static string streamingAssetsPath
        {
            get
            {
                foreach (string start in new[] { Directory.GetCurrentDirectory(), System.AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets", "StreamingAssets");
                return Folder("StreamingAssets");
            }
        }

        public static string dataPath { get { return Folder("Data"); } }

        static string Folder(string name)
        {
            string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData", name);
            Directory.CreateDirectory(path);
            return path;
        }

        static bool sInLogHandler;

        /// <summary>Hands a logged message to the handlers; what a handler logs itself is not handed on again.</summary>
        internal static void Logged(string condition, string stackTrace, LogType type)
        {
            if (sInLogHandler) return;
            sInLogHandler = true;
            try { logMessageReceived?.Invoke(condition, stackTrace, type); }
            finally { sInLogHandler = false; }
        }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        public static void LoadLevel(int index) { Engine.RequestScene("#" + index); }

        public static void Quit() { Engine.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
