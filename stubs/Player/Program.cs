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
        const double MaximumDeltaTime = 1.0 / 3.0;

        /// <summary>What the person at the screen does ("click", "touch" or "drag", and on what), each so many seconds after a scene loads.</summary>
        static readonly System.Collections.Generic.List<(string kind, string what, double at)> sActions = new System.Collections.Generic.List<(string, string, double)>();

        /// <summary>The mouse in the touch or drag under way, frame by frame: the world point it is over and whether its button is held.</summary>
        static readonly System.Collections.Generic.Queue<(Vector3 at, bool held)> sMouse = new System.Collections.Generic.Queue<(Vector3, bool)>();
        static Vector3 sMouseAt;

        /// <summary>The finger's steps on the interface in the drop under way, one a frame.</summary>
        static readonly System.Collections.Generic.Queue<Action> sFinger = new System.Collections.Generic.Queue<Action>();

        /// <summary>Usage: Player [--scene NAME] [--frames N] [--seconds S] [--click OBJECT[:HANDLER[:TEXT]]@S]... [--touch OBJECT@S | --touch X,Z@S]... [--drag OBJECT:X,Z@S]... [--drop OBJECT:TARGET@S]... [--gui BUTTON[:TEXT]@S]...
        /// Runs until Application.Quit or a limit. S seconds after a scene loads, the person at the screen clicks the active object of that name (its OnClick, or
        /// the handler a button wires to, with the text typed), or touches or drags, through the mouse, an object or a ground point where the village's camera shows it,
        /// or presses an immediate-mode GUI button by its text, with the text typed into the GUI's text fields.</summary>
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
                    case "--click":
                    case "--touch":
                    case "--drag":
                    case "--press":
                    case "--drop":
                    case "--gui":
                        int at = args[i + 1].LastIndexOf('@');
                        sActions.Add((args[i].Substring(2), args[i + 1].Substring(0, at), double.Parse(args[i + 1].Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture)));
                        break;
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
                MoveMouse();
                if (sFinger.Count > 0) sFinger.Dequeue()();
                // a stalled frame counts at most Unity's maximum delta time (1/3 s), as the game's clock does in the player
                Engine.Tick((float)Math.Min(Math.Max(now - last, 0.001), MaximumDeltaTime));
                last = now;
                ReportBuildings();
                ReportTexts();
                foreach (var action in sActions.ToArray())
                    if (now - loaded >= action.at && Act(action.kind, action.what)) sActions.Remove(action);
                if (Engine.QuitRequested) { Engine.ApplicationQuit(); Console.WriteLine("Application.Quit"); return 0; }
                double rest = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
                if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
            }
            if (failure != null) { Console.Error.WriteLine(failure); return 3; }
            return 0;
        }

        /// <summary>Does what the person does once what it names is there (false till then). A click sends OnClick, or HANDLER as a button wired to it
        /// would, to the object's components; TEXT goes to the handler, or, where the handler takes none, into the object's text field first.
        /// A GUI press waits till a button of that text is shown. A touch presses and lets go; a drag presses on the object, moves over a few frames to the ground point, holds there and lets go.</summary>
        static bool Act(string kind, string what)
        {
            string[] parts = what.Split(new[] { ':' }, 3);
            if (kind == "gui")
            {
                parts = what.Split(new[] { ':' }, 2);
                if (!Engine.PressGuiButton(parts[0], parts.Length > 1 ? parts[1] : null)) return false;
                Console.WriteLine("GUI " + what);
                return true;
            }
            if (kind == "click")
            {
                GameObject target = FindNth(parts[0]);
                if (target == null) return false;
                // a greyed button (its collider off, or NGUI's button disabled) takes no press: the person waits till it is on (a button flying in)
                Collider collider = target.GetComponent<Collider>();
                UIButton button = target.GetComponent<UIButton>();
                if ((collider != null && !collider.enabled) || (button != null && !button.isEnabled))
                {
                    if (sGreyed.Add(what)) Console.WriteLine("Click " + what + ": disabled");
                    return false;
                }
                Console.WriteLine("Click " + what);
                if (parts.Length == 1) { target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); return true; }
                UIInput field = parts.Length == 3 && TakesNone(target, parts[1]) ? target.GetComponentInChildren<UIInput>() : null;
                if (field != null) field.text = parts[2];
                target.SendMessage(parts[1], parts.Length == 3 ? parts[2] : null);
                return true;
            }
            if (kind == "press" || kind == "release")
            {
                // a press held one frame, then let go (OnPress true, then false, as NGUI sends them)
                GameObject target = FindNth(parts[0]);
                if (target == null) return false;
                if (kind == "press") { Console.WriteLine("Press " + what); sActions.Add(("release", what, 0)); }
                target.SendMessage("OnPress", kind == "press", SendMessageOptions.DontRequireReceiver);
                return true;
            }
            if (kind == "drop")
            {
                // a finger pressed on an interface object, moved onto another and let go there, as NGUI's UICamera sends it: OnPress, OnDrag
                // a frame (the screen pixels moved), OnPress false, then OnDrop (the object dragged) to the object under the finger
                GameObject dragged = FindNth(parts[0]), under = parts.Length > 1 ? FindNth(parts[1]) : null;
                if (sFinger.Count > 0 || dragged == null || under == null) return false;
                Console.WriteLine("Drop " + what);
                UIRoot root = NGUITools.FindInParents<UIRoot>(dragged);
                Vector3 moved = (under.transform.position - dragged.transform.position) / (root == null ? 1f : root.transform.localScale.y * root.pixelSizeAdjustment);
                UICamera.Notify(dragged, "OnPress", true);
                for (int i = 0; i < 5; i++) sFinger.Enqueue(() => UICamera.Notify(dragged, "OnDrag", new Vector2(moved.x / 5f, moved.y / 5f)));
                sFinger.Enqueue(() => { UICamera.Notify(dragged, "OnPress", false); UICamera.Notify(under, "OnDrop", dragged); });
                return true;
            }
            Vector3? from = PointOf(parts[0]), to = kind == "drag" && parts.Length > 1 ? PointOf(parts[1]) : from;
            if (sMouse.Count > 0 || WOECamera.instance == null || from == null || to == null) return false;
            Console.WriteLine((kind == "drag" ? "Drag " : "Touch ") + what);
            const int steps = 5;
            for (int i = 0; kind == "drag" && i <= steps; i++) sMouse.Enqueue((Vector3.Lerp(from.Value, to.Value, i / (float)steps), true));
            sMouse.Enqueue((to.Value, true));
            sMouse.Enqueue((to.Value, false));
            return true;
        }

        static readonly System.Collections.Generic.HashSet<string> sGreyed = new System.Collections.Generic.HashSet<string>();

        /// <summary>The active object of that name, or, named "PATH/NAME#N", the N-th active child of that name under PATH (cards of one prefab side by side);
        /// named "NAME#N", the N-th active object of that name in the scene.</summary>
        static GameObject FindNth(string what)
        {
            int hash = what.LastIndexOf('#'), slash = what.LastIndexOf('/');
            if (hash < slash || !int.TryParse(what.Substring(hash + 1), out int n)) return GameObject.Find(what);
            if (slash < 0)
                return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == what.Substring(0, hash)).Skip(n - 1).FirstOrDefault();
            GameObject parent = GameObject.Find(what.Substring(0, slash));
            if (parent == null) return null;
            foreach (Transform c in parent.transform)
                if (c.gameObject.name == what.Substring(slash + 1, hash - slash - 1) && c.gameObject.activeInHierarchy && --n == 0) return c.gameObject;
            return null;
        }

        /// <summary>The world point of "X,Z" on the ground, or the centre of the named active object's enabled collider (else its position); null while there is no such object.</summary>
        static Vector3? PointOf(string what)
        {
            string[] xz = what.Split(',');
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            if (xz.Length == 2 && float.TryParse(xz[0], System.Globalization.NumberStyles.Float, invariant, out float x) && float.TryParse(xz[1], System.Globalization.NumberStyles.Float, invariant, out float z))
                return new Vector3(x, 0f, z);
            GameObject go = GameObject.Find(what);
            if (go == null) return null;
            BoxCollider box = go.GetComponentsInChildren<BoxCollider>().FirstOrDefault(b => b.enabled);
            return box != null ? box.transform.TransformPoint(box.center) : go.transform.position;
        }

        /// <summary>Whether the handler SendMessage calls on the object takes no argument.</summary>
        static bool TakesNone(GameObject target, string handler)
        {
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == handler && m.GetParameters().Length == 0)) return true;
            return false;
        }

        /// <summary>Gives the engine the mouse for the next frame: the step of the touch or drag under way, at the screen point where the village's camera shows it; else the mouse lies still.</summary>
        static void MoveMouse()
        {
            bool held = false;
            if (sMouse.Count > 0 && WOECamera.instance != null)
            {
                var step = sMouse.Dequeue();
                sMouseAt = WOECamera.instance.camera.WorldToScreenPoint(step.at);
                held = step.held;
            }
            Input.SetMouse(sMouseAt, held);
        }

        static readonly System.Collections.Generic.Dictionary<int, Vector3> sReported = new System.Collections.Generic.Dictionary<int, Vector3>();
        static Type sBuildingType;

        /// <summary>Prints each building the game has created or moved since the last frame.</summary>
        static void ReportBuildings()
        {
            sBuildingType = sBuildingType ?? Assembly.Load("Assembly-CSharp").GetType("WOEBuilding");
            foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(sBuildingType))
            {
                Vector3 at = ((Component)o).transform.position;
                if (sReported.TryGetValue(o.GetInstanceID(), out Vector3 was) && was == at) continue;
                sReported[o.GetInstanceID()] = at;
                Console.WriteLine("Building " + o.name + " at " + at);
            }
        }

        static readonly System.Collections.Generic.Dictionary<string, string> sShown = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>Prints what the person reads on the tips, the open dialog and the immediate-mode GUI's labels when it changes.</summary>
        static void ReportTexts()
        {
            string gui = string.Join(" | ", Engine.GuiLabels().Where(t => !string.IsNullOrEmpty(t)));
            if (!sShown.TryGetValue("GUI", out string drawn) || drawn != gui) { sShown["GUI"] = gui; if (gui.Length > 0) Console.WriteLine("GUI " + gui); }
            foreach (string name in new[] { "PopupTips", "dialogUI", "NewsUI", "EmpireAndRankUI", "ChatManager", "OptionUI", "ShopUIRoot", "gemPrompUI", "FeedBackUI", "VipPreviewUI(Clone)", "BlessingUIRoot(Clone)", "VersionCheckEx", "LuaGateway", "MenuAvatarPanel(Clone)", "Tutorial", "EWarSignUp(Clone)", "HeroUI", "WoeTutorialSkeletonUI(Clone)", "ReplayUI", "UILotteryMachine(Clone)", "UIItemDialogBox", "EWarBattleMap(Clone)", "NewChatManagerV2", "EWarSettlement(Clone)", "SacrificeUIRoot(Clone)", "EWarAttackInfo(Clone)", "EWarResultUI(Clone)", "EWarBattleUI(Clone)", "UIIntegratedCreator", "DailyGifts(Clone)", "FriendUI", "candidacyServerUIs", "AgreementUI(Clone)", "DebugPanel", "EWarStatistics(Clone)", "EWarIntro(Clone)", "EWarFree(Clone)", "EWarNextSignUp(Clone)", "TrainingUIRoot", "BuildingInfoUI", "UIFortune", "HelpUI", "ShareUI", "ReconnectViewUI(Clone)", "HoroscopeUIRoot(Clone)", "PopOpenRedPacket(Clone)", "PopRedPacketDetails(Clone)", "EWarRewardsInfo(Clone)", "WoeTutorialAndAchievementUI(Clone)" })
            {
                GameObject shown = GameObject.Find(name);
                string text = shown == null ? "" : string.Join(" | ", shown.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => !string.IsNullOrEmpty(t)));
                if (sShown.TryGetValue(name, out string was) && was == text) continue;
                sShown[name] = text;
                if (text.Length > 0) Console.WriteLine((name == "PopupTips" ? "Tip " : name == "dialogUI" ? "Dialog " : name + " ") + text.Replace("\n", " ").Trim());
            }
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
            var inactive = new System.Collections.Generic.List<GameObject>();
            var made = new System.Collections.Generic.List<(Scenes.Root root, GameObject go)>();
            foreach (var (root, types) in roots)
            {
                // a name "Parent/Child" puts the object under the root of that name
                string[] path = root.name.Split('/');
                var go = root.asset == null ? new GameObject(path[path.Length - 1]) : UnityEngine.Object.Instantiate(Resources.Load<GameObject>(root.asset));
                go.name = path[path.Length - 1];
                if (path.Length > 1) go.transform.SetParent((GameObject.Find(path[0]) ?? new GameObject(path[0])).transform);
                if (root.layer != null) go.layer = LayerMask.NameToLayer(root.layer);
                foreach (var (name, type) in types) parts.Add((root, name, type, go.AddComponent(type)));
                if (!root.active) inactive.Add(go);
                made.Add((root, go));
            }
            // the fields take the scene's objects once all are there
            foreach (var (root, name, type, part) in parts)
            {
                foreach (var held in root.prefabs.Where(h => h.Key.StartsWith(name + ".")))
                {
                    FieldInfo field = type.GetField(held.Key.Substring(name.Length + 1));
                    Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                    Array assets = Array.CreateInstance(element, held.Value.Length);
                    for (int i = 0; i < assets.Length; i++) assets.SetValue(Resources.Load(held.Value[i], element), i);
                    field.SetValue(part, field.FieldType.IsArray ? assets : assets.GetValue(0));
                }
                foreach (var held in root.objects.Where(h => h.Key.StartsWith(name + ".")))
                {
                    FieldInfo field = type.GetField(held.Key.Substring(name.Length + 1));
                    GameObject target = GameObject.Find(held.Value);
                    // none where the path meets a kept object of that name, whose part is closed (the Start scene loaded again)
                    field.SetValue(part, field.FieldType == typeof(GameObject) || target == null ? target : (object)target.GetComponent(field.FieldType));
                }
                foreach (var value in root.values.Where(v => v.Key.StartsWith(name + ".")))
                    type.GetField(value.Key.Substring(name.Length + 1)).SetValue(part, value.Value);
                Engine.FillBlankParts(part);
            }
            // a field of a part on a child of a root's prefab (a button wired to another window)
            foreach (var (root, go) in made)
                foreach (var held in root.objects)
                {
                    string name = held.Key.Substring(0, held.Key.LastIndexOf('.'));
                    if (root.classes.Contains(name)) continue;
                    Type type = assemblies.Select(a => a.GetType(name)).First(t => t != null);
                    FieldInfo field = type.GetField(held.Key.Substring(name.Length + 1));
                    GameObject target = GameObject.Find(held.Value);
                    foreach (Component part in go.GetComponentsInChildren<Component>(true).Where(type.IsInstanceOfType))
                    {
                        // the blank that stood in for it goes
                        if (field.GetValue(part) is Component blank && blank.transform.parent == part.transform) UnityEngine.Object.DestroyImmediate(blank.gameObject);
                        field.SetValue(part, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
                    }
                }
            // each root turned with the parts it holds
            foreach (var (root, name, type, part) in parts)
                if (root.eulerAngles != Vector3.zero) part.transform.eulerAngles = root.eulerAngles;
            // the inactive ones, once the fields have them
            foreach (GameObject go in inactive) go.SetActive(false);
            Engine.EndLoad();
            Engine.LevelWasLoaded(index);
            return null;
        }
    }
}
