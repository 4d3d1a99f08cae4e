/*
 * Registers the guild notice message type with Lua as a subclass of the general message. Scripts
 * reach id, type, send_ts, charm, player_info and union_info through the base registration and get
 * one extra field here, message_body. New takes no arguments and __tostring defers to the C#
 * ToString. The message_body pair reads or replaces the nested notice body on the object passed as
 * argument 1.
 */
using System;

public class protocol_s2c_Scmd30010_NewGuildNotifyMessageWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The base must be NewGeneralMessage for the inherited fields to resolve, because this
		// wrap registers no accessor for them itself.
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewGuildNotifyMessage), typeof(protocol.s2c.Scmd30010.NewGeneralMessage), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createprotocol_s2c_Scmd30010_NewGuildNotifyMessage));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		L.RegVar("message_body", new LuaInterface.LuaCSFunction(get_message_body), new LuaInterface.LuaCSFunction(set_message_body));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewGuildNotifyMessage(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewGuildNotifyMessage obj = new protocol.s2c.Scmd30010.NewGuildNotifyMessage();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewGuildNotifyMessage.New");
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
	/// Reads the notice body for msg.message_body. A null owner is reported as indexing
	/// message_body on a nil value, and other failures keep their own message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_message_body(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGuildNotifyMessage obj = (protocol.s2c.Scmd30010.NewGuildNotifyMessage)o;
			protocol.s2c.Scmd30010.NewMsgNotifyBody ret = obj.message_body;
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
			protocol.s2c.Scmd30010.NewGuildNotifyMessage obj = (protocol.s2c.Scmd30010.NewGuildNotifyMessage)o;
			// Only a NewMsgNotifyBody passes CheckObject, so assigning an invite body here is
			// rejected and the old body stays in place.
			protocol.s2c.Scmd30010.NewMsgNotifyBody arg0 = (protocol.s2c.Scmd30010.NewMsgNotifyBody)LuaInterface.ToLua.CheckObject(L, 2, typeof(protocol.s2c.Scmd30010.NewMsgNotifyBody));
			obj.message_body = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index message_body on a nil value" : e.Message);
		}
	}
}
