/// <summary>
/// Binds Conf.ResExchangeConf for Lua as an ItemConfig subtype with a Resource enum exchangeType
/// and a CryptoIntVar exchangeNum, both readable and writable, plus a read-only ItemType. Getters
/// turn each C# value into its Lua form: the enum goes through the System.Enum overload and the
/// CryptoIntVar as a boxed value type. Setters convert back through CheckObject. Each callback
/// takes the config from slot 1 and reports exceptions as Lua errors.
/// </summary>
public class Conf_ResExchangeConfWrap
{
	public Conf_ResExchangeConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.ResExchangeConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_ResExchangeConfWrap._CreateConf_ResExchangeConf);
		L.RegFunction("__tostring", Conf_ResExchangeConfWrap.Lua_ToString);
		L.RegVar("exchangeType", Conf_ResExchangeConfWrap.get_exchangeType, Conf_ResExchangeConfWrap.set_exchangeType);
		L.RegVar("exchangeNum", Conf_ResExchangeConfWrap.get_exchangeNum, Conf_ResExchangeConfWrap.set_exchangeNum);
		L.RegVar("ItemType", Conf_ResExchangeConfWrap.get_ItemType, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_ResExchangeConf(System.IntPtr L)
	{
		int result;
		try
		{
			// Only a zero-argument New builds a config; a colon call or any passed value takes the
			// luaL_throw branch.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Conf.ResExchangeConf o = new Conf.ResExchangeConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.ResExchangeConf.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_ToString(System.IntPtr L)
	{
		object obj = LuaInterface.ToLua.ToObject(L, 1);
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
	private static int get_exchangeType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.ResExchangeConf resExchangeConf = (Conf.ResExchangeConf)obj;
			Resource exchangeType = resExchangeConf.exchangeType;
			// The cast to System.Enum picks the Push overload for enums instead of treating the
			// value as an int.
			LuaInterface.ToLua.Push(L, (System.Enum)exchangeType);
			result = 1;
		}
		catch (System.Exception e)
		{
			// A nil self gives the nil-index message; any other exception, such as an unexpected
			// object type at slot 1, keeps its own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index exchangeType on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_exchangeNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.ResExchangeConf resExchangeConf = (Conf.ResExchangeConf)obj;
			CryptoIntVar exchangeNum = resExchangeConf.exchangeNum;
			// Casting to System.ValueType boxes a copy of the CryptoIntVar, so changes made to
			// what Lua receives do not reach the config; write the value back through the
			// exchangeNum setter.
			LuaInterface.ToLua.PushValue(L, (System.ValueType)exchangeNum);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index exchangeNum on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ItemType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.ResExchangeConf resExchangeConf = (Conf.ResExchangeConf)obj;
			System.Type itemType = resExchangeConf.ItemType;
			LuaInterface.ToLua.Push(L, itemType);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ItemType on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_exchangeType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.ResExchangeConf resExchangeConf = (Conf.ResExchangeConf)obj;
			// CheckObject rejects values that are not a Resource; the result is unboxed as int and
			// cast back to Resource before it is stored.
			Resource exchangeType = (Resource)((int)LuaInterface.ToLua.CheckObject(L, 2, typeof(Resource)));
			resExchangeConf.exchangeType = exchangeType;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index exchangeType on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_exchangeNum(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.ResExchangeConf resExchangeConf = (Conf.ResExchangeConf)obj;
			// The CryptoIntVar is unboxed from the checked object and stored by value, so the
			// config keeps its own copy, apart from the object on the Lua side.
			CryptoIntVar exchangeNum = (CryptoIntVar)LuaInterface.ToLua.CheckObject(L, 2, typeof(CryptoIntVar));
			resExchangeConf.exchangeNum = exchangeNum;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index exchangeNum on a nil value");
		}
		return result;
	}
}
