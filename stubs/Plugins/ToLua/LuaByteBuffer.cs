// Stand-in for ToLua's LuaByteBuffer: the type of a byte buffer handed between C# and Lua.
namespace LuaInterface
{
    public class LuaByteBuffer
    {
    }
}
