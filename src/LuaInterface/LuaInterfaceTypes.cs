/*
 * EventOp lists None, Add and Sub; LuaCSFunction takes a raw Lua state pointer and returns how
 * many results it pushed, per the Lua C API.
 */
using System;

namespace LuaInterface
{
    public enum EventOp
    {
        None = 0,
        Add = 1,
        Sub = 2,
    }

    public delegate int LuaCSFunction(IntPtr luaState);
}
