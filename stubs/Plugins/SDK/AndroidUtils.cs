// Stand-in for ShareSDK: AndroidUtils, its bridge to the Android SDK. No share is made and nobody signs in: every call is dropped, no result handler is ever called, and no platform is authorized. Handlers come typed as Delegate, as their types (AuthResultEvent...) are declared in the game's ShareSDKTypes.cs, out of this assembly's sight.
using System;
using System.Collections;

namespace cn.sharesdk.unity3d
{
    public class AndroidUtils
    {
        static readonly AndroidUtils sInstance = new AndroidUtils();

        public static AndroidUtils getInstance() { return sInstance; }

        public void setGameObject(string gameObjectName) { }

        public void initSDK(string appKey) { }

        public void stopSDK() { }

        public void setPlatformConfig(int platform, Hashtable configs) { }

        public void onActionCallback(string data) { }

        public void authorize(int platform, Delegate resultHandler) { }

        public void removeAccount(int platform) { }

        public bool isValid(int platform) { return false; }

        public void showUser(int platform, Delegate resultHandler) { }

        public void share(int platform, Hashtable content, Delegate resultHandler) { }

        public void onekeyShare(Hashtable content, Delegate resultHandler) { }

        public void onekeyShare(int platform, Hashtable content, Delegate resultHandler) { }
    }
}
