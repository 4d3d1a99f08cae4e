// Stand-in for LuaFramework's LuaBehaviour: the base of the behaviours that hand their messages to Lua.
using UnityEngine;

namespace LuaFramework
{
    public class LuaBehaviour : MonoBehaviour
    {
    }
}
