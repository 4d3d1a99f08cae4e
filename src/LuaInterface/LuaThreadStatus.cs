/*
 * Lists Lua thread status codes: yield is 1, and the error kinds follow as 2 through 5.
 */
using LuaInterface;

namespace LuaInterface
{
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1, 
        LUA_ERRRUN, 
        LUA_ERRSYNTAX, 
        LUA_ERRMEM, 
        LUA_ERRERR,
    }
}
