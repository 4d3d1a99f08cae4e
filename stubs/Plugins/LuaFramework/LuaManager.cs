// Stand-in for LuaFramework's LuaManager: the game's Lua state, with every binder registered and scripts read through LuaLoader.
using System;
using KeraLua;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    public class LuaManager : MonoBehaviour
    {
        internal static LuaManager sMain;

        LuaState lua;

        void Awake()
        {
            lua = new LuaState();
            LuaBinder.Bind(lua);
            // require reads scripts as DoFile does: this searcher takes the place of Lua's own file searcher.
            Lua l = lua.mLua;
            l.GetGlobal("package");
            l.GetField(-1, "searchers");
            lua.PushFunction(new Func<IntPtr, int>(Search));
            l.RawSetInteger(-2, 2);
            l.Pop(2);
            sMain = this;
        }

        void OnDestroy()
        {
            if (sMain == this)
            {
                sMain = null;
            }
        }

        public object[] DoString(string chunk)
        {
            return lua.DoString(chunk, "LuaManager.DoString");
        }

        /// <summary>Runs the script of module name; a missing script throws.</summary>
        public object[] DoFile(string name)
        {
            byte[] bytes = LuaLoader.ReadFile(name);
            if (bytes == null)
            {
                throw new LuaException("cannot open " + name + ".lua");
            }
            return lua.DoBuffer(bytes, "@" + name + ".lua");
        }

        static int Search(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            string name = l.ToString(1, false);
            byte[] bytes = LuaLoader.ReadFile(name);
            if (bytes == null)
            {
                l.PushString("\n\tno file 'lua/" + name + ".lua'");
            }
            else if (l.LoadBuffer(bytes, "@" + name + ".lua") != LuaStatus.OK)
            {
                return LuaDLL.luaL_throw(L, l.ToString(-1, false));
            }
            return 1;
        }

        internal object[] CallFunction(string module, string func, object[] args)
        {
            return lua.CallMethod(module, func, args);
        }
    }
}
