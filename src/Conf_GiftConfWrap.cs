/// <summary>
/// Makes Conf.GiftConf, an ItemConfig subtype, usable from Lua. Scripts can create it, print it,
/// read and replace its mTarget_items list of LootConfig, and read Target_items and ItemType.
/// mTarget_items is the only writable member; Target_items and ItemType are registered without
/// setters. All callbacks take the gift object from stack slot 1 and turn exceptions into Lua
/// errors.
/// </summary>
public class Conf_GiftConfWrap
{
	public Conf_GiftConfWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.GiftConf), typeof(ItemConfig), null);
		L.RegFunction("New", Conf_GiftConfWrap._CreateConf_GiftConf);
		L.RegFunction("__tostring", Conf_GiftConfWrap.Lua_ToString);
		// mTarget_items is bound with both a getter and a setter, while Target_items below is
		// read-only; both push a List<LootConfig> taken from the gift.
		L.RegVar("mTarget_items", Conf_GiftConfWrap.get_mTarget_items, Conf_GiftConfWrap.set_mTarget_items);
		L.RegVar("ItemType", Conf_GiftConfWrap.get_ItemType, null);
		L.RegVar("Target_items", Conf_GiftConfWrap.get_Target_items, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_GiftConf(System.IntPtr L)
	{
		int result;
		try
		{
			// The constructor accepts no arguments; any value on the stack, including a class
			// table passed by a colon call, raises a Lua error.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				Conf.GiftConf o = new Conf.GiftConf();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.GiftConf.New");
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
	private static int get_mTarget_items(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.GiftConf giftConf = (Conf.GiftConf)obj;
			System.Collections.Generic.List<LootConfig> mTarget_items = giftConf.mTarget_items;
			// PushObject hands the List<LootConfig> to Lua as an object, the same way New hands
			// back the gift itself.
			LuaInterface.ToLua.PushObject(L, mTarget_items);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The nil-index message is used only when slot 1 held nil; any other failure, such as
			// a self that is not a gift, reports the exception's own message.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mTarget_items on a nil value");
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
			Conf.GiftConf giftConf = (Conf.GiftConf)obj;
			System.Type itemType = giftConf.ItemType;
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
	private static int get_Target_items(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.GiftConf giftConf = (Conf.GiftConf)obj;
			// Target_items is read from its own property and not from the mTarget_items field, so
			// what it returns depends on the GiftConf property code.
			System.Collections.Generic.List<LootConfig> target_items = giftConf.Target_items;
			LuaInterface.ToLua.PushObject(L, target_items);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index Target_items on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mTarget_items(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			Conf.GiftConf giftConf = (Conf.GiftConf)obj;
			// The new value must already be a List<LootConfig> object; CheckObject raises a Lua
			// error for any other type before the field is touched.
			System.Collections.Generic.List<LootConfig> mTarget_items = (System.Collections.Generic.List<LootConfig>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<LootConfig>));
			giftConf.mTarget_items = mTarget_items;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index mTarget_items on a nil value");
		}
		return result;
	}
}
