// Stand-in for the Unity engine: Transform, the hierarchy of the scene.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        readonly List<Transform> mChildren = new List<Transform>();

        public Transform parent { get { return mParent; } set { SetParent(value); } }

        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        internal List<Transform> Children() { return new List<Transform>(mChildren); }

        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            bool was = gameObject != null && gameObject.activeInHierarchy;
            mParent?.mChildren.Remove(this);
            mParent = p;
            p?.mChildren.Add(this);
            if (gameObject != null && was != gameObject.activeInHierarchy) ActiveChanged(!was);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.mChildren) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.mParent) if (t == p) return true;
            return false;
        }

        internal void ActiveChanged(bool nowActive)
        {
            foreach (Component c in gameObject.mComponents.ToArray())
                if (c is MonoBehaviour mb) Engine.ActiveChanged(mb, nowActive);
            foreach (Transform child in Children())
                if (child.gameObject.activeSelf) child.ActiveChanged(nowActive);
        }

        internal void Collect<T>(List<T> into, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            foreach (Component c in gameObject.mComponents) if (c is T t && !c.mDestroyed) into.Add(t);
            foreach (Transform child in mChildren) child.Collect(into, includeInactive);
        }

        public new T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public new T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        public new T GetComponentInParent<T>()
        {
            for (Transform t = this; t != null; t = t.mParent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }
    }
}
