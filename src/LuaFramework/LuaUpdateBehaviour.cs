/*
 * Each frame, forwards an Update call to the script function named by this object's name, but only
 * while needUpate is true.
 */
using UnityEngine;

namespace LuaFramework {
    public class LuaUpdateBehaviour : LuaBehaviour {
        const string cLuaUpdate = "Update";
        public bool needUpate = false;

        // Update is called once per frame
        public virtual void Update() {
            
            if (needUpate == false) {
                return;
            }
            Util.CallMethod(this.name, cLuaUpdate);
        }
    }
}
