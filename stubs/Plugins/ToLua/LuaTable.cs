// Stand-in for ToLua's LuaTable: a Lua table held from C#, whose fields C# sets.
namespace LuaInterface
{
    public class LuaTable
    {
        internal readonly LuaState mState;
        internal readonly int mRef;

        internal LuaTable(LuaState state, int reference)
        {
            mState = state;
            mRef = reference;
        }

        public object this[string key]
        {
            set { mState.SetField(mRef, key, value); }
        }

        public object this[int key]
        {
            set { mState.SetField(mRef, key, value); }
        }
    }
}
