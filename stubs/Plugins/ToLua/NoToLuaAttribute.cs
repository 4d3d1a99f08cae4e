// Stand-in for ToLua's NoToLuaAttribute: marks a member that ToLua's generator leaves out of the binders.
using System;

namespace LuaInterface
{
    public sealed class NoToLuaAttribute : Attribute
    {
    }
}
