/// <summary>
/// Registers IxleRia.SneerClderData with the ToLua runtime as a Lua class, so that scripts can build
/// one with New, print it with tostring, and read or assign Owner, Opponent, items and data as
/// plain fields. Register must run on the Lua state before any script uses the class. Each callback
/// below is a static function that ToLua calls with the raw state pointer. It reads the instance
/// from stack slot 1 and, for setters, the new value from slot 2. Getters push one result and
/// return 1, and setters return 0. Any exception becomes a Lua error, with a nil-specific message
/// when the instance itself was never read.
/// </summary>
public class IxleRia_SneerClderDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every registration between BeginClass and EndClass attaches to this class, so new
		// members must be added inside that bracket.
		L.BeginClass(typeof(IxleRia.SneerClderData), typeof(System.Object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateIxleRia_SneerClderData));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// RegVar pairs a getter and a setter under one name, so a script can write obj.Owner to
		// read the field and obj.Owner = x to assign it.
		L.RegVar("Owner", new LuaInterface.LuaCSFunction(get_Owner), new LuaInterface.LuaCSFunction(set_Owner));
		L.RegVar("Opponent", new LuaInterface.LuaCSFunction(get_Opponent), new LuaInterface.LuaCSFunction(set_Opponent));
		L.RegVar("items", new LuaInterface.LuaCSFunction(get_items), new LuaInterface.LuaCSFunction(set_items));
		L.RegVar("data", new LuaInterface.LuaCSFunction(get_data), new LuaInterface.LuaCSFunction(set_data));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateIxleRia_SneerClderData(System.IntPtr L)
	{
		try
		{
			// The count of values on the stack is the number of constructor arguments. Only a call
			// with no arguments builds an object, so SneerClderData.New(1) gives a count of 1 and
			// falls through to the throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				IxleRia.SneerClderData obj = new IxleRia.SneerClderData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
		
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: IxleRia.SneerClderData.New");
		}
		catch(System.Exception e)
		{
			// The caught exception is reported to the calling script as a Lua error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		// Unlike the other callbacks, this one has no try block.
		object o = LuaInterface.ToLua.ToObject(L, 1);

		if (o != null)
		{
			LuaInterface.LuaDLL.lua_pushstring(L, o.ToString());
        }
		else
		{
			// When slot 1 yields no object, tostring gives nil instead of a string.
			LuaInterface.LuaDLL.lua_pushnil(L);
        }
		return 1;
    }

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Owner(System.IntPtr L)
	{
		// o is declared outside the try so that the catch can tell the two failures apart. A nil
		// instance gets the fixed "attempt to index" message, while a failed cast or read on a
		// real object reports the exception's own message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			IxleRia.AvatarData ret = obj.Owner;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Owner on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Opponent(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			IxleRia.AvatarData ret = obj.Opponent;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Opponent on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_items(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			LuaInterface.LuaTable ret = obj.items;
			// items already holds a LuaTable, so it goes through Push rather than PushObject,
			// unlike the other getters.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index items on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_data(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			System.Collections.Generic.List<Inv.Item> ret = obj.data;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index data on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Owner(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			// CheckObject checks argument 2 against AvatarData before the cast, so a script that
			// assigns a value of the wrong type gets an error.
			IxleRia.AvatarData arg0 = (IxleRia.AvatarData)LuaInterface.ToLua.CheckObject(L, 2, typeof(IxleRia.AvatarData));
			obj.Owner = arg0;
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Owner on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Opponent(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			IxleRia.AvatarData arg0 = (IxleRia.AvatarData)LuaInterface.ToLua.CheckObject(L, 2, typeof(IxleRia.AvatarData));
			obj.Opponent = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Opponent on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_items(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			// Argument 2 must be a Lua table, and CheckLuaTable enforces this before the field is
			// replaced.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			obj.items = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index items on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_data(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			IxleRia.SneerClderData obj = (IxleRia.SneerClderData)o;
			// As with Owner, argument 2 is checked against the list type before it is stored.
			System.Collections.Generic.List<Inv.Item> arg0 = (System.Collections.Generic.List<Inv.Item>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Inv.Item>));
			obj.data = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index data on a nil value" : e.Message);
		}
	}
}
