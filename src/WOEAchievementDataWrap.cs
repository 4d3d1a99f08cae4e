/// <summary>
/// Exposes the achievement progress record type WOEAchievementData to Lua through ToLua, as a class
/// with a zero-argument constructor, a string conversion and six fields. Register builds the class
/// table on the Lua state, and each static callback it names is later called from Lua with
/// arguments on the Lua stack. Every field callback reads the target object from stack slot 1, and
/// setters also read the new value from slot 2. Getters push one value and return 1, and setters
/// push nothing and return 0. AcvConf and ShowReward get no setter, so scripts can only read them.
/// </summary>
public class WOEAchievementDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call up to EndClass attaches to this class table, so
		// registrations placed after EndClass would not belong to it; object is given as the base
		// type.
		L.BeginClass(typeof(WOEAchievementData), typeof(object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateWOEAchievementData));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		L.RegVar("Id", new LuaInterface.LuaCSFunction(get_Id), new LuaInterface.LuaCSFunction(set_Id));
		L.RegVar("CurrentValue", new LuaInterface.LuaCSFunction(get_CurrentValue), new LuaInterface.LuaCSFunction(set_CurrentValue));
		L.RegVar("CompletedStep", new LuaInterface.LuaCSFunction(get_CompletedStep), new LuaInterface.LuaCSFunction(set_CompletedStep));
		L.RegVar("isDirty", new LuaInterface.LuaCSFunction(get_isDirty), new LuaInterface.LuaCSFunction(set_isDirty));
		// A null setter registers the field as getter-only.
		L.RegVar("AcvConf", new LuaInterface.LuaCSFunction(get_AcvConf), null);
		L.RegVar("ShowReward", new LuaInterface.LuaCSFunction(get_ShowReward), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which Mono needs when the method
	/// is passed to unmanaged Lua code ahead of time.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateWOEAchievementData(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments passed, so WOEAchievementData.New() gives
			// 0 and builds a record, while New(5) gives 1 and reaches the error below.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				WOEAchievementData wOEAchievementData = new WOEAchievementData();
				LuaInterface.ToLua.PushObject(L, wOEAchievementData);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WOEAchievementData.New");
		}
		catch (System.Exception ex)
		{
			// Any exception thrown by the constructor or the push is turned into a Lua error
			// instead of crossing back into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_ToString(System.IntPtr L)
	{
		// This callback has no try block, and a nil object yields a Lua nil instead of an error.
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
	private static int get_Id(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 holds some other type, the cast throws while obj is non-null, so the catch
			// reports ex.Message. If slot 1 is nil, the cast succeeds with null, and the property
			// read then throws with obj still null, so the message below is used.
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			int id = wOEAchievementData.Id;
			LuaInterface.LuaDLL.lua_pushinteger(L, id);
			return 1;
		}
		catch (System.Exception ex)
		{
			// The nil-specific message is chosen only when slot 1 produced no object, and every
			// getter and setter here follows this same pattern.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index Id on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurrentValue(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			int currentValue = wOEAchievementData.CurrentValue;
			LuaInterface.LuaDLL.lua_pushinteger(L, currentValue);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index CurrentValue on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CompletedStep(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			int completedStep = wOEAchievementData.CompletedStep;
			LuaInterface.LuaDLL.lua_pushinteger(L, completedStep);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index CompletedStep on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isDirty(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			bool isDirty = wOEAchievementData.isDirty;
			LuaInterface.LuaDLL.lua_pushboolean(L, isDirty);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index isDirty on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AcvConf(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			Conf.AchievementConf acvConf = wOEAchievementData.AcvConf;
			// The configuration goes back as a general object through PushObject, not as a number
			// or boolean like the other getters.
			LuaInterface.ToLua.PushObject(L, acvConf);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index AcvConf on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ShowReward(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			bool showReward = wOEAchievementData.ShowReward;
			LuaInterface.LuaDLL.lua_pushboolean(L, showReward);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index ShowReward on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Id(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			// luaL_checknumber raises a Lua error if slot 2 is not a number. The cast truncates
			// toward zero, so 3.9 becomes 3 and -2.5 becomes -2, and a value outside the int range
			// gives no defined result.
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			wOEAchievementData.Id = id;
			// Returning 0 tells Lua that no values were pushed.
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index Id on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurrentValue(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			// The same truncation applies as for Id, so a CurrentValue of 7.6 is stored as 7.
			int currentValue = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			wOEAchievementData.CurrentValue = currentValue;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index CurrentValue on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CompletedStep(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			// A fractional step such as 2.99 is stored as 2.
			int completedStep = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			wOEAchievementData.CompletedStep = completedStep;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index CompletedStep on a nil value" : ex.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isDirty(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			WOEAchievementData wOEAchievementData = (WOEAchievementData)obj;
			// The new flag is read from slot 2 with luaL_checkboolean, not with the number
			// conversion used by the integer setters.
			bool isDirty = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			wOEAchievementData.isDirty = isDirty;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, (obj == null) ? "attempt to index isDirty on a nil value" : ex.Message);
		}
	}
}
