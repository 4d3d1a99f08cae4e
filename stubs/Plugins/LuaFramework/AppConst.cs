// Stand-in for LuaFramework's AppConst: the framework's switches, which the gateway's answer sets.
namespace LuaFramework
{
    public class AppConst
    {
        /// <summary>Debug mode (scripts from the project folder, no update) is a build switch: off.</summary>
        public const bool DebugMode = false;

        public static bool UpdateMode = false;
        public static bool LuaByteMode = false;
        public static bool LuaBundleMode = false;
        public static bool LuaIosByteMode = false;
        public static string WebUrl = string.Empty;
    }
}
