/// <summary>
/// Lets Lua scripts construct Conf.NoviceShieldConf objects, print them and read their ItemType,
/// with ItemConfig registered as the base class for member lookup. The wrapper holds no state;
/// Register binds three static callbacks, and each works on the Lua stack of the calling state.
/// </summary>
public class Conf_NoviceShieldConfWrap
{
	public Conf_NoviceShieldConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.NoviceShieldConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_NoviceShieldConfWrap._CreateConf_NoviceShieldConf);
		L.RegFunction("__tostring", Conf_NoviceShieldConfWrap.Lua_ToString);
		// ItemType has a getter only, so this config exposes no writable field to Lua.
		L.RegVar("ItemType", Conf_NoviceShieldConfWrap.get_ItemType, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_NoviceShieldConf(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Conf.NoviceShieldConf o = new Conf.NoviceShieldConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.NoviceShieldConf.New");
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
	private static int get_ItemType(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.NoviceShieldConf noviceShieldConf = (Conf.NoviceShieldConf)obj;
			System.Type itemType = noviceShieldConf.ItemType;
			// The System.Type is pushed with ToLua.Push and the getter reports one return value; a
			// nil self throws, and the catch turns that into the nil-index Lua error.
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
