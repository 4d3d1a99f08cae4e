using LuaInterface;
using SgJson;
using UnityEngine;
namespace LuaFramework {
    /// <summary>
    /// Unity相关类封装类
    /// </summary>
    public class LuaForMonoProxy : MonoBehaviour {
        private const string sMonoScriptName = "_LuaForMonoProxy";
        private static LuaForMonoProxy sInstance = null;


        public static void Init() {
            if (null == sInstance) {
                GameObject fGo = new GameObject(sMonoScriptName);
                sInstance = fGo.AddComponent<LuaForMonoProxy>();
                DontDestroyOnLoad(fGo);
            }

        }

        public static LuaForMonoProxy Instance {
            get { return sInstance; }
        }

        void OnApplicationQuit() {
            AppFacade.Instance.SendMessageCommand("GameQuit", "GameQuit");
        }
    }
}
