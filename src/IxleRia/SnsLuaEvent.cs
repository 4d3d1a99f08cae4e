/*
 * Event that holds a script callback. SetLuaData stores the callback and copies each top-level key
 * and value of a decoded JSON object string into the inherited SendData.
 */
using System.Collections;
using LuaInterface;

namespace IxleRia
{
    public class SnsLuaEvent : NSSnsEvent
    {
        LuaFunction mLuaFunc;
        public SnsLuaEvent(){}
        public LuaFunction LuaFunc {
            get {
                return mLuaFunc;
            }
        }

        public void SetLuaData(string jstr, LuaFunction func) {
            mLuaFunc = func;
            Hashtable jsonObj = SgJson.RuntimeJSON.jsonDecode(jstr) as Hashtable;
            foreach (DictionaryEntry kv in jsonObj) {
                this.SendData.Add(kv.Key, kv.Value);
            }
        }
    }
}
