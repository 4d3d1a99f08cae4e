// Stand-in for LuaFramework's LuaLoader: reads a Lua script by module name from the data folder's lua/.
using System;
using System.IO;

namespace LuaFramework
{
    public class LuaLoader
    {
        /// <summary>Decodes a script's bytes in place (bytes, length) where AppConst.LuaIosByteMode is on.</summary>
        public static Action<byte[], int> sDlgLuaDecode;

        /// <summary>The script of module name ("a.b" is lua/a/b.lua), or null where there is none.</summary>
        internal static byte[] ReadFile(string name)
        {
            string path = Util.DataPath + "lua/" + name.Replace('.', '/') + ".lua";
            if (!File.Exists(path))
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(path);
            if (AppConst.LuaIosByteMode && sDlgLuaDecode != null)
            {
                sDlgLuaDecode(bytes, bytes.Length);
            }
            return bytes;
        }
    }
}
