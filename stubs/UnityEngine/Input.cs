// Stand-in for the Unity engine: Input on a machine with no touch screen or keyboard: a mouse, which the player (stubs/Player) moves and presses for the person at the screen.
namespace UnityEngine
{
    public static class Input
    {
        static Vector3 sMousePosition;
        static bool sHeld, sDown, sUp;

        /// <summary>The mouse during the next frame: its screen point in pixels and whether its left button is held; the button went down or up in that frame where this differs from the last call.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            sMousePosition = position;
            sDown = held && !sHeld;
            sUp = !held && sHeld;
            sHeld = held;
        }

        public static int touchCount { get { return 0; } }

        public static Vector3 mousePosition { get { return sMousePosition; } }

        /// <summary>A mouse button counts as a key, as in Unity.</summary>
        public static bool anyKey { get { return sHeld; } }

        public static bool anyKeyDown { get { return sDown; } }

        public static Touch GetTouch(int index) { return new Touch(); }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetMouseButton(int button) { return button == 0 && sHeld; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }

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
