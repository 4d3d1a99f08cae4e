// Stand-in for LuaFramework's ResourceManager: loads the asset bundles of the data folder.
using UnityEngine;

namespace LuaFramework
{
    public class ResourceManager : MonoBehaviour
    {
    }
}
