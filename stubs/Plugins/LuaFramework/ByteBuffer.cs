// Stand-in for LuaFramework's ByteBuffer: the type of a socket message's bytes handed to Lua.
namespace LuaFramework
{
    public class ByteBuffer
    {
    }
}
