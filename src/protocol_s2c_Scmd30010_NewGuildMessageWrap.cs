/*
 * Registers the guild chat message type with Lua with only a no-argument constructor and tostring.
 * All of its fields come from the NewWorldMessage class it is declared under, and scripts reach
 * those accessors through the base-class link.
 */
using System;

public class protocol_s2c_Scmd30010_NewGuildMessageWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming NewWorldMessage as the base is what lets scripts read its fields on a guild
		// message. With System.Object here, the type would expose no message fields at all.
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewGuildMessage), typeof(protocol.s2c.Scmd30010.NewWorldMessage), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createprotocol_s2c_Scmd30010_NewGuildMessage));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewGuildMessage(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewGuildMessage obj = new protocol.s2c.Scmd30010.NewGuildMessage();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewGuildMessage.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		System.Object obj = LuaInterface.ToLua.ToObject(L, 1);

		if (obj != null)
		{
			LuaInterface.LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaInterface.LuaDLL.lua_pushnil(L);
		}

		return 1;
	}
}
