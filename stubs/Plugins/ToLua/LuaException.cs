// Stand-in for ToLua's LuaException: a Lua error (a failed chunk or call, a bad argument) raised in C#.
using System;

namespace LuaInterface
{
    internal sealed class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
