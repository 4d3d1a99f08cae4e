/*
 * Single static LuaByteBuffer slot shared process-wide, null until something assigns it.
 */
using LuaInterface;
using UnityEngine;
using CSV;
using Conf;

public static class TestProtol
{
    public static LuaByteBuffer data = null;
}
