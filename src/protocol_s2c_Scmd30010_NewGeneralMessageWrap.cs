/*
 * Makes the server-to-client general chat message type usable from Lua. Register installs a class
 * table whose constructor, string conversion and six field accessors are static callbacks that Lua
 * invokes with a raw state pointer. Every callback reads its operands from the Lua stack, with the
 * object at index 1 and any new value at index 2. Each returns how many results it pushed: 1 for
 * readers and 0 for writers. Nothing is cached between calls, so each access reads or writes the
 * live C# object, and other wraps that name this type as their base reuse these accessors for
 * their own messages.
 */
using System;

public class protocol_s2c_Scmd30010_NewGeneralMessageWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations. Each RegFunction and RegVar call between
	/// them attaches to the class opened by BeginClass, so a call moved outside the pair would not
	/// belong to this type.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Declaring System.Object as the base means this type inherits no script fields, so every
		// field Lua can reach on it is registered below.
		L.BeginClass(typeof(protocol.s2c.Scmd30010.NewGeneralMessage), typeof(System.Object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createprotocol_s2c_Scmd30010_NewGeneralMessage));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// Each field gets a getter and a setter, so scripts can both read msg.id and assign msg.id
		// = value. Registering only a getter would leave assignment unsupported.
		L.RegVar("id", new LuaInterface.LuaCSFunction(get_id), new LuaInterface.LuaCSFunction(set_id));
		L.RegVar("type", new LuaInterface.LuaCSFunction(get_type), new LuaInterface.LuaCSFunction(set_type));
		L.RegVar("send_ts", new LuaInterface.LuaCSFunction(get_send_ts), new LuaInterface.LuaCSFunction(set_send_ts));
		L.RegVar("charm", new LuaInterface.LuaCSFunction(get_charm), new LuaInterface.LuaCSFunction(set_charm));
		L.RegVar("player_info", new LuaInterface.LuaCSFunction(get_player_info), new LuaInterface.LuaCSFunction(set_player_info));
		L.RegVar("union_info", new LuaInterface.LuaCSFunction(get_union_info), new LuaInterface.LuaCSFunction(set_union_info));
		L.EndClass();
	}

	/// <summary>
	/// Backs NewGeneralMessage.New() in Lua. Only the no-argument form exists, so New(x) with any
	/// argument raises a Lua error instead of building an object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _Createprotocol_s2c_Scmd30010_NewGeneralMessage(System.IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments Lua passed, for example 0 for New() and 1 for
			// New(nil).
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				protocol.s2c.Scmd30010.NewGeneralMessage obj = new protocol.s2c.Scmd30010.NewGeneralMessage();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: protocol.s2c.Scmd30010.NewGeneralMessage.New");
			}
		}
		catch (System.Exception e)
		{
			// Exceptions from the constructor are turned into a Lua error instead of unwinding
			// through the native Lua call frame.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Serves as the __tostring metamethod, so tostring(msg) in Lua returns whatever the C#
	/// ToString of the object produces.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		System.Object obj = LuaInterface.ToLua.ToObject(L, 1);

		// When ToObject gives null, the result is nil instead of an error.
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
	/// Reads id for a Lua expression like msg.id, where the indexed object arrives as argument 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_id(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A null o passes this cast, so that case surfaces only at the field read below as a
			// NullReferenceException. A non-null object of another type fails here with an
			// InvalidCastException instead.
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			string ret = obj.id;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// o tells the two failures apart. A null object gets the Lua-style nil-value message,
			// while a wrong type or any other error keeps the exception's own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index id on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			int ret = obj.type;
			// The int field is pushed as a Lua integer without any conversion of its value.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_send_ts(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			int ret = obj.send_ts;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index send_ts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_charm(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			string ret = obj.charm;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index charm on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_player_info(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			protocol.s2c.Scmd30010.NewMsgPlayerInfo ret = obj.player_info;
			// Returns the nested info object through PushObject, the same route New uses to hand
			// objects to Lua.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index player_info on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_union_info(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			protocol.s2c.Scmd30010.NewMsgUnionInfo ret = obj.union_info;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_info on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Writes id for msg.id = value. The new value sits at stack index 2, and the setter returns 0
	/// because an assignment produces no Lua result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_id(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			// CheckString validates argument 2 before the field is touched, so a rejected value
			// leaves id unchanged.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.id = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index id on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_type(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			// The Lua number is read as a double and cast to int, which truncates toward zero: 3.9
			// becomes 3 and -3.9 becomes -3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.type = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index type on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_send_ts(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			// send_ts goes through the same truncating cast, so assigning 1700.8 stores 1700.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.send_ts = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index send_ts on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_charm(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.charm = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index charm on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_player_info(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			// CheckObject verifies argument 2 against NewMsgPlayerInfo before the assignment, so
			// an object of another type is rejected and player_info keeps its old value.
			protocol.s2c.Scmd30010.NewMsgPlayerInfo arg0 = (protocol.s2c.Scmd30010.NewMsgPlayerInfo)LuaInterface.ToLua.CheckObject(L, 2, typeof(protocol.s2c.Scmd30010.NewMsgPlayerInfo));
			obj.player_info = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index player_info on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_union_info(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			protocol.s2c.Scmd30010.NewGeneralMessage obj = (protocol.s2c.Scmd30010.NewGeneralMessage)o;
			protocol.s2c.Scmd30010.NewMsgUnionInfo arg0 = (protocol.s2c.Scmd30010.NewMsgUnionInfo)LuaInterface.ToLua.CheckObject(L, 2, typeof(protocol.s2c.Scmd30010.NewMsgUnionInfo));
			obj.union_info = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index union_info on a nil value" : e.Message);
		}
	}
}
