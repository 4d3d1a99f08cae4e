/*
 * Registers the invite message type with Lua as a subclass of the general message, adding a
 * message_body field that holds a NewMsgInviteBody. It has the same shape as the guild notice
 * wrap: a no-argument New and a tostring hook. It also has a getter and setter that take the
 * message as argument 1 and, for writes, the new body as argument 2.
 */
using System;

public class protocol_s2c_Scmd30010_NewInviteMessageWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Inheriting from NewGeneralMessage gives invite messages the id, type, send_ts, charm,
		// player_info and union_info accessors without repeating them here.
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewInviteMessage), typeof(protocol.s2c.Scmd30010.NewGeneralMessage), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createprotocol_s2c_Scmd30010_NewInviteMessage));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		L.RegVar("message_body", new LuaInterface.LuaCSFunction(get_message_body), new LuaInterface.LuaCSFunction(set_message_body));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewInviteMessage(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewInviteMessage obj = new protocol.s2c.Scmd30010.NewInviteMessage();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewInviteMessage.New");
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

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_message_body(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The cast targets NewInviteMessage, so a guild notice message passed here fails with
			// an InvalidCastException even though both types expose a field named message_body.
			protocol.s2c.Scmd30010.NewInviteMessage obj = (protocol.s2c.Scmd30010.NewInviteMessage)o;
			protocol.s2c.Scmd30010.NewMsgInviteBody ret = obj.message_body;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index message_body on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_message_body(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewInviteMessage obj = (protocol.s2c.Scmd30010.NewInviteMessage)o;
			// The body type is checked before assignment, so passing a guild notice body leaves
			// the current invite body untouched.
			protocol.s2c.Scmd30010.NewMsgInviteBody arg0 = (protocol.s2c.Scmd30010.NewMsgInviteBody)LuaInterface.ToLua.CheckObject(L, 2, typeof(protocol.s2c.Scmd30010.NewMsgInviteBody));
			obj.message_body = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index message_body on a nil value" : e.Message);
		}
	}
}
