/// <summary>
/// Exposes the NGUI UIGrid component to Lua through ToLua. Register builds a Lua class table for
/// UIGrid and binds each name to one of the static callbacks below. The Lua state then calls those
/// callbacks with their arguments on its stack, where index 1 is the receiver or the first operand.
/// Each callback converts those values, calls the matching UIGrid member, pushes any result and
/// returns how many values it pushed. Managed exceptions are caught and passed to toluaL_exception,
/// so they reach scripts as Lua errors. Register must run before any script uses these names.
/// </summary>
public class UIGridWrap
{
    /// <summary>
    /// BeginClass and EndClass bracket the registration, and every name registered between them
    /// becomes an entry of the UIGrid table. "__eq" and "__tostring" are Lua metamethod names, so
    /// they hook the == operator and tostring instead of appearing as callable methods.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(UIGrid), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("SortByName", SortByName);
        L.RegFunction("Reposition", Reposition);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", Lua_ToString);
        // Each RegVar pairs a getter and a setter: reading grid.arrangement in Lua calls
        // get_arrangement, and assigning it calls set_arrangement.
        L.RegVar("arrangement", get_arrangement, set_arrangement);
        L.RegVar("maxPerLine", get_maxPerLine, set_maxPerLine);
        L.RegVar("cellWidth", get_cellWidth, set_cellWidth);
        L.RegVar("cellHeight", get_cellHeight, set_cellHeight);
        L.RegVar("repositionNow", get_repositionNow, set_repositionNow);
        L.RegVar("sorted", get_sorted, set_sorted);
        L.RegVar("hideInactive", get_hideInactive, set_hideInactive);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the method as a native-callable LuaCSFunction, which ahead-of-time
    /// platforms such as IL2CPP need before they can call back into managed code.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int SortByName(System.IntPtr L)
    {
        try
        {
            // The comparer is static, so Lua calls it as UIGrid.SortByName(a, b) with no receiver,
            // and exactly two stack values are required.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // CheckUnityObject raises a Lua error if the argument is not a Transform, so the
            // comparer never receives a value of the wrong type.
            UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.Transform));
            UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
            // The integer is pushed unchanged, so Lua sees whatever ordering value the comparer
            // produces.
            int o = UIGrid.SortByName(arg0, arg1);
            LuaInterface.LuaDLL.lua_pushinteger(L, o);
            // Returning 1 tells Lua that one result sits on top of the stack.
            return 1;
        }
        catch (System.Exception e)
        {
            // The exception is turned into a Lua error so that it does not unwind through the
            // native Lua call frame.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Reposition(System.IntPtr L)
    {
        try
        {
            // Scripts call this with method syntax, grid:Reposition(), so the grid itself is the
            // only argument.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            UIGrid obj = (UIGrid)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIGrid));
            obj.Reposition();
            // Nothing is pushed, so the Lua call returns no values.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // ToObject is used here instead of a checked read, so either operand may map to null.
            // A non-Unity object makes the cast throw, and the catch block reports it.
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // This uses Unity's overloaded == operator, so an object that has been destroyed
            // compares equal to null even though its wrapper still exists.
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Lua_ToString(System.IntPtr L)
    {
        // Unlike the other callbacks this one has no try block, so any exception thrown by
        // ToString is not converted here.
        object obj = LuaInterface.ToLua.ToObject(L, 1);

        if (obj != null)
        {
            LuaInterface.LuaDLL.lua_pushstring(L, obj.ToString());
        }
        else
        {
            // If the stack value maps to no object, tostring yields nil instead of a string.
            LuaInterface.LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_arrangement(System.IntPtr L)
    {
        // o is declared outside the try block so the catch block can tell a missing receiver from
        // other failures. For example, reading arrangement on a nil value reports "attempt to
        // index arrangement on a nil value", while other failures report the exception's own
        // message.
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            // A receiver of another type makes this cast throw InvalidCastException. Because o is
            // then non-null, the error carries that exception's message.
            UIGrid obj = (UIGrid)o;
            UIGrid.Arrangement ret = obj.arrangement;
            // ToLua.Push hands the enum to Lua in ToLua's representation, and set_arrangement
            // reads it back with CheckObject.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index arrangement on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_maxPerLine(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            int ret = obj.maxPerLine;
            // The int is pushed as a Lua integer, so scripts get a whole number back.
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index maxPerLine on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_cellWidth(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            float ret = obj.cellWidth;
            // The float is widened to a Lua number, so reading it never loses precision.
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index cellWidth on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_cellHeight(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            float ret = obj.cellHeight;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index cellHeight on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_repositionNow(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            bool ret = obj.repositionNow;
            // The flag is pushed as a real Lua boolean, so the setter accepts the value this
            // getter returns.
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index repositionNow on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_sorted(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            bool ret = obj.sorted;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sorted on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_hideInactive(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            bool ret = obj.hideInactive;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hideInactive on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_arrangement(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            // CheckObject raises a Lua error if the value cannot be read as UIGrid.Arrangement,
            // before the field is touched.
            UIGrid.Arrangement arg0 = (UIGrid.Arrangement)LuaInterface.ToLua.CheckObject(L, 2, typeof(UIGrid.Arrangement));
            obj.arrangement = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index arrangement on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_maxPerLine(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            // luaL_checknumber returns a double, and the cast truncates toward zero, so 3.9 is
            // stored as 3 and -2.5 as -2.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.maxPerLine = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index maxPerLine on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_cellWidth(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            // The double is narrowed to float, so a value such as 0.1 is stored as the nearest
            // float. A later read returns that float, not the exact number that was assigned.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.cellWidth = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index cellWidth on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_cellHeight(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.cellHeight = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index cellHeight on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_repositionNow(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            // luaL_checkboolean requires an actual Lua boolean. Passing nil or a number raises an
            // error instead of being treated as true or false the way Lua normally would.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.repositionNow = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index repositionNow on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_sorted(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            // The same boolean check applies here, so assigning sorted = 1 from Lua fails instead
            // of setting the flag.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.sorted = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index sorted on a nil value" : e.Message);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_hideInactive(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UIGrid obj = (UIGrid)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.hideInactive = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            // As in every accessor, the message names the field, which helps trace a nil grid
            // reference back to the script line that used it.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index hideInactive on a nil value" : e.Message);
        }
    }
}
