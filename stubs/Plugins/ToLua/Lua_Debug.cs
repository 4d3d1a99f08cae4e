// Stand-in for ToLua's Lua_Debug: the debug record a Lua hook receives.
namespace LuaInterface
{
    public struct Lua_Debug
    {
    }
}
