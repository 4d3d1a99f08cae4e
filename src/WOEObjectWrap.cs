/*
 * Binds WOEObject, a MonoBehaviour, into a ToLua state so Lua scripts can call its methods and
 * read or assign its fields. Register runs once while the state is set up and maps each Lua name
 * to a static callback here. ToLua then calls that callback with the raw Lua state pointer each
 * time Lua uses the name. Each callback reads its arguments from the Lua stack, with the WOEObject
 * at index 1, forwards the call, pushes any result and returns how many values it pushed. No state
 * is kept here between calls, and every caught C# exception is turned into a Lua error.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no instance data; every member is static and exists only to be registered with ToLua.
/// </summary>
public class WOEObjectWrap
{
	/// <summary>
	/// Each RegFunction or RegVar call ties one Lua-visible name to one callback below. Lua code
	/// must spell these names exactly, including StateDestory. A callback below with no line here
	/// cannot be reached from Lua, because the callbacks are private and only referenced from this
	/// method.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is given as the base type, so names Lua cannot find in this class table
		// are looked up among whatever ToLua registers for MonoBehaviour.
		L.BeginClass(typeof(WOEObject), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetMinDamaged", new LuaInterface.LuaCSFunction(GetMinDamaged));
		L.RegFunction("RelocateTarget", new LuaInterface.LuaCSFunction(RelocateTarget));
		L.RegFunction("Clear", new LuaInterface.LuaCSFunction(Clear));
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("GetAttackPosition", new LuaInterface.LuaCSFunction(GetAttackPosition));
		L.RegFunction("AddAttacker", new LuaInterface.LuaCSFunction(AddAttacker));
		L.RegFunction("RemoveAttacker", new LuaInterface.LuaCSFunction(RemoveAttacker));
		L.RegFunction("StateIdle", new LuaInterface.LuaCSFunction(StateIdle));
		L.RegFunction("StateSeek", new LuaInterface.LuaCSFunction(StateSeek));
		L.RegFunction("StateAttacked", new LuaInterface.LuaCSFunction(StateAttacked));
		L.RegFunction("StateDestory", new LuaInterface.LuaCSFunction(StateDestory));
		L.RegFunction("SetStateMachine", new LuaInterface.LuaCSFunction(SetStateMachine));
		L.RegFunction("ProcessStateMachine", new LuaInterface.LuaCSFunction(ProcessStateMachine));
		L.RegFunction("TestRobReset", new LuaInterface.LuaCSFunction(TestRobReset));
		L.RegFunction("StateReplayTarget", new LuaInterface.LuaCSFunction(StateReplayTarget));
		L.RegFunction("StateReplayDestroy", new LuaInterface.LuaCSFunction(StateReplayDestroy));
		// __eq is the Lua metamethod behind ==, so comparing two WOEObject values in Lua goes
		// through op_Equality rather than raw userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		// __tostring is what Lua's tostring and print call for these values.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// RegVar pairs a getter with a setter: a Lua read calls the first and a Lua assignment
		// calls the second.
		L.RegVar("objectID", new LuaInterface.LuaCSFunction(get_objectID), new LuaInterface.LuaCSFunction(set_objectID));
		L.RegVar("uID", new LuaInterface.LuaCSFunction(get_uID), new LuaInterface.LuaCSFunction(set_uID));
		L.RegVar("reseekRangeCount", new LuaInterface.LuaCSFunction(get_reseekRangeCount), new LuaInterface.LuaCSFunction(set_reseekRangeCount));
		L.RegVar("State", new LuaInterface.LuaCSFunction(get_State), new LuaInterface.LuaCSFunction(set_State));
		L.RegVar("upgradeResource", new LuaInterface.LuaCSFunction(get_upgradeResource), new LuaInterface.LuaCSFunction(set_upgradeResource));
		L.RegVar("upgradeCost", new LuaInterface.LuaCSFunction(get_upgradeCost), new LuaInterface.LuaCSFunction(set_upgradeCost));
		// A null setter, as here and for totalHP, curHP, name, targetID, attackComponent and
		// InRecordEventMode, leaves the field readable but not assignable from Lua.
		L.RegVar("upgradeTime", new LuaInterface.LuaCSFunction(get_upgradeTime), null);
		L.RegVar("level", new LuaInterface.LuaCSFunction(get_level), new LuaInterface.LuaCSFunction(set_level));
		L.RegVar("totalHP", new LuaInterface.LuaCSFunction(get_totalHP), null);
		L.RegVar("curHP", new LuaInterface.LuaCSFunction(get_curHP), null);
		L.RegVar("name", new LuaInterface.LuaCSFunction(get_name), null);
		L.RegVar("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target));
		L.RegVar("targetID", new LuaInterface.LuaCSFunction(get_targetID), null);
		L.RegVar("attackComponent", new LuaInterface.LuaCSFunction(get_attackComponent), null);
		L.RegVar("needReseek", new LuaInterface.LuaCSFunction(get_needReseek), new LuaInterface.LuaCSFunction(set_needReseek));
		L.RegVar("InRecordEventMode", new LuaInterface.LuaCSFunction(get_InRecordEventMode), null);
		L.RegVar("IsAttacker", new LuaInterface.LuaCSFunction(get_IsAttacker), new LuaInterface.LuaCSFunction(set_IsAttacker));
		// EndClass closes the table opened by BeginClass, so every registration for this type must
		// come before it.
		L.EndClass();
	}
	
	/// <summary>
	/// MonoPInvokeCallback marks each callback so native Lua code can call it under ahead-of-time
	/// compilation, where a managed delegate cannot be generated at runtime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetMinDamaged(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required, the receiver and the argument. Any other
			// count raises a Lua error before WOEObject is called.
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// luaL_checknumber yields a double and the int cast truncates toward zero, so a Lua
			// argument of 3.7 reaches GetMinDamaged as 3 and -2.5 as -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetMinDamaged(arg0);
			// The int result is pushed as a Lua integer, and returning 1 tells Lua that one value
			// is on the stack.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the caught C# exception into a Lua error, so the failure
			// surfaces to the Lua caller instead of escaping into the native Lua runtime.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RelocateTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// The argument is read with CheckUnityObject, ToLua's check for UnityEngine.Object
			// types, while the receiver uses the general CheckObject.
			WOEObject arg0 = (WOEObject)ToLua.CheckUnityObject(L, 2, typeof(WOEObject));
			obj.RelocateTarget(arg0);
			// Returning 0 tells Lua the call yields no values, so a Lua caller that uses a result
			// gets nil.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Init has two C# overloads, so the number of values on the stack picks which one to
			// try instead of a fixed count check.
			int count = LuaDLL.lua_gettop(L);
			
			// CheckTypes tests each slot from index 1 against the listed types in order, so both
			// the count and every type must match. An object plus one ObjectData reaches
			// Init(ObjectData).
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(WOEObject), typeof(ObjectData)))
			{
				// ToObject without a further check is enough here because CheckTypes has already
				// verified every slot's type.
				WOEObject obj = (WOEObject)ToLua.ToObject(L, 1);
				ObjectData arg0 = (ObjectData)ToLua.ToObject(L, 2);
				obj.Init(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(WOEObject), typeof(ObjectData), typeof(PlayerData)))
			{
				WOEObject obj = (WOEObject)ToLua.ToObject(L, 1);
				ObjectData arg0 = (ObjectData)ToLua.ToObject(L, 2);
				PlayerData arg1 = (PlayerData)ToLua.ToObject(L, 3);
				obj.Init(arg0, arg1);
				return 0;
			}
			// Reached when neither branch matches, for example a receiver with no argument or a
			// wrong type in slot 2. The Lua error carries this message.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WOEObject.Init");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAttackPosition(IntPtr L)
	{
		try
		{
			// Three stack values: the receiver, the WOEObject passed as the first argument, and a
			// MapPos.
			ToLua.CheckArgsCount(L, 3);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			WOEObject arg0 = (WOEObject)ToLua.CheckUnityObject(L, 2, typeof(WOEObject));
			MapPos arg1 = (MapPos)ToLua.CheckObject(L, 3, typeof(MapPos));
			// The Vector3 from GetAttackPosition is the single value pushed, which is why this
			// callback returns 1.
			UnityEngine.Vector3 o = obj.GetAttackPosition(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddAttacker(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			WOEObject arg0 = (WOEObject)ToLua.CheckUnityObject(L, 2, typeof(WOEObject));
			obj.AddAttacker(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveAttacker(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			WOEObject arg0 = (WOEObject)ToLua.CheckUnityObject(L, 2, typeof(WOEObject));
			obj.RemoveAttacker(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateIdle(IntPtr L)
	{
		try
		{
			// State methods without arguments accept exactly one stack value, the receiver;
			// calling obj:StateIdle() from Lua supplies it through the colon syntax.
			ToLua.CheckArgsCount(L, 1);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			obj.StateIdle();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateSeek(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			obj.StateSeek();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateAttacked(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// StateAttacked takes an AttackMsg. CheckObject raises a Lua error when slot 2 holds a
			// value of another type.
			AttackMsg arg0 = (AttackMsg)ToLua.CheckObject(L, 2, typeof(AttackMsg));
			obj.StateAttacked(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateDestory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// The same truncation applies as in GetMinDamaged: a Lua 1.9 reaches StateDestory as
			// 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StateDestory(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetStateMachine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// The state machine is a Unity object, so it is checked with CheckUnityObject like the
			// WOEObject arguments.
			WOEStateMachine arg0 = (WOEStateMachine)ToLua.CheckUnityObject(L, 2, typeof(WOEStateMachine));
			obj.SetStateMachine(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ProcessStateMachine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// CheckObject returns the enum boxed. It is unboxed as int and then cast to
			// WOEStateID, which works only while WOEStateID's underlying type is int, since C#
			// throws InvalidCastException when unboxing to any other type.
			WOEStateID arg0 = (WOEStateID)(int)ToLua.CheckObject(L, 2, typeof(WOEStateID));
			WOEMessage arg1 = (WOEMessage)ToLua.CheckObject(L, 3, typeof(WOEMessage));
			// The bool result goes back to Lua as a Lua boolean, the one return value.
			bool o = obj.ProcessStateMachine(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int TestRobReset(IntPtr L)
	{
		try
		{
			// Like the argument-free State methods, this takes only the receiver.
			ToLua.CheckArgsCount(L, 1);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			obj.TestRobReset();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateReplayTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			// Both replay handlers take a WOEMessage, not the AttackMsg used by StateAttacked.
			WOEMessage arg0 = (WOEMessage)ToLua.CheckObject(L, 2, typeof(WOEMessage));
			obj.StateReplayTarget(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StateReplayDestroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WOEObject obj = (WOEObject)ToLua.CheckObject(L, 1, typeof(WOEObject));
			WOEMessage arg0 = (WOEMessage)ToLua.CheckObject(L, 2, typeof(WOEMessage));
			obj.StateReplayDestroy(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Reads both operands as UnityEngine.Object with no WOEObject check, so any two Unity objects
	/// compared from Lua use Unity's equality.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// A non-Unity value in either slot makes the cast throw, and the catch below turns
			// that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// UnityEngine.Object's == operator is used, not plain reference equality. A destroyed
			// object counts as null, so two destroyed objects compare equal; otherwise both sides
			// must be the same instance.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// Slot 1 is read without a type check, so any value ToLua maps to a C# object is described
		// by that object's own ToString.
		object obj = ToLua.ToObject(L, 1);
        
		if (obj != null)
		{
			LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			// Lua receives nil when slot 1 maps to no C# object.
			LuaDLL.lua_pushnil(L);
		}
         
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_objectID(IntPtr L)
	{
		// Every getter and setter below follows this shape: o is declared outside the try so the
		// catch can tell a nil receiver from other failures.
		object o = null;
		
		try
		{
			// ToObject does no type check, so a receiver of another type fails at the cast on the
			// next line.
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			WOEObjectID ret = obj.objectID;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// With a nil receiver, o stays null, obj.objectID throws, and Lua sees "attempt to
			// index objectID on a nil value". Any other failure, such as a failed cast, reports
			// the exception's own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objectID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_uID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.uID;
			// uID is pushed as a Lua integer, and the other int getters below use the same call.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_reseekRangeCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.reseekRangeCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index reseekRangeCount on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_State(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			WOEStateID ret = obj.State;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index State on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_upgradeResource(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			Resource ret = obj.upgradeResource;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeResource on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_upgradeCost(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.upgradeCost;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeCost on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_upgradeTime(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.upgradeTime;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeTime on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index level on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_totalHP(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.totalHP;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index totalHP on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_curHP(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int ret = obj.curHP;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index curHP on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			string ret = obj.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index name on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_target(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			WOEObject ret = obj.target;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_targetID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// target and targetID are separate members here. Assigning target from Lua through
			// set_target does not touch targetID in this code.
			int ret = obj.targetID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index targetID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_attackComponent(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			AttackComponent ret = obj.attackComponent;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index attackComponent on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_needReseek(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			bool ret = obj.needReseek;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index needReseek on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_InRecordEventMode(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			bool ret = obj.InRecordEventMode;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index InRecordEventMode on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsAttacker(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			bool ret = obj.IsAttacker;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAttacker on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_objectID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// The same unboxing rule as in ProcessStateMachine applies: WOEObjectID needs int as
			// its underlying type for this cast to succeed.
			WOEObjectID arg0 = (WOEObjectID)(int)ToLua.CheckObject(L, 2, typeof(WOEObjectID));
			obj.objectID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objectID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_uID(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// Lua numbers are truncated toward zero here too, so assigning 4.6 to uID stores 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.uID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uID on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_reseekRangeCount(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.reseekRangeCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index reseekRangeCount on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_State(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// Assigning State from Lua writes the member directly; this path does not go through
			// ProcessStateMachine.
			WOEStateID arg0 = (WOEStateID)(int)ToLua.CheckObject(L, 2, typeof(WOEStateID));
			obj.State = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index State on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_upgradeResource(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// Resource is read with the same boxed-enum-to-int unboxing.
			Resource arg0 = (Resource)(int)ToLua.CheckObject(L, 2, typeof(Resource));
			obj.upgradeResource = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeResource on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_upgradeCost(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.upgradeCost = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index upgradeCost on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.level = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index level on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_target(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// The new target is checked as a WOEObject Unity object before it replaces the current
			// one.
			WOEObject arg0 = (WOEObject)ToLua.CheckUnityObject(L, 2, typeof(WOEObject));
			obj.target = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index target on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_needReseek(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			// luaL_checkboolean requires an actual Lua boolean in slot 2 rather than converting
			// other values.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.needReseek = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index needReseek on a nil value" : e.Message);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsAttacker(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			WOEObject obj = (WOEObject)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsAttacker = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// As in every setter, a nil receiver yields "attempt to index IsAttacker on a nil
			// value", even though the failed operation is an assignment.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsAttacker on a nil value" : e.Message);
		}
	}
}
