// Stand-in for ToLua's ToLua class: moves values between the Lua stack and C# objects for the binders.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        /// <summary>The value at index as C#: a userdata's object, a number as double, a string, a bool, a LuaTable or LuaFunction; null for nil.</summary>
        public static object ToObject(IntPtr L, int index)
        {
            return LuaState.Get(L).ToVar(Lua.FromIntPtr(L), index);
        }

        /// <summary>The object at index where it is of type (nil too, where type is a class); a number gives an enum value.</summary>
        public static object CheckObject(IntPtr L, int index, Type type)
        {
            object o = ToObject(L, index);
            if (o is double && type.IsEnum)
            {
                return Enum.ToObject(type, (long)(double)o);
            }
            if (o == null ? type.IsValueType : !type.IsInstanceOfType(o))
            {
                throw ArgError(Lua.FromIntPtr(L), index, type.FullName);
            }
            return o;
        }

        /// <summary>As CheckObject; a destroyed Unity object counts as nil.</summary>
        public static object CheckUnityObject(IntPtr L, int index, Type type)
        {
            object o = CheckObject(L, index, type);
            if (o is UnityEngine.Object && (UnityEngine.Object)o == null)
            {
                return null;
            }
            return o;
        }

        public static string CheckString(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(index))
            {
                return null;
            }
            if (!l.IsStringOrNumber(index))
            {
                throw ArgError(l, index, "string");
            }
            return l.ToString(index, false);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int index)
        {
            return ToObject(L, index) as LuaFunction;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int index)
        {
            return (LuaFunction)CheckObject(L, index, typeof(LuaFunction));
        }

        public static LuaTable CheckLuaTable(IntPtr L, int index)
        {
            return (LuaTable)CheckObject(L, index, typeof(LuaTable));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException("no overload for method takes '" + n + "' arguments");
            }
        }

        /// <summary>Pushes o as Lua sees it: nil, a bool, a number, a string, the table or function held, else the object.</summary>
        public static void Push(IntPtr L, object o)
        {
            LuaState.Get(L).Push(Lua.FromIntPtr(L), o);
        }

        /// <summary>Pushes o as userdata of its class, whatever its type.</summary>
        public static void PushObject(IntPtr L, object o)
        {
            LuaState.Get(L).PushObject(Lua.FromIntPtr(L), o);
        }

        public static void PushValue(IntPtr L, ValueType v)
        {
            PushObject(L, v);
        }

        internal static LuaException ArgError(Lua l, int index, string expected)
        {
            object o = l.Type(index) == LuaType.UserData ? LuaState.Get(l.Handle).ToObject(l, index) : null;
            string got = o != null ? o.GetType().FullName : l.TypeName(index);
            return new LuaException("bad argument #" + index + " (" + expected + " expected, got " + got + ")");
        }
    }
}
