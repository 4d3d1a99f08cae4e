/*
 * Binds GuildInfoData into a Lua state so scripts can construct it, print it and use its fields as
 * Lua properties. Register opens the class table, attaches a constructor, a tostring hook and one
 * getter or getter/setter pair per field, then closes the table. Every property callback reads the
 * target object from stack slot 1, and setters also read the new value from slot 2. Each callback
 * returns how many values it left on the Lua stack for the script. Exceptions inside the
 * constructor and property callbacks are turned into Lua errors, so they do not escape into native
 * code.
 */
using System;
using LuaInterface;

public class GuildInfoDataWrap
{
	/// <summary>
	/// Must run against a state before scripts touch GuildInfoData; until then the type has no
	/// constructor or properties on the Lua side.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar below sits between BeginClass and EndClass, so that each
		// one lands in the GuildInfoData class table.
		L.BeginClass(typeof(GuildInfoData), typeof(object), null);
		// Scripts call GuildInfoData.New(), which goes to _CreateGuildInfoData, and tostring on an
		// instance goes to Lua_ToString.
		L.RegFunction("New", _CreateGuildInfoData);
		L.RegFunction("__tostring", Lua_ToString);
		// Each RegVar pairs a property name with its getter and setter, so reading the property
		// calls get_X and assigning to it calls set_X.
		L.RegVar("HasGuild", get_HasGuild, set_HasGuild);
		L.RegVar("GuildID", get_GuildID, set_GuildID);
		L.RegVar("GuildName", get_GuildName, set_GuildName);
		L.RegVar("Description", get_Description, set_Description);
		L.RegVar("Job", get_Job, set_Job);
		L.RegVar("BannerId", get_BannerId, set_BannerId);
		L.RegVar("RequirementId", get_RequirementId, set_RequirementId);
		L.RegVar("EmpireChallengeDonateCount", get_EmpireChallengeDonateCount, set_EmpireChallengeDonateCount);
		L.RegVar("Level", get_Level, set_Level);
		// The setter slot is null for both permission flags, so scripts can read them but have no
		// registered way to assign them.
		L.RegVar("HasPermissionOfInvited", get_HasPermissionOfInvited, null);
		L.RegVar("HasPermissionOfJoin", get_HasPermissionOfJoin, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code can call back into,
	/// which ahead-of-time compiled platforms need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGuildInfoData(IntPtr L)
	{
		try
		{
            // lua_gettop gives the number of arguments passed to New.
            int count = LuaDLL.lua_gettop(L);

            // Only the no-argument form is accepted: GuildInfoData.New() builds a record, while
            // GuildInfoData.New(5) falls to the error branch.
            if (count == 0)
			{
				GuildInfoData obj = new GuildInfoData();
				// The new object is pushed as the single return value, which is why the method
				// returns 1.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GuildInfoData.New");
			}
		}
		catch(Exception e)
		{
			// The exception is handed to tolua with no custom message, so the script sees an error
			// that carries the exception itself.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
        // Unlike the property callbacks there is no try block here, so any exception from ToObject
        // or from the object's ToString is not caught in this method.
        object obj = ToLua.ToObject(L, 1);

        // A nil or non-object argument yields nil, not a string.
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
	static int get_HasGuild(IntPtr L)
	{
        // obj is declared outside the try so the catch block can tell a missing object from other
        // failures.
        object obj = null;

		try
		{
	        obj = ToLua.ToObject(L, 1);
            // Casting null succeeds, and the property read on the next line is what throws for a
            // nil receiver. A receiver of some other type fails on this cast instead, and its
            // exception message is passed on.
            GuildInfoData o = (GuildInfoData)obj;
            bool ret = o.HasGuild;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			// A null obj gets a readable "index on a nil value" message; any other failure keeps
			// the exception's own message.
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index HasGuild on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GuildID(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // GuildID is a string here, so it reaches Lua as a string rather than a number.
            string ret = o.GuildID;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index GuildID on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GuildName(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            string ret = o.GuildName;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index GuildName on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Description(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            string ret = o.Description;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Description on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Job(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            int ret = o.Job;
            // The int property is pushed as a Lua integer; BannerId, RequirementId,
            // EmpireChallengeDonateCount and Level are returned the same way below.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Job on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BannerId(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            int ret = o.BannerId;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index BannerId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_RequirementId(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            int ret = o.RequirementId;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index RequirementId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_EmpireChallengeDonateCount(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            int ret = o.EmpireChallengeDonateCount;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index EmpireChallengeDonateCount on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Level(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            int ret = o.Level;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Level on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_HasPermissionOfInvited(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // Both permission flags come back as booleans and, having no setters, are reported by
            // their getters only.
            bool ret = o.HasPermissionOfInvited;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index HasPermissionOfInvited on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_HasPermissionOfJoin(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            bool ret = o.HasPermissionOfJoin;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index HasPermissionOfJoin on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_HasGuild(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // Slot 2 must hold a boolean; a value of any other type makes this call raise an
            // error, so HasGuild is not changed.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            o.HasGuild = arg0;
            // Setters return 0 because they leave no results on the stack.
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index HasGuild on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_GuildID(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // CheckString requires slot 2 to hold a string value; a value it rejects stops the
            // call before GuildID is assigned.
            string arg0 = ToLua.CheckString(L, 2);
            o.GuildID = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index GuildID on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_GuildName(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // GuildName and Description are set through the same string check as GuildID.
            string arg0 = ToLua.CheckString(L, 2);
            o.GuildName = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index GuildName on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Description(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            string arg0 = ToLua.CheckString(L, 2);
            o.Description = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Description on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Job(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // The Lua number is read as a double and cast to int, which drops the fraction toward
            // zero: 3.7 becomes Job 3 and -2.9 becomes -2.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            o.Job = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Job on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_BannerId(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // The same truncating cast applies, so a banner value of 12.5 is stored as 12.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            o.BannerId = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index BannerId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_RequirementId(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // RequirementId goes through the same number check and truncation, so a non-number in
            // slot 2 stops the call before assignment.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            o.RequirementId = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index RequirementId on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_EmpireChallengeDonateCount(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // The donation count is truncated like the others, so 9.99 is stored as 9.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            o.EmpireChallengeDonateCount = arg0;
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index EmpireChallengeDonateCount on a nil value" : e.Message);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Level(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            GuildInfoData o = (GuildInfoData)obj;
            // Level is truncated the same way, so 10.5 is stored as 10.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            o.Level = arg0;
            return 0;
        }
        catch(Exception e)
        {
			// As in every setter, a nil receiver is reported with the property name so the failing
			// script line is easier to trace.
			return LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index Level on a nil value" : e.Message);
        }
    }
}
