// Stand-in for the Unity engine: the immediate-mode GUI, which the engine runs once a frame (OnGUI); nothing is drawn. A button
// answers true in the pass after the person pressed it by its text; what the person typed goes into the text fields of that pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static HashSet<string> sDrawn = new HashSet<string>(), sShown = new HashSet<string>();
        static string sPressed, sTyped;
        internal static List<string> sLabels = new List<string>(), sLabelsShown = new List<string>();

        /// <summary>The person presses the button of that text that the last pass drew, having typed that text (null: nothing); false while no such button is shown.</summary>
        internal static bool Press(string button, string typed)
        {
            if (!sShown.Contains(button) || sPressed != null) return false;
            sPressed = button;
            sTyped = typed;
            return true;
        }

        /// <summary>Ends a pass: its buttons are the ones shown; a press or typing not taken is dropped.</summary>
        internal static void EndPass()
        {
            (sShown, sDrawn) = (sDrawn, sShown);
            sDrawn.Clear();
            (sLabelsShown, sLabels) = (sLabels, sLabelsShown);
            sLabels.Clear();
            sPressed = sTyped = null;
        }

        internal static bool Pressed(string text)
        {
            sDrawn.Add(text);
            if (text != sPressed) return false;
            sPressed = null;
            return true;
        }

        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) { return Pressed(text); }

        public static void Label(Rect position, string text) { sLabels.Add(text); }

        public static string TextField(Rect position, string text) { return Typed(text); }

        internal static string Typed(string text) { return sTyped ?? text; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }

        public static void DragWindow() { }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.sLabels.Add(text); }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }

        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }

        public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Typed(text); }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }

        public static void Space(float pixels) { }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }

        public static void EndHorizontal() { }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

        public static void EndScrollView() { }
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
}
