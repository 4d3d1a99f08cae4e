/// <summary>
/// Exposes WoeTut.WoeTutorialData to Lua scripts. Register builds a class table whose functions and
/// fields map onto the static callbacks below. Each callback reads its arguments from the Lua
/// stack, calls the matching instance member, pushes any result back and returns how many values it
/// pushed. Method callbacks expect the data object at stack index 1, so scripts call them with
/// colon syntax, and the argument counts they check include that object. Exceptions from bad
/// arguments or from the called member are caught and raised as Lua errors. The callbacks keep no
/// state of their own; everything lives in the objects passed in.
/// </summary>
public class WoeTut_WoeTutorialDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table, and every RegFunction and RegVar call below attaches
		// to it until EndClass closes it, so new registrations must stay between the two calls.
		L.BeginClass(typeof(WoeTut.WoeTutorialData), typeof(object), null);
		// Each string is the exact name Lua scripts look up, bound to the static callback of the
		// same name below.
		L.RegFunction("SetPickMission", new LuaInterface.LuaCSFunction(SetPickMission));
		L.RegFunction("SetMission", new LuaInterface.LuaCSFunction(SetMission));
		L.RegFunction("FindAndNewMission", new LuaInterface.LuaCSFunction(FindAndNewMission));
		L.RegFunction("FindMission", new LuaInterface.LuaCSFunction(FindMission));
		L.RegFunction("IsPreMissionsPicked", new LuaInterface.LuaCSFunction(IsPreMissionsPicked));
		L.RegFunction("SetActiveMissions", new LuaInterface.LuaCSFunction(SetActiveMissions));
		L.RegFunction("CheckActiveMissions", new LuaInterface.LuaCSFunction(CheckActiveMissions));
		L.RegFunction("SetTrainMission", new LuaInterface.LuaCSFunction(SetTrainMission));
		L.RegFunction("SetTutBattleMission", new LuaInterface.LuaCSFunction(SetTutBattleMission));
		L.RegFunction("SetPveMission", new LuaInterface.LuaCSFunction(SetPveMission));
		L.RegFunction("SetPvpMission", new LuaInterface.LuaCSFunction(SetPvpMission));
		L.RegFunction("SetResearchMission", new LuaInterface.LuaCSFunction(SetResearchMission));
		L.RegFunction("SetBuildingMission", new LuaInterface.LuaCSFunction(SetBuildingMission));
		L.RegFunction("CheckTrainMission", new LuaInterface.LuaCSFunction(CheckTrainMission));
		L.RegFunction("CheckBuildOrUpgradeMisssion", new LuaInterface.LuaCSFunction(CheckBuildOrUpgradeMisssion));
		L.RegFunction("Notify", new LuaInterface.LuaCSFunction(Notify));
		L.RegFunction("AddMissionDataObserver", new LuaInterface.LuaCSFunction(AddMissionDataObserver));
		L.RegFunction("RemoveMissionDataObserver", new LuaInterface.LuaCSFunction(RemoveMissionDataObserver));
		// New maps to the constructor callback, and __tostring makes Lua's tostring(obj) return
		// the C# ToString result.
		L.RegFunction("New", _CreateWoeTut_WoeTutorialData);
		L.RegFunction("__tostring", Lua_ToString);
		// RegVar pairs a getter with a setter, so scripts can both read and assign missions and
		// mDataObservers as plain fields.
		L.RegVar("missions", get_missions, set_missions);
		L.RegVar("mDataObservers", get_mDataObservers, set_mDataObservers);
		// With no setter registered, uploadMissions, ActiveMissions and Observer can be read
		// through this class but not assigned.
		L.RegVar("uploadMissions", get_uploadMissions, null);
		L.RegVar("ActiveMissions", get_ActiveMissions, null);
		L.RegVar("Observer", get_Observer, null);
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a LuaCSFunction callback that the Lua runtime invokes directly
	/// through the registered delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateWoeTut_WoeTutorialData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which is the argument count
			// because New is called with dot syntax and has no self.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				WoeTut.WoeTutorialData obj = new WoeTut.WoeTutorialData();
				// PushObject hands the new instance to Lua, and returning 1 tells Lua the call
				// produced one result.
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any arguments at all take this branch, so New(5) raises a Lua error with this
				// message instead of constructing anything.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WoeTut.WoeTutorialData.New");
			}
		}
		catch (System.Exception e)
		{
			// Turns any exception thrown while constructing into a Lua error, so it does not
			// escape the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPickMission(System.IntPtr L)
	{
		try
		{
			// The count of 2 includes self, so obj:SetPickMission("a") passes; a call with a
			// missing or extra argument raises before anything runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject raises unless index 1 holds a WoeTutorialData, which catches a dot call
			// such as obj.SetPickMission("a") that leaves out self.
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The mission returned by SetPickMission is pushed back as the call's single result.
			WoeTut.WoeMissionData o = obj.SetPickMission(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber raises unless the value is a number, and the int cast truncates
			// toward zero, so 3.9 becomes 3 and -2.5 becomes -2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			WoeTut.WoeMissionData o = obj.SetMission(arg0, arg1, arg2);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FindAndNewMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			WoeTut.WoeMissionData o = obj.FindAndNewMission(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FindMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			WoeTut.WoeMissionData o = obj.FindMission(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsPreMissionsPicked(System.IntPtr L)
	{
		try
		{
			// The count is read by hand instead of through CheckArgsCount because the overload is
			// chosen from the argument types, not from the count alone.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// CheckTypes matches the listed types against the stack from index 1 in order. The
			// WoeTutorialConf overload is tried first, and the mission overload is tried only when
			// this test fails.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(WoeTut.WoeTutorialData), typeof(WoeTut.WoeTutorialConf)))
			{
				// Plain ToObject is enough here because CheckTypes has already confirmed both
				// types.
				WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.ToObject(L, 1);
				WoeTut.WoeTutorialConf arg0 = (WoeTut.WoeTutorialConf)LuaInterface.ToLua.ToObject(L, 2);
				bool o = obj.IsPreMissionsPicked(arg0);
				// The C# bool is pushed as a Lua boolean, so scripts can test it directly in an
				// if.
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(WoeTut.WoeTutorialData), typeof(WoeTut.WoeMissionData)))
			{
				WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.ToObject(L, 1);
				WoeTut.WoeMissionData arg0 = (WoeTut.WoeMissionData)LuaInterface.ToLua.ToObject(L, 2);
				bool o = obj.IsPreMissionsPicked(arg0);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Reached when the count is not 2 or when argument 2 is neither a WoeTutorialConf
				// nor a WoeMissionData.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: WoeTut.WoeTutorialData.IsPreMissionsPicked");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetActiveMissions(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// Returning 0 pushes nothing, so the Lua call produces no values.
			obj.SetActiveMissions();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckActiveMissions(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// Argument 2 must be the C# List object itself, such as the one the missions or
			// ActiveMissions getter hands to Lua. CheckObject raises for any other type.
			System.Collections.Generic.List<WoeTut.WoeMissionData> arg0 = (System.Collections.Generic.List<WoeTut.WoeMissionData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<WoeTut.WoeMissionData>));
			obj.CheckActiveMissions(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetTrainMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// Truncated toward zero like the other numeric arguments, so passing 4.6 trains with
			// 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetTrainMission(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetTutBattleMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetTutBattleMission(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPveMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetPveMission(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPvpMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetPvpMission(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetResearchMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// CheckObject raises unless index 2 holds a WOEObjectID, and the value is then
			// converted through int to WOEObjectID before the call.
			WOEObjectID arg0 = (WOEObjectID)(int)LuaInterface.ToLua.CheckObject(L, 2, typeof(WOEObjectID));
			// The second numeric argument is truncated toward zero before it reaches
			// SetResearchMission.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetResearchMission(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetBuildingMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// Same conversion as the research callback: a checked WOEObjectID at index 2 and a
			// truncated number at index 3.
			WOEObjectID arg0 = (WOEObjectID)(int)LuaInterface.ToLua.CheckObject(L, 2, typeof(WOEObjectID));
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetBuildingMission(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckTrainMission(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// CheckObject raises unless argument 2 is a WoeMissionData, so a nil or a table never
			// reaches CheckTrainMission.
			WoeTut.WoeMissionData arg0 = (WoeTut.WoeMissionData)LuaInterface.ToLua.CheckObject(L, 2, typeof(WoeTut.WoeMissionData));
			obj.CheckTrainMission(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int CheckBuildOrUpgradeMisssion(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// The mission is type-checked the same way before CheckBuildOrUpgradeMisssion receives
			// it.
			WoeTut.WoeMissionData arg0 = (WoeTut.WoeMissionData)LuaInterface.ToLua.CheckObject(L, 2, typeof(WoeTut.WoeMissionData));
			obj.CheckBuildOrUpgradeMisssion(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Notify(System.IntPtr L)
	{
		try
		{
			// Only self is accepted, so obj:Notify() is the single valid form and any extra
			// argument raises.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			obj.Notify();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddMissionDataObserver(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// The observer must be a C# object that implements IMissionDataObserver. CheckObject
			// raises for anything else, including a plain Lua table.
			WoeTut.IMissionDataObserver arg0 = (WoeTut.IMissionDataObserver)LuaInterface.ToLua.CheckObject(L, 2, typeof(WoeTut.IMissionDataObserver));
			obj.AddMissionDataObserver(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveMissionDataObserver(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)LuaInterface.ToLua.CheckObject(L, 1, typeof(WoeTut.WoeTutorialData));
			// Removal receives whatever object is passed, after the same interface check as the
			// add callback.
			WoeTut.IMissionDataObserver arg0 = (WoeTut.IMissionDataObserver)LuaInterface.ToLua.CheckObject(L, 2, typeof(WoeTut.IMissionDataObserver));
			obj.RemoveMissionDataObserver(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		// Unlike the other callbacks, this has no try block and no type check. It accepts any
		// value at index 1 and pushes nil when that value resolves to null.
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
	static int get_missions(System.IntPtr L)
	{
		// o is declared outside the try so the catch block can tell whether the failure came from
		// a nil self.
		object o = null;

		try
		{
			// Getters use ToObject with no type check, so a nil self yields a null obj and the
			// field access below throws into the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// The getter returns whatever list the object currently holds, including one assigned
			// earlier through set_missions.
			System.Collections.Generic.List<WoeTut.WoeMissionData> ret = obj.missions;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// When o is null, the message becomes an index-on-nil error naming the field;
			// otherwise the original exception message is passed through.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index missions on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mDataObservers(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// Gives scripts the observer list, which AddMissionDataObserver and
			// RemoveMissionDataObserver operate on through the data object.
			System.Collections.Generic.List<WoeTut.IMissionDataObserver> ret = obj.mDataObservers;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Same nil-self handling as the missions getter, naming mDataObservers in the message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mDataObservers on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uploadMissions(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// Read-only from Lua, but the list is still pushed as an object that scripts hold a
			// handle to.
			System.Collections.Generic.List<WoeTut.WoeMissionData> ret = obj.uploadMissions;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uploadMissions on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ActiveMissions(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// ActiveMissions is read like a field, with the same nil-self message handling.
			System.Collections.Generic.List<WoeTut.WoeMissionData> ret = obj.ActiveMissions;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ActiveMissions on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Observer(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// Observer holds a Gof.WoeObserverProxy and can only be read, because no setter is
			// registered for it.
			Gof.WoeObserverProxy ret = obj.Observer;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Observer on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_missions(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// Index 2 must be a List<WoeMissionData>. CheckObject raises for any other value, and
			// the catch keeps the checker's message because o is not null.
			System.Collections.Generic.List<WoeTut.WoeMissionData> arg0 = (System.Collections.Generic.List<WoeTut.WoeMissionData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<WoeTut.WoeMissionData>));
			// Assignment replaces the list reference on the object, so later reads of missions
			// return the newly assigned list.
			obj.missions = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index missions on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_mDataObservers(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			WoeTut.WoeTutorialData obj = (WoeTut.WoeTutorialData)o;
			// Index 2 must be a List<IMissionDataObserver>, checked the same way as in
			// set_missions.
			System.Collections.Generic.List<WoeTut.IMissionDataObserver> arg0 = (System.Collections.Generic.List<WoeTut.IMissionDataObserver>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<WoeTut.IMissionDataObserver>));
			// Replacing this list changes which list later AddMissionDataObserver and
			// RemoveMissionDataObserver calls reach through the data object.
			obj.mDataObservers = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index mDataObservers on a nil value" : e.Message);
		}
	}
}
