// Stand-in for LuaFramework's ResourceManager: loads the asset bundles of the data folder.
using UnityEngine;

namespace LuaFramework
{
    public class ResourceManager : MonoBehaviour
    {
        /// <summary>The bundle name.unity3d of the data folder (name in lower case), or null where there is none.</summary>
        public AssetBundle LoadBundle(string name)
        {
            return AssetBundle.LoadFromFile(Util.DataPath + name.ToLower() + ".unity3d");
        }
    }
}
