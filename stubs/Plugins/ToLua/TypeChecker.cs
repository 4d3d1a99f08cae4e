// Stand-in for ToLua's TypeChecker: tells which overload the Lua arguments fit.
using System;
using KeraLua;

namespace LuaInterface
{
    public static class TypeChecker
    {
        /// <summary>Whether the values from index begin on fit types, one each: a number for a numeric type, a string, a bool, or nil or an object of the type.</summary>
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            Lua l = Lua.FromIntPtr(L);
            for (int i = 0; i < types.Length; i++)
            {
                int index = begin + i;
                Type t = types[i];
                LuaType lt = l.Type(index);
                bool fits;
                if (t.IsPrimitive && t != typeof(bool))
                {
                    fits = lt == LuaType.Number;
                }
                else if (t == typeof(bool))
                {
                    fits = lt == LuaType.Boolean;
                }
                else if (t == typeof(string))
                {
                    fits = lt == LuaType.String || lt == LuaType.Nil;
                }
                else
                {
                    object o = ToLua.ToObject(L, index);
                    fits = o == null ? lt == LuaType.Nil && !t.IsValueType : t.IsInstanceOfType(o);
                }
                if (!fits)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
