// Stand-in for LuaFramework's LuaHelper: finds the framework's managers.
using UnityEngine;

namespace LuaFramework
{
    public static class LuaHelper
    {
        public static ResourceManager GetResManager()
        {
            return Object.FindObjectOfType<ResourceManager>();
        }

        public static PanelManager GetPanelManager()
        {
            return Object.FindObjectOfType<PanelManager>();
        }
    }
}
