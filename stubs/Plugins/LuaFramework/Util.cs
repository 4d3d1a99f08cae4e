// Stand-in for LuaFramework's Util: the data folder, and calls into the running Lua's modules.
using UnityEngine;

namespace LuaFramework
{
    public class Util
    {
        /// <summary>The folder, ending in '/', that holds the updated data: the scripts (lua/) and bundles.</summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }

        /// <summary>Calls module.func(args) in the running Lua and returns its results; null where Lua, the module or the function is missing.</summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = LuaManager.sMain;
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallFunction(module, func, args);
        }
    }
}
