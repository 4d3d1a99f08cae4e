// Stand-in for the Unity engine: PlayerPrefs, the player's settings kept in a file under the persistent folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store sStore;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (sStore == null)
                    sStore = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return sStore;
            }
        }

        static void Forget(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
        }

        public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }

        public static void SetInt(string key, int value) { Forget(key); Prefs.ints[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetFloat(string key, float value) { Forget(key); Prefs.floats[key] = value; }

        public static float GetFloat(string key) { return Prefs.floats.TryGetValue(key, out float v) ? v : 0f; }

        public static void SetString(string key, string value) { Forget(key); Prefs.strings[key] = value; }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue) { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        /// <summary>Writes the settings to their file.</summary>
        public static void Save()
        {
            if (sStore == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(sStore));
        }
    }
}
