// Stand-in for ToLua's LuaFunction: a Lua function held from C#, called with C# values.
namespace LuaInterface
{
    public class LuaFunction
    {
        internal readonly LuaState mState;
        internal readonly int mRef;

        internal LuaFunction(LuaState state, int reference)
        {
            mState = state;
            mRef = reference;
        }

        /// <summary>Calls the function with args and returns its results; a Lua error throws.</summary>
        public object[] Call(params object[] args)
        {
            return mState.Call(mRef, args);
        }
    }
}
