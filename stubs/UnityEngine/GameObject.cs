// Stand-in for the Unity engine: GameObject, a named node of the scene holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mKeepOnLoad;
        /// <summary>A prefab: kept outside the scene, its behaviours not woken until Instantiate copies it in.</summary>
        internal bool mIsAsset;
        bool mActiveSelf = true;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            mIsAsset = asset;
            mTransform = new Transform();
            Attach(mTransform);
            if (!asset) Engine.Register(this);
        }

        public Transform transform { get { return mTransform; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && !mDestroyed && !mIsAsset && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Active by its own flag and its parents', whether in the scene or in a prefab.</summary>
        internal bool activeInTree
        {
            get { return mActiveSelf && !mDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInTree); }
        }

        public void SetActive(bool value)
        {
            if (value == mActiveSelf) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy) mTransform.ActiveChanged(!was);
        }

        void Attach(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component (and first those its RequireComponent attributes name), its serialized Lists and classes empty, not null; a behaviour gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerialized(c);
            Attach(c);
            if (c is MonoBehaviour mb && !mIsAsset) Engine.Added(mb);
            return c;
        }

        internal void AttachCopy(Component c) { Attach(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents) if (c.GetType().Name == type && !c.mDestroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public Component[] GetComponents(Type type) { return mComponents.FindAll(c => type.IsInstanceOfType(c) && !c.mDestroyed).ToArray(); }

        public T GetComponentInChildren<T>() { return mTransform.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return mTransform.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mTransform.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return mTransform.GetComponentInParent<T>(); }

        internal void RemoveComponent(Component c) { mComponents.Remove(c); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method of that name on every behaviour of this object; with RequireReceiver, none having it is an error.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in mComponents.ToArray())
                if (c is MonoBehaviour mb && !mb.mDestroyed) any |= Engine.Send(mb, methodName, value);
            return any;
        }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            foreach (Transform child in mTransform.Children()) child.gameObject.DestroyNow();
            foreach (Component c in mComponents.ToArray()) if (!(c is Transform)) c.DestroyNow();
            mTransform.SetParent(null, false);
            base.DestroyNow();
            mTransform.mDestroyed = true;
            Engine.Unregister(this);
        }

        /// <summary>The active object of that name, or at that path of names (a/b/c): from a top object, or, without a leading '/', from any object.</summary>
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (GameObject go in Engine.Live())
            {
                if (go.transform.parent != null || !go.activeInHierarchy) continue;
                if (go.name == path) return go;
                if (go.name == first && path.Length > first.Length)
                {
                    Transform t = go.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            if (name.StartsWith("/")) return null;
            string[] parts = path.Split('/');
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
