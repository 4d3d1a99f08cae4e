// Stand-in for the Unity engine: the copy Instantiate makes, as the engine clones a prefab: the object tree with its
// components and their serialized field values; references into the copied tree point into the copy; and the empty Lists and classes the serializer gives a new component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const int MaxDepth = 10;

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            var behaviours = new List<MonoBehaviour>();
            EnterScene(root, behaviours);
            foreach (MonoBehaviour mb in behaviours) if (!mb.mDestroyed) Engine.Added(mb);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true) { tag = source.tag, layer = source.layer, hideFlags = source.hideFlags };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachCopy(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.Children()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void EnterScene(GameObject go, List<MonoBehaviour> behaviours)
        {
            go.mIsAsset = false;
            Engine.Register(go);
            foreach (Component c in go.mComponents) if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (Transform child in go.transform.Children()) EnterScene(child.gameObject, behaviours);
        }

        /// <summary>The fields a copy takes: all of the engine's own classes' state, and the game's fields the engine serializes (public or [SerializeField], of a serializable type).</summary>
        static IEnumerable<FieldInfo> FieldsToCopy(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && Serializable(f.FieldType)))
                        yield return f;
                }
            }
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>As the engine's serializer does to a new component: each serialized field of the game's that holds a List or a serializable class and is null gets an empty one.</summary>
        internal static void FillSerialized(object o, int depth = 0)
        {
            if (depth >= MaxDepth) return;
            foreach (FieldInfo f in FieldsToCopy(o.GetType()))
            {
                Type t = f.FieldType;
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(o) != null) continue;
                if (t.IsArray || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || !t.IsClass || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
                object v = Activator.CreateInstance(t, true);
                if (!(v is IList)) FillSerialized(v, depth + 1);
                f.SetValue(o, v);
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in FieldsToCopy(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth >= MaxDepth || !Serializable(t)) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            object instance = Activator.CreateInstance(t, true);
            CopyFields(v, instance, map, depth + 1);
            return instance;
        }
    }
}
