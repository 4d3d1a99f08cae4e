// Stand-in for LuaFramework's PanelManager: the manager on which the game runs its Lua-side coroutines.
using UnityEngine;

namespace LuaFramework
{
    public class PanelManager : MonoBehaviour
    {
    }
}
