/*
 * Declares LuaHook, which receives a Lua state pointer and a debug record by reference.
 */
using System;
using LuaInterface;

namespace LuaInterface
{
	public delegate void LuaHook(IntPtr L, ref Lua_Debug ar);
}
