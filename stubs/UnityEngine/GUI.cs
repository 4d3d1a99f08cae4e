// Stand-in for the Unity engine: the immediate-mode GUI; there is no screen, so nothing is drawn and no button is pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) { return false; }

        public static void Label(Rect position, string text) { }

        public static string TextField(Rect position, string text) { return text; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }

        public static void DragWindow() { }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { }

        public static bool Button(string text, params GUILayoutOption[] options) { return false; }

        public static string TextField(string text, params GUILayoutOption[] options) { return text; }

        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }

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
