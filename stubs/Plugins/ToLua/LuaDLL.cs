// Stand-in for ToLua's LuaDLL: the Lua C API calls the binders make, on KeraLua's Lua 5.4.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        // The error a binder reported (luaL_throw, toluaL_exception); LuaState raises it in Lua once
        // the binder has returned.
        [ThreadStatic] internal static string sError;

        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)Lua.FromIntPtr(L).Type(index);
        }

        public static void lua_pushnil(IntPtr L)
        {
            Lua.FromIntPtr(L).PushNil();
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            Lua.FromIntPtr(L).PushNumber(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Lua l = Lua.FromIntPtr(L);
            if (value == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushString(value);
            }
        }

        public static double luaL_checknumber(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsNumber(index))
            {
                throw ToLua.ArgError(l, index, "number");
            }
            return l.ToNumber(index);
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.Type(index) != LuaType.Boolean)
            {
                throw ToLua.ArgError(l, index, "boolean");
            }
            return l.ToBoolean(index);
        }

        /// <summary>Reports msg as the Lua error of the running binder, which returns the result.</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            sError = msg;
            return 0;
        }

        /// <summary>Reports e (or msg, where given) as the Lua error of the running binder, which returns the result.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            sError = msg ?? e.Message;
            return 0;
        }
    }
}
