// Stand-in for the Unity engine: Transform, the hierarchy of the scene and each node's place in it, local and in the world.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] Transform mParent;
        [System.NonSerialized] readonly List<Transform> mChildren = new List<Transform>();
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value); } }

        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }

        public int childCount { get { return mChildren.Count; } }

        public int GetChildCount() { return mChildren.Count; }

        public Transform GetChild(int index) { return mChildren[index]; }

        internal List<Transform> Children() { return new List<Transform>(mChildren); }

        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }

        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

        public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(mLocalPosition, mLocalRotation, mLocalScale);
                return mParent == null ? local : Matrix4x4.Multiply(mParent.localToWorldMatrix, local);
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.localToWorldMatrix.MultiplyPoint3x4(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>The world scale, the product of the scales up the hierarchy (rotation's skew left aside).</summary>
        internal Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

        /// <summary>The blue axis in the world; setting it turns the node to look along it.</summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 position) { return localToWorldMatrix.MultiplyPoint3x4(position); }

        public Vector3 InverseTransformPoint(Vector3 position) { return worldToLocalMatrix.MultiplyPoint3x4(position); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += rotation * translation;
        }

        /// <summary>Turns the node by the Euler angles about its own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { mLocalRotation = mLocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, worldUp);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>Moves this node under p (or to the top); with worldPositionStays it keeps its place, turn and size in the world.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            bool was = gameObject != null && gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            mParent?.mChildren.Remove(this);
            mParent = p;
            p?.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(Divide(ws.x, ps.x), Divide(ws.y, ps.y), Divide(ws.z, ps.z));
            }
            if (gameObject != null && was != gameObject.activeInHierarchy) ActiveChanged(!was);
        }

        static float Divide(float a, float b) { return b == 0f ? a : a / b; }

        public void SetSiblingIndex(int index)
        {
            if (mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(Mathf.Clamp(index, 0, mParent.mChildren.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        /// <summary>The child at the path of names (a/b/c) below this node, inactive ones included.</summary>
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

        internal void ActiveChanged(bool nowActive)
        {
            foreach (Component c in gameObject.mComponents.ToArray())
                if (c is MonoBehaviour mb) Engine.ActiveChanged(mb, nowActive);
            foreach (Transform child in Children())
                if (child.gameObject.activeSelf) child.ActiveChanged(nowActive);
        }

        internal void Collect<T>(List<T> into, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInTree) return;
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
                if (!t.gameObject.activeInTree) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }
    }

    public enum Space
    {
        World,
        Self
    }
}
