/*
 * Binds HeroData to Lua through ToLua. Register maps each Lua-visible name to a static callback.
 * Each callback reads the HeroData from stack slot 1, converts any further arguments, calls the
 * matching C# member and pushes any result. It returns how many values it pushed: 1 for getters,
 * constructors and tostring, 0 for setters and void methods. C# exceptions are caught inside each
 * callback and turned into Lua errors, so none crosses into the native Lua runtime. The Lua stack
 * is the only state the callbacks share.
 */
using LuaInterface;

public class HeroDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// AvatarData is passed as the base type, so a name not registered here is looked up
		// through AvatarData's registration. The names added between BeginClass and EndClass all
		// belong to this one class table.
		L.BeginClass(typeof(HeroData), typeof(AvatarData));
		L.RegFunction("CheckEquipmentValid", CheckEquipmentValid);
		L.RegFunction("ReInitProperties", ReInitProperties);
		L.RegFunction("AddObserver", AddObserver);
		L.RegFunction("RemoveObserver", RemoveObserver);
		L.RegFunction("ClearObservers", ClearObservers);
		L.RegFunction("OnDataChanged", OnDataChanged);
		// Lua creates instances with HeroData.New(...). _CreateHeroData picks the constructor from
		// the argument count.
		L.RegFunction("New", _CreateHeroData);
		// The __tostring metamethod makes Lua's tostring(hero) return the C# ToString text.
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("slotIndex", get_slotIndex, set_slotIndex);
		L.RegVar("hp", get_hp, set_hp);
		L.RegVar("exp", get_exp, set_exp);
		L.RegVar("recoverEndTime", get_recoverEndTime, set_recoverEndTime);
		L.RegVar("defencePos", get_defencePos, set_defencePos);
		L.RegVar("extra_slot", get_extra_slot, set_extra_slot);
		L.RegVar("equipment_list", get_equipment_list, set_equipment_list);
		L.RegVar("InHeroDungeon", get_InHeroDungeon, set_InHeroDungeon);
		L.RegVar("BasicHp", get_BasicHp, set_BasicHp);
		// No setter is registered for TotalHp, UpgradeExp or SkillLevel, so scripts can read these
		// but not assign them.
		L.RegVar("TotalHp", get_TotalHp, null);
		L.RegVar("UpgradeExp", get_UpgradeExp, null);
		L.RegVar("IsDirty", get_IsDirty, set_IsDirty);
		L.RegVar("SkillLevel", get_SkillLevel, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets native Lua call this static method on ahead-of-time compiled
	/// platforms such as IL2CPP. Every callback below carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateHeroData(System.IntPtr L)
	{
		try
		{
			// The stack top is the argument count. With no arguments the parameterless constructor
			// is used. With one HeroData argument the constructor taking a HeroData is used.
			// Anything else, such as two arguments or one number, ends in the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				HeroData obj = new HeroData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(HeroData)))
			{
				HeroData arg0 = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
				HeroData obj = new HeroData(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			
			// luaL_throw raises a Lua error with this message. Its return value is returned only
			// to satisfy the signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: HeroData.New");
		}
		catch(System.Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, so it does not unwind
			// through native frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckEquipmentValid(System.IntPtr L)
	{
		try
		{
			// Exactly one argument, self, is required, as passed by hero:CheckEquipmentValid(). A
			// dot call without self, or one with extra arguments, raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			obj.CheckEquipmentValid();
			// Returns 0 because nothing is pushed, so Lua sees no return values.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReInitProperties(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			obj.ReInitProperties();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddObserver(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			// Argument 2 must be a Unity object of type Hero. A wrong type raises a Lua error
			// before AddObserver runs, so it is never called with a bad value.
			Hero arg0 = (Hero)ToLua.CheckUnityObject(L, 2, typeof(Hero));
			obj.AddObserver(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveObserver(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			// The same checks as AddObserver apply: self plus one Hero, and nothing else.
			Hero arg0 = (Hero)ToLua.CheckUnityObject(L, 2, typeof(Hero));
			obj.RemoveObserver(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearObservers(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			// Takes only self and returns no values, like the other void wrappers.
			obj.ClearObservers();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDataChanged(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			HeroData obj = (HeroData)ToLua.CheckObject(L, 1, typeof(HeroData));
			// Only self is passed. Whatever OnDataChanged does inside HeroData runs synchronously
			// within this Lua call.
			obj.OnDataChanged();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		// ToObject does no type check. A nil or non-object slot 1 yields null, and the callback
		// pushes nil instead of raising an error. It always returns 1.
		object obj = ToLua.ToObject(L, 1);

		if (obj != null)
		{
			LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaDLL.lua_pushnil(L);
		}

		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_slotIndex(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil self from other failures. For
		// hero = nil, hero.slotIndex reports "attempt to index slotIndex on a nil value". Other
		// failures report the exception's own message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			// If slot 1 holds an object of another type, the cast throws InvalidCastException.
			// Because o is not null, that exception's message is reported.
			HeroData obj = (HeroData)o;
			int ret = obj.slotIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index slotIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// CryptoIntVar is pushed with PushValue rather than as an integer. Lua therefore
			// receives a CryptoIntVar value, not a plain number, and the same holds for exp and
			// recoverEndTime.
			CryptoIntVar ret = obj.hp;
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_exp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			CryptoIntVar ret = obj.exp;
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index exp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_recoverEndTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			CryptoIntVar ret = obj.recoverEndTime;
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index recoverEndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defencePos(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// defencePos, like slotIndex and extra_slot, is a plain int and reaches Lua as an
			// integer.
			int ret = obj.defencePos;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index defencePos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_extra_slot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int ret = obj.extra_slot;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index extra_slot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_equipment_list(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			System.Collections.Generic.List<Inv.Item> ret = obj.equipment_list;
			// List<Inv.Item> is a reference type, so Lua receives the hero's own list. Items added
			// or removed from Lua change the hero's equipment directly.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index equipment_list on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InHeroDungeon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			bool ret = obj.InHeroDungeon;
			// Pushed as a Lua boolean, so scripts test it with if hero.InHeroDungeon then
			// directly.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index InHeroDungeon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BasicHp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int ret = obj.BasicHp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index BasicHp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TotalHp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// TotalHp is read on each access; the wrapper keeps no cached value.
			int ret = obj.TotalHp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TotalHp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeExp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int ret = obj.UpgradeExp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index UpgradeExp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsDirty(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// IsDirty is both readable and writable from Lua; its setter is set_IsDirty at the end
			// of the class.
			bool ret = obj.IsDirty;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsDirty on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SkillLevel(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int ret = obj.SkillLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SkillLevel on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_slotIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// luaL_checknumber raises a Lua error for a non-number. The cast to int truncates
			// toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.slotIndex = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index slotIndex on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// A plain Lua number is rejected here. The value must already be a CryptoIntVar, for
			// example one read from another hero's hp getter.
			CryptoIntVar arg0 = (CryptoIntVar)ToLua.CheckObject(L, 2, typeof(CryptoIntVar));
			obj.hp = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_exp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// Same rule as set_hp: exp accepts only a CryptoIntVar, never a raw number.
			CryptoIntVar arg0 = (CryptoIntVar)ToLua.CheckObject(L, 2, typeof(CryptoIntVar));
			obj.exp = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index exp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_recoverEndTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// recoverEndTime also requires a CryptoIntVar, matching what its getter pushes.
			CryptoIntVar arg0 = (CryptoIntVar)ToLua.CheckObject(L, 2, typeof(CryptoIntVar));
			obj.recoverEndTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index recoverEndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defencePos(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// Like set_slotIndex, a fractional Lua number is truncated toward zero before it is
			// stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.defencePos = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index defencePos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_extra_slot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.extra_slot = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index extra_slot on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_equipment_list(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// The hero takes the list by reference, so later changes made through the same Lua
			// handle affect this hero.
			System.Collections.Generic.List<Inv.Item> arg0 = (System.Collections.Generic.List<Inv.Item>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Inv.Item>));
			obj.equipment_list = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index equipment_list on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_InHeroDungeon(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			// luaL_checkboolean requires a real Lua boolean. A number such as 0 or 1 raises an
			// error rather than being read as false or true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.InHeroDungeon = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index InHeroDungeon on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BasicHp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// BasicHp is writable while TotalHp is not. Scripts change the stored base value and
			// read the total back from TotalHp.
			obj.BasicHp = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index BasicHp on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsDirty(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);			
			HeroData obj = (HeroData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Uses the same boolean check as set_InHeroDungeon. IsDirty is the only flag scripts
			// can both read and set here besides InHeroDungeon.
			obj.IsDirty = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsDirty on a nil value" : e.Message);
		}
	}
}
