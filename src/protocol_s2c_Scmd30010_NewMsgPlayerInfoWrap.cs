/*
 * Gives Lua scripts a way to create a protocol.s2c.Scmd30010.NewMsgPlayerInfo and read or change
 * its four string fields and three integer fields. Register wires each name to a getter and setter
 * pair once on the LuaState. After that, each Lua access enters one callback. The callback takes
 * the record from stack slot 1 and, when setting, the new value from slot 2. It returns the count
 * of values it left on the stack.
 */
using System;
using LuaInterface;

public class protocol_s2c_Scmd30010_NewMsgPlayerInfoWrap
{
	/// <summary>
	/// BeginClass declares the record with System.Object as its Lua base type. Every RegFunction
	/// and RegVar after it, up to EndClass, attaches to that class, so adding a field means adding
	/// a RegVar here plus its two callbacks.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewMsgPlayerInfo), typeof(System.Object), null);
		L.RegFunction("New", _Createprotocol_s2c_Scmd30010_NewMsgPlayerInfo);
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("uid", get_uid, set_uid);
		L.RegVar("nickname", get_nickname, set_nickname);
		L.RegVar("avatar_title", get_avatar_title, set_avatar_title);
		L.RegVar("avatar", get_avatar, set_avatar);
		L.RegVar("avatar_frame", get_avatar_frame, set_avatar_frame);
		L.RegVar("curr_upward_level", get_curr_upward_level, set_curr_upward_level);
		L.RegVar("special_icon", get_special_icon, set_special_icon);
		L.EndClass();
	}

	/// <summary>
	/// This method is called from native Lua code, so it returns an int count of results rather
	/// than a C# value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewMsgPlayerInfo(IntPtr L)
	{
		try
		{
			// This counts the arguments Lua passed. Only the parameterless constructor is exposed,
			// so any count other than zero is rejected.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = new protocol.s2c.Scmd30010.NewMsgPlayerInfo();
				// PushObject hands the new record to Lua, and the method reports one result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewMsgPlayerInfo.New");
			}
		}
		catch (Exception e)
		{
			// Failures inside the constructor call are passed to toluaL_exception along with the
			// exception.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// This serves Lua's tostring for these records using the C# ToString, and returns nil for
		// a null slot.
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
	static int get_uid(IntPtr L)
	{
		// o is kept outside the try so the catch can see whether slot 1 held a record at all.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil, o stays null and the cast or field read throws. The catch then
			// reports an index on a nil value.
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			string ret = obj.uid;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			string ret = obj.nickname;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index nickname on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_avatar_title(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			string ret = obj.avatar_title;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar_title on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_avatar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			int ret = obj.avatar;
			// The integer fields go back through lua_pushinteger; the string fields use
			// lua_pushstring.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_avatar_frame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			int ret = obj.avatar_frame;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar_frame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_curr_upward_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			int ret = obj.curr_upward_level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index curr_upward_level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_special_icon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			// special_icon is a string field, unlike the integer avatar and avatar_frame, so it is
			// pushed with lua_pushstring.
			string ret = obj.special_icon;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index special_icon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			// CheckString validates slot 2 before the field is touched. If the check throws, the
			// assignment below is never reached and uid keeps its old value.
			string arg0 = ToLua.CheckString(L, 2);
			obj.uid = arg0;
			// The assignment pushes nothing back, so the setter returns zero results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.nickname = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index nickname on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_avatar_title(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.avatar_title = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar_title on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_avatar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			// luaL_checknumber yields a double and the cast truncates toward zero, so avatar =
			// 12.8 stores 12. The value must lie in int range for the stored number to match.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.avatar = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_avatar_frame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.avatar_frame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index avatar_frame on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_curr_upward_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			// curr_upward_level is truncated the same way, so -1.5 is stored as -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.curr_upward_level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index curr_upward_level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_special_icon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewMsgPlayerInfo obj = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)o;
			// The assignment comes after the string check, so a value that fails the check leaves
			// special_icon as it was.
			string arg0 = ToLua.CheckString(L, 2);
			obj.special_icon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index special_icon on a nil value" : e.Message);
		}
	}
}
