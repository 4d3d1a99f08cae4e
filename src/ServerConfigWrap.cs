/// <summary>
/// Makes the ServerConfig asset usable from Lua through ToLua, whose binding setup must call
/// Register before any script touches the type. Register opens a class entry with ScriptableObject
/// as its parent, maps "New", "__eq" and "__tostring", and attaches a getter and an optional setter
/// callback to each field name. Every callback takes the instance from stack slot 1; setters take
/// the new value from slot 2. Each returns how many values it pushed, one for getters and zero for
/// setters. Managed exceptions are turned into Lua errors, with a nil-receiver message when slot 1
/// held no object.
/// </summary>
public class ServerConfigWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The BeginClass/EndClass pair brackets every RegFunction and RegVar call, so all
		// registrations must stay between them; the ScriptableObject parent gives the Lua class
		// that type's registered members as well.
		L.BeginClass(typeof(ServerConfig), typeof(UnityEngine.ScriptableObject), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateServerConfig));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// Passing null as the setter makes RES_NAME, IntSiteID and SiteID read-only from Lua,
		// while every other field gets a paired setter.
		L.RegVar("RES_NAME", new LuaInterface.LuaCSFunction(get_RES_NAME), null);
		L.RegVar("announceUrl", new LuaInterface.LuaCSFunction(get_announceUrl), new LuaInterface.LuaCSFunction(set_announceUrl));
		L.RegVar("agreementUrl", new LuaInterface.LuaCSFunction(get_agreementUrl), new LuaInterface.LuaCSFunction(set_agreementUrl));
		L.RegVar("absoluteUrl", new LuaInterface.LuaCSFunction(get_absoluteUrl), new LuaInterface.LuaCSFunction(set_absoluteUrl));
		L.RegVar("gameConfigUrl", new LuaInterface.LuaCSFunction(get_gameConfigUrl), new LuaInterface.LuaCSFunction(set_gameConfigUrl));
		L.RegVar("gateway", new LuaInterface.LuaCSFunction(get_gateway), new LuaInterface.LuaCSFunction(set_gateway));
		L.RegVar("useAgentAccount", new LuaInterface.LuaCSFunction(get_useAgentAccount), new LuaInterface.LuaCSFunction(set_useAgentAccount));
		L.RegVar("autoUpdate", new LuaInterface.LuaCSFunction(get_autoUpdate), new LuaInterface.LuaCSFunction(set_autoUpdate));
		L.RegVar("snsCf", new LuaInterface.LuaCSFunction(get_snsCf), new LuaInterface.LuaCSFunction(set_snsCf));
		L.RegVar("socketCf", new LuaInterface.LuaCSFunction(get_socketCf), new LuaInterface.LuaCSFunction(set_socketCf));
		L.RegVar("platformCf", new LuaInterface.LuaCSFunction(get_platformCf), new LuaInterface.LuaCSFunction(set_platformCf));
		L.RegVar("umengCf", new LuaInterface.LuaCSFunction(get_umengCf), new LuaInterface.LuaCSFunction(set_umengCf));
		L.RegVar("BG_Current", new LuaInterface.LuaCSFunction(get_BG_Current), new LuaInterface.LuaCSFunction(set_BG_Current));
		L.RegVar("IntSiteID", new LuaInterface.LuaCSFunction(get_IntSiteID), null);
		L.RegVar("SiteID", new LuaInterface.LuaCSFunction(get_SiteID), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateServerConfig(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments the script passed; for example,
			// ServerConfig.New() yields 0 and goes to the constructor branch, while
			// ServerConfig.New(x) yields 1 and raises the error below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ServerConfig obj = new ServerConfig();
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error, so its returned value only satisfies the method's
				// int signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ServerConfig.New");
			}
		}
		catch (System.Exception e)
		{
			// Managed exceptions are caught here and handed to toluaL_exception so they surface as
			// a Lua error rather than unwinding through the native Lua call stack.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Lua invokes __eq with both operands, so anything other than exactly two arguments is
			// rejected before the casts run.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Casting to UnityEngine.Object makes the == below use Unity's overloaded equality,
			// under which a destroyed object compares equal to null; a value of another type fails
			// the cast and the catch reports it as a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = obj == obj2;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		// This callback has no try block; a nil or missing argument simply yields nil rather than
		// an error.
		object obj = LuaInterface.ToLua.ToObject(L, 1);

		if (obj != null)
		{
			// The text comes from the object's own ToString, so whatever ServerConfig or its base
			// returns is what Lua prints.
			LuaInterface.LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaInterface.LuaDLL.lua_pushnil(L);
		}

		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_RES_NAME(System.IntPtr L)
	{
		try
		{
			// The pushed name is a fixed literal and never reads the receiver, so this getter
			// works even on a nil receiver and never produces the nil-index error.
			LuaInterface.LuaDLL.lua_pushstring(L, "ServerConfig");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_announceUrl(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other failures.
		object o = null;

		try
		{
			// If slot 1 is nil, o stays null, the field access then throws, and the catch reports
			// "attempt to index announceUrl on a nil value"; any other failure passes the
			// exception's own message through.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A receiver of another type fails this cast with an InvalidCastException, which the
			// catch forwards with its message since o is not null.
			ServerConfig obj = (ServerConfig)o;
			System.String ret = obj.announceUrl;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index announceUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_agreementUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String ret = obj.agreementUrl;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index agreementUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_absoluteUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String ret = obj.absoluteUrl;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index absoluteUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_gameConfigUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String ret = obj.gameConfigUrl;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index gameConfigUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_gateway(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String ret = obj.gateway;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index gateway on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_useAgentAccount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// The bool field is pushed as a Lua boolean, so scripts get true or false rather than
			// a number.
			System.Boolean ret = obj.useAgentAccount;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useAgentAccount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_autoUpdate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// autoUpdate is an int and reaches Lua as an integer; the setter below converts back
			// from a Lua number.
			int ret = obj.autoUpdate;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index autoUpdate on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_snsCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			SnsConfig ret = obj.snsCf;
			// Unlike the string and bool fields, the sub-config is handed to ToLua.PushObject,
			// which wraps a managed object so Lua reaches it through that type's own registered
			// members.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index snsCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_socketCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			SocketConfig ret = obj.socketCf;
			// Same PushObject pattern as snsCf, applied to the SocketConfig field.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index socketCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_platformCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			PlatformConfig ret = obj.platformCf;
			// Same PushObject pattern, applied to the PlatformConfig field.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index platformCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_umengCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			UmengConfig ret = obj.umengCf;
			// Same PushObject pattern, applied to the UmengConfig field.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index umengCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_BG_Current(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// BG_Current is a plain string field and follows the same read path as the address
			// fields.
			System.String ret = obj.BG_Current;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index BG_Current on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IntSiteID(System.IntPtr L)
	{
		try
		{
			// IntSiteID is static, so no receiver is read from the stack and the catch has no
			// nil-receiver message to choose.
			LuaInterface.LuaDLL.lua_pushinteger(L, ServerConfig.IntSiteID);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_SiteID(System.IntPtr L)
	{
		try
		{
			// SiteID is also static and goes through the generic ToLua.Push overload selected by
			// its declared type rather than a typed LuaDLL push.
			LuaInterface.ToLua.Push(L, ServerConfig.SiteID);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_announceUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// CheckString raises a Lua error when slot 2 cannot be read as a string; since that
			// happens before the assignment, the field keeps its old value on bad input.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.announceUrl = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index announceUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_agreementUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.agreementUrl = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index agreementUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_absoluteUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.absoluteUrl = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index absoluteUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_gameConfigUrl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.gameConfigUrl = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index gameConfigUrl on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_gateway(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.gateway = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index gateway on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_useAgentAccount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// luaL_checkboolean rejects non-boolean values in slot 2 before the field is written.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useAgentAccount = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index useAgentAccount on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_autoUpdate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// luaL_checknumber yields a double and the cast truncates toward zero, so a script
			// assigning 2.9 stores 2 and assigning -1.5 stores -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.autoUpdate = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index autoUpdate on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_snsCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// CheckObject verifies that slot 2 holds a SnsConfig before the cast, so a wrong-typed
			// value raises a Lua error and leaves snsCf unchanged.
			SnsConfig arg0 = (SnsConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(SnsConfig));
			obj.snsCf = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index snsCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_socketCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// Same type-checked assignment as snsCf, here requiring a SocketConfig in slot 2.
			SocketConfig arg0 = (SocketConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(SocketConfig));
			obj.socketCf = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index socketCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_platformCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// Same type-checked assignment, here requiring a PlatformConfig in slot 2.
			PlatformConfig arg0 = (PlatformConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(PlatformConfig));
			obj.platformCf = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index platformCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_umengCf(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// Same type-checked assignment, here requiring an UmengConfig in slot 2.
			UmengConfig arg0 = (UmengConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(UmengConfig));
			obj.umengCf = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index umengCf on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_BG_Current(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ServerConfig obj = (ServerConfig)o;
			// As with the address setters, a non-string value errors out before BG_Current is
			// touched.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.BG_Current = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index BG_Current on a nil value" : e.Message);
		}
	}
}
