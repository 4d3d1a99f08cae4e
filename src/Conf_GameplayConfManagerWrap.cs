/// <summary>
/// Binds Conf.GameplayConfManager, a Conf.BaseConf of itself, for Lua. Scripts can create one, load
/// its assets with a completion callback, hand it a Hashtable of global settings, look up an
/// integer setting by name and read three fixed key strings. Each method callback checks its
/// argument count and types with ToLua's Check helpers before calling the C# method, and turns any
/// exception into a Lua error. LoadAssets is the only binding that takes a callback, and it accepts
/// either a Lua function or an existing System.Action.
/// </summary>
public class Conf_GameplayConfManagerWrap
{
	public Conf_GameplayConfManagerWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.GameplayConfManager), typeof(Conf.BaseConf<Conf.GameplayConfManager>), null);
		L.RegFunction("GetConfField", Conf_GameplayConfManagerWrap.GetConfField);
		L.RegFunction("LoadAssets", Conf_GameplayConfManagerWrap.LoadAssets);
		L.RegFunction("SetGlobalConfigs", Conf_GameplayConfManagerWrap.SetGlobalConfigs);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(Conf_GameplayConfManagerWrap._CreateConf_GameplayConfManager));
		L.RegFunction("__tostring", Conf_GameplayConfManagerWrap.Lua_ToString);
		// These three keys have no setter, so Lua can only read them; each getter pushes a fixed
		// string rather than reading any instance.
		L.RegVar("cKeyIntegragedTrain", new LuaInterface.LuaCSFunction(Conf_GameplayConfManagerWrap.get_cKeyIntegragedTrain), null);
		L.RegVar("cKeyAutoCollectResources", new LuaInterface.LuaCSFunction(Conf_GameplayConfManagerWrap.get_cKeyAutoCollectResources), null);
		L.RegVar("cKeyIsArtifactCanRefine", new LuaInterface.LuaCSFunction(Conf_GameplayConfManagerWrap.get_cKeyIsArtifactCanRefine), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_GameplayConfManager(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// Only a zero-argument call constructs; anything else raises a Lua error that names
			// the constructor.
			if (num == 0)
			{
				Conf.GameplayConfManager o = new Conf.GameplayConfManager();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.GameplayConfManager.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetConfField(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two values are required, the manager as self and the setting name; a missing
			// or extra argument raises a Lua error before GetConfField runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Conf.GameplayConfManager gameplayConfManager = (Conf.GameplayConfManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Conf.GameplayConfManager));
			string fieldName = LuaInterface.ToLua.CheckString(L, 2);
			int confField = gameplayConfManager.GetConfField(fieldName);
			// The int result is pushed as a Lua integer, and the callback reports one return
			// value.
			LuaInterface.LuaDLL.lua_pushinteger(L, confField);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAssets(System.IntPtr L)
	{
		int result;
		try
		{
			// Three stack values are required: self, a MonoBehaviour and the completion callback.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Conf.GameplayConfManager gameplayConfManager = (Conf.GameplayConfManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Conf.GameplayConfManager));
			UnityEngine.MonoBehaviour main = (UnityEngine.MonoBehaviour)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.MonoBehaviour));
			System.Action onFinished = null;
			// The third argument is sorted by its Lua type: a Lua function is wrapped into a
			// System.Action through DelegateFactory, and any other value goes through CheckObject
			// as a System.Action, which raises an error for a wrong type.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 3);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				onFinished = (System.Action)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
				onFinished = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
			}
			// Nothing is pushed back, so the Lua call returns no values, and completion is
			// reported through onFinished.
			gameplayConfManager.LoadAssets(main, onFinished);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetGlobalConfigs(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Conf.GameplayConfManager gameplayConfManager = (Conf.GameplayConfManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(Conf.GameplayConfManager));
			// The second argument is checked as a System.Collections.Hashtable object before
			// SetGlobalConfigs sees it.
			System.Collections.Hashtable configs = (System.Collections.Hashtable)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Hashtable));
			gameplayConfManager.SetGlobalConfigs(configs);
			result = 0;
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
	private static int get_cKeyIntegragedTrain(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "IntegratedTraining");
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cKeyAutoCollectResources(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "AutoCollectResources");
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cKeyIsArtifactCanRefine(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, "IsArtifactCanRefine");
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
