/*
 * Calls into a Java SDK object from Unity's Android bridge. The SdkProxy property builds a class
 * name from the package and SDK names, calls that class's static Instance method once and caches
 * the object. Every other member calls a Java method by name on that cached object: startup, the
 * registration-id lookup and the activity lookup. RegistrationID returns an empty string unless a
 * channel flag is set.
 */
using Gof;
using UnityEngine;

namespace JPush
{
    public class JPushProxy : Singleton<JPushProxy>
    {
        public static bool hasJPush = false;

        public JPushProxy()
        {
            return;
        }

        /// <summary>
        /// The activity object comes from calling the Java method named by mActivityImpName on the
        /// SDK object. A null result is not cached, so the call is made again on the next read.
        /// </summary>
        protected AndroidJavaObject RunActivity
        {
            get
            {
                if (null == mRunActivity)
                {
                    mRunActivity = SdkProxy.Call <AndroidJavaObject>(mActivityImpName);
                }
                return mRunActivity;
            }
        }

        protected AndroidJavaObject SdkProxy
        {
            get
            {
                if (null == mSdkProxy)
                {
                    string fmt_sdk = "{0}.{1}";
                    // For example, package a.b and SDK name S give the Java class a.b.S.
                    string sdk_full_name = string.Format(fmt_sdk, this.mPackageName, this.mSdkName);
                    AndroidJavaClass bridgeClass = new AndroidJavaClass(sdk_full_name);
                    mSdkProxy = bridgeClass.CallStatic <AndroidJavaObject>(mSdkInstanceName);
                }
                return mSdkProxy;
            }
        }

        public const string RunActivityKey = "RunActivity";

        private const string PackName = "com.draridorZALVETO.warofempire";

        private const string SdkName = "E333Sdk";

        private AndroidJavaObject mRunActivity;

        private AndroidJavaObject mSdkProxy;

        private string mPackageName = PackName;

        private string mSdkName = SdkName;

        private string mSdkInstanceName = "Instance";

        private string mActivityImpName = RunActivityKey;

        private string mInitKey = "InitJPushSdk";

        private string mRegIDKey = "RegistrationID";

        public void InitJPushSdk()
        {
            Debug.Log("InitJPushSdk...");
            SdkProxy.Call(mInitKey);
            return;
        }

        protected T GetParamFromSdk <T>(string name, params object[] args)
        {
            // Calls any Java method by name with the given arguments and returns its result as T,
            // so T has to match the Java method's return type.
            T output = SdkProxy.Call <T>(name, args);
            return output;
        }

        public string RegistrationID
        {
            get
            {
                // When the flag is off, no Java call is made and the id is empty.
                if (!CocUIUtility.sUseYijieSdkForZALVETO)
                {
                    return string.Empty;
                }

                return SdkProxy.Call <string>(mRegIDKey);
            }
        }
    }
}
