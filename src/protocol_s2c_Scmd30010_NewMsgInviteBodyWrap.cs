/*
 * Exposes the invite message body to Lua as a standalone class with a no-argument constructor,
 * tostring support and two read-write fields: bugle_remain, an integer, and message, a string.
 * Scripts can build a body with New, fill both fields, and attach it to an invite message through
 * that wrap's message_body setter, whose type check accepts only this class.
 */
using System;

public class protocol_s2c_Scmd30010_NewMsgInviteBodyWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewMsgInviteBody), typeof(System.Object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createprotocol_s2c_Scmd30010_NewMsgInviteBody));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		L.RegVar("bugle_remain", new LuaInterface.LuaCSFunction(get_bugle_remain), new LuaInterface.LuaCSFunction(set_bugle_remain));
		L.RegVar("message", new LuaInterface.LuaCSFunction(get_message), new LuaInterface.LuaCSFunction(set_message));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewMsgInviteBody(System.IntPtr L)
	{
		try
		{
			// Any argument at all, even nil, makes the count nonzero and routes the call to the
			// error branch below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewMsgInviteBody obj = new protocol.s2c.Scmd30010.NewMsgInviteBody();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewMsgInviteBody.New");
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

	/// <summary>
	/// Reads bugle_remain for body.bugle_remain. A null body becomes the error about indexing
	/// bugle_remain on a nil value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_bugle_remain(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgInviteBody obj = (protocol.s2c.Scmd30010.NewMsgInviteBody)o;
			int ret = obj.bugle_remain;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bugle_remain on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// message is read from the live object on every access, so a value written by set_message is
	/// visible on the next read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_message(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgInviteBody obj = (protocol.s2c.Scmd30010.NewMsgInviteBody)o;
			string ret = obj.message;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index message on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_bugle_remain(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgInviteBody obj = (protocol.s2c.Scmd30010.NewMsgInviteBody)o;
			// Fractional input truncates toward zero, so assigning 2.7 stores 2 and assigning -0.5
			// stores 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.bugle_remain = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index bugle_remain on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_message(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgInviteBody obj = (protocol.s2c.Scmd30010.NewMsgInviteBody)o;
			// The value is stored only after CheckString accepts argument 2, so a rejected
			// argument leaves the old text in place.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.message = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index message on a nil value" : e.Message);
		}
	}
}
