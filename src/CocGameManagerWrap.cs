/// <summary>
/// Lets Lua scripts drive one CocGameManager component: switch between scenes, trigger UI actions,
/// and read or replace its current mode and panel references. Register runs against a LuaState and
/// binds every static callback below to a Lua-visible name in a class table whose base is
/// MonoBehaviour. Each callback follows the same pattern. It reads the manager from stack slot 1
/// and any extra argument from slot 2, forwards the call or field access to the manager, pushes
/// zero or one value, and returns that count. Every exception, except in the tostring callback, is
/// caught and turned into a Lua error through toluaL_exception, and the only static state read is
/// CocGameManager.instance.
/// </summary>
public class CocGameManagerWrap
{
	/// <summary>
	/// Holds no state, and every member is static, so Register and the callbacks never need an
	/// instance of this wrapper.
	/// </summary>
	public CocGameManagerWrap()
	{
	}

	/// <summary>
	/// Scripts can reach the names below only after this has run against their LuaState; each name
	/// maps to exactly one static callback in this class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for CocGameManager with MonoBehaviour as its base type, and every
		// RegFunction and RegVar until EndClass is added to this table.
		L.BeginClass(typeof(CocGameManager), typeof(UnityEngine.MonoBehaviour), null);
		// Method bindings expect the manager as their first Lua argument, so scripts call them
		// with colon syntax, for example mgr:showTutorialUI(), which passes mgr in slot 1.
		L.RegFunction("showTutorialUI", new LuaInterface.LuaCSFunction(showTutorialUI));
		L.RegFunction("BuildToBattle", new LuaInterface.LuaCSFunction(BuildToBattle));
		L.RegFunction("FriendToBattle", new LuaInterface.LuaCSFunction(FriendToBattle));
		L.RegFunction("BuildToPVPBattle", new LuaInterface.LuaCSFunction(BuildToPVPBattle));
		L.RegFunction("BattleToBuild", new LuaInterface.LuaCSFunction(BattleToBuild));
		L.RegFunction("BuildToFriend", new LuaInterface.LuaCSFunction(BuildToFriend));
		L.RegFunction("FriendToBuild", new LuaInterface.LuaCSFunction(FriendToBuild));
		L.RegFunction("BuildToReplay", new LuaInterface.LuaCSFunction(BuildToReplay));
		L.RegFunction("ReplayToBuild", new LuaInterface.LuaCSFunction(ReplayToBuild));
		L.RegFunction("CreateAvatar", new LuaInterface.LuaCSFunction(CreateAvatar));
		L.RegFunction("CheckChatUIStatus", new LuaInterface.LuaCSFunction(CheckChatUIStatus));
		L.RegFunction("OnClickFeedback", new LuaInterface.LuaCSFunction(OnClickFeedback));
		L.RegFunction("BuildToChallenge", new LuaInterface.LuaCSFunction(BuildToChallenge));
		L.RegFunction("BuildToCustomMap", new LuaInterface.LuaCSFunction(BuildToCustomMap));
		L.RegFunction("CustomMapToBuild", new LuaInterface.LuaCSFunction(CustomMapToBuild));
		L.RegFunction("BuildToWonder", new LuaInterface.LuaCSFunction(BuildToWonder));
		L.RegFunction("WonderToBuild", new LuaInterface.LuaCSFunction(WonderToBuild));
		// __eq and __tostring are Lua metamethods, not callable names: the first answers the ==
		// operator between wrapped values, the second answers tostring() on a wrapped manager.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// Each RegVar pairs a getter with a setter under one field name. Reading mgr.currentMode
		// runs get_currentMode and assigning it runs set_currentMode, and the names match the
		// manager's members exactly, spelling included.
		L.RegVar("currentMode", new LuaInterface.LuaCSFunction(get_currentMode), new LuaInterface.LuaCSFunction(set_currentMode));
		L.RegVar("commomUI", new LuaInterface.LuaCSFunction(get_commomUI), new LuaInterface.LuaCSFunction(set_commomUI));
		L.RegVar("buildUI", new LuaInterface.LuaCSFunction(get_buildUI), new LuaInterface.LuaCSFunction(set_buildUI));
		L.RegVar("ShopUI", new LuaInterface.LuaCSFunction(get_ShopUI), new LuaInterface.LuaCSFunction(set_ShopUI));
		L.RegVar("battleUI", new LuaInterface.LuaCSFunction(get_battleUI), new LuaInterface.LuaCSFunction(set_battleUI));
		L.RegVar("realTrainUI", new LuaInterface.LuaCSFunction(get_realTrainUI), new LuaInterface.LuaCSFunction(set_realTrainUI));
		L.RegVar("magicTrainUI", new LuaInterface.LuaCSFunction(get_magicTrainUI), new LuaInterface.LuaCSFunction(set_magicTrainUI));
		L.RegVar("resultUI", new LuaInterface.LuaCSFunction(get_resultUI), new LuaInterface.LuaCSFunction(set_resultUI));
		L.RegVar("buildingInfoUI", new LuaInterface.LuaCSFunction(get_buildingInfoUI), new LuaInterface.LuaCSFunction(set_buildingInfoUI));
		L.RegVar("ChatUI", new LuaInterface.LuaCSFunction(get_ChatUI), new LuaInterface.LuaCSFunction(set_ChatUI));
		L.RegVar("empireAndRankUI", new LuaInterface.LuaCSFunction(get_empireAndRankUI), new LuaInterface.LuaCSFunction(set_empireAndRankUI));
		L.RegVar("FriendUI", new LuaInterface.LuaCSFunction(get_FriendUI), new LuaInterface.LuaCSFunction(set_FriendUI));
		L.RegVar("FastLogUI", new LuaInterface.LuaCSFunction(get_FastLogUI), new LuaInterface.LuaCSFunction(set_FastLogUI));
		L.RegVar("AnnounceUI", new LuaInterface.LuaCSFunction(get_AnnounceUI), new LuaInterface.LuaCSFunction(set_AnnounceUI));
		L.RegVar("ReplayUI", new LuaInterface.LuaCSFunction(get_ReplayUI), new LuaInterface.LuaCSFunction(set_ReplayUI));
		L.RegVar("pvpBattleUI", new LuaInterface.LuaCSFunction(get_pvpBattleUI), new LuaInterface.LuaCSFunction(set_pvpBattleUI));
		L.RegVar("battleChooseUI", new LuaInterface.LuaCSFunction(get_battleChooseUI), new LuaInterface.LuaCSFunction(set_battleChooseUI));
		L.RegVar("gemPrompUI", new LuaInterface.LuaCSFunction(get_gemPrompUI), new LuaInterface.LuaCSFunction(set_gemPrompUI));
		L.RegVar("heroUI", new LuaInterface.LuaCSFunction(get_heroUI), new LuaInterface.LuaCSFunction(set_heroUI));
		L.RegVar("heroSetDefenceUI", new LuaInterface.LuaCSFunction(get_heroSetDefenceUI), new LuaInterface.LuaCSFunction(set_heroSetDefenceUI));
		L.RegVar("popuUpwardsUI", new LuaInterface.LuaCSFunction(get_popuUpwardsUI), new LuaInterface.LuaCSFunction(set_popuUpwardsUI));
		// No setter is bound, so scripts can read the shared manager through instance but cannot
		// assign a new one through this binding.
		L.RegVar("instance", new LuaInterface.LuaCSFunction(get_instance), null);
		// Closes the table opened by BeginClass; anything registered after this line would not
		// belong to CocGameManager.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code may invoke through
	/// a function pointer when the build is compiled ahead of time, which is why every callback
	/// here is static and carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int showTutorialUI(System.IntPtr L)
	{
		// result holds how many values are left on the Lua stack for the caller; both the try path
		// and the catch path assign it so the method has one return.
		int result;
		try
		{
			// Exactly one argument, the manager itself, is accepted: a dot-syntax call without
			// self, or a call with an extra argument, fails here before the manager is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an argument error when slot 1 is not a CocGameManager, so the
			// cast that follows never sees a foreign type.
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.showTutorialUI();
			// Nothing is pushed, so the Lua call returns no values.
			result = 0;
		}
		catch (System.Exception e)
		{
			// Turns the exception into a Lua error. The null third argument supplies no
			// replacement text, unlike the field callbacks below, which substitute a nil-index
			// message when the manager is missing.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToBattle(System.IntPtr L)
	{
		int result;
		try
		{
			// Same one-argument contract as showTutorialUI; the other parameterless transitions in
			// this class repeat it unchanged and differ only in the manager method they call.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BuildToBattle();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FriendToBattle(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.FriendToBattle();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToPVPBattle(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BuildToPVPBattle();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BattleToBuild(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BattleToBuild();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToFriend(System.IntPtr L)
	{
		int result;
		try
		{
			// Two arguments: the manager in slot 1 and name in slot 2, as in
			// mgr:BuildToFriend(name); calling it with only the manager fails this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			// The string read from slot 2 is passed to the manager as is; this binding does no
			// check on its content.
			string name = LuaInterface.ToLua.CheckString(L, 2);
			cocGameManager.BuildToFriend(name);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FriendToBuild(System.IntPtr L)
	{
		int result;
		try
		{
			// Unlike BuildToFriend, the way back needs only the manager, so the count is 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.FriendToBuild();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToReplay(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BuildToReplay();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReplayToBuild(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.ReplayToBuild();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateAvatar(System.IntPtr L)
	{
		int result;
		try
		{
			// Expects two arguments, the manager in slot 1 and a WOEObjectID in slot 2, as in
			// mgr:CreateAvatar(id).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			// Checked with CheckObject rather than the CheckUnityObject used by the panel setters,
			// so slot 2 must hold a wrapped WOEObjectID, and a value of another type raises an
			// argument error before CreateAvatar runs.
			WOEObjectID woeobjectID = (WOEObjectID)LuaInterface.ToLua.CheckObject(L, 2, typeof(WOEObjectID));
			cocGameManager.CreateAvatar(woeobjectID);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckChatUIStatus(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			// Nothing is pushed back afterwards, so a script gets no return value from this call.
			cocGameManager.CheckChatUIStatus();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnClickFeedback(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.OnClickFeedback();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToChallenge(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BuildToChallenge();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToCustomMap(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.BuildToCustomMap();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CustomMapToBuild(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.CustomMapToBuild();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BuildToWonder(System.IntPtr L)
	{
		int result;
		try
		{
			// BuildToWonder takes a string in slot 2 as BuildToFriend does, so the expected count
			// is 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			// Passed to the manager as read, with no check on its content.
			string value = LuaInterface.ToLua.CheckString(L, 2);
			cocGameManager.BuildToWonder(value);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int WonderToBuild(System.IntPtr L)
	{
		int result;
		try
		{
			// WonderToBuild, like the other return transitions, takes only the manager.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CocGameManager cocGameManager = (CocGameManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(CocGameManager));
			cocGameManager.WonderToBuild();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Answers the == metamethod by comparing both operands as UnityEngine.Object values.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			// Lua hands the metamethod exactly its left and right operands, so the count is 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject, unlike CheckObject, tests no type: a value that is not a
			// UnityEngine.Object fails at this cast with InvalidCastException and is caught below,
			// while nil becomes null and casts without error.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == is used, so a wrapped component whose native object has been
			// destroyed compares equal to null. For example, two wrappers that both hold
			// CocGameManager.instance give true, and a wrapper compared with a different component
			// gives false.
			bool value = lhs == rhs;
			// The comparison result goes back to Lua as a plain boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, value);
			// One boolean was pushed, so the count is 1.
			result = 1;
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
		int result;
		// Unlike every other callback here, this one has no try block, so ToObject and ToString
		// run without a catch.
		object obj = LuaInterface.ToLua.ToObject(L, 1);
		// A null object gets nil pushed back instead of a string.
		if (obj != null)
		{
			// The object's own ToString is used, which for a Unity component reports its
			// GameObject's name followed by the component type.
			LuaInterface.LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaInterface.LuaDLL.lua_pushnil(L);
		}
		// Either branch leaves exactly one value on the stack, so the count is always 1.
		result = 1;
		return result;
	}

	/// <summary>
	/// Getter pattern: no argument count check is made. Slot 1 is converted with ToObject and cast,
	/// the member is read, and one value is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_currentMode(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can tell which step failed: null means the
		// manager itself was missing, and non-null means a later step threw.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// A plain cast: null passes through as null, and an object of any other type throws
			// InvalidCastException here.
			CocGameManager cocGameManager = (CocGameManager)obj;
			// With a null manager, this member read throws NullReferenceException, which the catch
			// reports as a nil index.
			GameMode gameMode = cocGameManager.currentMode;
			// The cast to System.Enum selects the enum overload of Push, so the GameMode value is
			// pushed as an enum and not through another overload.
			LuaInterface.ToLua.Push(L, (System.Enum)gameMode);
			// One value pushed, so the count is 1.
			result = 1;
		}
		catch (System.Exception e)
		{
			// Worked case: if slot 1 resolves to null, the read above throws, obj is still null,
			// and the error text becomes "attempt to index currentMode on a nil value". If slot 1
			// holds some other type, obj is non-null and the InvalidCastException's own message is
			// used.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index currentMode on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_commomUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			CommomUI o = cocGameManager.commomUI;
			// The cast to UnityEngine.Object selects the Unity overload of Push. Every panel
			// getter does the same whether the field is a component or a GameObject.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index commomUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_buildUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BuildUI o = cocGameManager.buildUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index buildUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ShopUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// ShopUI, ChatUI, FriendUI, FastLogUI and AnnounceUI are held as GameObjects rather
			// than component types, so their getters hand scripts the GameObject itself.
			UnityEngine.GameObject o = cocGameManager.ShopUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShopUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_battleUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BattleUI o = cocGameManager.battleUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index battleUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_realTrainUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			TrainingUI o = cocGameManager.realTrainUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index realTrainUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_magicTrainUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			MagicTrainingUI o = cocGameManager.magicTrainUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index magicTrainUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_resultUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			ResultUI o = cocGameManager.resultUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index resultUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_buildingInfoUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BuildingInfoUI o = cocGameManager.buildingInfoUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index buildingInfoUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ChatUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// Like ShopUI, this field is a GameObject, so the value pushed is the GameObject and
			// not any component on it.
			UnityEngine.GameObject o = cocGameManager.ChatUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ChatUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_empireAndRankUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			EmpireAndRankUI o = cocGameManager.empireAndRankUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index empireAndRankUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FriendUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject o = cocGameManager.FriendUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index FriendUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FastLogUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject o = cocGameManager.FastLogUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index FastLogUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AnnounceUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject o = cocGameManager.AnnounceUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index AnnounceUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ReplayUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// The field and its type share the name ReplayUI; Lua sees only the field name
			// registered above.
			ReplayUI o = cocGameManager.ReplayUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ReplayUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_pvpBattleUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			PvPBattleUI o = cocGameManager.pvpBattleUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index pvpBattleUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_battleChooseUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BattleChooseUI o = cocGameManager.battleChooseUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index battleChooseUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gemPrompUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			GemPromptBox o = cocGameManager.gemPrompUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index gemPrompUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_heroUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			HeroUI o = cocGameManager.heroUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index heroUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_heroSetDefenceUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			HeroSetDefenceUI o = cocGameManager.heroSetDefenceUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index heroSetDefenceUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_popuUpwardsUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// popuUpwardsUI is used exactly as the manager spells it, and scripts must index it
			// with that same spelling.
			SubPopupUpwardsUI o = cocGameManager.popuUpwardsUI;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index popuUpwardsUI on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Static getter: it reads CocGameManager.instance and never inspects slot 1, so it works when
	/// called on the class table as well as on a manager.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_instance(System.IntPtr L)
	{
		int result;
		try
		{
			// No null check happens here, so the script receives whatever the static field holds
			// at the moment of the call.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)CocGameManager.instance);
			result = 1;
		}
		catch (System.Exception e)
		{
			// There is no object that could be nil here, so no nil-index text is substituted.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Setter pattern: slot 1 is the manager and slot 2 the new value. Nothing is pushed, so the
	/// count is 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_currentMode(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// obj is filled before slot 2 is checked, so if the manager is missing the catch
			// reports a nil index, whichever later step throws.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// Checked with CheckObject against GameMode, so slot 2 must already be a GameMode
			// value, and a mismatched argument raises an error before the field changes.
			GameMode currentMode = (GameMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(GameMode));
			// Only the field is assigned. Nothing in this binding switches scenes, so any reaction
			// to the new mode rests with CocGameManager itself.
			cocGameManager.currentMode = currentMode;
			result = 0;
		}
		catch (System.Exception e)
		{
			// Worked case: with a null manager and a valid GameMode, the assignment above throws
			// NullReferenceException and the text becomes "attempt to index currentMode on a nil
			// value". A null manager with a bad value reports the same text, because obj is still
			// null when CheckObject throws.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index currentMode on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_commomUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// Panel setters use CheckUnityObject, which tests slot 2 against the named Unity type.
			// The field is replaced outright, and this code neither destroys nor deactivates the
			// previous panel.
			CommomUI commomUI = (CommomUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(CommomUI));
			// After this assignment, every later get_commomUI returns the new object, because the
			// getter reads the same field.
			cocGameManager.commomUI = commomUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index commomUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_buildUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BuildUI buildUI = (BuildUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(BuildUI));
			cocGameManager.buildUI = buildUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index buildUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ShopUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// GameObject-typed fields expect a GameObject in slot 2; passing a component attached
			// to that GameObject fails this type check.
			UnityEngine.GameObject shopUI = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			cocGameManager.ShopUI = shopUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ShopUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_battleUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BattleUI battleUI = (BattleUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(BattleUI));
			cocGameManager.battleUI = battleUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index battleUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_realTrainUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// The manager names this field realTrainUI while its type is TrainingUI; only the
			// field name is visible to Lua.
			TrainingUI trainingUI = (TrainingUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(TrainingUI));
			cocGameManager.realTrainUI = trainingUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index realTrainUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_magicTrainUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			MagicTrainingUI magicTrainingUI = (MagicTrainingUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(MagicTrainingUI));
			cocGameManager.magicTrainUI = magicTrainingUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index magicTrainUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_resultUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			ResultUI resultUI = (ResultUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(ResultUI));
			cocGameManager.resultUI = resultUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index resultUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_buildingInfoUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BuildingInfoUI buildingInfoUI = (BuildingInfoUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(BuildingInfoUI));
			cocGameManager.buildingInfoUI = buildingInfoUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index buildingInfoUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ChatUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// Takes a GameObject, as set_ShopUI does, because ChatUI is held as a GameObject and
			// not as a component.
			UnityEngine.GameObject chatUI = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			cocGameManager.ChatUI = chatUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ChatUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_empireAndRankUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			EmpireAndRankUI empireAndRankUI = (EmpireAndRankUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(EmpireAndRankUI));
			cocGameManager.empireAndRankUI = empireAndRankUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index empireAndRankUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_FriendUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject friendUI = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			cocGameManager.FriendUI = friendUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index FriendUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_FastLogUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject fastLogUI = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			cocGameManager.FastLogUI = fastLogUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index FastLogUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AnnounceUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			UnityEngine.GameObject announceUI = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			cocGameManager.AnnounceUI = announceUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index AnnounceUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ReplayUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// The type check here uses ReplayUI as the type, while the field assigned below
			// carries the same name.
			ReplayUI replayUI = (ReplayUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(ReplayUI));
			cocGameManager.ReplayUI = replayUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index ReplayUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_pvpBattleUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			PvPBattleUI pvpBattleUI = (PvPBattleUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(PvPBattleUI));
			cocGameManager.pvpBattleUI = pvpBattleUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index pvpBattleUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_battleChooseUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			BattleChooseUI battleChooseUI = (BattleChooseUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(BattleChooseUI));
			cocGameManager.battleChooseUI = battleChooseUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index battleChooseUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_gemPrompUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// The field is named gemPrompUI but holds a GemPromptBox, and slot 2 is checked
			// against GemPromptBox.
			GemPromptBox gemPrompUI = (GemPromptBox)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(GemPromptBox));
			cocGameManager.gemPrompUI = gemPrompUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index gemPrompUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_heroUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			HeroUI heroUI = (HeroUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(HeroUI));
			cocGameManager.heroUI = heroUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index heroUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_heroSetDefenceUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			HeroSetDefenceUI heroSetDefenceUI = (HeroSetDefenceUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(HeroSetDefenceUI));
			cocGameManager.heroSetDefenceUI = heroSetDefenceUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index heroSetDefenceUI on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_popuUpwardsUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CocGameManager cocGameManager = (CocGameManager)obj;
			// Last of the panel setters. All of them follow the set_commomUI pattern and differ
			// only in the field assigned and the type checked.
			SubPopupUpwardsUI popuUpwardsUI = (SubPopupUpwardsUI)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(SubPopupUpwardsUI));
			cocGameManager.popuUpwardsUI = popuUpwardsUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			// As in every setter, obj decides the message: null gives the nil-index text for
			// popuUpwardsUI, and otherwise the exception's own message is used.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index popuUpwardsUI on a nil value");
		}
		return result;
	}
}
