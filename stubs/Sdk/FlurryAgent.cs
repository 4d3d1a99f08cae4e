// Stand-in for the Flurry analytics SDK: sessions and events are kept nowhere.
using System.Collections.Generic;

namespace Sdk
{
    public static class FlurryAgent
    {
        public static void SetAppVersion(string version)
        {
        }

        public static void StartSession()
        {
        }

        public static void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
        }
    }
}
