// Stand-in for the Unity engine: Screen, SystemInfo and their facts on this machine (no display, no graphics device).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>The size in pixels the game lays its screens out for; nothing is shown.</summary>
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        internal const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        static string sDeviceId;

        /// <summary>This machine's id: made once and kept in a file under the persistent folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (sDeviceId != null) return sDeviceId;
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (File.Exists(file)) sDeviceId = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(sDeviceId))
                {
                    sDeviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(file, sDeviceId);
                }
                return sDeviceId;
            }
        }

        public static string graphicsDeviceName { get { return "Null Device"; } }

        public static string graphicsDeviceVendor { get { return string.Empty; } }
    }
}
