// Stand-in for the Unity engine: Resources, loading the main code's Resources folder (Assets/Resources).
// A file NAME.asset holds a ScriptableObject as JSON of its fields (its class is the one asked for, else the
// one its "m_Script" key names, else the one named like the file), or a prefab of one component (the class
// asked for, or the one "m_Script" names under it, with the components "m_Components" and the children
// "m_Children" list; or, asked as a GameObject, of its children alone); a field holding an engine object gives
// that asset's Resources path, or the path of one of the prefab's own children. Any other file is a TextAsset.
// Where no file exists, a blank placeholder of the type asked for stands in (missing art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> sLoaded = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
        static string sFolder;

        /// <summary>Assets/Resources, found from the working folder or the engine's folder upwards; null when there is none.</summary>
        internal static string Folder
        {
            get
            {
                if (sFolder != null) return sFolder;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string candidate = Path.Combine(d.FullName, "Assets", "Resources");
                        if (Directory.Exists(candidate)) return sFolder = candidate;
                    }
                return null;
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The asset at path of the type asked for; a path loaded before gives the same asset again.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!sLoaded.TryGetValue(path, out List<Object> loaded)) sLoaded[path] = loaded = new List<Object>();
            Object asset = loaded.Find(o => o != null && systemTypeInstance.IsInstanceOfType(o));
            if (asset != null) return asset;
            asset = LoadFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
            if (asset != null) loaded.Add(asset);
            return asset;
        }

        /// <summary>The asset of the file at path (no extension, letter case aside, as the engine's index has it) under the Resources folder, or null when there is none.</summary>
        internal static Object LoadFile(string path, Type type)
        {
            if (Folder == null || string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Replace('\\', '/').Split('/');
            string dir = Folder;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
            if (dir == null) return null;
            string name = parts[parts.Length - 1];
            foreach (string file in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase) || file.EndsWith(".meta")) continue;
                Object asset = FromBytes(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file), type);
                if (asset != null) return asset;
            }
            return null;
        }

        /// <summary>Makes the asset of a file's bytes: a ScriptableObject of an .asset file (or, where a component is asked for, a prefab holding it), else a TextAsset; null when it is not of the type asked for.</summary>
        internal static Object FromBytes(string name, string extension, byte[] bytes, Type type)
        {
            Object asset;
            if (extension == ".asset")
            {
                using (JsonDocument doc = JsonDocument.Parse(bytes, JsonUtility.DocumentOptions))
                {
                    // a prefab of one component (the class "m_Script" names, where it is of the type asked for): its fields from the file, its missing parts blank
                    Type script = typeof(MonoBehaviour).IsAssignableFrom(type) ? ScriptTypeOf(null, doc.RootElement, type) ?? type
                        : type == typeof(Object) || type == typeof(GameObject) ? ScriptTypeOf(null, doc.RootElement, typeof(MonoBehaviour)) : null;
                    if (script != null || type == typeof(GameObject) && doc.RootElement.TryGetProperty("m_Children", out _))
                    {
                        var prefab = new GameObject(name, true);
                        Component part = script == null ? null : prefab.AddComponent(script); // there for its children's parts to name
                        AddChildren(prefab, doc.RootElement, prefab);
                        if (script == null) return prefab; // a prefab of its children alone
                        JsonUtility.ReadInto(doc.RootElement, part, prefab.transform);
                        AddParts(prefab, doc.RootElement, prefab);
                        Engine.FillBlankParts(part);
                        return typeof(Component).IsAssignableFrom(type) ? part : prefab;
                    }
                    Type soType = typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) ? type : ScriptTypeOf(name, doc.RootElement, typeof(ScriptableObject));
                    if (soType == null) return null;
                    asset = (Object)JsonUtility.Read(doc.RootElement, soType);
                }
            }
            else
                asset = new TextAsset(bytes);
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            asset.name = name;
            return asset;
        }

        /// <summary>Adds the children that "m_Children" lists under a prefab's object: each its "m_Name", "m_IsActive" (false: inactive), its own children, and its "m_Components" (classes by full name, or objects of a class's fields with its "m_Script", which may name those children; their missing parts blank).</summary>
        static void AddChildren(GameObject owner, JsonElement json, GameObject prefab)
        {
            if (!json.TryGetProperty("m_Children", out JsonElement children)) return;
            foreach (JsonElement c in children.EnumerateArray())
            {
                var child = new GameObject(c.GetProperty("m_Name").GetString(), true);
                child.transform.SetParent(owner.transform);
                if (c.TryGetProperty("m_IsActive", out JsonElement active) && !active.GetBoolean()) child.SetActive(false);
                AddChildren(child, c, prefab);
                AddParts(child, c, prefab);
            }
        }

        /// <summary>Adds the components that "m_Components" lists on an object of a prefab (the prefab's own object beside its "m_Script", or a child); their fields may name the prefab's own objects.</summary>
        static void AddParts(GameObject owner, JsonElement json, GameObject prefab)
        {
            if (!json.TryGetProperty("m_Components", out JsonElement parts)) return;
            foreach (JsonElement p in parts.EnumerateArray())
            {
                Component part = p.ValueKind == JsonValueKind.String ? owner.AddComponent(ScriptTypeOf(p.GetString(), default, typeof(Component)))
                    : (Component)JsonUtility.ReadInto(p, owner.AddComponent(ScriptTypeOf(null, p, typeof(Component))), prefab.transform);
                if (part is MonoBehaviour mb) Engine.FillBlankParts(mb);
            }
        }

        static Type ScriptTypeOf(string name, JsonElement json, Type baseType)
        {
            if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("m_Script", out JsonElement script) && script.ValueKind == JsonValueKind.String)
                name = script.GetString();
            if (name == null) return null;
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null && baseType.IsAssignableFrom(t)) return t;
            }
            return null;
        }

        /// <summary>A blank asset of the type asked for: a prefab (an object outside the scene) for a GameObject or a component, else a new instance.</summary>
        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(name, true);
                if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
                if (type == typeof(Transform)) return prefab.transform;
                if (type.IsAbstract) return null;
                Component part = prefab.AddComponent(type);
                Engine.FillBlankParts(part);
                return part;
            }
            if (type.IsAbstract) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (List<Object> loaded in sLoaded.Values) loaded.RemoveAll(o => ReferenceEquals(o, assetToUnload));
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
