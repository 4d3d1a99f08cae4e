/*
 * Message payloads: load progress drawn by LuaGateway's progress bar, and a serializable Lua
 * version record.
 */
using System.Collections.Generic;

namespace LuaFramework {
    public class MsgLoadRes {
		public string message = string.Empty;
        public float progress;
    }
    
    [System.Serializable]
    public class LuaVersion
    {
	    public string version = string.Empty;
	    public string lua_ver = string.Empty;
	    public List<string> assetbundles;
    }
}
