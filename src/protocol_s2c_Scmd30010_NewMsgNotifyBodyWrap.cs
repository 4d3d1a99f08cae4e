/*
 * Lets Lua scripts build a protocol.s2c.Scmd30010.NewMsgNotifyBody and read or write its five
 * fields through native callbacks. Register binds each Lua-visible name to one of the static
 * methods below. Each callback then reads its arguments from the Lua stack by position: the record
 * is in slot 1 and, for setters, the new value is in slot 2. It returns how many values it pushed
 * back. The methods keep no state of their own and work only on the record Lua passes in.
 */
using System;
using LuaInterface;

public class protocol_s2c_Scmd30010_NewMsgNotifyBodyWrap
{
	/// <summary>
	/// Every name registered between BeginClass and EndClass belongs to this type, so those two
	/// calls must bracket the rest. Each RegVar pairs a field with its getter and setter, so
	/// msg.op_id calls get_op_id and msg.op_id = x calls set_op_id.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewMsgNotifyBody), typeof(System.Object), null);
		L.RegFunction("New", _Createprotocol_s2c_Scmd30010_NewMsgNotifyBody);
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("op_id", get_op_id, set_op_id);
		L.RegVar("op_name", get_op_name, set_op_name);
		L.RegVar("target_id", get_target_id, set_target_id);
		L.RegVar("target_name", get_target_name, set_target_name);
		L.RegVar("op_type", get_op_type, set_op_type);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method on ahead-of-time compiled
	/// platforms, where each callback needs a native entry point.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewMsgNotifyBody(IntPtr L)
	{
		try
		{
			// Only a call with no arguments is accepted. New() returns one empty record, while
			// New(x) gives a count of 1 and raises the ctor error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewMsgNotifyBody obj = new protocol.s2c.Scmd30010.NewMsgNotifyBody();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewMsgNotifyBody.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// There is no try here. When ToObject gives null, nil is pushed instead, so the method
		// always returns exactly one value.
		object obj = ToLua.ToObject(L, 1);

		if (obj != null)
		{
			LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaDLL.lua_pushnil(L);
		}

		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_op_id(IntPtr L)
	{
		// o starts as null outside the try so the catch can tell two failures apart. If o is still
		// null, the record was nil and the error reads as an index on nil; otherwise the
		// exception's own message is kept.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A record of some other type fails this cast with o already set, so the error shows
			// the cast's message.
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string ret = obj.op_id;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_op_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string ret = obj.op_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_target_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string ret = obj.target_id;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_target_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string ret = obj.target_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_op_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			int ret = obj.op_type;
			// op_type is the only integer field and goes back as a Lua integer; the other four
			// fields are strings.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_type on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_op_id(IntPtr L)
	{
		object o = null;

		try
		{
			// The record is read before the value is checked. If the value check throws on a real
			// record, the exception message is reported rather than the nil-index text.
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.op_id = arg0;
			// Setters push nothing, so they return zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_op_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.op_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_target_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.target_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_target_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.target_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_op_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgNotifyBody obj = (protocol.s2c.Scmd30010.NewMsgNotifyBody)o;
			// The Lua number is cast to int, which drops any fraction toward zero: 3.9 stores 3
			// and -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.op_type = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index op_type on a nil value" : e.Message);
		}
	}
}
