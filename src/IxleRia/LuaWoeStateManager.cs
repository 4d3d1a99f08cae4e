/*
 * Singleton view that survives scene loads. Instance first reuses a component already in the
 * scene, and only if none exists creates a new object with this component and marks it
 * DontDestroyOnLoad. Init, EnterBuildMode and EnterBattleMode have empty bodies, so calling them
 * has no effect.
 */
using LuaInterface;
using LuaFramework;
using UnityEngine;


namespace IxleRia
{
    public class LuaWoeStateManager : View
    {
        const string LuaUIName = "LuaUIRoot";
        GameObject luaUIRoot;
        private static LuaWoeStateManager sInstance = null;
        public static LuaWoeStateManager Instance
        {
            get
            {
                if (null == sInstance)
                {
                    // A component found here was not created by this getter, so this getter does
                    // not mark it DontDestroyOnLoad.
                    sInstance = (LuaWoeStateManager)GameObject.FindObjectOfType(typeof(LuaWoeStateManager));
                    if (null == sInstance)
                    {
                        var soloObj = new GameObject("LuaWoeStateManager");
                        sInstance = soloObj.AddComponent<LuaWoeStateManager>();
                        GameObject.DontDestroyOnLoad(soloObj);
                    }
                }
                return sInstance;
            }
        }

        public void Init()
        {
        }

        public void EnterBuildMode()
        {
        }
        public void EnterBattleMode()
        {
        }
    }
}
