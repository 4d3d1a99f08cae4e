// Stand-in for the Unity engine: Input on a machine with no touch screen, keyboard or mouse: nothing is pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount { get { return 0; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool anyKey { get { return false; } }

        public static bool anyKeyDown { get { return false; } }

        public static Touch GetTouch(int index) { return new Touch(); }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetMouseButton(int button) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        public static float GetAxis(string axisName) { return 0f; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        B = 98,
        E = 101,
        Delete = 127
    }
}
