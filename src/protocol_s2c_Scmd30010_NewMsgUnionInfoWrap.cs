/*
 * Exposes protocol.s2c.Scmd30010.NewMsgUnionInfo to Lua with a parameterless New, a tostring
 * handler and getter and setter pairs for its two string fields and two integer fields. Register
 * binds the names on the LuaState. After that, each Lua access runs one static callback. The
 * callback reads the record from stack slot 1 and, when setting, the value from slot 2.
 */
using System;
using LuaInterface;

public class protocol_s2c_Scmd30010_NewMsgUnionInfoWrap
{
	/// <summary>
	/// Each RegVar name is the key Lua scripts use, so rec.job reads through get_job and rec.job =
	/// 3 writes through set_job.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewMsgUnionInfo), typeof(System.Object), null);
		L.RegFunction("New", _Createprotocol_s2c_Scmd30010_NewMsgUnionInfo);
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("union_id", get_union_id, set_union_id);
		L.RegVar("union_name", get_union_name, set_union_name);
		L.RegVar("union_flag", get_union_flag, set_union_flag);
		L.RegVar("job", get_job, set_job);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewMsgUnionInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument to New, such as New(5), makes the count nonzero and raises the ctor
			// error instead of creating a record.
			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewMsgUnionInfo obj = new protocol.s2c.Scmd30010.NewMsgUnionInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewMsgUnionInfo.New");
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
		// Unlike the accessors, this method has no catch. It returns nil for a null slot rather
		// than raising an error.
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
	static int get_union_id(IntPtr L)
	{
		// o is set outside the try so the catch knows whether slot 1 gave a record. A null o means
		// the error text is about indexing nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			string ret = obj.union_id;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_union_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			string ret = obj.union_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_union_flag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			// union_flag and job are ints and are pushed with lua_pushinteger, while union_id and
			// union_name are strings.
			int ret = obj.union_flag;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_flag on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_job(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			int ret = obj.job;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index job on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_union_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			// The string check runs after the record is read. A bad value on a valid record
			// therefore reports the exception's own message, not the nil-index text.
			string arg0 = ToLua.CheckString(L, 2);
			obj.union_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_id on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_union_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.union_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_name on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_union_flag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			// The double from luaL_checknumber is truncated to int, so 2.7 stores 2 and -2.7
			// stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.union_flag = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_flag on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_job(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgUnionInfo obj = (protocol.s2c.Scmd30010.NewMsgUnionInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.job = arg0;
			// Nothing is pushed after the assignment, so the setter returns zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index job on a nil value" : e.Message);
		}
	}
}
