/// <summary>
/// Registers Conf.HornConf with Lua as an ItemConfig subtype. Scripts can construct it with New,
/// print it through __tostring and query its read-only ItemType. It adds no writable members of its
/// own, and other lookups fall to whatever is bound for ItemConfig.
/// </summary>
public class Conf_HornConfWrap
{
	public Conf_HornConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.HornConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_HornConfWrap._CreateConf_HornConf);
		L.RegFunction("__tostring", Conf_HornConfWrap.Lua_ToString);
		L.RegVar("ItemType", Conf_HornConfWrap.get_ItemType, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_HornConf(System.IntPtr L)
	{
		int result;
		try
		{
			// Only an empty argument list builds a HornConf; otherwise luaL_throw raises a Lua
			// error.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Conf.HornConf o = new Conf.HornConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.HornConf.New");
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
		// When ToObject gives null, nil is pushed instead of calling ToString, so a missing object
		// prints as nil rather than raising an error.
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
	private static int get_ItemType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.HornConf hornConf = (Conf.HornConf)obj;
			System.Type itemType = hornConf.ItemType;
			LuaInterface.ToLua.Push(L, itemType);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ItemType on a nil value");
		}
		return result;
	}
}
