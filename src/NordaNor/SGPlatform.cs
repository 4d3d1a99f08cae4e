using UnityEngine;

namespace NordaNor
{
    /// <summary>
    /// The base of the platforms that sign in and pay through their own SDK object: one instance a
    /// platform, made by the UI singleton manager.
    /// </summary>
    public abstract class SGPlatform<T> : IPlatform where T : MonoBehaviour
    {
        protected SGPlatform() { }

        private static T _instance;
        public static T Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = UISingletonManager.Instance.Singleton<T>();
                }
                return _instance;
            }
        }
        public static bool IsCreated
        {
            get { return UISingletonManager.IsCreated; }
        }
    }
}
