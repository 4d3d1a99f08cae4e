/*
 * Binds ObjectData into a Lua state so scripts can construct records and read or write their four
 * fields. Register maps a Lua-side New, __tostring and four properties onto static callbacks. Each
 * callback pulls arguments from the Lua stack, calls the matching constructor or property, and
 * returns how many values it pushed. Failures become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class ObjectDataWrap
{
	public static void Register(LuaState L)
	{
		// ObjectData gets System.Object as its Lua base, and the registrations that follow sit
		// between BeginClass and EndClass so they attach to this class.
		L.BeginClass(typeof(ObjectData), typeof(System.Object), null);
		L.RegFunction("New", _CreateObjectData);
		L.RegFunction("__tostring", Lua_ToString);
		L.RegVar("uniqueID", get_uniqueID, set_uniqueID);
		L.RegVar("objectID", get_objectID, set_objectID);
		L.RegVar("level", get_level, set_level);
		L.RegVar("leftTopPos", get_leftTopPos, set_leftTopPos);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateObjectData(IntPtr L)
	{
		try
		{
			// The number of Lua arguments chooses the constructor. No arguments gives an empty
			// record, and one ObjectData gives a copy. A WOEObjectID plus a number uses the id
			// constructor, and three numbers give uniqueID, objectID and level.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ObjectData obj = new ObjectData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(ObjectData)))
			{
				ObjectData arg0 = (ObjectData)ToLua.CheckObject(L, 1, typeof(ObjectData));
				ObjectData obj = new ObjectData(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(WOEObjectID), typeof(System.Int32)))
			{
				WOEObjectID arg0 = (WOEObjectID)ToLua.CheckObject(L, 1, typeof(WOEObjectID));
				// The Lua number is cast to int, which truncates toward zero, so 3.7 becomes 3 and
				// -3.7 becomes -3.
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				ObjectData obj = new ObjectData(arg0, arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32), typeof(System.Int32)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
				ObjectData obj = new ObjectData(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other count, or a count whose argument types do not match, raises a Lua
				// error naming ObjectData.New.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ObjectData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		object obj = ToLua.ToObject(L, 1);

		// When no object is found at index 1, nil is pushed so the function still returns one
		// value.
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
	static int get_uniqueID(IntPtr L)
	{
		object o = null;

		try
		{
			// If index 1 is nil, o stays null and reading the property throws, so the catch
			// reports indexing uniqueID on a nil value; other failures keep their own message.
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			System.Int32 ret = obj.uniqueID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uniqueID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_objectID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			System.Int32 ret = obj.objectID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objectID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			CryptoIntVar ret = obj.level;
			// Pushed with PushValue, so scripts receive the CryptoIntVar itself rather than a
			// plain number.
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_leftTopPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			System.Int32 ret = obj.leftTopPos;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index leftTopPos on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uniqueID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			// The value sits at stack index 2, after the object at index 1, and is truncated to
			// int as in New.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.uniqueID = arg0;
			// Returns 0 because a setter pushes nothing back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index uniqueID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_objectID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.objectID = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index objectID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			// Level must be passed as a CryptoIntVar object, and a plain number fails this check
			// and becomes a Lua error.
			CryptoIntVar arg0 = (CryptoIntVar)ToLua.CheckObject(L, 2, typeof(CryptoIntVar));
			obj.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_leftTopPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ObjectData obj = (ObjectData)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.leftTopPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index leftTopPos on a nil value" : e.Message);
		}
	}
}
