/*
 * Declares ToLua option flags as distinct bit values, so they can be combined with OR.
 */
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public static class ToLuaFlags
    {
        public const int INDEX_ERROR = 1;
        public const int USE_INT64 = 2;
    }
}
