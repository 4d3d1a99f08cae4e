// Stand-in for the Unity engine: the engine's own frame loop, which the player (stubs/Player) drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public string method; public float at; public float repeat; }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static float sFixedAccumulator;

        static Engine()
        {
            // As Unity's Mono runtime does, a type named with its assembly's name is found among the
            // assemblies already loaded, those loaded from bytes included.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if (a.FullName == e.Name || a.GetName().Name == e.Name) return a;
                return null;
            };
        }

        /// <summary>Raised with the scene's name (or "#index") when the game asks for a scene; the player loads it at the end of the frame.</summary>
        public static event Action<string> SceneRequested;

        /// <summary>Raised when the game calls Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static string sPendingScene;

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static void Unregister(GameObject go) { sObjects.Remove(go); }

        internal static List<GameObject> Live() { return sObjects.FindAll(go => !go.mDestroyed); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (sMethods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && (m == null || c.GetParameters().Length < m.GetParameters().Length)) m = c;
            }
            sMethods[(type, name)] = m;
            return m;
        }

        /// <summary>Gives each public or [SerializeField] field of a GameObject or Component type (or an array of one) that is null a blank object of that type, as Unity hands a scene's or a prefab's objects to its classes (the player calls it for a scene's root classes, Resources for a missing prefab); a blank part of the game's own gets its own parts so, three levels down.
        /// As a scene would have them: a part a scene's class holds that runs a script (a window) is closed until the code opens it; a prefab the class holds (a field named so) is an asset outside the scene, which runs nothing until Instantiate copies it in;
        /// a field of the class of a part holding it is that part (in a prefab, where that part is outside it, none), and one of its own class or family (below MonoBehaviour) none; the serialized classes of a part (one where an array of them is missing) get their parts too.</summary>
        public static void FillBlankParts(Component owner) { FillBlankParts(owner, owner, new List<Component> { owner }, 0); }

        /// <summary>The class's base just below MonoBehaviour (or Component), the family of the game's objects it belongs to.</summary>
        static Type Family(Type t)
        {
            while (t.BaseType != null && t.BaseType != typeof(MonoBehaviour) && t.BaseType != typeof(Behaviour) && t.BaseType != typeof(Component)) t = t.BaseType;
            return t;
        }

        static void FillBlankParts(object target, Component owner, List<Component> holders, int nesting)
        {
            int depth = holders.Count - 1;
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    Type kind = element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>) ? element.GetGenericArguments()[0] : element;
                    object value = f.GetValue(target);
                    if (!typeof(Object).IsAssignableFrom(kind) && kind != typeof(string) && kind.IsClass && Cloner.Serializable(f.FieldType) && nesting < 3)
                    {
                        if (value == null && f.FieldType.IsArray && element.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        {
                            object item = Activator.CreateInstance(element, true);
                            Cloner.FillSerialized(item);
                            Array one = Array.CreateInstance(element, 1);
                            one.SetValue(item, 0);
                            f.SetValue(target, value = one);
                        }
                        if (value is System.Collections.IList items) { foreach (object item in items) if (item != null) FillBlankParts(item, owner, holders, nesting + 1); }
                        else if (value != null && !f.FieldType.IsArray) FillBlankParts(value, owner, holders, nesting + 1);
                        continue;
                    }
                    if (value != null || element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element) || element.IsAbstract) continue;
                    Component holder = holders.FindLast(h => h.GetType() == element);
                    if (holder != null)
                    {
                        if (holder != owner && !f.FieldType.IsArray && holder.gameObject.mIsAsset == owner.gameObject.mIsAsset) f.SetValue(target, holder);
                        continue;
                    }
                    if (Family(owner.GetType()).IsAssignableFrom(element)) continue; // a link to another of the game's objects of its family (a hero's rally point) is the game's to set
                    bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || f.Name.StartsWith("pfb", StringComparison.OrdinalIgnoreCase);
                    var go = new GameObject(f.Name, prefab || owner.gameObject.mIsAsset);
                    if (!prefab) go.transform.SetParent(owner.transform);
                    if (element == typeof(GameObject) && !prefab || typeof(MonoBehaviour).IsAssignableFrom(element) && depth == 0 && !go.mIsAsset) go.SetActive(false); // a blank panel or window shows nothing until the game shows it
                    object blank = element == typeof(GameObject) ? go : element == typeof(Transform) ? go.transform : (object)go.AddComponent(element);
                    if (blank is MonoBehaviour part && depth < 3) FillBlankParts(part, part, new List<Component>(holders) { part }, 0);
                    if (f.FieldType.IsArray)
                    {
                        Array one = Array.CreateInstance(element, 1);
                        one.SetValue(blank, 0);
                        blank = one;
                    }
                    f.SetValue(target, blank);
                }
        }

        /// <summary>Calls a message such as Update on the behaviour if its class has it; an exception is logged and the loop goes on.</summary>
        public static bool Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return false;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            if (pass != null && pass.Length != m.GetParameters().Length) return false;
            try
            {
                object r = m.Invoke(mb, pass);
                if (r is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        /// <summary>Calls a message by name with one value (or none, if the method takes none), as SendMessage does (of overloads, the one taking the value's type); false when the class has no such method.</summary>
        internal static bool Send(MonoBehaviour mb, string message, object value)
        {
            MethodInfo m = null;
            for (Type t = mb.GetType(); value != null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m == null && c.Name == message && c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = c;
            m = m ?? FindMethod(mb.GetType(), message);
            if (m == null) return false;
            // of a message's overloads, as Unity, the one whose parameter takes the value
            for (Type t = mb.GetType(); value != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value) && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { value.GetType() }, null) ?? m;
            int n = m.GetParameters().Length;
            if (n > 1) return false;
            try
            {
                object r = m.Invoke(mb, n == 0 ? null : new[] { value });
                if (r is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        static List<MonoBehaviour> sLoading;

        /// <summary>The player loads a scene: the behaviours added until EndLoad wake only once all its objects are there, as in Unity.</summary>
        public static void BeginLoad() { sLoading = new List<MonoBehaviour>(); }

        /// <summary>Wakes the behaviours of the scene just loaded, in the order they were added.</summary>
        public static void EndLoad()
        {
            List<MonoBehaviour> loaded = sLoading;
            sLoading = null;
            foreach (MonoBehaviour mb in loaded) if (!mb.mDestroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Added(MonoBehaviour mb)
        {
            sBehaviours.Add(mb);
            if (sLoading != null) sLoading.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.mAwoken) { mb.mAwoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.mDestroyed && !mb.mOnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.mOnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        /// <summary>The object of the behaviour became active or inactive: OnEnable, or OnDisable and its coroutines stopped.</summary>
        internal static void ActiveChanged(MonoBehaviour mb, bool nowActive)
        {
            if (nowActive && sLoading != null && sLoading.Contains(mb)) return;
            if (nowActive) { Wake(mb); return; }
            mb.StopAllCoroutines();
            if (mb.mOnEnableCalled) { mb.mOnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Wake(mb);
            else if (mb.mOnEnableCalled) { mb.mOnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj, float at) { sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void RequestScene(string scene) { sPendingScene = scene; }

        static List<MonoBehaviour> Running()
        {
            sBehaviours.RemoveAll(mb => mb.mDestroyed);
            return sBehaviours.FindAll(mb => mb.mOnEnableCalled && mb.isActiveAndEnabled);
        }

        /// <summary>The person presses the immediate-mode GUI's button of that text (having typed that text, or null), taken by the next frame's OnGUI; false while no such button is shown.</summary>
        public static bool PressGuiButton(string text, string typed) { return GUI.Press(text, typed); }

        /// <summary>The labels the last frame's OnGUI drew, in order.</summary>
        public static IEnumerable<string> GuiLabels() { return GUI.sLabelsShown; }

        /// <summary>Runs one frame of deltaTime seconds: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, end of frame, destruction, and a requested scene load.</summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in Running())
                if (!mb.mStarted && !mb.mDestroyed) { mb.mStarted = true; Call(mb, "Start"); }
            sFixedAccumulator += deltaTime * Time.timeScale; // fixed steps in scaled time, as Unity takes them
            while (sFixedAccumulator >= Time.fixedDeltaTime)
            {
                sFixedAccumulator -= Time.fixedDeltaTime;
                Time.InFixedStep = true;
                foreach (MonoBehaviour mb in Running()) if (mb.mStarted && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Time.InFixedStep = false;
            }
            foreach (MonoBehaviour mb in Running()) if (mb.mStarted && mb.isActiveAndEnabled) Call(mb, "Update");
            StepCoroutines(false);
            foreach (MonoBehaviour mb in Running()) RunInvokes(mb);
            foreach (MonoBehaviour mb in Running()) if (mb.mStarted && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (MonoBehaviour mb in Running()) if (mb.mStarted && mb.isActiveAndEnabled) Call(mb, "OnGUI");
            GUI.EndPass();
            StepCoroutines(true);
            foreach (var pair in sDestroyQueue.ToArray())
                if (pair.Value <= Time.time) { sDestroyQueue.Remove(pair); pair.Key.DestroyNow(); }
            if (sPendingScene != null)
            {
                string scene = sPendingScene;
                sPendingScene = null;
                SceneRequested?.Invoke(scene);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mDestroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine co in mb.mCoroutines.ToArray()) if (co.Ready(endOfFrame)) co.Step();
            }
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation i in mb.mInvokes.ToArray())
            {
                if (i.at > Time.time) continue;
                if (i.repeat > 0f) i.at += i.repeat; else mb.mInvokes.Remove(i);
                Call(mb, i.method);
            }
        }

        /// <summary>Destroys every object of the current scene but those kept by DontDestroyOnLoad, as a scene load does.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in Live())
                if (go.transform.parent == null && !go.mKeepOnLoad) go.DestroyNow();
        }

        /// <summary>Tells every live behaviour that a scene was loaded.</summary>
        public static void LevelWasLoaded(int level)
        {
            foreach (MonoBehaviour mb in Running()) Call(mb, "OnLevelWasLoaded", level);
        }

        /// <summary>Calls OnApplicationQuit on every live behaviour, then writes PlayerPrefs to their file, as the player does on quitting.</summary>
        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour mb in Running()) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
