// Stand-in for the Flurry analytics SDK: nothing is sent; each call is logged (one line each).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sdk
{
    public static class FlurryAgent
    {
        public static void SetAppVersion(string version)
        {
            Console.WriteLine("Flurry version " + version);
        }

        public static void StartSession()
        {
            Console.WriteLine("Flurry session");
        }

        public static void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("Flurry event " + eventName + (parameters == null ? string.Empty : " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value))));
        }
    }
}
