// Stand-in for the Unity engine: Application, the running player's facts and its scene and quit requests.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; set; } = string.Empty;

        public static int loadedLevel { get; set; }

        public static bool isPlaying { get { return true; } }

        public static string persistentDataPath { get { return Folder("persistent"); } }

        public static string temporaryCachePath { get { return Folder("cache"); } }

        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }

        public static string dataPath { get { return Folder("Data"); } }

        static string Folder(string name)
        {
            string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData", name);
            Directory.CreateDirectory(path);
            return path;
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

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene("#" + sceneBuildIndex); }
    }
}
