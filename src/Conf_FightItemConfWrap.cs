/// <summary>
/// Exposes Conf.FightItemConf to Lua as a class deriving from ItemConfig, so scripts can build one
/// with New, print it, read and write its integer price and read its ItemType. Register must run
/// against the LuaState before any script touches the class. Every callback it binds reads the
/// target object from stack slot 1 and reports C# exceptions back to Lua as Lua errors, so they do
/// not cross the native boundary.
/// </summary>
public class Conf_FightItemConfWrap
{
	public Conf_FightItemConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registration, and every RegFunction and RegVar in
		// between attaches to the Conf.FightItemConf table. Passing ItemConfig as the base lets
		// lookups fall through to members bound for it.
		L.BeginClass(typeof(Conf.FightItemConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_FightItemConfWrap._CreateConf_FightItemConf);
		L.RegFunction("__tostring", Conf_FightItemConfWrap.Lua_ToString);
		L.RegVar("price", Conf_FightItemConfWrap.get_price, Conf_FightItemConfWrap.set_price);
		// A null setter makes ItemType read-only from Lua.
		L.RegVar("ItemType", Conf_FightItemConfWrap.get_ItemType, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_FightItemConf(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// New must be called with no arguments; calling it with a colon passes the class table
			// and lands in the error branch.
			if (num == 0)
			{
				Conf.FightItemConf o = new Conf.FightItemConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.FightItemConf.New");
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
	private static int get_price(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.FightItemConf fightItemConf = (Conf.FightItemConf)obj;
			int i = fightItemConf.price;
			LuaInterface.LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (System.Exception e)
		{
			// A nil self makes the member access throw, and the catch swaps in the nil-index
			// message; a self of the wrong type keeps the cast's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index price on a nil value");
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
			Conf.FightItemConf fightItemConf = (Conf.FightItemConf)obj;
			System.Type itemType = fightItemConf.ItemType;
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
	private static int set_price(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.FightItemConf fightItemConf = (Conf.FightItemConf)obj;
			// The Lua number is truncated toward zero, so 12.9 stores 12 and -3.7 stores -3.
			int price = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			fightItemConf.price = price;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index price on a nil value");
		}
		return result;
	}
}
