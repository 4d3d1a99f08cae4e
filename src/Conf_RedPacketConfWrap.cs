/// <summary>
/// Exposes Conf.RedPacketConf to Lua as an ItemConfig subtype with two integer fields, sort_weight
/// and param_1, that scripts can both read and write, plus a read-only ItemType. Getters push the
/// field as a Lua integer and return one value. Setters read the new number from slot 2, truncate
/// it to int, store it and return nothing. Every callback takes the config from slot 1 and turns C#
/// exceptions into Lua errors, choosing a nil-index message when slot 1 was nil.
/// </summary>
public class Conf_RedPacketConfWrap
{
	public Conf_RedPacketConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.RedPacketConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_RedPacketConfWrap._CreateConf_RedPacketConf);
		L.RegFunction("__tostring", Conf_RedPacketConfWrap.Lua_ToString);
		// sort_weight and param_1 each get a getter and a setter, so assignment from Lua writes
		// straight into the C# object.
		L.RegVar("sort_weight", Conf_RedPacketConfWrap.get_sort_weight, Conf_RedPacketConfWrap.set_sort_weight);
		L.RegVar("param_1", Conf_RedPacketConfWrap.get_param_1, Conf_RedPacketConfWrap.set_param_1);
		L.RegVar("ItemType", Conf_RedPacketConfWrap.get_ItemType, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_RedPacketConf(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// Zero arguments is the only accepted form; passing anything raises a Lua error.
			if (num == 0)
			{
				Conf.RedPacketConf o = new Conf.RedPacketConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.RedPacketConf.New");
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
	private static int get_sort_weight(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.RedPacketConf redPacketConf = (Conf.RedPacketConf)obj;
			int i = redPacketConf.sort_weight;
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			// When slot 1 is nil, reading sort_weight through the null reference throws, and the
			// catch reports it as "attempt to index sort_weight on a nil value".
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index sort_weight on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_param_1(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.RedPacketConf redPacketConf = (Conf.RedPacketConf)obj;
			int i = redPacketConf.param_1;
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index param_1 on a nil value");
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
			Conf.RedPacketConf redPacketConf = (Conf.RedPacketConf)obj;
			System.Type itemType = redPacketConf.ItemType;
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
	private static int set_sort_weight(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.RedPacketConf redPacketConf = (Conf.RedPacketConf)obj;
			// luaL_checknumber raises a Lua error for a non-numeric value, and the cast then
			// truncates toward zero, so 4.8 stores 4 and -4.8 stores -4.
			int sort_weight = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			redPacketConf.sort_weight = sort_weight;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index sort_weight on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_param_1(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.RedPacketConf redPacketConf = (Conf.RedPacketConf)obj;
			// param_1 follows the same truncation as sort_weight; the setter pushes nothing and
			// returns 0.
			int param_ = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			redPacketConf.param_1 = param_;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index param_1 on a nil value");
		}
		return result;
	}
}
