// Stand-in of the Unity engine: touches and keys, set by the host for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Ended
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        // Screen pixels with the origin at the bottom left, as in Unity.
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // True only in the frame of the press.
        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }
}
