// Stand-in for the Unity player: the host program that loads the game's scenes and runs Unity's frame loop.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        const float FrameSeconds = 1f / 30f;

        static readonly System.Collections.Generic.List<string> sClicks = new System.Collections.Generic.List<string>();

        /// <summary>Usage: Player [--scene NAME] [--frames N] [--seconds S] [--click OBJECT@SECONDS]... Runs until Application.Quit or a limit.
        /// A click stands for the person at the screen: S seconds after a scene loads, the active object of that name gets OnClick, as a touch on it would give.</summary>
        public static int Main(string[] args)
        {
            string scene = Scenes.All[0].Key;
            long frames = long.MaxValue;
            double seconds = double.MaxValue;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--frames": frames = long.Parse(args[i + 1]); break;
                    case "--click": sClicks.Add(args[i + 1]); break;
                    case "--seconds": seconds = double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            string failure = null;
            Engine.SceneRequested += name => failure = failure ?? Load(name);
            failure = Load(scene);
            var clock = Stopwatch.StartNew();
            double last = 0, loaded = 0;
            Engine.SceneRequested += name => loaded = clock.Elapsed.TotalSeconds;
            for (long frame = 0; failure == null && frame < frames && clock.Elapsed.TotalSeconds < seconds; frame++)
            {
                double now = clock.Elapsed.TotalSeconds;
                Engine.Tick((float)Math.Max(now - last, 0.001));
                last = now;
                ReportBuildings();
                foreach (string click in sClicks.ToArray())
                {
                    string[] at = click.Split('@');
                    if (now - loaded < double.Parse(at[1], System.Globalization.CultureInfo.InvariantCulture)) continue;
                    GameObject target = GameObject.Find(at[0]);
                    if (target == null) continue;
                    sClicks.Remove(click);
                    Console.WriteLine("Click " + at[0]);
                    target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                if (Engine.QuitRequested) { Engine.ApplicationQuit(); Console.WriteLine("Application.Quit"); return 0; }
                double rest = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
                if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
            }
            if (failure != null) { Console.Error.WriteLine(failure); return 3; }
            return 0;
        }

        static readonly System.Collections.Generic.HashSet<int> sReported = new System.Collections.Generic.HashSet<int>();
        static Type sBuildingType;

        /// <summary>Prints each building the game has created since the last frame.</summary>
        static void ReportBuildings()
        {
            sBuildingType = sBuildingType ?? Assembly.Load("Assembly-CSharp").GetType("WOEBuilding");
            foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(sBuildingType))
                if (sReported.Add(o.GetInstanceID())) Console.WriteLine("Building " + o.name + " at " + ((Component)o).transform.position);
        }

        /// <summary>Loads a scene by name or "#index": destroys the current scene's objects but those kept by DontDestroyOnLoad, then creates the scene's roots. Returns why it could not, or null.</summary>
        public static string Load(string scene)
        {
            int index = scene.StartsWith("#") ? int.Parse(scene.Substring(1)) : Scenes.All.FindIndex(s => s.Key == scene);
            if (index < 0 || index >= Scenes.All.Count) return "scene " + scene + " is not known to the player";
            var entry = Scenes.All[index];
            Assembly[] assemblies = { Assembly.Load("Assembly-CSharp"), Assembly.Load("Plugins"), typeof(MonoBehaviour).Assembly };
            var roots = entry.Value.Select(r => (r, types: r.classes.Select(c => (c, t: assemblies.Select(a => a.GetType(c)).FirstOrDefault(t => t != null))).ToArray())).ToArray();
            foreach (var (root, types) in roots)
                foreach (var (name, type) in types)
                    if (type == null) return "scene " + entry.Key + ": class " + name + " is still left out of the build";
            Engine.UnloadScene();
            Application.loadedLevelName = entry.Key;
            Application.loadedLevel = index;
            Console.WriteLine("Loading scene " + entry.Key);
            Engine.BeginLoad();
            var parts = new System.Collections.Generic.List<(Scenes.Root root, string name, Type type, Component part)>();
            foreach (var (root, types) in roots)
            {
                // a name "Parent/Child" puts the object under the root of that name
                string[] path = root.name.Split('/');
                var go = root.asset == null ? new GameObject(path[path.Length - 1]) : UnityEngine.Object.Instantiate(Resources.Load<GameObject>(root.asset));
                go.name = path[path.Length - 1];
                if (path.Length > 1) go.transform.SetParent((GameObject.Find(path[0]) ?? new GameObject(path[0])).transform);
                foreach (var (name, type) in types) parts.Add((root, name, type, go.AddComponent(type)));
            }
            // the fields take the scene's objects once all are there
            foreach (var (root, name, type, part) in parts)
            {
                foreach (var held in root.prefabs.Where(h => h.Key.StartsWith(name + ".")))
                {
                    FieldInfo field = type.GetField(held.Key.Substring(name.Length + 1));
                    Type element = field.FieldType.GetElementType();
                    Array assets = Array.CreateInstance(element, held.Value.Length);
                    for (int i = 0; i < assets.Length; i++) assets.SetValue(Resources.Load(held.Value[i], element), i);
                    field.SetValue(part, assets);
                }
                foreach (var held in root.objects.Where(h => h.Key.StartsWith(name + ".")))
                {
                    FieldInfo field = type.GetField(held.Key.Substring(name.Length + 1));
                    GameObject target = GameObject.Find(held.Value);
                    field.SetValue(part, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
                }
                Engine.FillBlankParts(part);
            }
            Engine.EndLoad();
            Engine.LevelWasLoaded(index);
            return null;
        }
    }
}
