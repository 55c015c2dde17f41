// Stand-in for the Unity engine (UnityEngine.Input): the host sets the mouse and keys each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Pointer position in screen pixels, set by the host.</summary>
        public static Vector3 mousePosition;

        /// <summary>Mouse buttons held now (index 0 is the left button), set by the host.</summary>
        public static readonly bool[] mouseButtons = new bool[3];

        /// <summary>Keys pressed this frame, set by the host and cleared by it after the frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            System.Array.Clear(mouseButtons, 0, mouseButtons.Length);
            keysDown.Clear();
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
