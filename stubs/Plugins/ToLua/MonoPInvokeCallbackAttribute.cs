// Stand-in for ToLua's MonoPInvokeCallbackAttribute: marks a static method that native Lua calls back as the given delegate type.
using System;

namespace LuaInterface
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
