// Stand-in for ToLua's LuaTypes: the Lua type code that LuaDLL.lua_type gives (Lua 5.4's numbering).
namespace LuaInterface
{
    public enum LuaTypes
    {
        LUA_TFUNCTION = 6,
    }
}
