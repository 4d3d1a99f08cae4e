// Stand-in for the Unity engine: Component and Behaviour, the parts attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }

        public Transform transform { get { return mGameObject?.transform; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            base.DestroyNow();
            mGameObject?.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(mb, value);
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
