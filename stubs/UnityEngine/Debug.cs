// Stand-in for the Unity engine: Debug, writing the game's log to the console and raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string text, LogType type)
        {
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ") + text);
            Application.Logged(text, type == LogType.Exception || type == LogType.Error ? Environment.StackTrace : string.Empty, type);
        }

        public static void Log(object message) { Write(message?.ToString() ?? "Null", LogType.Log); }

        public static void LogWarning(object message) { Write(message?.ToString() ?? "Null", LogType.Warning); }

        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogError(object message) { Write(message?.ToString() ?? "Null", LogType.Error); }

        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception) { Write(exception.ToString(), LogType.Exception); }
    }
}
