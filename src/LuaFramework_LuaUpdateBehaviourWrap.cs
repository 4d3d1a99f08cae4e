/// <summary>
/// Exposes LuaFramework.LuaUpdateBehaviour to Lua as a class derived from LuaBehaviour and binds
/// each Lua name to a static callback. Each callback reads arguments from the Lua stack at L, calls
/// into the managed object, pushes any result and returns the count of values it pushed. Exceptions
/// are passed to toluaL_exception so that they surface as Lua errors. Register must run on a
/// LuaState before scripts use these names.
/// </summary>
public class LuaFramework_LuaUpdateBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.LuaUpdateBehaviour), typeof(LuaFramework.LuaBehaviour));
		L.RegFunction("Update", Update);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("needUpate", get_needUpate, set_needUpate);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
			// Only the instance is expected, in stack slot 1, as a colon-syntax call from Lua
			// would supply it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.LuaUpdateBehaviour obj = (LuaFramework.LuaUpdateBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaFramework.LuaUpdateBehaviour));
			obj.Update();
			// Returning 0 tells Lua that nothing was pushed, so the call yields no results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's == operator, so a destroyed object compares equal to
			// nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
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

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_needUpate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaUpdateBehaviour obj = (LuaFramework.LuaUpdateBehaviour)o;
			bool ret = obj.needUpate;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A nil first argument gives a message like Lua's own index-on-nil error; otherwise
			// the exception's message is used.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index needUpate on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_needUpate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaFramework.LuaUpdateBehaviour obj = (LuaFramework.LuaUpdateBehaviour)o;
			// The new value comes from slot 2, and a non-boolean there raises an error that is
			// caught below.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.needUpate = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index needUpate on a nil value" : e.Message);
		}
	}
}
